/*
 * Runs the VIP info panel: it shows the player's VIP level and experience progress, and it pages
 * through per-level benefit lists. IntitalVipInfo reads the live level and calls SetupVipRulelist
 * for it, then fills the experience bar from the template that call loaded into vipLevelTmp, so
 * that order matters. SetupVipRulelist rebuilds the rule rows by cloning a template row, fills the
 * five reward boxes and sets the claim button; paging and a successful claim call it again for
 * another level or for the same one. Update polls every fifth frame and reinitializes when the
 * level or experience changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIP_VipInfoManager : MonoBehaviour{

    public UILabel currentVip;
    public UIProgressBar currentExp;
    public UILabel expValue;

    public UILabel tipTitle;
    public GameObject ruleItem;

    /// <summary>
    /// Clones made by AddRuleItem and AddRuleItemForLoginItem; they are destroyed and cleared on
    /// every rebuild that finds a template.
    /// </summary>
    private List<GameObject> ruleItemList = new List<GameObject>();

    /// <summary>
    /// Only the y component is used: row n sits itemOffset.y times n from the template row.
    /// </summary>
    public Vector2 itemOffset;

    public GameObject pageUp;

    public GameObject pageDown;

    /// <summary>
    /// Template of the level last loaded by SetupVipRulelist, shared by the rule list, the rewards
    /// and the experience bar.
    /// </summary>
    private S_VipLevel_Tmp vipLevelTmp;

    private int currentVipLevel;
    /// <summary>
    /// Cached so Update can detect a change in level or experience.
    /// </summary>
    private int currentVipExp;

    /// <summary>
    /// Row counter used for positioning; set back to 0 at the start of each rebuild.
    /// </summary>
    private int listCount;

    /// <summary>
    /// VIP level whose page is shown; it is also the level sent when claiming a reward.
    /// </summary>
    private int currentPage;

    /// <summary>
    /// Set in Awake to the most recently awakened panel.
    /// </summary>
    public static VIP_VipInfoManager instance
    {
        get;
        private set;
    }

    #region VIP獎勵
    //---------------------
    [SerializeField]
    	private UIGrid		m_Grid;

    [SerializeField]
    	private List<VIP_VipRewardBox>	m_AllRewardBoxs;

    [SerializeField]
    	private Collider		m_ColGetButton;

    [SerializeField]
        private UILabel     m_UILabGetButton;

    [SerializeField]
        private UILabel     m_UILabSpendTip;
    //---------------------
    #endregion

    #region 生命週期

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        IntitalVipInfo();
    }

    void IntitalVipInfo()
    {
        currentVipLevel = SWDApplication.instance.roleSystem.GetVIPLevel();

        currentVip.text = currentVipLevel.ToString();

        SetupVipRulelist(currentVipLevel);

        // Null when no template has been loaded, for example when the level has no record; the
        // text and bar are then cleared and the spend tip is not set.
        if (vipLevelTmp == null)
        {
            expValue.text = string.Empty;

            currentExp.value = 0;
            return;
        }

        int prVipExp = S_VipLevel_Tmp.GetNextExp( currentVipLevel - 1 );

        // Progress is current experience over the template's Exp, so 150 of 300 gives the text
        // 150/300 and a bar value of 0.5.
        currentVipExp = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipExp;

        int totalVipExp = 0;

        totalVipExp = vipLevelTmp.Exp;

        expValue.text = currentVipExp + "/" + totalVipExp;

        currentExp.value = (float)currentVipExp / (float)totalVipExp;

        // Fills the spend tip by formatting a system sentence with a defined integer value.
        SetSpendTip ( string.Format ( SentenceManager.GetSystemSentence (22117) , SentenceManager.GetDefineValueInt ( 1501 ) ) );
    }

    void Update()
    {
        // Polls every fifth frame. When the level or experience differs from the cached values,
        // the whole panel is rebuilt for the current level, which also resets any page the player
        // moved to.
        if (Time.frameCount % 5 == 0)
        {
            if (currentVipLevel != SWDApplication.instance.roleSystem.GetVIPLevel()
                ||
                currentVipExp != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipExp)
            {
                IntitalVipInfo();
            }
        }
    }

    #endregion

    #region 方法

    /// <summary>
    /// Rebuilds one level's page: rule rows, page arrows, reward boxes and the claim button. It
    /// returns early for a negative level or one with no template.
    /// </summary>
    void SetupVipRulelist(int vipLevel)
    {
        //若玩家目前VIP等級小於0的話不繼續執行後面程序        
        if (vipLevel < 0)
        {
            return;
        }

        // Reset before any row is added so the first new row sits at the template's position.
        listCount = 0;        

        //讀取VIP等級
        if (vipLevel >= SentenceManager.GetDefineValueInt(14))
            vipLevel = SentenceManager.GetDefineValueInt(14);

        // Levels at or above the defined cap are clamped to it, so the template, page and claim
        // checks all use the capped level.
        vipLevelTmp = GameDataDB.VipLevelDB.GetData(vipLevel);

        if (vipLevelTmp == null)
        {
            return;
        }

        //刪除全部
        for (int index = 0; index < ruleItemList.Count; index++)
        {
            // Unity defers the actual destruction to the end of the frame; the list is cleared
            // right after, so these rows are no longer tracked.
            DestroyObject(ruleItemList[index]);
        }

        ruleItemList.Clear();
        //刪除全部

        //設定等級提示
        tipTitle.text = SentenceManager.GetSystemSentence(152) + vipLevel.ToString() + SentenceManager.GetSystemSentence(145);

        #region 設定規則內容
        //探班
        int buyAPCountInt = vipLevelTmp.BuyApCount;
        // Each benefit adds a row only when its value is above 0, so rows keep this fixed order
        // with zero-valued benefits skipped; the value is formatted into that row's sentence.
        if (vipLevelTmp.BuyApCount > 0)
        {
            AddRuleItem(buyAPCountInt, 22001);
        }

        //動員令增加數量
        int availableTimesInt = vipLevelTmp.BattleTimes;
        if (vipLevelTmp.BattleTimes > 0)
        {
            AddRuleItem(availableTimesInt, 22002);
        }

        //探班可選時間
        int visitTimeCountInt = vipLevelTmp.VisitRewardTimes;
        if (vipLevelTmp.VisitRewardTimes > 0)
        {
            AddRuleItem(visitTimeCountInt, 22003);
        }

        //提升動員令刷新次數
        int resetTimesInt = vipLevelTmp.ResetRule_Battle;
        if (vipLevelTmp.ResetRule_Battle > 0)
        {
            AddRuleItem(resetTimesInt, 22004);
        }

        //提升商品刷新次數
        int itemRefreshInt = vipLevelTmp.ResetRule_Goods;
        if (vipLevelTmp.ResetRule_Goods > 0)
        {
            AddRuleItem(itemRefreshInt, 22005);
        }

        //提升商品刷新次數
        int itemRefreshInt2 = vipLevelTmp.ResetRule_Goods2;
        if ( vipLevelTmp.ResetRule_Goods2 > 0 )
        {
            AddRuleItem ( itemRefreshInt2 , 22020 );
        }

        //提升經紀人去電次數
        int writeRefreshInt = vipLevelTmp.ResetRule_TakeNotice;
        if (vipLevelTmp.ResetRule_TakeNotice > 0)
        {
            AddRuleItem(writeRefreshInt, 22011);
        }

        //提升經紀人去電次數
        int writeRefreshInt2 = vipLevelTmp.ResetRule_TakeFans;
        if ( vipLevelTmp.ResetRule_TakeFans > 0 )
        {
            AddRuleItem ( writeRefreshInt2 , 22019 );
        }

        //增加好友數量上限
        int friendMaxInt = vipLevelTmp.RoleLevel_MaxFriend;
        if (vipLevelTmp.RoleLevel_MaxFriend > 0)
        {
            AddRuleItem(friendMaxInt, 22006);
        }

        //增加體力上限
        int roleAPMaxInt = vipLevelTmp.RoleLevel_MaxAP;
        if (vipLevelTmp.RoleLevel_MaxAP > 0)
        {
            AddRuleItem(roleAPMaxInt, 22007);
        }

        //戰鬥星星評等加成
        int starBounsInt = vipLevelTmp.BattleBonus;
        if (vipLevelTmp.BattleBonus > 0)
        {
            AddRuleItem(starBounsInt, 22008);
        }

        //錢財工作的加成
        int moneyBounsInt = vipLevelTmp.WageBonus;
        if (vipLevelTmp.WageBonus > 0)
        {
            AddRuleItem(moneyBounsInt, 22009);
        }

        //增加套装储存上限
        int suitMaxInt = vipLevelTmp.MaxOutfitStorage;
        if (vipLevelTmp.MaxOutfitStorage > 0)
        {
            AddRuleItem(suitMaxInt, 22017);
        }

        //增加搭配储存上限
        int outfitMaxInt = vipLevelTmp.MaxWearStorage;
        if (vipLevelTmp.MaxWearStorage > 0)
        {
            AddRuleItem(outfitMaxInt, 22018);
        }

        //增加衣服储存上限
        int clothMaxInt = vipLevelTmp.MaxClothesCount;
        if (vipLevelTmp.MaxClothesCount > 0)
        {
            AddRuleItem(clothMaxInt, 22021);
        }

        //可帶入道具1
        if(vipLevelTmp.LoginItemCount_0 > 0)
            AddRuleItemForLoginItem(vipLevelTmp.LoginItemCount_0, 1520, 22012);
        //可帶入道具2
        if (vipLevelTmp.LoginItemCount_1 > 0)
            AddRuleItemForLoginItem(vipLevelTmp.LoginItemCount_1, 1521, 22013);
        //可帶入道具3
        if (vipLevelTmp.LoginItemCount_2 > 0)
            AddRuleItemForLoginItem(vipLevelTmp.LoginItemCount_2, 1522, 22014);
        //可帶入道具4
        if (vipLevelTmp.LoginItemCount_3 > 0)
            AddRuleItemForLoginItem(vipLevelTmp.LoginItemCount_3, 1523, 22015);
        //可帶入道具5
        if (vipLevelTmp.LoginItemCount_4 > 0)
            AddRuleItemForLoginItem(vipLevelTmp.LoginItemCount_4, 1524, 22016);
        #endregion

        //設定Page資訊
        currentPage = vipLevel;

        // Page up is hidden at level 0. Page down is hidden from the last index of the level table
        // onward, so with 16 records it is hidden at page 15.
        if (currentPage <= 0)
        {
            pageUp.SetActive(false);
        }
        else
        {
            pageUp.SetActive(true);
        }

        if (currentPage >= GameDataDB.VipLevelDB.GetDataDictionary().Count - 1)
        {
            pageDown.SetActive(false);
        }
        else
        {
            pageDown.SetActive(true);
        }
        //設定Page資訊

        #region 新增會員獎勵
        //---------------------------
        if (m_AllRewardBoxs == null)
            return;
        else if (m_AllRewardBoxs.Count < 5)
            return;

        // Reached only with at least five boxes assigned; otherwise the rewards and the claim
        // button are left as they were.
        SetReward(vipLevelTmp);

        // Makes boxes 0 to 4 the first five children, in reward order, before the grid
        // repositions.
        m_AllRewardBoxs[0].transform.SetSiblingIndex(0);
        m_AllRewardBoxs[1].transform.SetSiblingIndex(1);
        m_AllRewardBoxs[2].transform.SetSiblingIndex(2);
        m_AllRewardBoxs[3].transform.SetSiblingIndex(3);
        m_AllRewardBoxs[4].transform.SetSiblingIndex(4);

        if (m_Grid != null)
            m_Grid.Reposition();

        //--------------------------
        #endregion

        #region 設定領取按鈕
        bool opSw = !SWDApplication.instance.roleSystem.CheckVipRewardGot ( vipLevel );

        // The collider is enabled only while this level's reward is unclaimed.
        SetGetButtonOperaSwitch( opSw );

        // The button object is shown only when the player's live level reaches the viewed level,
        // so higher pages show no claim button. This runs after SetGetButtonOperaSwitch
        // reactivated the object, so it decides the final visibility.
        bool goSw = SWDApplication.instance.roleSystem.GetVIPLevel () >= vipLevel;

        SetGetButtonGOSwitch ( goSw );

        bool isGot = SWDApplication.instance.roleSystem.CheckVipRewardGot ( vipLevel );

        SetGetButtonText ( SentenceManager.GetSystemSentence ( isGot ? 19 : 10 ) );
        #endregion
    }

    /// <summary>
    /// 增加一條規則訊息
    /// </summary>
    /// <param name="ruleInt"></param>
    void AddRuleItem(int ruleInt, int sentenceID)
    {
        // Clones the template row under the template's parent, offset by listCount rows: with an
        // offset y of -40, the third row (listCount 2) sits 80 units below the template.
        GameObject tempRuleItem = Instantiate(ruleItem) as GameObject;

        if (tempRuleItem == null)
        {
            return;
        }

        tempRuleItem.transform.parent = ruleItem.transform.parent;
        // Assigning transform.parent keeps the world transform, so the local scale is set to 1
        // afterwards.
        tempRuleItem.transform.localScale = new Vector3(1, 1, 1);

        tempRuleItem.transform.localPosition = new Vector3(ruleItem.transform.localPosition.x, ruleItem.transform.localPosition.y + itemOffset.y * listCount, ruleItem.transform.localPosition.z);

        VIP_VipItemInfo vipItemInfo;
        vipItemInfo = tempRuleItem.GetComponent<VIP_VipItemInfo>();

        if (vipItemInfo != null)
        {
            string vipInfoContent = string.Format(SentenceManager.GetSystemSentence(sentenceID), ruleInt);

            vipItemInfo.SetVipInfoContent(vipInfoContent);
        }

        // The clone is activated explicitly, since it copies the template's active state.
        tempRuleItem.SetActive(true);

        ruleItemList.Add(tempRuleItem);

        // Incremented for every row added, including rows whose text could not be set.
        listCount += 1;
    }

    /// <summary>
    /// 增加一條限時式道具VIP規則訊息
    /// </summary>
    /// <param name="ruleInt"></param>
    void AddRuleItemForLoginItem(int itemCount, int defineID, int sentenceID)
    {
        GameObject tempRuleItem = Instantiate(ruleItem) as GameObject;

        if (tempRuleItem == null)
        {
            return;
        }

        tempRuleItem.transform.parent = ruleItem.transform.parent;
        tempRuleItem.transform.localScale = new Vector3(1, 1, 1);

        tempRuleItem.transform.localPosition = new Vector3(ruleItem.transform.localPosition.x, ruleItem.transform.localPosition.y + itemOffset.y * listCount, ruleItem.transform.localPosition.z);

        VIP_VipItemInfo vipItemInfo;
        vipItemInfo = tempRuleItem.GetComponent<VIP_VipItemInfo>();

        if (vipItemInfo != null)
        {
            // The define value with this ID holds an item template ID. If either lookup fails, the
            // row is still added with the template's text.
            S_DefineValueInt_Tmp defineDB = GameDataDB.DefineValueIntDB.GetData(defineID);

            if (defineDB != null)
            {
                S_Item_Tmp itemDB = GameDataDB.ItemDB.GetData(defineDB.ValueInt);

                if (itemDB != null)
                {
                    string vipInfoContent = string.Format(SentenceManager.GetSystemSentence(sentenceID), itemDB.Name, itemCount);

                    vipItemInfo.SetVipInfoContent(vipInfoContent);
                }
            }
        }

        tempRuleItem.SetActive(true);

        ruleItemList.Add(tempRuleItem);

        listCount += 1;
    }

    //關閉VIP資訊面板
    public void CloseVipInfoUI()
    {
        // Closing is handed to the VIP system.
        SWDApplication.instance.vipSystem.RemoveVipInfoUI();
    }

    /// <summary>
    /// 上一頁
    /// </summary>
    public void VipRulePageUp()
    {
        // A call at page 0 passes -1, which SetupVipRulelist rejects at once, so the page does not
        // change.
        if (currentPage >= 0)
        {
            SetupVipRulelist(currentPage - 1);
        }
    }

    /// <summary>
    /// 下一頁
    /// </summary>
    public void VipRulePageDown()
    {
        SortedDictionary<string, S_VipLevel_Tmp> tempDic
            = GameDataDB.VipLevelDB.GetDataDictionary();

        // Requests the next level while currentPage is below the table size. The target is then
        // clamped to the defined cap, and if no template is found nothing is rebuilt and
        // currentPage stays the same.
        if (currentPage < tempDic.Count)
        {
            SetupVipRulelist(currentPage + 1);
        }
    }

    /// <summary>
    /// 設定會員獎勵
    /// </summary>
    void SetReward(S_VipLevel_Tmp vipLevelTmp)
    {
        // Each of the five boxes gets its matching type, GUID and count; a box hides itself when
        // its count is 0 or when no handler matches.
        if (vipLevelTmp == null)
        {
            return;
        }

        if (m_AllRewardBoxs == null)
            return;
        else if (m_AllRewardBoxs.Count < 5)
            return;

        m_AllRewardBoxs[0].SetReward(
            vipLevelTmp.VipGift_Type_0,
            vipLevelTmp.VipGift_Guid_0,
            vipLevelTmp.VipGift_Count_0);

        m_AllRewardBoxs[1].SetReward(
            vipLevelTmp.VipGift_Type_1,
            vipLevelTmp.VipGift_Guid_1,
            vipLevelTmp.VipGift_Count_1);

        m_AllRewardBoxs[2].SetReward(
            vipLevelTmp.VipGift_Type_2,
            vipLevelTmp.VipGift_Guid_2,
            vipLevelTmp.VipGift_Count_2);

        m_AllRewardBoxs[3].SetReward(
            vipLevelTmp.VipGift_Type_3,
            vipLevelTmp.VipGift_Guid_3,
            vipLevelTmp.VipGift_Count_3);

        m_AllRewardBoxs[4].SetReward(
            vipLevelTmp.VipGift_Type_4,
            vipLevelTmp.VipGift_Guid_4,
            vipLevelTmp.VipGift_Count_4);
    }

    void SetGetButtonOperaSwitch(bool enable)
    {
        if (m_ColGetButton == null)
            return;

        m_ColGetButton.enabled = enable;

        //為了立即反應按鈕明暗
        //先解除啟動(這樣也解除觸控回饋螢幕亮暗)
        m_ColGetButton.gameObject.SetActive(false);
        //再正式從停用回復為啟動
        m_ColGetButton.gameObject.SetActive(true);
    }

    void SetGetButtonGOSwitch(bool sw)
    {
        if (m_ColGetButton != null)
            m_ColGetButton.gameObject.SetActive(sw);
    }

    void SetGetButtonText(string text)
    {
        if (m_UILabGetButton != null)
            m_UILabGetButton.text = text;
    }

    //-------------RPC----------------
    public void OnClickGet()
    {
        // Claims the reward of the level on the current page, which may be below the player's
        // level.
        JsonSlot_Reward.GetVIPReward(currentPage);
    }

    /// <summary>
    /// Rebuilds the same page so the claim button shows the new claimed state.
    /// </summary>
    public void OnGetSuccess()
    {
        SetupVipRulelist(currentPage);
    }

    #endregion

    /// <summary>
    /// The check skips the update when no label is assigned.
    /// </summary>
    void SetSpendTip ( string text )
    {
        if ( m_UILabSpendTip )
        {
            m_UILabSpendTip.text = text;
        }
    }
}
