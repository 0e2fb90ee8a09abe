/*
 * Builds a lottery reward list from Create's two arguments. The first ten reward GUIDs become
 * rows, each ticked from flag bits 0–9. The next thirty-eight GUIDs are only tallied. Per-category
 * summary rows are then added below. The six counters are shared state: both CreateRewardBox and
 * AddRewardBox add to them, and the summary pass reads them. They are zeroed at the start of each
 * build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityRewardList_Poke : ActivityRewardList
{
    /// <summary>
    /// Summary categories; the summary rows appear in the order of the if-chain in
    /// CreateRewardList.
    /// </summary>
    private enum ERewardType
    {
        Clothes,
        Money,
        Diamond,
        AP,
        Exp,
        Item,
    }

    [SerializeField]
    private Activity_RewardListBox rewardListBoxPrefabTop;
    [SerializeField]
    private Activity_RewardListBox rewardListBoxPrefabTotal;

    private List<Activity_RewardListBox> rewardListBoxs;
    [SerializeField]
    private UILabel uiLabTotalText;

    /// <summary>
    /// The clothes counter counts rewards. The other counters sum amounts: Diamond, Money, AP and
    /// Exp add the field's value, and Item adds ItemCount.
    /// </summary>
    private int m_ClothesCount;
    private int m_MoneyCount;
    private int m_DiamondCount;
    private int m_APCount;
    private int m_EXPCount;
    private int m_ItemCount;

    public override void Create(object[] objs)
    {
        // objs must hold an S_Flag_64 at index 0 and an S_Lottery01_Tmp at index 1; a wrong type
        // throws InvalidCastException.
        S_Flag_64 flagReward = (S_Flag_64)objs[0];
        S_Lottery01_Tmp tmp = (S_Lottery01_Tmp)objs[1];
        CreateRewardList(flagReward, tmp);
    }

    private void CreateRewardList(S_Flag_64 sRewardFlag, S_Lottery01_Tmp tmp)
    {
        ClearRewardList();

        // Zeroed so that repeated Create calls do not add to earlier totals.
        m_ClothesCount = 0;
        m_MoneyCount = 0;
        m_DiamondCount = 0;
        m_APCount = 0;
        m_EXPCount = 0;
        m_ItemCount = 0;

        // Without the top prefab, neither the top rows nor the summary rows are built.
        if (rewardListBoxPrefabTop == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置列表用獎勵預製物。");
            return;
        }

        int index = 0;

        //--顯示獲獎名單;
        CreateRewardBox(ref index, tmp.RewardGUID_00, sRewardFlag.GetFlag(0));          
        // index advances only for GUIDs found in RewardDB, so missing rewards leave no gap between
        // rows.
        CreateRewardBox(ref index, tmp.RewardGUID_01, sRewardFlag.GetFlag(1));
        CreateRewardBox(ref index, tmp.RewardGUID_02, sRewardFlag.GetFlag(2));
        CreateRewardBox(ref index, tmp.RewardGUID_03, sRewardFlag.GetFlag(3));
        CreateRewardBox(ref index, tmp.RewardGUID_04, sRewardFlag.GetFlag(4));
        CreateRewardBox(ref index, tmp.RewardGUID_05, sRewardFlag.GetFlag(5));
        CreateRewardBox(ref index, tmp.RewardGUID_06, sRewardFlag.GetFlag(6));
        CreateRewardBox(ref index, tmp.RewardGUID_07, sRewardFlag.GetFlag(7));
        CreateRewardBox(ref index, tmp.RewardGUID_08, sRewardFlag.GetFlag(8));
        CreateRewardBox(ref index, tmp.RewardGUID_09, sRewardFlag.GetFlag(9));

        //--計算剩餘的獎勵;
        AddRewardBox(tmp.RewardGUID_10); AddRewardBox(tmp.RewardGUID_11);
        AddRewardBox(tmp.RewardGUID_12); AddRewardBox(tmp.RewardGUID_13);
        AddRewardBox(tmp.RewardGUID_14); AddRewardBox(tmp.RewardGUID_15);
        AddRewardBox(tmp.RewardGUID_16); AddRewardBox(tmp.RewardGUID_17);
        AddRewardBox(tmp.RewardGUID_18); AddRewardBox(tmp.RewardGUID_19);
        AddRewardBox(tmp.RewardGUID_20); AddRewardBox(tmp.RewardGUID_21);
        AddRewardBox(tmp.RewardGUID_22); AddRewardBox(tmp.RewardGUID_23);
        AddRewardBox(tmp.RewardGUID_24); AddRewardBox(tmp.RewardGUID_25);
        AddRewardBox(tmp.RewardGUID_26); AddRewardBox(tmp.RewardGUID_27);
        AddRewardBox(tmp.RewardGUID_28); AddRewardBox(tmp.RewardGUID_29);
        AddRewardBox(tmp.RewardGUID_30); AddRewardBox(tmp.RewardGUID_31);
        AddRewardBox(tmp.RewardGUID_32); AddRewardBox(tmp.RewardGUID_33);
        AddRewardBox(tmp.RewardGUID_34); AddRewardBox(tmp.RewardGUID_35);
        AddRewardBox(tmp.RewardGUID_36); AddRewardBox(tmp.RewardGUID_37);
        AddRewardBox(tmp.RewardGUID_38); AddRewardBox(tmp.RewardGUID_39);
        AddRewardBox(tmp.RewardGUID_40); AddRewardBox(tmp.RewardGUID_41);
        AddRewardBox(tmp.RewardGUID_42); AddRewardBox(tmp.RewardGUID_43);
        AddRewardBox(tmp.RewardGUID_44); AddRewardBox(tmp.RewardGUID_45);
        AddRewardBox(tmp.RewardGUID_46); AddRewardBox(tmp.RewardGUID_47);

        //--顯示統計;
        int initIndex = index;
        if (uiLabTotalText != null)
        {            
            // initIndex is the number of top rows. With 3 rows, the total label sits at y =
            // -139.5*3 + 20 = -398.5.
            uiLabTotalText.transform.localPosition = new Vector3(uiLabTotalText.transform.localPosition.x, 
                -139.5f * initIndex + 20.0f, uiLabTotalText.transform.localPosition.z);
        }

        // Restarted so that summary rows are numbered from 0 below the top rows.
        index = 0;
        if (m_ClothesCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.Clothes, m_ClothesCount);
        if (m_MoneyCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.Money, m_MoneyCount);
        if (m_DiamondCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.Diamond, m_DiamondCount);
        if (m_APCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.AP, m_APCount);
        if (m_EXPCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.Exp, m_EXPCount);
        if (m_ItemCount > 0)
            CreateRewardBox(ref index, initIndex, ERewardType.Item, m_ItemCount);
    }

    private void CreateRewardBox(ref int index, int rewardGUID, bool got)
    {
        S_Reward_Tmp data = GameDataDB.RewardDB.GetData(rewardGUID);
        if (data == null)
        {
            return;
        }

        // Each row is cloned beside the prefab under the same parent and offset 139.5 units per
        // slot. For example, index 2 gives y = prefab.y - 139.5*2 - 30 = prefab.y - 309.
        GameObject go = Instantiate(rewardListBoxPrefabTop.gameObject) as GameObject;
        go.transform.parent = rewardListBoxPrefabTop.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = rewardListBoxPrefabTop.transform.localPosition + new Vector3(0.0f, -139.5f * index - 30.0f, 0.0f);
        go.SetActive(true);

        Activity_RewardListBox rewardListBox = go.GetComponent<Activity_RewardListBox>();
        ItemExplainButton explain = rewardListBox.gameObject.AddComponent<ItemExplainButton>();

        // The tick and the slot are taken before the type checks. A reward that matches no branch
        // still occupies a row, showing only its tick.
        rewardListBox.SetTick(got); // 設置是否已獲獎;
        index++; // 排序用的index向下增加;

        // A clothes reward counts once and returns. If ClothesGUID is set but the clothes template
        // is missing, the reward falls through to the amount checks below.
        if (data.ClothesGUID > 0)
        {//--服裝獎勵;
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(data.ClothesGUID);
            if (tmp != null)
            {
                explain.SetData(tmp.GUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);
                UIAtlas atlas = ResourceManager.Instance.GetUI(tmp.IconAtlas);
                if (atlas != null)
                {
                    string spriateName = string.Empty;
                    BetterList<string> spriteList = null;

                    if (atlas != null)
                        spriteList = atlas.GetListOfSprites();

                    if (spriteList != null)
                    {
                        // Uses the first atlas sprite whose name contains IconPath; if none
                        // matches, an empty name is passed.
                        for (int i = 0; i < spriteList.size; i++)
                        {
                            if (spriteList[i].Contains(tmp.IconPath))
                            {
                                spriateName = spriteList[i];
                                break;
                            }
                        }
                    }

                    rewardListBox.SetItemICON(spriateName, atlas, 119);
                }
                rewardListBox.SetItemName(tmp.Name);
                ++m_ClothesCount;
                return;
            }
        }

        // Only the first positive field counts, in the order Diamond, AP, Exp, Item, Money. A
        // reward with Diamond 5 and Money 100 adds 5 diamonds and no money.
        if (data.Diamond > 0)
        {//--武圓獎勵;
            //武圓的說明;
            explain.SetData(-1, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");            

            rewardListBox.SetItemName(SentenceManager.GetSystemSentence(5) + " x " + data.Diamond);
            rewardListBox.SetItemICON("Icon_Gem", atlas, 56);
            m_DiamondCount += data.Diamond;
        }
        else if (data.AP > 0)
        {//--體力獎勵;
            explain.SetData(-3, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");            

            rewardListBox.SetItemName(SentenceManager.GetSystemSentence(6) + " x " + data.AP);
            rewardListBox.SetItemICON("Icon_Energy", atlas, 56);
            m_APCount += data.AP;
        }
        else if (data.Exp > 0)
        {//--評語值獎勵;
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");            
            rewardListBox.SetItemICON("Icon_Exp", atlas, 56);

            // The savvy word for ExpType is put before the Exp sentence.
            string savvyName = S_Savvy.GetSavvyWord(data.ExpType);
            rewardListBox.SetItemName(savvyName + SentenceManager.GetSystemSentence(7) + " x " + data.Exp);
            m_EXPCount += data.Exp;
        }
        else if (data.ItemGUID > 0)
        {//--道具獎勵;
            explain.SetData(data.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(data.ItemGUID);
            UIAtlas atlas = ResourceManager.Instance.GetUI(tmp.IconAtlas);
            rewardListBox.SetItemICON(tmp.IconSprite, atlas, 80);
            rewardListBox.SetItemName(tmp.Name);
            // Adds the item quantity, not the number of item rewards.
            m_ItemCount += data.ItemCount;
        }
        else if (data.Money > 0)
        {//--銀幣獎勵;
            //銀幣的說明;
            explain.SetData(-2, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");

            rewardListBox.SetItemName(SentenceManager.GetSystemSentence(4) + " x " + data.Money);
            rewardListBox.SetItemICON("Icon_Money", atlas, 56);
            m_MoneyCount += data.Money;
        }
    }

    /// <summary>
    /// Follows the same priority as CreateRewardBox without building UI, so the totals cover all 48
    /// GUIDs in the same way.
    /// </summary>
    private void AddRewardBox(int rewardGUID)
    {
        S_Reward_Tmp data = GameDataDB.RewardDB.GetData(rewardGUID);
        if (data == null)
        {
            return;
        }

        if (data.ClothesGUID > 0)
        {//--服裝獎勵;
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(data.ClothesGUID);
            if (tmp != null)
            {
                ++m_ClothesCount;
                return;
            }
        }

        if (data.Diamond > 0)
        {//--武圓獎勵;
            m_DiamondCount += data.Diamond;
        }
        else if (data.AP > 0)
        {//--體力獎勵;
            m_APCount += data.AP;
        }
        else if (data.Exp > 0)
        {//--評語值獎勵;            
            m_EXPCount += data.Exp;
        }
        else if (data.ItemGUID > 0)
        {//--道具獎勵;            
            m_ItemCount += data.ItemCount;
        }
        else if (data.Money > 0)
        {//--銀幣獎勵;
            m_MoneyCount += data.Money;
        }
    }

    private void CreateRewardBox(ref int index, int initIndex, ERewardType type, int count)
    {
        // Without the total prefab, no summary rows are made and index does not advance.
        if (rewardListBoxPrefabTotal == null)
        {            
            return;
        }

        GameObject go = Instantiate(rewardListBoxPrefabTotal.gameObject) as GameObject;
        go.transform.parent = rewardListBoxPrefabTotal.transform.parent;
        go.transform.localScale = Vector3.one;
        // Summary rows are spaced 40 units apart below the top rows. With initIndex 3 and index 1,
        // y = prefab.y - 418.5 - 40 - 20 = prefab.y - 478.5.
        go.transform.localPosition = rewardListBoxPrefabTotal.transform.localPosition + new Vector3(0.0f, -139.5f * initIndex - 40.0f * index - 20.0f, 0.0f);
        go.SetActive(true);

        Activity_RewardListBox rewardListBox = go.GetComponent<Activity_RewardListBox>();        
        index++; // 排序用的index向下增加;

        switch (type)
        {
            case ERewardType.Clothes:
                UIAtlas atlas1 = ResourceManager.Instance.GetUI("DailyLog");
                // Each category's sentence is formatted with the total in slot 0.
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15014), count));
                rewardListBox.SetItemICON("Icon_Clothes", atlas1, 56);
                break;
            case ERewardType.Money:
                UIAtlas atlas2 = ResourceManager.Instance.GetUI("CurrencyPic");
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15015), count));
                rewardListBox.SetItemICON("Icon_Money", atlas2, 56);
                break;
            case ERewardType.Diamond:
                UIAtlas atlas3 = ResourceManager.Instance.GetUI("CurrencyPic");
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15016), count));
                rewardListBox.SetItemICON("Icon_Gem", atlas3, 56);
                break;
            case ERewardType.AP:
                UIAtlas atlas4 = ResourceManager.Instance.GetUI("CurrencyPic");
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15017), count));
                rewardListBox.SetItemICON("Icon_Energy", atlas4, 56);
                break;
            case ERewardType.Exp:
                UIAtlas atlas5 = ResourceManager.Instance.GetUI("CurrencyPic");
                rewardListBox.SetItemICON("Icon_Exp", atlas5, 56);
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15018), count));
                break;
            case ERewardType.Item:
                UIAtlas atlas6 = ResourceManager.Instance.GetUI("ItemMall");
                rewardListBox.SetItemICON("Icon_Materials1", atlas6, 80);
                rewardListBox.SetItemName(string.Format(SentenceManager.GetSystemSentence(15019), count));
                break;
        }
    }

    private void ClearRewardList()
    {
        // A null list means there is nothing to destroy. Otherwise every non-null entry's
        // GameObject is destroyed and the list is dropped.
        if (rewardListBoxs == null)
        {
            return;
        }

        for (int i = 0; i < rewardListBoxs.Count; i++)
        {
            if (rewardListBoxs[i] != null)
            {
                Destroy(rewardListBoxs[i].gameObject);
            }
        }

        rewardListBoxs = null;
    }
}
