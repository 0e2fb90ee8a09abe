/*
 * Front door for client activities. It builds one instance of each listed activity class, then
 * routes each request by ENUM_ActivityType to the first instance whose activityType matches.
 * Shared calls such as time-out checks, server requests and replies, announcements, scene creation
 * and UI hooks go through the ActivityBase members. Activity-specific server replies fetch the
 * instance by type and downcast it to its concrete class before forwarding. A missing instance is
 * logged and the call returns early, with null, false or true as its fallback. The class also
 * holds the entrance button, the message-finished handler and an entrance notification flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivitySystem
{
    /// <summary>
    /// Filled once by the constructor and not replaced afterwards. Lookups scan it in list order.
    /// </summary>
    private List<ActivityBase> m_AllActSystem;
    public ulong CreateTime;
    public Activity_EntranceButton entranceButton { get; private set; }
    /// <summary>
    /// Starts false, and is only set by EntranceNotifyEnable and read by IsOpenEntranceNotify.
    /// </summary>
    private bool m_IsOpenEntranceNotify;

    /// <summary>
    /// Stored by OpenSystemUI for other code to read; this class does not invoke it.
    /// </summary>
    public AutoMessageSystem.OnMessageFinishedHandler onMessageFinished { get; private set; }

    public ActivitySystem()
    {
        CreateSystem();
    }

    private void CreateSystem()
	{
        // The order matters only if two entries report the same activityType, since
        // GetSystemInstance returns the first match.
        m_AllActSystem = new List<ActivityBase>()
        {
            new ActivityFestivalSystem(),
            new ActivityCBSystem(),
            new ActivityWheelSystem(),
            new ActivityGrowSystem(),
            new ActivityLoginRewardSys(),
            new ActivityFreeAPSystem(),
            new FirstPayRewardSys(),
            new ActivityVipSystem(),
            new AccumulatePaySys(),
            new AccumulateConsumeSys(),
            new StorePaySys(),
            new ActivityBuyToWinSys(),
            new CreateRoleDepositSys(),
            new CreateRoleConsumeSys(),
            new ActiveConsumeSys(),
            new ActiveDepositSys(),
            new ActivityNpgSys(),
            new ActivityLimitedStore(),
            new ActivityBullentinInfo(),
            new ActivityBonusSys(),
            new ActiveDailyQuestSys()
        };
        Debug.Log("this.m_AllActSystem" + m_AllActSystem.Count);
    }

    public void OpenSystemUI(AutoMessageSystem.OnMessageFinishedHandler onMessageFinished = null)
    {
        // The handler is replaced on every call, with null when none is passed. It is kept even
        // when no entrance button is set yet.
        this.onMessageFinished = onMessageFinished;

        // Until SetEntranceButton supplies a button, opening has no visible effect.
        if (entranceButton != null)
        {
              entranceButton.OnClickActiveButton();
        }
    }

    public void SetEntranceButton(Activity_EntranceButton entranceButton)
    {
        this.entranceButton = entranceButton;
    }

    /// <summary>
    /// MaskSwitch and IsOpenPerant do nothing until SetEntranceButton has supplied a button.
    /// </summary>
    public void MaskSwitch(bool sw)
    {
        if (entranceButton != null)
        {
            entranceButton.MaskSwitch(sw);
        }
    }

    public void IsOpenPerant(bool sw)
    {
        if (entranceButton != null)
        {
            entranceButton.IsOpenPerant(sw);
        }
    }

    #region 時間管理
    /// <summary>
    /// 檢查時間是否計時結束
    /// </summary>
    public bool CheckTimeOut(ENUM_ActivityType actType)
    {
        ActivityBase _activity = GetSystemInstance(actType);
        if (_activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            // A type with no instance counts as timed out, so callers treat it like an ended
            // activity.
            return true;
        }
        return _activity.CheckTimeOut();
    }
    #endregion

    #region 共用功能

    /// <summary>
    /// This and the other shared forwarders look up the instance, log and return when it is
    /// missing, and otherwise pass their arguments straight to the activity.
    /// </summary>
    public void PostGetInformation(ENUM_ActivityType actType, int GUID, Callback iCallback)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        activity.PostGetInformation(GUID, iCallback);
    }

    public void NotifyTimeOut(ENUM_ActivityType actType)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        // Sets the instance's latch, so CheckTimeOut for this type returns true until the activity
        // calls ResetTime again.
        activity.NotifyTimeOut();
    }

    public void CreateActivityScene(ENUM_ActivityType actType)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        activity.CreateActivityScene();
    }

    public List<ActivityAnno> GetAnnoData(ENUM_ActivityType actType)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            // Returns null, not an empty list, when the activity is missing, so callers must check
            // for null.
            return null;
        }
        return activity.GetAnnoData();
    }

    private ActivityBase GetSystemInstance(ENUM_ActivityType activityType)
    {
        if (m_AllActSystem == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未建立各系統實例!");
            return null;
        }
        // List.Find returns the first instance with a matching activityType, or null when none
        // matches.
        return m_AllActSystem.Find(c => c.activityType == activityType);
    }

    public void OnGetInformation(ENUM_ActivityType actType, int[] parameters)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        // OnGetInformation has an empty body in ActivityBase, so activities that do not override
        // it drop the parameters.
        activity.OnGetInformation(parameters);
    }

    public void BeforeOpenUI(ENUM_ActivityType actType, int iGUID)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        activity.BeforeOpenUI(iGUID);
    }

    public void IsOpenNotify(ENUM_ActivityType actType, int[] parameters)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        activity.IsOpenNotify(parameters);
    }

    public bool IsActivityOpen(ENUM_ActivityType actType, int iGUID)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            // A missing instance reports the activity as closed.
            return false;
        }
        return activity.IsActivityOpen(iGUID);
    }

    public void RoomBtnEntrance(ENUM_ActivityType actType, int iGUID, Callback iCallback)
    {
        ActivityBase activity = GetSystemInstance(actType);
        if (activity == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置活動系統實例:" + actType.ToString());
            return;
        }
        // RoomBtnEntrance is empty in ActivityBase, so for activities without an override the call
        // and its callback go unused.
        activity.RoomBtnEntrance(iGUID, iCallback);
    }

    #endregion

    #region GoldenSmile
    /// <summary>
    /// 重置行動力回應
    /// </summary>
    public void OnResetActivityPointSuccess(int iActivityPoint, int iActivityResetCount)
    {
        // Festival replies resolve ENUM_ActivityType_0 and cast it to ActivityFestivalSystem. A
        // missing instance returns silently, while one of another class is logged. The regions
        // below follow the same pattern with their own type and class.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_0);
        if (tmpActBase == null)
        {
            return;
        }

        // as yields null instead of throwing when the instance is of another class.
        ActivityFestivalSystem tmpSys = tmpActBase as ActivityFestivalSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:節慶系統空值!");
            return;
        }
        tmpSys.OnResetActivityPointSuccess(iActivityPoint, iActivityResetCount);
    }

    /// <summary>
    /// 節慶驗證結果通知
    /// </summary>
    /// <param name="isSuccess"></param>
    public void OnActivityGameCheckResult(bool isSuccess)
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_0);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityFestivalSystem tmpSys = tmpActBase as ActivityFestivalSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:節慶系統空值!");
            return;
        }
        tmpSys.OnActivityGameCheckResult(isSuccess);
    }

    /// <summary>
    /// 遊戲結束回傳結果
    /// </summary>
    /// <param name="iAddCoupons">新增優惠次數</param>
    /// <param name="iActivityPoint">目前剩餘行動力</param>
    /// <param name="iActivityCoupons">目前剩餘優惠次數</param>
    /// <param name="iActivityFivefoldRuleCount">目前剩餘行動力折2次數</param>
    public void OnActivityGameEvaluationSuccess(int iAddCoupons, int iActivityPoint, int iActivityCoupons, int iActivityFivefoldRuleCount)
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_0);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityFestivalSystem tmpSys = tmpActBase as ActivityFestivalSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:節慶系統空值!");
            return;
        }
        tmpSys.OnActivityGameEvaluationSuccess(iAddCoupons, iActivityPoint, iActivityCoupons, iActivityFivefoldRuleCount);
    }

    /// <summary>
    /// 取得抽獎結果回應
    /// </summary>
    /// <param name="obj"></param>
    public void OnGetLotteryInformation(object obj)
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_0);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityFestivalSystem tmpSys = tmpActBase as ActivityFestivalSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:節慶系統空值!");
            return;
        }
        tmpSys.OnGetLotteryInformation(obj);
    }

    public UIAtlas GetActivityAtlas()
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_0);
        if (tmpActBase == null)
        {
            // Returns null when the festival system cannot be resolved, so callers must handle a
            // missing atlas.
            return null;
        }

        ActivityFestivalSystem tmpSys = tmpActBase as ActivityFestivalSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:節慶系統空值!");
            return null;
        }
        return tmpSys.GetActivityAtlas();
    }

    #endregion

    #region Wheel

    /// <summary>
    /// 取得摩天輪實際資料
    /// </summary>
    /// <param name="normalTimes"></param>
    /// <param name="lottoTimes"></param>
    /// <param name="rewardGUIDs"></param>
    public void OnGetWheelSuccess(int normalTimes, int lottoTimes, int mostRewardGUID, int[] rewardGUIDs, int normalFree, int lottoFree)
    {
        // Wheel replies go to the ENUM_ActivityType_2 instance as ActivityWheelSystem, with every
        // count and reward GUID passed through unchanged.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_2);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityWheelSystem tmpSys = tmpActBase as ActivityWheelSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:摩天輪系統空值!");
            return;
        }
        tmpSys.OnGetWheelSuccess(normalTimes, lottoTimes, mostRewardGUID, rewardGUIDs, normalFree, lottoFree);
    }

    #endregion

    #region Grow

    /// <summary>
    /// 獲得競賽排行榜回應
    /// </summary>
    /// <param name="iGrowRankingList"></param>
    public void OnGetRankDataSuccess(S_GrowRankingList iGrowRankingList)
    {
        // Grow replies resolve ENUM_ActivityType_3 as ActivityGrowSystem.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_3);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityGrowSystem tmpSys = tmpActBase as ActivityGrowSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:成長競賽活動空值!");
            return;
        }
        tmpSys.OnGetRankDataSuccess(iGrowRankingList);
    }

    /// <summary>
    /// 簽到與點贊成功
    /// </summary>
    /// <param name="ieType">簽到或點贊</param>
    /// <param name="iItemTmp">獎勵道具</param>
    public void OnSignInAndRewardSuccess(ActivityGrowSystem.SIGN_IN_TYPE ieType, S_Item_Tmp iItemTmp = null)
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_3);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityGrowSystem tmpSys = tmpActBase as ActivityGrowSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:成長競賽活動空值!");
            return;
        }
        // Forwards to OnSignInSuccess, and iItemTmp stays null when the caller gives no reward
        // item.
        tmpSys.OnSignInSuccess(ieType, iItemTmp);
    }

    /// <summary>
    /// 取得玩家美女頭像
    /// </summary>
    /// <param name="iLeaderboardAvatar"></param>
    public void OnGetRankDataSuccess(S_LeaderboardAvatar iLeaderboardAvatar)
    {
        // This overload is chosen by argument type and forwards avatar data to OnGetAvatarSuccess,
        // not rank data.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_3);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityGrowSystem tmpSys = tmpActBase as ActivityGrowSystem;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:成長競賽活動空值!");
            return;
        }
        tmpSys.OnGetAvatarSuccess(iLeaderboardAvatar);
    }

    #endregion
    #region LoginReward

    /// <summary>
    /// 所有物品領取成功
    /// </summary>
    public void OnGerLoginRewardSuccess()
    {
        // Login-reward replies resolve ENUM_ActivityType_4 as ActivityLoginRewardSys.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_4);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityLoginRewardSys tmpSys = tmpActBase as ActivityLoginRewardSys;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:每日登入獎勵活動空值!");
            return;
        }
        tmpSys.OnGerLoginRewardSuccess();
    }

    /// <summary>
    /// 領取失敗
    /// </summary>
    public void OnGetLoginRewardFail()
    {
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_4);
        if (tmpActBase == null)
        {
            return;
        }

        ActivityLoginRewardSys tmpSys = tmpActBase as ActivityLoginRewardSys;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:每日登入獎勵活動空值!");
            return;
        }
        tmpSys.OnGetLoginRewardFail();
    }
    #endregion

    #region FirstPayReward
    public void OnBeReward()
    {
        // First-pay replies resolve ENUM_ActivityType_6 as FirstPayRewardSys and call its
        // OnGetLoginRewardSuccess.
        ActivityBase tmpActBase = GetSystemInstance(ENUM_ActivityType.ENUM_ActivityType_6);
        if (tmpActBase == null)
        {
            return;
        }

        FirstPayRewardSys tmpSys = tmpActBase as FirstPayRewardSys;
        if (tmpSys == null)
        {
            SWDApplication.UniWarningDebug("ERROR:首儲禮包活動空值!");
            return;
        }
        tmpSys.OnGetLoginRewardSuccess();
    }
    #endregion

    /// <summary>
    /// 時間格式轉換
    /// </summary>
    /// <param name="date"></param>
    public string DateConvertToString(int date)
    {
        // Splits a yyyyMMdd integer without zero padding, so 12340506 becomes "1234/5/6". Nothing
        // is validated, so 12345678 gives "1234/56/78".
        string sDate = string.Empty;
        Int32 iYear = date / 10000;
        Int32 iMonth = date % 10000 / 100;
        // date % 100 keeps the last two digits, the same value ActivityBase.ChangeTime gets with %
        // 10000 % 100.
        Int32 iDay = date % 100;

        sDate = iYear + "/" + iMonth + "/" + iDay;
        return sDate;
    }

    public void EntranceNotifyEnable(bool iIsEnable)
    {
        m_IsOpenEntranceNotify = iIsEnable;
    }

    public bool IsOpenEntranceNotify()
    {
        return m_IsOpenEntranceNotify;
    }
}
