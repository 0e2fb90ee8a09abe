/*
 * Runs the star agency screen as a hub. It keeps one GameObject per panel type in a dictionary,
 * shows the panel that matches a requested type and hides the rest. It picks the first panel from
 * the player's agency membership. It also passes results to the invest, notice, shop, rank, reward
 * and raise panels through their components. The rank, reward and visit flows keep small pieces of
 * state here that later calls read: the refresh flag, the stored reward data and the visiting
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarAgencyManager : MonoBehaviour 
{
    public GameObject agencyListPanel;
    public GameObject agencyLobbyPanel;
    public GameObject agencyInfoPanel;
    public GameObject agencyNoticePanel;
    public GameObject agencyInvestPanel;
    public GameObject agencyShoppingMallPanel;
    public GameObject agencyMemberPanel;
    public GameObject agencyRaisePanel;
    public GameObject agencyRankPanel;
    public GameObject agencyRewardPanel;

    /// <summary>
    /// Filled in Start, so an OpenAgencyPanel call made before Start finds no entries and changes
    /// nothing.
    /// </summary>
    Dictionary<int, GameObject> panelDic = new Dictionary<int, GameObject>();
    S_StarAgency_Tmp starAgencyTmp;
    /// <summary>
    /// True from the visit request in Onvisit until OnVisitFinishedHandler runs; IsVist exposes it.
    /// </summary>
    bool m_IsVist = false;
    /// <summary>
    /// Created on the first SetRewardData call and reused after that. While it is null,
    /// OpenGetReward always falls back to the lobby.
    /// </summary>
    LastWeekRewardData rewardData;
    int m_LoginDate;
    int m_OpenTimes;
    /// <summary>
    /// Set false by GetRankData and true by RefreshRankData. OpenRank reads it to choose between
    /// opening the rank panel and only moving the page focus.
    /// </summary>
    bool m_IsRefreshPage = false;                               //页面是否已经开启
    private StarAgencyRaise m_Raise;

    void Awake()
    {
        // Cached once here. If the raise panel has no StarAgencyRaise component this stays null,
        // and the four raise methods below do nothing.
        m_Raise = agencyRaisePanel.GetComponent<StarAgencyRaise>();
    }

    void Start ()
    {
        // Dictionary.Add throws on a duplicate key, so each panel type must cast to a distinct
        // integer, the same cast OpenAgencyPanel compares against.
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyList, agencyListPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyLobby, agencyLobbyPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyInfo, agencyInfoPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyNotice, agencyNoticePanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyInvest, agencyInvestPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyShoppingMall, agencyShoppingMallPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyMember, agencyMemberPanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyRaise, agencyRaisePanel);
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyRank, agencyRankPanel);   
        panelDic.Add((int)ENUM_StarAgencyPanelType.StarAgencyReward, agencyRewardPanel);      
     
        starAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());
        // A player whose agency ID finds no data is shown the agency list to choose from.
        if(starAgencyTmp == null)
        {
            OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyList);
        }
        else
        {
            // A pending notice contact opens the notice panel directly, through the manager
            // reference held by starAgencySystem. Otherwise the agency view is requested through
            // JsonSlot_StarAgency and no panel is switched here.
            if (SWDApplication.instance.starAgencySystem.NoticeContacting)
            {
                SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyNotice);
            }
            else
            {
                JsonSlot_StarAgency.ViewStarAgency(SWDApplication.instance.roleSystem.GetStarAgency());
            }
        }
	}

    public void OpenInfo()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyInfo);
    }

    public void OpenMember()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyMember);
    }

    public void OpenInvest()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyInvest);
    }

    public void OpenShoppingMall()
    {
        // starAgencyTmp is looked up again if Start found nothing, so an agency joined after Start
        // is picked up. Without any agency the store request is not sent.
        if (starAgencyTmp == null)
        {
            starAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());
        }
        if (starAgencyTmp == null)
        {
            return;
        }

        // Only requests the store data and opens no panel; the mall panel is shown by
        // ShowShoppingMallList.
        JsonSlot_Store.GoodsStoreData(0, ENUM_GoodsStoreType.ENUM_ENUM_GoodsStoreType_StarAgency);
    }

    public void OpenNotice()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyNotice);
    }

    public void OpenLobby()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyLobby);
    }

    public void CloseAgencyUI()
    {
        // Both contact flags are cleared before the UI is removed, so the next Start does not jump
        // straight to the notice panel.
        SWDApplication.instance.noticeSystem.ConatctingNotice = 0;
        SWDApplication.instance.starAgencySystem.NoticeContacting = false;
        SWDApplication.instance.starAgencySystem.RemoveCompanyUI();
    }

    public void OpenAgencyList()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyList);
    }

    public void CloseAgencyList()
    {
        // Closing the list leaves the whole screen when the player has no agency, and returns to
        // the info panel otherwise.
        if(GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency()) == null)
        {
            CloseAgencyUI();
        }
        else
        {
            OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyInfo);
        }
    }

    public void TerminationContract()
    {
        // The diamond count is compared with the integer in DefineValueIntDB entry 1701. Below it,
        // only the shortage window opens; otherwise that same value is passed to the confirmation
        // window.
        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < GameDataDB.DefineValueIntDB.GetData(1701).ValueInt)
        {
            SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
            return;
        }
        SWDApplication.instance.ShowCheckWindow(CheckWindowType.LiftJoinStarAgency, GameDataDB.DefineValueIntDB.GetData(1701).ValueInt);
    }

    public void OpenGVG()
    {
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyGVG);
    }

    public void OpenAgencyPanel(ENUM_StarAgencyPanelType type)
    {
        // Every registered panel is switched: the one whose key equals the requested type is
        // activated and all others are deactivated. A type with no entry therefore leaves every
        // panel hidden.
        foreach (KeyValuePair<int, GameObject> pIterator in panelDic)
        {
            if (pIterator.Key == (int)type)
            {
                pIterator.Value.SetActive(true);
            }
            else
            {
                pIterator.Value.SetActive(false);
            }
        }
    }

    public void RefreshInvest(int investID)
    {
        StarAgencyInvest investManager = agencyInvestPanel.GetComponent<StarAgencyInvest>();
        if (investManager != null)
        {
            // The true flag and investID go to the invest panel's StarAgencyInvest. If that
            // component is missing, nothing is refreshed.
            investManager.RefreshAgencyItemInfo(true, investID);
        }
    }

    public void SetupNoticeList()
    {
        StarAgencyNotice noticeManager = agencyNoticePanel.GetComponent<StarAgencyNotice>();
        if (noticeManager != null)
        {
            noticeManager.SetupStarAgencyNoticeList();
        }
    }

    public void ShowShoppingMallList()
    {
        ShoppingMallManager shopManager = agencyShoppingMallPanel.GetComponent<ShoppingMallManager>();
        if (shopManager != null)
        {
            SWDApplication.instance.shoppingMallSystem.itemShopType = ENUM_ItemShopType.ENUM_ItemShopType_StarAgnecy;
            // The goods come from the store linked to the player's agency through
            // starAgencyTmp.GoodsStoreGUID.
            S_GoodsStore_Tmp storeTmp = GameDataDB.GoodsStoreDB.GetData(starAgencyTmp.GoodsStoreGUID);
            if (storeTmp != null)
            {
                shopManager.CreateGoodsItemList(storeTmp.GetGUID());
            }

            //首先检查商店是否有可以购买的商品
            S_GoodsStoreData shoppingMallData = SWDApplication.instance.shoppingMallSystem.GetGoodsStoreData(-1);
            if (shoppingMallData == null)   //没有可以购买的商品
            {
                return;
            }
            // Both lookups, with the keys -1 and -2, must succeed. A return from either check
            // skips the panel switch at the end, so the mall panel stays closed.
            S_GoodsStoreData recycleMallData = SWDApplication.instance.shoppingMallSystem.GetGoodsStoreData(-2);
            if (recycleMallData == null)    //没有可以回收的商品
            {
                return;
            }
            // The shop manager is set up for the agency shop type before the item list and the
            // max-buy data are applied to it.
            SWDApplication.instance.shoppingMallSystem.InitialManager(shopManager, ENUM_ItemShopType.ENUM_ItemShopType_StarAgnecy);
            shopManager.CreateShoppingMallItemList(shoppingMallData);
            shopManager.SetShoppingMallItemMaxBuy(recycleMallData);

        }
        // Also reached when the shop component is missing, in which case the panel opens without a
        // rebuilt list.
        OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyShoppingMall);
    }

    public void Onvisit(int iGUID)
    {
        // The flag is set before the visit request goes out, so IsVist reports true while the
        // reply is pending.
        m_IsVist = true;
        JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_StarAgency, iGUID, 0);
    }

    public void VisitRankRoom(S_VisitData data)
    {
        GameObject visitPrefab = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");
        if (visitPrefab != null)
        {
            GameObject visitGo = Instantiate(visitPrefab) as GameObject;
            VisitManager visitManager = visitGo.GetComponent<VisitManager>();
            if (visitManager != null)
            {
                // This screen and the player's avatar are hidden only once a VisitManager is
                // found. OnVisitFinishedHandler shows the screen again and restores the avatar
                // when the visit room calls it back.
                gameObject.SetActive(false);
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                visitManager.OpenVisitRoom(data, null, OnVisitFinishedHandler);
            }
        }
    }

    void OnVisitFinishedHandler(System.Object obj)
    {
        m_IsVist = false;
        gameObject.SetActive(true);
        ActivityTool.ResetOriginalAvatar(false);
    }

    public bool IsVist()
    {
        return m_IsVist;
    }

    public void GetRankData()
    {
        // A new rank request clears the refresh flag and asks for this week's page, so the next
        // OpenRank opens the rank panel.
        m_IsRefreshPage = false;
        StarAgencyRankUIManage rankManager = agencyRankPanel.GetComponent<StarAgencyRankUIManage>();
        rankManager.GetInformaion(StarAgencyRankPage.Page_Type.ThisWeek);
    }

    public void RefreshRankData(StarAgencyRankPage.Page_Type ieType)
    {
        m_IsRefreshPage = true;
        StarAgencyRankUIManage rankManager = agencyRankPanel.GetComponent<StarAgencyRankUIManage>();
        rankManager.GetInformaion(ieType);
    }

    public void OpenRank(ENUM_CompeteRankingDataType ieType)
    {
        StarAgencyRankUIManage rankManager = agencyRankPanel.GetComponent<StarAgencyRankUIManage>();
        rankManager.GetRnakData(ieType);

        // Example: after RefreshRankData(LastWeek) the flag is true, so a reply of type Last or
        // LastAll only moves the focus to the last-week page. After GetRankData the flag is false,
        // so the rank panel is opened instead. With the flag true, types other than these four
        // change neither.
        if (m_IsRefreshPage)
        {
            if (ieType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_LastAll || ieType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Last)
            {
                rankManager.SetPageFocus(StarAgencyRankPage.Page_Type.LastWeek);
            }
            else if (ieType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_NowAll || ieType == ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Now)
            {
                rankManager.SetPageFocus(StarAgencyRankPage.Page_Type.ThisWeek);
            }
        }
        else
        {
            OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyRank);
        }
    }

    public void OpenButtonLock()
    {
        StarAgencyRankUIManage rankManager = agencyRankPanel.GetComponent<StarAgencyRankUIManage>();
        if (rankManager != null)
        {
            rankManager.OpenButton();
        }
    }
   
    ///<summary>
    ///打开上周奖励页面
    ///</summary>
    public void OpenGetReward(ENUM_LastCompeteRewardState ie_Type)
    {
        // Any of these falls back to the lobby: no stored reward data, a state of already claimed
        // or no data, or function switch 28 reading 0.
        if (rewardData == null || ie_Type == ENUM_LastCompeteRewardState.ENUM_LastCompeteRewardState_AlreadyGet || ie_Type == ENUM_LastCompeteRewardState.ENUM_LastCompeteRewardState_NoData || GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_28) == 0)
        {
            OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyLobby);
            return;
        }

        // When the reward panel or its StarAgencyLastWeekReward component is missing, no panel is
        // switched at all.
        if (agencyRewardPanel != null)
        {
            StarAgencyLastWeekReward rewardManage = agencyRewardPanel.GetComponent<StarAgencyLastWeekReward>();
            if (rewardManage != null)
            {
                //判断是打开页面，还是到星社大厅
                if (rewardManage.Initial(rewardData))
                {
                    // The result of Initial decides the page: true shows the reward panel with the
                    // stored data, and false goes to the lobby.
                    OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyReward);
                }
                else
                {
                    OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyLobby);
                }
            }
        }
    }

    ///<summary>
    /// 设置领奖需要的数据
    ///</summary>
    public void SetRewardData(int iPersonalRankNo, int iScore, int iCompanyRank)
    {
        // Only one LastWeekRewardData is kept, and each call overwrites its three fields. This
        // must run before OpenGetReward for the reward page to be reachable.
        if (rewardData == null)
        {
            rewardData = new LastWeekRewardData();
        }
        rewardData.iRoleRank = iPersonalRankNo;
        rewardData.iScore = iScore;
        rewardData.sSARank = iCompanyRank;
    }

    private void SetDateAndTimes()
    {
        m_LoginDate = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.LoginBuyToWin);
        m_OpenTimes = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes);
        System.DateTime serverTime = S_Tools.GetServerDateTime();
        int loginDate = int.Parse(serverTime.Year.ToString("0000") + serverTime.Month.ToString("00") + serverTime.Day.ToString("00"));
        if (m_LoginDate < loginDate)
        {
            m_LoginDate = loginDate;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.LoginBuyToWin, m_LoginDate);
            m_OpenTimes = 0;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes, m_OpenTimes);
        }
    }

    public void AddOpenTimes()
    {
        // Writes a fixed 1 to both the field and the saved role value, rather than adding to the
        // previous count.
        m_OpenTimes = 1;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BuyToWinOpenTimes, m_OpenTimes);
    }

    public void OnUpDateRaisingSuccess(int iRaisingCount, int iUpdateRaisingCount)
    {
        // This method and the three after it pass their arguments unchanged to the StarAgencyRaise
        // cached in Awake.
        if (m_Raise != null)
        {
            m_Raise.OnUpDateRaisingSuccess(iRaisingCount, iUpdateRaisingCount);
        }
    }

    public void OnGetRaiseListSuccess(int iRaisingCount, int iUpdateRaisingCount)
    {
        if (m_Raise != null)
        {
            m_Raise.OnGetRaiseListSuccess(iRaisingCount, iUpdateRaisingCount);
        }
    }

    public void OnCompleteSuccess(int iRaisingCount, int iCrystal, int iPopularity)
    {
        if (m_Raise != null)
        {
            m_Raise.OnCompleteSuccess(iRaisingCount, iCrystal, iPopularity);
        }
    }

    public void AddOnce(int iRaisingID, int iScore)
    {
        if (m_Raise != null)
        {
            m_Raise.AddOnce(iRaisingID, iScore);
        }
    }

    /// <summary>
    /// Holds the last-week figures set in SetRewardData and handed to
    /// StarAgencyLastWeekReward.Initial.
    /// </summary>
    public class LastWeekRewardData
    {
        public int iRoleRank;                               //个人排名
        public int iScore;                                  //个人分数
        public int sSARank;                                 //星社排名
    }
}
