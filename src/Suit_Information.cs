/*
 * Fills and fades the detail panel for one suit template. SetInformation rebuilds one name row per
 * non-zero clothes GUID, stacked 44 units apart, and greys the rows the player does not own,
 * clearing m_Collected if any piece is missing. It then writes up to four bonus lines, shows
 * either the reward block or the wear block according to the player's reward flag, and colours the
 * bonus texts by m_Collected. ShowSwitch sets a target alpha that Update approaches at one unit
 * per second across all listed panels. GetRewardSuccess switches to the wear block and shows a
 * bonus summary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Suit_Information : MonoBehaviour
{
    #region Parameter
    //------------------------------------------------------
    /// <summary>
    /// 面板實例參照群
    /// </summary>
    [SerializeField]
    private UIPanel[] m_UIPanels;
    //------------------------------------------------------
    /// <summary>
    /// 服裝名稱預製物件參照
    /// </summary>
    [SerializeField]
    private GameObject m_NameBoxPrefab;
    //------------------------------------------------------
    /// <summary>
    /// 附加效果標題實例參照
    /// </summary>
    [SerializeField]
    private UIAnchor m_UIAnchADDTitle;
    //------------------------------------------------------
    /// <summary>
    /// 附加效果上值實例參照
    /// </summary>
    [SerializeField]
    private UILabel[] m_AddValues;
    //------------------------------------------------------
    /// <summary>
    /// 所有生成服裝名稱物件實例
    /// </summary>
    private List<GameObject> m_AllNameBoxGOs;
    //------------------------------------------------------
    /// <summary>
    /// 物品區塊物件實例參照
    /// </summary>
    [SerializeField]
    private GameObject m_ItemGO;
    //------------------------------------------------------
    /// <summary>
    /// 穿戴區塊物件實例參照
    /// </summary>
    [SerializeField]
    private GameObject m_WearGO;
    //------------------------------------------------------
    /// <summary>
    /// 物品圖示實例參照
    /// </summary>
    [SerializeField]
    private UISprite m_UISprItem;
    //------------------------------------------------------
    /// <summary>
    /// 物品名稱實例參照
    /// </summary>
    [SerializeField]
    private UILabel m_UILabItemName;
    //------------------------------------------------------
    /// <summary>
    /// 拖曳區塊物件實例參照
    /// </summary>
    [SerializeField]
    private GameObject m_DragAreaGO;
    //------------------------------------------------------
    /// <summary>
    /// 已蒐集旗標
    /// </summary>
    private bool m_Collected;
    //------------------------------------------------------
    /// <summary>
    /// 已獲得旗標
    /// </summary>
    private bool m_Got;
    //------------------------------------------------------
    /// <summary>
    /// 目前套裝樣版
    /// </summary>
    private S_Suit_Tmp m_CurrSuitTmp;
    //------------------------------------------------------
    /// <summary>
    /// 目前淡入淡出數值
    /// </summary>
    private float m_CurrAlpha;
    //------------------------------------------------------
    /// <summary>
    /// 目標淡入淡出數值
    /// </summary>
    private float m_TargetAlpha;
    #endregion

    #region MonoBehaviour
    #endregion

    #region Method
    //------------------------------------------------------
    /// <summary>
    /// 設置詳細資訊內容
    /// </summary>
    /// <param name="suitTmp">套裝樣版</param>
    public void SetInformation(S_Suit_Tmp suitTmp)
    {
        // A null template leaves all previously shown content in place.
        if (suitTmp == null) return;
        m_CurrSuitTmp = suitTmp;
        m_ItemGO.SetActive(false);
        m_WearGO.SetActive(false);
        // Starts true and is cleared by GetNameBox for each clothes piece the player lacks, so it
        // ends true only when every listed piece is owned. SetWordColor reads it at the end.
        m_Collected = true;
        // The template's Flag is looked up in the player's suit reward flags. True means the
        // reward was already taken, so the wear block is shown instead of the reward.
        m_Got = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(suitTmp.Flag);
        // Old rows are destroyed before new ones are built, so switching suits does not stack
        // rows.
        ClearNameBox();
        m_AllNameBoxGOs = new List<GameObject>();
        // cur counts only rows actually created, so skipped GUIDs leave no gap. Example: with
        // ClothesGUID_0 equal to 0 and the next two set, the two rows sit at y offsets 0 and -44
        // from the prefab.
        int cur = 0;
        GameObject go = GetNameBox(suitTmp.ClothesGUID_0, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_1, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_2, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_3, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_4, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_5, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_6, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_7, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_8, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        go = GetNameBox(suitTmp.ClothesGUID_9, cur);
        if (go != null)
        {
            cur++;
            m_AllNameBoxGOs.Add(go);
        }
        //--------
        if (m_UIAnchADDTitle != null)
        {
            // The bonus title's anchor container becomes the last created row, so its placement
            // follows however many rows were built.
            m_UIAnchADDTitle.container = m_AllNameBoxGOs[m_AllNameBoxGOs.Count - 1];
        }
        //--------
        if (m_AddValues != null)
        {
            for (int i = 0; i < m_AddValues.Length; i++)
            {
                if (m_AddValues[i] != null)
                {
                    // Every bonus label is blanked first, so lines from a previous suit do not
                    // remain when this one has fewer bonuses.
                    m_AddValues[i].text = string.Empty;
                }
            }
            //--------
            int cur2 = 0;
            // cur2 advances only on a non-empty string, so a bonus with value 0 or no known word
            // is skipped without a gap. Bonuses beyond the number of labels are dropped.
            if (m_AddValues.Length > cur2)
            {
                string p1 = GetValueStr(suitTmp.AbilityType1, suitTmp.AbilityValue1);
                if (!string.IsNullOrEmpty(p1))
                {
                    m_AddValues[cur2].text = p1;
                    cur2++;
                }
            }
            if (m_AddValues.Length > cur2)
            {
                string p2 = GetValueStr(suitTmp.AbilityType2, suitTmp.AbilityValue2);
                if (!string.IsNullOrEmpty(p2))
                {
                    m_AddValues[cur2].text = p2;
                    cur2++;
                }
            }
            if (m_AddValues.Length > cur2)
            {
                string p3 = GetValueStr(suitTmp.AbilityType3, suitTmp.AbilityValue3);
                if (!string.IsNullOrEmpty(p3))
                {
                    m_AddValues[cur2].text = p3;
                    cur2++;
                }
            }
            if (m_AddValues.Length > cur2)
            {
                string p4 = GetValueStr(suitTmp.AbilityType4, suitTmp.AbilityValue4);
                if (!string.IsNullOrEmpty(p4))
                {
                    m_AddValues[cur2].text = p4;
                    cur2++;
                }
            }
        }
        //--------
        if (m_Got == false)
        {
            // Reward not taken yet: SetReward shows the reward block, or leaves both blocks hidden
            // when no reward template is found.
            SetReward(suitTmp.RewardGUID);
        }
        else
        {
            m_WearGO.SetActive(true);
        }
        //--------
        SetWordColor();
        //--------
    }
    //------------------------------------------------------
    /// <summary>
    /// 設置文字顏色
    /// </summary>
    void SetWordColor()
    {
        //--------
        Color col = new Color();
        //判斷目前收藏狀態
        if (m_Collected)
        {
            // Collected text uses (0, 0.7, 0.6) and everything else uses gray. Both color and
            // effectColor are set, so the label's shadow or outline matches the text.
            col = new Color(0f, 0.7f, 0.6f);
        }
        else
        {
            col = Color.gray;
        }
        //--------
        //設置附加效果標題文字顏色
        if (m_UIAnchADDTitle != null)
        {
            // The title anchor's GameObject must also carry a UILabel for its colour to change.
            UILabel lb = m_UIAnchADDTitle.GetComponent<UILabel>();
            if (lb != null)
            {
                lb.color = col;
                lb.effectColor = col;
            }
        }
        //--------
        //設置附加效果數值文字顏色
        if (m_AddValues != null)
        {
            for (int i = 0; i < m_AddValues.Length; i++)
            {
                if (m_AddValues[i] == null) continue;
                //------
                m_AddValues[i].color = col;
                m_AddValues[i].effectColor = col;
                //------
            }
        }
        //--------
    }
    //------------------------------------------------------
    /// <summary>
    /// 設置獎勵內容
    /// </summary>
    /// <param name="rewardGUID">獎勵GUID</param>
    void SetReward(int rewardGUID)
    {
        S_Reward_Tmp rewardTmp = GameDataDB.RewardDB.GetData(rewardGUID);
        if (rewardTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到獎勵樣版! rewardGUID:" + rewardGUID);
            return;
        }
        // The item block is shown and the wear block hidden only after the reward UI is filled.
        SetRewardUI(rewardTmp);
        m_ItemGO.SetActive(true);
        m_WearGO.SetActive(false);
    }
    //------------------------------------------------------    
    /// <summary>
    /// 淡入淡出開關
    /// </summary>
    /// <param name="sw"></param>
    public void ShowSwitch(bool sw)
    {
        //拖曳區塊切換
        if (m_DragAreaGO != null)
        {
            // The drag area switches immediately, while the panels fade over time in Update.
            m_DragAreaGO.SetActive(sw);
        }
        //-------
        //關閉
        if (sw == false)
        {
            m_TargetAlpha = 0.0f;
        }
        //開啟
        else if (sw == true)
        {
            m_TargetAlpha = 1f;
        }
    }
    //------------------------------------------------------
    /// <summary>
    /// 淡入淡出目標值更新方法
    /// </summary>
    void Update()
    {
        if (Mathf.Approximately(m_CurrAlpha, m_TargetAlpha) == false)
        {
            if (m_CurrAlpha < m_TargetAlpha)
            {
                // At 1 per second, a full fade takes 1 s. Overshoot is clamped so that
                // Approximately ends the updates.
                m_CurrAlpha += Time.deltaTime * 1f;
                if (m_CurrAlpha >= m_TargetAlpha)
                {
                    m_CurrAlpha = m_TargetAlpha;
                }
                SetAlpha(m_CurrAlpha);
            }
            else
            {
                m_CurrAlpha -= Time.deltaTime * 1f;
                if (m_CurrAlpha <= m_TargetAlpha)
                {
                    m_CurrAlpha = m_TargetAlpha;
                }
                SetAlpha(m_CurrAlpha);
            }
        }
    }
    //------------------------------------------------------    
    /// <summary>
    /// 設置淡入淡出值
    /// </summary>
    /// <param name="alpha"></param>
    void SetAlpha(float alpha)
    {
        if (m_UIPanels != null)
        {
            for (int i = 0; i < m_UIPanels.Length; i++)
            {
                if (m_UIPanels[i] != null)
                {
                    m_UIPanels[i].alpha = alpha;
                }
            }
        }
    }
    //------------------------------------------------------
    /// <summary>
    /// 移除所有服裝名稱物件
    /// </summary>
    void ClearNameBox()
    {
        if (m_AllNameBoxGOs == null) return;
        for (int i = 0; i < m_AllNameBoxGOs.Count; i++)
        {
            if (m_AllNameBoxGOs[i] != null)
            {
                Destroy(m_AllNameBoxGOs[i]);
            }
        }
        // The list is dropped after its rows are destroyed, and SetInformation then creates a
        // fresh one.
        m_AllNameBoxGOs = null;
    }
    //------------------------------------------------------
    /// <summary>
    /// 取得服裝名稱
    /// </summary>
    /// <param name="clothesGUID">服裝GUID</param>
    /// <param name="index">生成物件位置</param>
    /// <returns></returns>
    GameObject GetNameBox(int clothesGUID, int index)
    {
        // Returns null and creates nothing when the prefab is missing, the GUID is 0 or no clothes
        // template exists. Callers then do not advance the row position.
        if (m_NameBoxPrefab == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置名稱物件預製物參照!" + clothesGUID);
            return null;
        }
        //---------
        if (clothesGUID == 0) return null;
        //---------
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesGUID);
        if (clothesTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到服裝樣版:" + clothesGUID);
            return null;
        }
        //---------
        GameObject go = Instantiate(m_NameBoxPrefab) as GameObject;
        // The copy goes under the prefab's own parent at unit scale, 44 units lower per row; for
        // example, row 2 sits at the prefab's position plus (0, -88, 0).
        go.transform.parent = m_NameBoxPrefab.transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = m_NameBoxPrefab.transform.localPosition + new Vector3(0, -1 * index * 44, 0);
        // Each copy is activated here whatever the prefab's own active state is.
        go.SetActive(true);
        UILabel lb = go.GetComponentInChildren<UILabel>();
        if (lb != null)
        {
            lb.text = clothesTmp.Name;
        }
        //---------
        bool got = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesGUID);
        go.GetComponentsInChildren<UISprite>()[0].enabled = got;
        go.GetComponentsInChildren<UISprite>()[1].gameObject.SetActive(got);
        if (lb != null)
        {
            lb.color = (got) ? (Color.white) : (Color.gray);
        }
        // A single missing piece is enough to mark the whole suit as not collected.
        if (got == false)
        {
            m_Collected = false;
        }
        //---------
        return go;
    }
    //------------------------------------------------------
    /// <summary>
    /// 組合數值文句
    /// </summary>
    /// <param name="AbilityType"></param>
    /// <param name="AbilityValue"></param>
    /// <returns></returns>
    string GetValueStr(int AbilityType, int AbilityValue)
    {
        // Non-positive values and ability types with no word give an empty string, which callers
        // treat as no bonus. Otherwise the result is the word, "+" and the value; a value of 15
        // gives the word followed by "+15".
        if (AbilityValue <= 0)
        {
            return string.Empty;
        }
        //------------------
        string val = S_Ability.GetAbilityWord((ENUM_AbilityType)AbilityType);
        if (string.IsNullOrEmpty(val))
        {
            return string.Empty;
        }
        //------------------
        return val + "+" + AbilityValue;
        //------------------
    }
    //------------------------------------------------------
    /// <summary>
    /// 獲取套裝獎勵
    /// </summary>
    public void OnClickGetReward()
    {
        // Claiming is refused with a confirm window until every clothes piece is owned; otherwise
        // the suit system handles the claim for the current template.
        if (m_Collected == false)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Suit_NotYetCollected);
            return;
        }
        //---------
        SWDApplication.instance.suitSystem.OnClickGetReward(m_CurrSuitTmp);
    }
    //------------------------------------------------------
    /// <summary>
    /// 穿戴套裝
    /// </summary>
    public void OnClickWear()
    {
        SWDApplication.instance.suitSystem.OnClickWear(m_CurrSuitTmp);
    }
    //------------------------------------------------------
    /// <summary>
    /// 設置獎勵UI實例內容
    /// </summary>
    /// <param name="rewardTmp">獎勵樣版</param>
    void SetRewardUI(S_Reward_Tmp rewardTmp)
    {
        // Reward kinds are checked in a fixed order: clothes, diamond, AP, exp, item, money. Only
        // the first one set is shown, so a reward with several parts displays just one. If the
        // clothes template is missing, the checks continue with the other kinds.
        if (rewardTmp == null) return;
        //--------
        //服裝
        if (rewardTmp.ClothesGUID > 0)
        {
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);
            if (tmp != null)
            {
                UIAtlas uIA = ResourceManager.Instance.GetUI(tmp.IconAtlas);
                if (uIA != null)
                {
                    // The clothes icon is the first atlas sprite whose name contains IconPath;
                    // with no match, the sprite name stays empty. Clothes icons use size 119,
                    // items 80 and currency 56.
                    string sprName = string.Empty;
                    BetterList<string> aSpr = null;
                    if (uIA != null)
                    {
                        aSpr = uIA.GetListOfSprites();
                    }
                    if (aSpr != null)
                    {
                        for (int i = 0; i < aSpr.size; i++)
                        {
                            if (aSpr[i].Contains(tmp.IconPath))
                            {
                                sprName = aSpr[i];
                                break;
                            }
                        }
                    }
                    SetItemICON(sprName, uIA, 119);
                }
                // The name is set even when the atlas fails to load, and the return stops any
                // other reward kind from overwriting it.
                SetItemName(tmp.Name);
                return;
            }
        }
        //--------
        //鑽石
        if (rewardTmp.Diamond > 0)
        {
            UIAtlas uIA = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(5) + " x " + rewardTmp.Diamond);
            SetItemICON("Icon_Gem", uIA, 56);
            return;
        }
        //--------
        //活力
        if (rewardTmp.AP > 0)
        {
            UIAtlas uIA = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(6) + " x " + rewardTmp.AP);
            SetItemICON("Icon_Energy", uIA, 56);
            return;
        }
        //--------
        //經驗值
        if (rewardTmp.Exp > 0)
        {
            UIAtlas uIA = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemICON("Icon_Exp", uIA, 56);
            // The exp line is prefixed with the S_Savvy word for the reward's ExpType.
            string o = S_Savvy.GetSavvyWord(rewardTmp.ExpType);
            SetItemName(o + SentenceManager.GetSystemSentence(7) + " x " + rewardTmp.Exp);
            return;
        }
        //--------
        //道具
        if (rewardTmp.ItemGUID > 0)
        {
            S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
            UIAtlas uIA = ResourceManager.Instance.GetUI(tmp.IconAtlas);
            SetItemICON(tmp.IconSprite, uIA, 80);
            SetItemName(tmp.Name);
            return;
        }
        //--------
        //金幣
        if (rewardTmp.Money > 0)
        {
            UIAtlas uIA = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(4) + " x " + rewardTmp.Money);
            SetItemICON("Icon_Money", uIA, 56);
            return;
        }
        //--------
    }
    //------------------------------------------------------
    /// <summary>
    /// 設置物品圖示實例內容
    /// </summary>
    /// <param name="sprName">圖層名稱</param>
    /// <param name="uiAt">圖層實例參照</param>
    /// <param name="size">寬高值</param>
    void SetItemICON(string sprName, UIAtlas uiAt = null, int size = 56)
    {
        if (m_UISprItem != null)
        {
            // A null atlas keeps the sprite's current atlas; only the name and the square size
            // change.
            if (uiAt != null)
            {
                m_UISprItem.atlas = uiAt;
            }
            m_UISprItem.spriteName = sprName;
            m_UISprItem.width = size;
            m_UISprItem.height = size;
        }
    }
    //------------------------------------------------------
    /// <summary>
    /// 設置物品名稱實例內容
    /// </summary>
    /// <param name="text">物品名稱</param>
    void SetItemName(string text)
    {
        if (m_UILabItemName != null)
        {
            m_UILabItemName.text = text;
        }
    }
    //------------------------------------------------------
    /// <summary>
    /// 取得UIAtlas
    /// </summary>
    /// <param name="group">服裝群組</param>
    /// <returns>服裝UIAtlas實例</returns>
    UIAtlas GetUIAtlas(ENUM_ClothesGroup group)
    {
        // Each listed clothes group maps to an atlas by a fixed resource name; any other group
        // gives null.
        switch (group)
        {
            case ENUM_ClothesGroup.ENUM_ClothesGroup_0:
                return ResourceManager.Instance.GetUI("0_UpperBody");
            case ENUM_ClothesGroup.ENUM_ClothesGroup_1:
                return ResourceManager.Instance.GetUI("1_Body");
            case ENUM_ClothesGroup.ENUM_ClothesGroup_2:
                return ResourceManager.Instance.GetUI("2_Shoes");
            case ENUM_ClothesGroup.ENUM_ClothesGroup_3:
                return ResourceManager.Instance.GetUI("3_Accessory");
            case ENUM_ClothesGroup.ENUM_ClothesGroup_4:
                return ResourceManager.Instance.GetUI("4_Jewwlry");
        }
        return null;
    }
    //-----------------------------------------------------
    /// <summary>
    /// 獲得礼包成功
    /// </summary>
    public void GetRewardSuccess()
    {
        //--------
        m_Got = true;
        // After m_Got is set, the panel shows the wear block instead of the reward.
        m_ItemGO.SetActive(false);
        m_WearGO.SetActive(true);
        ShowMessage();
        //--------
    }
    //-----------------------------------------------------
    /// <summary>
    /// 對話視窗
    /// </summary>
    void ShowMessage()
    {
        // The message is a system sentence, a new line, then the non-empty bonus strings two per
        // line. Each bonus is followed by ", ", except every second one, which is followed by a
        // new line. With bonuses A, B and C the tail reads "A, B" on one line and then "C, ".
        string words = SentenceManager.GetSystemSentence(1283);
        if (m_CurrSuitTmp != null)
        {
            words += "\n";
            int i = 0;
            string p1 = GetValueStr(m_CurrSuitTmp.AbilityType1, m_CurrSuitTmp.AbilityValue1);
            if (!string.IsNullOrEmpty(p1))
            {
                words += p1;
                i++;
                if (i % 2 == 0)
                {
                    words += "\n";
                    i = 0;
                }
                else
                {
                    words += ", ";
                }
            }
            p1 = GetValueStr(m_CurrSuitTmp.AbilityType2, m_CurrSuitTmp.AbilityValue2);
            if (!string.IsNullOrEmpty(p1))
            {
                words += p1;
                i++;
                if (i % 2 == 0)
                {
                    words += "\n";
                    i = 0;
                }
                else
                {
                    words += ", ";
                }
            }
            p1 = GetValueStr(m_CurrSuitTmp.AbilityType3, m_CurrSuitTmp.AbilityValue3);
            if (!string.IsNullOrEmpty(p1))
            {
                words += p1;
                i++;
                if (i % 2 == 0)
                {
                    words += "\n";
                    i = 0;
                }
                else
                {
                    words += ", ";
                }
            }
            p1 = GetValueStr(m_CurrSuitTmp.AbilityType4, m_CurrSuitTmp.AbilityValue4);
            if (!string.IsNullOrEmpty(p1))
            {
                words += p1;
                i++;
                if (i % 2 == 0)
                {
                    words += "\n";
                    i = 0;
                }
                else
                {
                    words += ", ";
                }
            }
        }
        SWDApplication.instance.ShowConfirmWindow(words);
    }
    #endregion
}
