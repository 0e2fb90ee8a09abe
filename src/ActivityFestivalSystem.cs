/*
 * Tracks per-event counters for one kind of activity and drives its scene. FindTmp keeps the
 * templates whose date range contains the server date. PostGetInformation stores a callback, then
 * either fires it at once (missing template or expired event) or sends a request. OnGetInformation
 * unpacks the reply into a dictionary keyed by GUID string and fires that callback once.
 * BeforeOpenUI and RoomBtnEntrance copy a cached entry into the i* properties and the static
 * ActivityTmp. Result handlers then update those properties, write them back through RefreshData,
 * and forward to the UI manager when one exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ActivityFestivalSystem : ActivityBase
{
    /// <summary>
    /// 活動資料
    /// </summary>
    public class FestivalData
    {
        /// <summary>
        /// Filled in field order from parameters[0] through [3] in OnGetInformation.
        /// </summary>
        public int Coupons;             // 目前的點券數
        public int Times;               // 目前點數
        public int ActivityResetCount;  // 目前已經重置次數
        public int FivefoldTimes;       // 目前集滿的可中獎次數
    }

    public bool uiPlaying;                      //是否播放UI動畫
    /// <summary>
    /// Static and shared by every instance; set by PostGetInformation, BeforeOpenUI and
    /// RoomBtnEntrance, and RefreshData uses its GUID to pick which cached entry to overwrite.
    /// </summary>
    static public S_Activity_Tmp ActivityTmp;    // 活動範本

    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static ActivityFestivalSystem instance { get; private set; }

    /// <summary>
    /// Only replaced when a non-null callback is passed, and cleared right after it runs, so each
    /// stored callback fires at most once.
    /// </summary>
    private event Callback m_GetInfoCallback;   // 取得資料後產生UI
    /// <summary>
    /// Kept after use and never cleared here, so it runs again each time CreateActivityScene builds
    /// a new scene.
    /// </summary>
    private event Callback m_RoomEntrCallback;  // 點選活動入口的時候直接跳到活動系統場景，並且傳出

    /// <summary>
    /// Keys are the GUID as a decimal string, so GUID 105 is stored under "105".
    /// </summary>
    private Dictionary<string, FestivalData> m_FestivalDatas;

    /// <summary>
    /// These four mirror the cached entry of the currently selected activity and are copied back
    /// into it by RefreshData.
    /// </summary>
    public int iCoupons { get; private set; }
    public int iTimes { get; private set; }
    public int iActivityResetCount { get; private set; }
    public int iFivefoldTimes { get; private set; }

    /// <summary>
    /// 擲筊轉盤管理員
    /// </summary>
    public ActivityFestivalUIManager uiManager { get; private set; }
   
    public Transform transParentCard
    {
        get
        {
            // Requires uiManager, so CreateActivityScene must have built the scene first.
            return uiManager.transParentCard;
        }
    }

    public ActivityFestivalSystem()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_0;
        instance = this;
        m_FestivalDatas = new Dictionary<string, FestivalData>();
    }

    //產生活動介面
    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            // Runs before the uiManager check, so the entrance button's objects fade even when the
            // scene already exists.
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, null, 0, true);
        }

        // Only one scene is built; later calls return here and m_RoomEntrCallback is not invoked
        // again.
        if (uiManager != null)
        {
            return;
        }

        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityScene_Festival");
        if (prefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到節慶活動系統場景預製物!");
            return;
        }
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        ActivityFestivalUIManager manager = go.GetComponent<ActivityFestivalUIManager>();
        // If the prefab lacks the component, uiManager stays null and every handler below skips
        // forwarding to it.
        if (manager != null)
        {
            manager.SetCorrespondAtlas();
        }
        uiManager = manager;

        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    // 尋找當前活動清單
    protected override List<I_BaseDBF> FindTmp()
    {
        //檢查功能開關，如果關閉則不做尋找動作
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_4) == 0)
            return null;

        // 取得系統時間
        DateTime nowTime = S_Tools.GetServerDateTime();
        int iNow = 0;
        // Joins zero-padded year, month and day into one yyyyMMdd integer, so plain integer
        // comparison orders dates; month 3 and day 5 contribute 0305 at the end.
        int.TryParse(nowTime.Year.ToString("0000") + nowTime.Month.ToString("00") + nowTime.Day.ToString("00"), out iNow);

        // 取得該類型活動清單
        int activityCount = GameDataDB.ActivityDB.GetDataSize();
        // Rewinds the ordered cursor so GetDataByOrder starts from the first record.
        GameDataDB.ActivityDB.ResetByOrder();


        List<I_BaseDBF> showActivities = new List<I_BaseDBF>();

        // 檢查活動起迄時間是否符合
        for (int a = 0; a < activityCount; ++a)
        {
            S_Activity_Tmp activityTmp = GameDataDB.ActivityDB.GetDataByOrder();
            if (activityTmp == null)
            {
                continue;
            }

            // Both bounds are inclusive, so an event whose Begin_Date and End_Date both equal
            // today is listed.
            if (activityTmp.End_Date >= iNow && activityTmp.Begin_Date <= iNow)
            {
                showActivities.Add(activityTmp);
            }
        }

        // An empty list, not null, when nothing is in range; null comes back only when the
        // function switch is off.
        return showActivities;
    }

    // 發送取得活動資訊封包
    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        ActivityTmp = GameDataDB.ActivityDB.GetData(GUID);

        // A null argument leaves any previously stored callback in place.
        if (iCallback != null)
        {
            m_GetInfoCallback = iCallback;
        }


        if (ActivityTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:取節慶活動資訊錯誤，找不到活動樣版! guid:" + GUID);
            // 如果該檔樣本錯誤則直接回傳Callback
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }
            return;
        }

        DateTime activityEndTime = this.ChangeTime(ActivityTmp.End_Date);
        ResetTime(activityEndTime);
        // An expired event answers the callback without a request, the same as a missing template,
        // so the caller's UI step still runs.
        if (CheckTimeOut())
        {
            // 如果活動時間過期則直接回傳Callback
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }
            return;
        }

        //傳送封包，handle:OnResponseActivityInfo
        JsonSlot_Activity.ActivityInfo(ActivityTmp.GUID);
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        // Builds one announcement per activity returned by FindActivityTmp, or returns null when
        // there are none.
        List<S_Activity_Tmp> activities = this.FindActivityTmp<S_Activity_Tmp>();
        if (activities == null || activities.Count == 0)
        {
            return null;
        }

        List<ActivityAnno> annos = new List<ActivityAnno>();
        for (int a = 0; a < activities.Count; ++a)
        {
            ActivityAnno n = new ActivityAnno();
            n.activityType = ENUM_ActivityType.ENUM_ActivityType_0;
            n.guid = activities[a].GUID;
            n.uiAt = ResourceManager.Instance.GetUI(activities[a].BulletinAtlas);
            n.sprName = activities[a].BulletinPic;
            n.note = activities[a].Note;
            n.beginData = activities[a].Begin_Date;
            n.endData = activities[a].End_Date;

            annos.Add(n);
        }

        return annos;
    }

    // 選擇不同活動時要做的更新
    public override void BeforeOpenUI(int iGUID)
    {
        // Does nothing but log until OnGetInformation has cached data for this GUID.
        if (m_FestivalDatas.ContainsKey(iGUID.ToString()))
        {
            iCoupons = m_FestivalDatas[iGUID.ToString()].Coupons;
            iTimes = m_FestivalDatas[iGUID.ToString()].Times;
            iActivityResetCount = m_FestivalDatas[iGUID.ToString()].ActivityResetCount;
            iFivefoldTimes = m_FestivalDatas[iGUID.ToString()].FivefoldTimes;
            ActivityTmp = GameDataDB.ActivityDB.GetData(iGUID);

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

    // 通知最上層按鈕是否該亮出
    public override void IsOpenNotify(int[] parameters)
    {
        // Expects [0] coupons, [1] points and [3] the GUID; fewer than four entries is rejected.
        if (parameters == null || parameters.Length < 4)
        {
            SWDApplication.UniErrorDebug("ERROR:活動參數有誤!");
            return;
        }

        int guid = parameters[3];
        S_Activity_Tmp tmp = GameDataDB.ActivityDB.GetData(guid);
        if (tmp == null)
        {
            return;
        }

        // 如果目前有任何一場活動次數不為零，點完該活動後就會亮
        // guid用來定位目前顯示在入口驗中，出現活動訊息的按鈕
        if (parameters[0] >= tmp.CostCoupons || parameters[1] > 0)
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, guid);
        }
        else
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, guid);
        }
    }

    /**********************Recive Packet Function*****************************/

    // 更新資料
    void RefreshData()
    {
        // This throws if the current event has no cached entry.
        m_FestivalDatas[ActivityTmp.GUID.ToString()].Times = iTimes;
        m_FestivalDatas[ActivityTmp.GUID.ToString()].Coupons = iCoupons;
        m_FestivalDatas[ActivityTmp.GUID.ToString()].ActivityResetCount = iActivityResetCount;
        m_FestivalDatas[ActivityTmp.GUID.ToString()].FivefoldTimes = iFivefoldTimes;
    }

    public override bool IsActivityOpen(int iGUID)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_4) == 0)
            return false;

        // Stays false until at least one OnGetInformation reply has been cached, even with the
        // switch on and events in range.
        if (m_FestivalDatas == null || m_FestivalDatas.Count == 0)
        {
            return false;
        }
        else
        {
            List<S_Activity_Tmp> activities = this.FindActivityTmp<S_Activity_Tmp>();
            if (activities == null || activities.Count == 0)
            {
                return false;
            }
            return true;
        }
    }

    /*入口按鈕點下*/
    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }

        // Copies the cached entry like BeforeOpenUI does, but builds the scene instead of
        // notifying the entrance button.
        if (m_FestivalDatas.ContainsKey(iGUID.ToString()))
        {
            iCoupons = m_FestivalDatas[iGUID.ToString()].Coupons;
            iTimes = m_FestivalDatas[iGUID.ToString()].Times;
            iActivityResetCount = m_FestivalDatas[iGUID.ToString()].ActivityResetCount;
            iFivefoldTimes = m_FestivalDatas[iGUID.ToString()].FivefoldTimes;
            ActivityTmp = GameDataDB.ActivityDB.GetData(iGUID);
            this.CreateActivityScene();
        }
        else
        {
            SWDApplication.UniDebug("ActivityWheel: _GUID, 沒有資料");
        }
    }

    /// <summary>
    /// 取得生肖轉盤資訊
    /// </summary>
    /// <param name="parameters">活動參數</param>
    public override void OnGetInformation(int[] parameters)
    {
        // Expects [0] coupons, [1] points, [2] reset count, [3] the fivefold count and [4] the
        // GUID.
        if (parameters == null || parameters.Length < 5)
        {
            SWDApplication.UniErrorDebug("ERROR:活動參數有誤!");
            return;
        }

        // 將參數解開，並且填入活動資料
        FestivalData tmpFestivalData = new FestivalData();

        tmpFestivalData.Coupons = parameters[0];
        tmpFestivalData.Times = parameters[1];
        tmpFestivalData.ActivityResetCount = parameters[2];
        tmpFestivalData.FivefoldTimes = parameters[3];
        int guid = parameters[4];

        // 更新清單
        if (m_FestivalDatas.ContainsKey(guid.ToString()))
        {
            // Replaces the entry as a whole, so all four counters take the reply's values.
            m_FestivalDatas[guid.ToString()] = tmpFestivalData;
        }
        else
        {
            m_FestivalDatas.Add(guid.ToString(), tmpFestivalData);
        }

        // 執行callback，由早期註冊好的產生了UI
        if (m_GetInfoCallback != null)
        {
            m_GetInfoCallback();
            m_GetInfoCallback = null;
        }
    }

    // 收到抽獎完整封包
    public void OnGetLotteryInformation(object obj)
    {
        JSONPG_MtoC_Lottery01Result packet01Result = obj as JSONPG_MtoC_Lottery01Result;
        ENUM_QequestLotteryType reqType = packet01Result.emType;
        // Only the Play type updates coupons and the cache; any other type goes straight to the UI
        // manager.
        switch (reqType) // 封包來源判斷
        {
            case ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play: // 查詢
                iCoupons = packet01Result.iActivityCoupons;
                this.RefreshData();
                break;
        }

        // 轉盤旋轉播放
        if (uiManager != null)
        {
            uiManager.OnGetLotteryInformation(obj);
        }
    }

    // 投擲筊代檢查
    public void OnActivityGameCheckResult(bool isSuccess)
    {
        if (uiManager != null)
        {
            uiManager.OnActivityGameCheckResult(isSuccess);
        }
    }

    // 投擲筊代評估結果
    public void OnActivityGameEvaluationSuccess(int iAddCoupons, int iActivityPoint, int iActivityCoupons, int iActivityFivefoldRuleCount)
    {
        // The reset count is left as it is; only points, coupons and the fivefold count change.
        this.iTimes = iActivityPoint;
        this.iCoupons = iActivityCoupons;
        this.iFivefoldTimes = iActivityFivefoldRuleCount;
        // RefreshData also copies FivefoldTimes into the cached entry.
        this.RefreshData();

        if (uiManager != null)
        {
            uiManager.OnActivityGameEvaluationSuccess(iAddCoupons);
        }
    }

    // 重置活動結果  
    public void OnResetActivityPointSuccess(int iActivityPoint, int iActivityResetCount)
    {
        // Coupons and the fivefold count keep their current values.
        this.iTimes = iActivityPoint;
        // Like the play result, a reset updates both the current properties and the cached entry.
        this.iActivityResetCount = iActivityResetCount;
        this.RefreshData();

        if (uiManager != null)
        {
            uiManager.OnResetActivityPointSuccess();
        }
    }

    public UIAtlas GetActivityAtlas()
    {
        if (uiManager != null)
        {
            // Null whenever no scene has been built.
            return uiManager.m_UIAtActivity;
        }
        return null;
    }

    // 兌獎成功
    public void OnDuijiangSuccess()
    {
        if (uiManager != null)
        {
            uiManager.OnDuijiangSuccess();
        }
    }
}
