/*
 * Builds a horizontal row of reward boxes for the activity wheel's reward list, for either the
 * money or the diamond cost type. CreateRewardList checks that the template box and the current
 * activity template are set. It then destroys the previous row through ClearBox, shows the
 * matching title through TitleSwitch, and looks up the wheel reward record for that cost type. The
 * record's four reward GUIDs go through CreateRewardBox. That method clones the template, places
 * each clone by a running slot index shared by ref, and registers it in m_AllBoxs so the next
 * ClearBox can destroy it. SetReward renders the same reward kinds into a given box, with the
 * amount folded into the name text.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class ActivityWheel_RewardList : MonoBehaviour
{
    /// <summary>
    /// Template for every box: clones are parented under its parent and offset from its local
    /// position, and CreateRewardList does nothing if it is unassigned.
    /// </summary>
    [SerializeField] private Activity_RewardListBox rewardListBoxPrefabTop;

    [SerializeField] private Activity_RewardListBox m_RewardBox_Money;

    [SerializeField] private Activity_RewardListBox m_RewardBox_Diamond;

    /// <summary>
    /// Boxes created since the last ClearBox; it is null right after ClearBox until
    /// CreateRewardList or CreateRewardBox creates it again.
    /// </summary>
    private List<Activity_RewardListBox> m_AllBoxs;

    /// <summary>
    /// Title objects shown one at a time by TitleSwitch; either may be left unassigned and is then
    /// skipped.
    /// </summary>
    [SerializeField] private GameObject m_MoneyTitleGO;

    [SerializeField] private GameObject m_DiamondTitleGO;

    /// <summary>
    /// Closing is handed to ActivityWheelSystem; this component does not hide itself.
    /// </summary>
    public void OnClickClose()
    {
        ActivityWheelSystem.instance.CloseRewardList();
    }

    public void CreateRewardList(ENUM_ActivityWheelCostType type)
    {
        // Both checks run before ClearBox, so a call that fails here leaves the previous row on
        // screen.
        if (rewardListBoxPrefabTop == null)
        {
            SWDApplication.UniWarningDebug("ERROR:創建獎勵表失敗!未設置列表用獎勵預製物。");
            return;
        }

        if (ActivityWheelSystem.ActivityTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:創建獎勵表失敗!活動樣版空值。");
            return;
        }

        // The old row must be destroyed before the list is replaced, because m_AllBoxs is the only
        // record of those clones.
        ClearBox();

        m_AllBoxs = new List<Activity_RewardListBox>();

        TitleSwitch(type);


        // Running slot index passed by ref to each CreateRewardBox call; it only advances when a
        // box is actually created, so a missing reward leaves no gap. For example, if GUID_1 has
        // no reward record, GUID_2's box lands in slot 1 (x offset 180) rather than slot 2.
        var gotteds = 0;


        // Any other enum value leaves the row empty after clearing it, with both titles hidden by
        // TitleSwitch.
        switch (type)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:

                // The wheel reward record is chosen by the activity template's money reward ID; if
                // the lookup returns null the row stays empty.
                var rewardMoneyTmp = GameDataDB.ActivityWheelRewaedDB.GetData(ActivityWheelSystem.ActivityTmp.MoneyActivityWheelReward);

                if (rewardMoneyTmp != null)
                {
                    // Every box here is created with got set to false, so the tick is never shown
                    // in this list.
                    CreateRewardBox(ref gotteds, rewardMoneyTmp.ShotRewardGUID_0, false);

                    CreateRewardBox(ref gotteds, rewardMoneyTmp.ShotRewardGUID_1, false);

                    CreateRewardBox(ref gotteds, rewardMoneyTmp.ShotRewardGUID_2, false);

                    CreateRewardBox(ref gotteds, rewardMoneyTmp.ShotRewardGUID_3, false);
                }

                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:

                var rewardDiamondTmp =
                    GameDataDB.ActivityWheelRewaedDB.GetData(ActivityWheelSystem.ActivityTmp.DiamondActivityWheelReward);

                if (rewardDiamondTmp != null)
                {
                    CreateRewardBox(ref gotteds, rewardDiamondTmp.ShotRewardGUID_0, false);

                    CreateRewardBox(ref gotteds, rewardDiamondTmp.ShotRewardGUID_1, false);

                    CreateRewardBox(ref gotteds, rewardDiamondTmp.ShotRewardGUID_2, false);

                    CreateRewardBox(ref gotteds, rewardDiamondTmp.ShotRewardGUID_3, false);
                }

                break;
        }
    }

    /// <summary>
    /// Returns without creating a box, and without advancing index, when the GUID has no reward
    /// record.
    /// </summary>
    private void CreateRewardBox(ref int index, int rewardGUID, bool got)
    {
        var rewardTmp = GameDataDB.RewardDB.GetData(rewardGUID);

        if (rewardTmp == null)
        {
            return;
        }

        var rewardBoxGo = Instantiate(rewardListBoxPrefabTop.gameObject) as GameObject;

        rewardBoxGo.transform.parent = rewardListBoxPrefabTop.transform.parent;

        rewardBoxGo.transform.localScale = Vector3.one;

        // Each slot sits 180 units right of the template: slot 0 is on the template itself, and
        // slot 3 is at +540.
        rewardBoxGo.transform.localPosition = rewardListBoxPrefabTop.transform.localPosition + new Vector3(180 * index, 0, 0);

        // The clone is activated explicitly, so the row shows even if the template object is
        // inactive.
        rewardBoxGo.SetActive(true);

        var rewardBox = rewardBoxGo.GetComponent<Activity_RewardListBox>();

        // A new ItemExplainButton is added to every clone; the branches below set its data
        // according to the reward kind.
        var infos = rewardBox.gameObject.AddComponent<ItemExplainButton>();

        if (m_AllBoxs == null)
        {
            m_AllBoxs = new List<Activity_RewardListBox>();
        }

        m_AllBoxs.Add(rewardBox);

        rewardBox.SetTick(got);

        // The index advances once the box exists, whether or not any reward kind below matches it.
        index++;

        // Clothes take priority and end the method after setting the icon and name, so clothes
        // show no count. If ClothesGUID is set but the clothes record is missing, the method falls
        // through to the checks below.
        if (rewardTmp.ClothesGUID > 0)
        {
            var clothes = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);
            if (clothes != null)
            {
                infos.SetData(clothes.GUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);
                UIAtlas atlas = ResourceManager.Instance.GetUI(clothes.IconAtlas);
                if (atlas != null)
                {
                    string iconName = string.Empty;
                    BetterList<string> iconList = null;
                    if (atlas != null)
                        iconList = atlas.GetListOfSprites();
                    if (iconList != null)
                    {
                        // Picks the first sprite in the atlas whose name contains IconPath; if
                        // none matches, iconName stays empty.
                        for (int j = 0; j < iconList.size; j++)
                        {
                            if (iconList[j].Contains(clothes.IconPath))
                            {
                                iconName = iconList[j];
                                break;
                            }
                        }
                    }
                    rewardBox.SetItemICON(iconName, atlas, 119);
                }
                rewardBox.SetItemName(clothes.Name);
                return;
            }
        }

        // Only the first positive field in this order is shown: Diamond, AP, Exp, ItemGUID, Money.
        // A reward with Diamond 50 and Money 1000 shows only the diamond box with count 50.
        if (rewardTmp.Diamond > 0)
        {
            // Currency rewards pass a negative ID in place of an item GUID: -1 here, -3 for AP and
            // -2 for money.
            infos.SetData(-1, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
            rewardBox.SetItemName(SentenceManager.GetSystemSentence(5));
            rewardBox.SetItemCount(rewardTmp.Diamond);
            rewardBox.SetItemICON("Icon_Gem", atlas, 56);
        }
        else if (rewardTmp.AP > 0)
        {
            infos.SetData(-3, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
            rewardBox.SetItemName(SentenceManager.GetSystemSentence(6));
            rewardBox.SetItemCount(rewardTmp.AP);
            rewardBox.SetItemICON("Icon_Energy", atlas, 56);
        }
        else if (rewardTmp.Exp > 0)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
            rewardBox.SetItemICON("Icon_Exp", atlas, 56);
            // The experience label is the word S_Savvy returns for ExpType followed by system
            // sentence 7.
            string savvy = S_Savvy.GetSavvyWord(rewardTmp.ExpType);
            rewardBox.SetItemName(savvy + SentenceManager.GetSystemSentence(7));
            rewardBox.SetItemCount(rewardTmp.Exp);
        }
        else if (rewardTmp.ItemGUID > 0)
        {
            infos.SetData(rewardTmp.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
            UIAtlas atlas = ResourceManager.Instance.GetUI(item.IconAtlas);
            rewardBox.SetItemICON(item.IconSprite, atlas, 80);
            rewardBox.SetItemName(item.Name);
            rewardBox.SetItemCount(rewardTmp.ItemCount);
        }
        else if (rewardTmp.Money > 0)
        {
            infos.SetData(-2, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
            rewardBox.SetItemName(SentenceManager.GetSystemSentence(4));
            rewardBox.SetItemCount(rewardTmp.Money);
            rewardBox.SetItemICON("Icon_Money", atlas, 56);
        }
    }

    /// <summary>
    /// Destroys every box that still exists and then drops the list; entries already destroyed
    /// elsewhere are skipped by the null check.
    /// </summary>
    private void ClearBox()
    {
        if (m_AllBoxs == null)
        {
            return;
        }

        foreach (Activity_RewardListBox t in m_AllBoxs)
        {
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }

        m_AllBoxs = null;
    }

    /// <summary>
    /// Shows only the title matching the cost type and hides the other.
    /// </summary>
    private void TitleSwitch(ENUM_ActivityWheelCostType type)
    {
        if (m_MoneyTitleGO != null)
        {
            m_MoneyTitleGO.SetActive(type == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money);
        }

        if (m_DiamondTitleGO != null)
        {
            m_DiamondTitleGO.SetActive(type == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond);
        }
    }


    /// <summary>
    /// Uses the same kind priority as CreateRewardBox, but it writes the amount into the name as
    /// "name x N" and sets no count field or explain data.
    /// </summary>
    private void SetReward(S_Reward_Tmp rewardTmp, Activity_RewardListBox box)
    {
        if (rewardTmp.ClothesGUID > 0)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);

            if (clothes != null)
            {
                UIAtlas atlas = ResourceManager.Instance.GetUI(clothes.IconAtlas);

                if (atlas != null)
                {
                    string iconName = string.Empty;

                    BetterList<string> iconList = null;

                    if (atlas != null)
                    {
                        iconList = atlas.GetListOfSprites();
                    }

                    if (iconList != null)
                    {
                        for (int j = 0; j < iconList.size; j++)
                        {
                            if (iconList[j].Contains(clothes.IconPath))
                            {
                                iconName = iconList[j];

                                break;
                            }
                        }
                    }

                    box.SetItemICON(iconName, atlas, 119);
                }

                box.SetItemName(clothes.Name);

                return;
            }
        }

        if (rewardTmp.Diamond > 0)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");

            // For a Diamond value of 50, the label is system sentence 5 followed by " x 50".
            box.SetItemName(SentenceManager.GetSystemSentence(5) + " x " + rewardTmp.Diamond);

            box.SetItemICON("Icon_Gem", atlas, 56);
        }
        else if (rewardTmp.AP > 0)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");

            box.SetItemName(SentenceManager.GetSystemSentence(6) + " x " + rewardTmp.AP);

            box.SetItemICON("Icon_Energy", atlas, 56);
        }
        else if (rewardTmp.Exp > 0)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");

            box.SetItemICON("Icon_Exp", atlas, 56);

            string savvy = S_Savvy.GetSavvyWord(rewardTmp.ExpType);

            box.SetItemName(savvy + SentenceManager.GetSystemSentence(7) + " x " + rewardTmp.Exp);
        }
        else if (rewardTmp.ItemGUID > 0)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);

            UIAtlas atlas = ResourceManager.Instance.GetUI(item.IconAtlas);

            box.SetItemICON(item.IconSprite, atlas, 80);

            // The item suffix appears only for more than one: a count of 1 gives "Name", and a
            // count of 3 gives "Name x 3".
            if (rewardTmp.ItemCount > 1)
            {
                box.SetItemName(item.Name + " x " + rewardTmp.ItemCount);
            }
            else
            {
                box.SetItemName(item.Name);
            }
        }
        else if (rewardTmp.Money > 0)
        {
            UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");

            box.SetItemName(SentenceManager.GetSystemSentence(4) + " x " + rewardTmp.Money);

            box.SetItemICON("Icon_Money", atlas, 56);
        }
    }
}
