/*
 * Runs the wheel activity, in which the player pays money or diamonds for one spin or ten spins.
 * FindTmp keeps templates whose date range covers today. PostGetInformation loads one of them into
 * the shared static ActivityTmp and requests spin counts from the server. OnGetInformation stores
 * those counts per GUID, and BeforeOpenUI or RoomBtnEntrance copy them into the public properties.
 * PostTurn and PostAgain send the spin request. OnGetWheelSuccess records counts and rewards, then
 * either animates the wheel or goes straight to OnTurnOff for the result UI. OnUIFadeOutFinished
 * resets the spin state afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityWheelSystem : ActivityBase
{
    /// <summary>
    /// Template in use, shared by every reader; set by PostGetInformation, BeforeOpenUI and
    /// RoomBtnEntrance, and read by the spin, cost and reward methods.
    /// </summary>
    public static S_ActivityWheel_Tmp ActivityTmp;

    /// <summary>
    /// Set by the constructor, so the most recently constructed system is the one reached through
    /// it.
    /// </summary>
    public static ActivityWheelSystem instance       { get; private set; }

    public int normalTimes                           { get; private set; }

    public int lottoTimes                            { get; private set; }

    public int normalFree                            { get; private set; }

    public int lottoFree                             { get; private set; }

    public ENUM_ActivityWheelCostType executeType    { get; private set; }

    public ENUM_WheelMode executeMode                { get; private set; }

    /// <summary>
    /// One-shot: each path that fires it clears it afterwards.
    /// </summary>
    private event Callback m_GetInfoCallback;

    /// <summary>
    /// Kept after it runs; CreateActivityScene fires it only when it builds the scene prefab.
    /// </summary>
    private event Callback m_RoomEntrCallback;

    private ActivityWheelUIManager m_UIManager;

    private int m_RewardGUID;

    private int[] m_RewardsGUID;

    /// <summary>
    /// True when the last result carried a nonzero top-reward GUID; drives the broadcast and the
    /// ten-spin reward display.
    /// </summary>
    private bool m_IsMost;

    /// <summary>
    /// Set by OnGetWheelSuccess and passed to the UI's ResetBar.
    /// </summary>
    private bool m_IsOverflow;

    private int m_MostRewardGUID;

    /// <summary>
    /// True for spins started by PostTurn, false for PostAgain; decides whether the result animates
    /// the wheel.
    /// </summary>
    private bool m_IsRun;

    /// <summary>
    /// Keyed by the template GUID as a string; a repeated GUID replaces the earlier entry.
    /// </summary>
    private Dictionary<string, WheelData> m_WheelDatas;

    private ENUM_LotteryRewardType m_RewardType;

    /// <summary>
    /// Price sent with the last spin request, deducted from the UI display when the result arrives.
    /// </summary>
    private int m_Cost;

    /// <summary>
    /// Snapshot taken by RemanberCurrenValue before a spin check.
    /// </summary>
    private int m_CurrentValue;

    public class WheelData
    {
        public int NormalTimes;
        public int LottoTimes;
        public int NormalFree;
        public int LottoFree;
    }

    public ActivityWheelSystem()
    {
        activityType    = ENUM_ActivityType.ENUM_ActivityType_2;
        instance        = this;
        m_WheelDatas    = new Dictionary<string, WheelData>();
    }

    public void ResetBar()
    {
        if (m_UIManager != null)
        {
            // The overflow flag from the last result decides how the UI resets its bar.
            m_UIManager.ResetBar(m_IsOverflow);
        }
        else
        {
            SWDApplication.UniWarningDebug("ERROR:介面管理空值!");
        }
    }

    /// <summary>建立活動場景</summary>
    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs);
        }

        // The avatar is hidden on every call, even when the scene already exists.
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);

        // The prefab is built only once; later calls stop here, so the room-entrance callback does
        // not fire again.
        if (m_UIManager != null)
            return;

        GameObject iPrefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityScene_Wheel");
        if (iPrefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到摩天輪活動系統場景預製物!");
            return;
        }

        GameObject iInstance = Object.Instantiate(iPrefab) as GameObject;
        ActivityWheelUIManager iUIManager = iInstance.GetComponent<ActivityWheelUIManager>();
        if (iUIManager != null)
        {
            // The atlas is set up before PlayBGM and Initial run below.
            iUIManager.SetCorrespondAtlas();
        }

        m_UIManager = iUIManager;

        if (m_UIManager != null)
        {
            m_UIManager.PlayBGM();
            m_UIManager.Initial();
        }

        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_5) == 0)
        {
            return null;
        }

        System.DateTime iDateTime = S_Tools.GetServerDateTime();
        int iTodayData = 0;
        // The date becomes a yyyyMMdd integer, for example year Y, month 3 and day 7 become Y0307,
        // which compares in date order with the template's Begin_Date and End_Date; a failed parse
        // leaves 0.
        int.TryParse(iDateTime.Year.ToString("0000") + iDateTime.Month.ToString("00") + iDateTime.Day.ToString("00"), out iTodayData);

        int iSize = GameDataDB.ActivityWheelDB.GetDataSize();
        GameDataDB.ActivityWheelDB.ResetByOrder();
        List<I_BaseDBF> iTmpData = new List<I_BaseDBF>();
        for (int i = 0; i < iSize; i++)
        {
            S_ActivityWheel_Tmp iTmp = GameDataDB.ActivityWheelDB.GetDataByOrder();
            if (iTmp == null)
                continue;

            if (iTmp.End_Date >= iTodayData && iTmp.Begin_Date <= iTodayData)
            {
                iTmpData.Add(iTmp);
            }
        }

        return iTmpData;
    }

    /// <summary>取得活動資訊</summary>
    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        ActivityTmp = GameDataDB.ActivityWheelDB.GetData(GUID);

        if (iCallback != null)
        {
            // A null callback keeps any callback still pending from an earlier call.
            m_GetInfoCallback = iCallback;
        }

        if (ActivityTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:取摩天輪活動資訊錯誤，找不到活動樣版! guid:" + GUID);

            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }

            return;
        }

        System.DateTime iDateTime = ChangeTime(ActivityTmp.End_Date);
        ResetTime(iDateTime);
        // An expired activity releases the waiting caller without asking the server.
        if (CheckTimeOut())
        {
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }

            return;
        }

        // The reply arrives in OnGetInformation, which fires the stored callback.
        JsonSlot_Activity.WheelInfo(ActivityTmp.GUID);
    }

    /// <summary>取得檯上資訊</summary>
    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActivityWheel_Tmp> iTmpDatas = FindActivityTmp<S_ActivityWheel_Tmp>();
        if(iTmpDatas == null || iTmpDatas.Count == 0)
            return null;

        List<ActivityAnno> iAnnoDatas = new List<ActivityAnno>();
        for (int i = 0; i < iTmpDatas.Count; i++)
        {
            ActivityAnno iAnno = new ActivityAnno();
            iAnno.activityType  = ENUM_ActivityType.ENUM_ActivityType_2;
            iAnno.guid          = iTmpDatas[i].GUID;
            iAnno.uiAt          = ResourceManager.Instance.GetUI(iTmpDatas[i].BulletinAtlas);
            iAnno.sprName       = iTmpDatas[i].BulletinPic;
            iAnno.note          = iTmpDatas[i].Note;
            iAnno.beginData     = iTmpDatas[i].Begin_Date;
            iAnno.endData       = iTmpDatas[i].End_Date;
            iAnnoDatas.Add(iAnno);
        }

        return iAnnoDatas;
    }

    /// <summary>取得參數</summary>
    public override void OnGetInformation(int[] parameters)
    {
        // On bad input the pending callback is not fired and stays stored.
        if (parameters == null || parameters.Length < 5)
        {
            SWDApplication.UniErrorDebug("ERROR:活動參數有誤!");
            return;
        }

        // Parameter order: normal times, lotto times, normal free, lotto free, then the template
        // GUID.
        WheelData iWheelData = new WheelData();
        iWheelData.NormalTimes  = parameters[0];
        iWheelData.LottoTimes   = parameters[1];
        iWheelData.NormalFree   = parameters[2];
        iWheelData.LottoFree    = parameters[3];
        int iGUID               = parameters[4];

        if (m_WheelDatas.ContainsKey(iGUID.ToString()))
        {
            m_WheelDatas[iGUID.ToString()] = iWheelData;
        }
        else
        {
            m_WheelDatas.Add(iGUID.ToString(), iWheelData);
        }

        if (m_GetInfoCallback != null)
        {
            m_GetInfoCallback();
            m_GetInfoCallback = null;
        }
    }

    /// <summary>取得活動資訊即打開介面</summary>
    public override void BeforeOpenUI(int iGUID)
    {
        // Only a GUID already answered by the server can be opened; the counts are copied so the
        // UI reads them from the properties.
        if (m_WheelDatas.ContainsKey(iGUID.ToString()))
        {
            normalTimes = m_WheelDatas[iGUID.ToString()].NormalTimes;
            lottoTimes = m_WheelDatas[iGUID.ToString()].LottoTimes;
            normalFree = m_WheelDatas[iGUID.ToString()].NormalFree;
            lottoFree = m_WheelDatas[iGUID.ToString()].LottoFree;
            ActivityTmp = GameDataDB.ActivityWheelDB.GetData(iGUID);
            if (SWDApplication.instance.activitySystem.entranceButton != null)
            {
                SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
            }
        }
        else
        {
            SWDApplication.UniDebug("ActivityWheel: _GUID, 沒有資料");
        }
    }

    /// <summary>是否通知</summary>
    public override void IsOpenNotify(int[] parameters)
    {
        if (parameters == null || parameters.Length < 3)
        {
            SWDApplication.UniErrorDebug("ERROR:活動參數有誤!");
            return;
        }

        int iGUID = parameters[2];

        // The badge is lit when either of the first two values is positive; the third value is the
        // GUID.
        if (parameters[0] > 0 || parameters[1] > 0)
        {
            //有機會
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, iGUID);
        }
        else
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, iGUID);
        }
    }

    /// <summary>活動可否被打開</summary>
    public override bool IsActivityOpen(int iGUID)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_5) == 0)
        {
            return false;
        }

        // iGUID is not used; the check runs against the shared template.
        if (ActivityTmp == null)
        {
            return false;
        }

        if (CheckTimeOut())
        {
            return false;
        }

        if (m_WheelDatas != null && m_WheelDatas.ContainsKey(ActivityTmp.GUID.ToString()))
        {
            // The activity counts as open only while at least one free count for the template is
            // positive.
            if (m_WheelDatas[ActivityTmp.GUID.ToString()].NormalFree <= 0 && m_WheelDatas[ActivityTmp.GUID.ToString()].LottoFree <= 0)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    private void RefreshData()
    {
        // Writes the current counts back to the stored entry so that later IsActivityOpen checks
        // see them; an unknown GUID changes nothing.
        if (m_WheelDatas.ContainsKey(ActivityTmp.GUID.ToString()))
        {
            m_WheelDatas[ActivityTmp.GUID.ToString()].NormalTimes = normalTimes;
            m_WheelDatas[ActivityTmp.GUID.ToString()].LottoTimes  = lottoTimes;
            m_WheelDatas[ActivityTmp.GUID.ToString()].NormalFree  = normalFree;
            m_WheelDatas[ActivityTmp.GUID.ToString()].LottoFree   = lottoFree;
        }
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }

        if (m_WheelDatas.ContainsKey(iGUID.ToString()))
        {
            normalTimes = m_WheelDatas[iGUID.ToString()].NormalTimes;
            lottoTimes = m_WheelDatas[iGUID.ToString()].LottoTimes;
            normalFree = m_WheelDatas[iGUID.ToString()].NormalFree;
            lottoFree = m_WheelDatas[iGUID.ToString()].LottoFree;

            ActivityTmp = GameDataDB.ActivityWheelDB.GetData(iGUID);
            // Unlike BeforeOpenUI, this path builds the scene itself, and the stored callback
            // fires once the prefab is in place.
            CreateActivityScene();
        }
        else
        {
            SWDApplication.UniDebug("ActivityWheel: _GUID, 沒有資料");
        }
    }

    public void OnTurnOff()
    {
        if (m_UIManager != null)
        {
            // Function switch 33 chooses between the older reward display and the new result
            // display.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33) == 0)
            {
                OpenRewardUI();
            }
            else
            {
                OpenNewResultUI();
            }
        }
    }

    public void OpenRewardUI()
    {
        switch (executeMode)
        {
            case ENUM_WheelMode.Once:
                // A single spin shows one reward with its type; ten spins show the GUID array and
                // the top-reward flag.
                m_UIManager.ShowReward(m_RewardGUID, m_RewardType);
                break;
            case ENUM_WheelMode.TenTimes:
                m_UIManager.ShowReward(m_RewardsGUID, m_IsMost);
                break;
        }
    }

    public void OpenNewResultUI()
    {
        if(ActivityWheel_NewUIManage.Instance != null)
        {
            ActivityWheel_NewUIManage.Instance.SetInfomationUI(executeType);
        }

        m_UIManager.ShowNewResult(executeMode);
    }

    /// <summary>
    /// The top-reward broadcast is sent here without clearing m_IsMost; Broadcasting clears it.
    /// </summary>
    public void OnRewardFinished()
    {
        if (m_IsMost)
        {
            JsonSlot_Activity.WheelRewardBroadcast(executeType, m_MostRewardGUID);
        }

        if (m_UIManager != null)
        {
            m_UIManager.ResetIdle();
        }

        ResetBar();
    }

    public void Broadcasting()
    {
        if (m_IsMost)
        {
            JsonSlot_Activity.WheelRewardBroadcast(executeType, m_MostRewardGUID);
        }

        m_IsMost = false;
    }

    public void ShowRewardList()
    {
        if (m_UIManager != null)
        {
            m_UIManager.ShowRewardList();
        }
    }

    public void CloseRewardList()
    {
        if (m_UIManager != null)
        {
            m_UIManager.CloseRewardList();
        }
    }

    public void OnUIFadeOutFinished()
    {
        // Returns to a single money spin, so the next scene starts from that cost type and mode.
        m_RewardGUID    = 0;
        m_RewardsGUID   = null;
        m_IsMost        = false;
        executeType     = ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money;
        executeMode     = ENUM_WheelMode.Once;
        m_IsOverflow    = false;

        SWDApplication.instance.soundSetting.PlayDefaultBGM();
        SWDApplication.ReleaseUnusedMemory();
    }

    public void OnChangeCostType()
    {
        // Any value other than Diamond switches to Diamond.
        if (executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond)
        {
            executeType = ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money;
        }
        else
        {
            executeType = ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond;
        }

        if (m_UIManager != null)
        {
            m_UIManager.ChangeCostType(executeType);
        }
    }

    public void PostTurn(ENUM_WheelMode mode, int cost)
    {
        m_IsRun         = true;
        executeMode     = mode;
        if (m_UIManager != null)
        {
            m_UIManager.SpendValueSwitch(false);
        }

        // The caller supplies the price, which is kept for MinusValue when the result arrives.
        m_Cost = cost;
        JsonSlot_Activity.WheelGame(ActivityTmp.GUID, executeType, cost, mode == ENUM_WheelMode.TenTimes);
    }

    public void PostAgain()
    {
        // With m_IsRun false, the result skips the wheel animation and goes directly to OnTurnOff.
        m_IsRun = false;
        // A repeat always charges the ten-spin price and requests ten spins, so executeMode is
        // set to ten spins.
        executeMode = ENUM_WheelMode.TenTimes;
        m_Cost = GetSpend(true);
        if (m_UIManager != null)
        {
            m_UIManager.SpendValueSwitch(false);
        }

        JsonSlot_Activity.WheelGame(ActivityTmp.GUID, executeType, m_Cost, true);
    }

    public int GetSpend(bool bRunning)
    {
        int iCost = 0;
        switch (executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                iCost = ActivityTmp.Money;
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                iCost = ActivityTmp.Diamond;
                break;
        }

        // When bRunning is true, the single price is multiplied by define value 1601; for example,
        // Money 100 with a define value of 10 gives 1000.
        if (bRunning)
        {
            iCost *= SentenceManager.GetDefineValueInt(1601);
        }

        return iCost;
    }

    public void OnGetWheelSuccess(int normalTimes, int lottoTimes, int mostRewardGUID, int[] rewardGUIDs, int normalFree, int lottoFree)
    {
        if (m_UIManager != null)
        {
            // The UI subtracts the price sent with the request, not a value from the reply.
            m_UIManager.MinusValue(executeType, m_Cost);
        }

        m_MostRewardGUID = mostRewardGUID;

        if (m_MostRewardGUID != 0)
        {
            m_IsOverflow = false;
        }
        else
        {
            if (executeMode == ENUM_WheelMode.Once)
            {
                m_IsOverflow = false;
            }
            else
            {
                // For ten spins with no top reward, overflow is set when the new count of the
                // active type is below the stored one; for example, stored normalTimes 8 and new 3
                // on money gives true.
                switch (executeType)
                {
                    case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                        if (normalTimes < this.normalTimes)
                        {
                            m_IsOverflow = true;
                        }
                        else
                        {
                            m_IsOverflow = false;
                        }
                        break;
                    case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                        if (lottoTimes < this.lottoTimes)
                        {
                            m_IsOverflow = true;
                        }
                        else
                        {
                            m_IsOverflow = false;
                        }
                        break;
                }
            }
        }

        // This is taken from the free count before the update: it stays true when that count was
        // zero, and when it was not zero the UI refreshes its free display below.
        bool iFlag = true;
        switch (executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                iFlag = this.normalFree == 0;
                break; 
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                iFlag = this.lottoFree == 0;
                break;
        }

        this.normalTimes    = normalTimes;
        this.lottoTimes     = lottoTimes;
        this.normalFree     = normalFree;
        this.lottoFree      = lottoFree;
        RefreshData();

        switch (executeMode)
        {
            case ENUM_WheelMode.Once:
                // A null or empty array keeps the previous m_RewardGUID.
                if (rewardGUIDs != null && rewardGUIDs.Length > 0)
                {
                    m_RewardGUID = rewardGUIDs[0];
                }
                break;
            case ENUM_WheelMode.TenTimes:
                // The array is stored by reference.
                m_RewardsGUID = rewardGUIDs;
                break;
        }

        m_IsMost        = ((m_MostRewardGUID == 0) ? false : true);

        if (executeMode == ENUM_WheelMode.Once)
        {
            m_RewardType    = GetRewardType(m_RewardGUID);
        }

        if (m_UIManager != null)
        {
            if (!iFlag)
            {
                m_UIManager.SetFreeTimes();
            }

            if (m_IsRun)
            {
                // Unity's integer Random.Range excludes the upper bound, so the stop index is 0
                // through 11.
                m_UIManager.ExecuteTurn(Random.Range(0, 12));
            }
            else
            {
                OnTurnOff();
            }
        }
    }

    public ENUM_LotteryRewardType GetRewardType(int rewardGUID)
    {
        S_ActivityWheelRewaed_Tmp iTmp = null;
        switch (executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                // The reward table is chosen by the current cost type; a missing table gives type
                // 1.
                iTmp = GameDataDB.ActivityWheelRewaedDB.GetData(ActivityTmp.MoneyActivityWheelReward);
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                iTmp = GameDataDB.ActivityWheelRewaedDB.GetData(ActivityTmp.DiamondActivityWheelReward);
                break;
        }

        if (iTmp == null)
        {
            return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;
        }

        // ShotRewardGUID_0 maps to type 3, ShotRewardGUID_1 to _3 map to type 2, and any other
        // GUID maps to type 1.
        if (rewardGUID == iTmp.ShotRewardGUID_0)
        {
            return ENUM_LotteryRewardType.ENUM_LotteryRewardType_3;
        }
        else if (rewardGUID == iTmp.ShotRewardGUID_1)
        {
            return ENUM_LotteryRewardType.ENUM_LotteryRewardType_2;
        }
        else if (rewardGUID == iTmp.ShotRewardGUID_2)
        {
            return ENUM_LotteryRewardType.ENUM_LotteryRewardType_2;
        }
        else if (rewardGUID == iTmp.ShotRewardGUID_3)
        {
            return ENUM_LotteryRewardType.ENUM_LotteryRewardType_2;
        }

        return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;
    }

    public void ShowValueChange()
    {
        if (m_UIManager != null)
        {
            m_UIManager.SpendValueSwitch(true);
        }
    }

    public bool IsTimesCanTurn(ENUM_WheelMode ieType, bool iIsShowRemindUI = true)
    {
        RemanberCurrenValue();

        // Only diamond spins with function switch 33 set to 1 are limited; every other case
        // returns true.
        if (instance.executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond && GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33) == 1)
        {
            int iTimes = 0;
            if (ieType == ENUM_WheelMode.Once)
            {
                iTimes = m_UIManager.OneTurn;
            }
            else
            {
                iTimes = m_UIManager.TenTurn;
            }

            // Any mode other than Once uses the ten-turn count; for example, a daily count of 5
            // and TenTurn 10 give -5, which refuses the spin.
            int iDiamond = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iDayDiamondCount - iTimes;
            if (iDiamond < 0)
            {
                if (iIsShowRemindUI)
                {
                    SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(15206));
                }

                return false;
            }
        }

        return true;
    }

    public int CurrentValue
    {
        get { return m_CurrentValue; }
    }

    public void RemanberCurrenValue()
    {
        // Money reads the pressure ability and Diamond reads AP; any other type keeps the previous
        // snapshot.
        switch (executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                m_CurrentValue = SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                m_CurrentValue = SWDApplication.instance.roleSystem.GetRole_AP();
                break;
            default:
                break;
        }
    }
}
