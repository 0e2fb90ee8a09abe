/*
 * Runs the ENUM_ActivityType_15 activity around a dated fund table. GetActivityNpgDBF picks the
 * row whose start and end, extended to minute precision, contain the current server time, and
 * caches it with its end. IsOpenTime and IsActivityOpen then check that row, a function switch and
 * the role's use count. Entering sends a record request through JsonSlot_ActivityNpg with the
 * highest report ID seen. OpenSystem instantiates the NPG prefab and stores the shown GUID for the
 * badge check, and ActivityNpgPlay checks the diamond cost before sending a play request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivityNpgSys : ActivityBase
{
    public int m_GUID = 0;
    public int m_iCount = 0;
    public S_ActivityNpg_Tmp m_ActivityNpgDBF;

    /// <summary>
    /// At most 20 reports are kept; enqueuing the 21st drops the oldest.
    /// </summary>
    const int m_reportLimit = 20;
    private int m_lastReportID = 0;
    private Queue<S_ActivityNpgReport> m_activityNpgReport = new Queue<S_ActivityNpgReport>();
    /// <summary>
    /// These are appended as four digits to the yyyyMMdd dates, so a row runs from 0000 on its
    /// start day to 2359 on its end day.
    /// </summary>
    const int BEGIN_HOUR_MINUTE = 0;                 //時間是比照每日,取最大最小時間為時
    const int END_HOUR_MINUTE = 2359;                   //每一個月結束時間是當天的24:00
    private long m_EndDate = new long();

    public ActivityNpgSys()
    {
        this.activityType = ENUM_ActivityType.ENUM_ActivityType_15;
        // The constructor stores itself as the static instance, so the most recently constructed
        // object is the one reached through it.
        instance = this;
    }

    private event Callback m_GetInfoCallback;

    public static ActivityNpgSys instance
    {
        get;
        private set;
    }

    public ActivityNpg_UIManager uiManager
    {
        get;
        private set;
    }

    public override void CreateActivityScene()
    {
        GetActivityNpgInfo();
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        //抓取時間去比對 用整數年月日比較
        DateTime TodayTimeData = S_Tools.GetServerDateTime();
        int TodayTime = 0;
        // Unlike IsOpenTime, this compares whole days only.
        int.TryParse(TodayTimeData.Year.ToString("0000") + TodayTimeData.Month.ToString("00") + TodayTimeData.Day.ToString("00"), out TodayTime);

        int iSize = GameDataDB.ActivityNpgDB.GetDataSize();
        GameDataDB.ActivityNpgDB.ResetByOrder();
        List<I_BaseDBF> Temp = new List<I_BaseDBF>();
        for (int i = 0; i < iSize; i++)
        {
            S_ActivityNpg_Tmp data = GameDataDB.ActivityNpgDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }
            // long.Parse throws if a fund date is not numeric.
            long EndTiem = long.Parse(data.Fund_End.ToString());
            long StartTime = long.Parse(data.Fund_Start.ToString());
            if (EndTiem >= TodayTime && StartTime <= TodayTime)
            {
                Temp.Add(data);
            }
        }

        return Temp;
    }

    public override void PostGetInformation(int GUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            iCallback();
        }
        // m_ActivityNpgDBF must already be set, because its GUID feeds the badge check.
        IsOpenNotify(new int[] { m_ActivityNpgDBF.GUID});
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        // Calling IsActivityOpen first also loads the cached fund row through IsOpenTime when none
        // is cached. Only the first matching row becomes the announcement.
        if (!IsActivityOpen(0))
        {
            return null;
        }
        List<S_ActivityNpg_Tmp> iList = FindActivityTmp<S_ActivityNpg_Tmp>();
        if (iList == null)
        {
            return null;
        }
        if (iList.Count == 0)
        {
            return null;
        }
        List<ActivityAnno> anno = new List<ActivityAnno>();
        ActivityAnno Anno = new ActivityAnno();
        List<int> days = new List<int>();
        Anno.activityType = ENUM_ActivityType.ENUM_ActivityType_15;
        Anno.guid = iList[0].GUID;
        Anno.uiAt = ResourceManager.Instance.GetUI(iList[0].ActBulletin_Atlas);
        Anno.sprName = iList[0].ActBulletin_Pic;
        Anno.note = string.Empty;
        Anno.beginData = 0;
        Anno.endData = 0;
        anno.Add(Anno);
        return anno;
    }

    public override void IsOpenNotify(int[] parameters)
    {
        bool Notice = false;
        // The badge stays on until OpenSystem stores this GUID in role prefs, that is, until this
        // fund's UI has been opened.
        if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.NPG_DBFID) != parameters[0])
        {
            Notice = true;
        }
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(Notice, activityType, parameters[0]);
    }

    public override void OnGetInformation(int[] iParameters)
    {
    }

    public override void BeforeOpenUI(int iGUID)
    {
        SWDApplication instance = SWDApplication.instance;
        if (instance.activitySystem.entranceButton != null)
        {
            instance.activitySystem.entranceButton.OnGetInformation();
        }
    }

    /// <summary>
    /// 關視窗動畫播放結束後的動作
    /// </summary>
    void CloseUIFinish()
    {
        if (SWDApplication.instance.activitySystem != null && SWDApplication.instance.activitySystem.onMessageFinished != null)
        {
            SWDApplication.instance.activitySystem.onMessageFinished(null);
        }
        SWDApplication.ReleaseUnusedMemory();
    }

    public S_ActivityNpgReport[] getReport()
    {
        S_ActivityNpgReport[] returnValue = m_activityNpgReport.ToArray();
        // Sorting a copy leaves the queue in arrival order; Array.Sort needs S_ActivityNpgReport
        // to be comparable.
        Array.Sort<S_ActivityNpgReport>(returnValue);
        return returnValue;
    }

    public void UpdateActivityNpgReport(S_ActivityNpgReport activityNpgReport)
    {
        m_activityNpgReport.Enqueue(activityNpgReport);
        // This keeps the highest ID seen, not the ID of the most recently enqueued report.
        if (activityNpgReport.iID > m_lastReportID)
        {
            m_lastReportID = activityNpgReport.iID;
        }

        if (m_activityNpgReport.Count > m_reportLimit)
        {
            m_activityNpgReport.Dequeue();
        }
    }

    public void ActivityNpgReportResult(int iGUID, int Count)
    {
        // Stores the fund GUID and the play count that ActivityNpgPlay uses to look up the row and
        // its cost tier.
        m_GUID = iGUID;
        m_iCount = Count;
    }

    public void ActivityNpgPlayResult(int rewardDiamond)
    {
        // m_iCount advances locally after each play, so the next ActivityNpgPlay reads the next
        // cost tier.
        uiManager.AnimPlay();
        this.uiManager.iRewardDiamond = rewardDiamond;
        m_iCount++;
    }
    /// <summary>
    ///獲取紀錄
    /// </summary>
    public void GetActivityNpgInfo()
    {
        JsonSlot_ActivityNpg.GetActivityNpgInfo(m_lastReportID);
    }

    //基金玩法
    public void ActivityNpgPlay()
    {
        // m_GUID and m_iCount come from ActivityNpgReportResult. m_iCount indexes the row's
        // m_FundDatas to get the cost, so it must stay below that array's length.
        S_ActivityNpg_Tmp tmpActivityNpg = GameDataDB.ActivityNpgDB.GetData(m_GUID);
        if (tmpActivityNpg == null)
        {
            return;
        }
        //基金的花費
        int Cost = tmpActivityNpg.m_FundDatas[m_iCount].Fund_Pay;
        // When the role has too few diamonds, the check box object is faded in and no request is
        // sent.
        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < Cost)
        {
            //無足夠鑽石
            UIFade.FadeOutFadeIn(null, new GameObject[] { this.uiManager.checkBoxGO }, null);
            return;
        }
        JsonSlot_ActivityNpg.ActivityNpgPlay(m_GUID, Cost);
    }

    public override bool IsActivityOpen(int iGUID)
    {
        // A zero from this function switch closes the activity before any date check.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_36) == 0)
        {
            return false;
        }

        //時間不符合
        if (!IsOpenTime())
        {
            return false;
        }

        // Null here means no row covers the current time. The role's count reaching the row's
        // Fund_Count also closes the activity.
        if (m_ActivityNpgDBF == null)
        {
            return false;
        }
        //超過次數限制
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastCount >= m_ActivityNpgDBF.Fund_Count)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 時間符合基金活動的時間
    /// </summary>
    /// <returns>true 符合基金時間</returns>
    public bool IsOpenTime()
    {
        if (m_ActivityNpgDBF == null)
        {
            GetActivityNpgDBF();
        }
        // m_EndDate stays 0 until GetActivityNpgDBF has found a covering row.
        if (m_EndDate == 0)
        {
            return false;
        }
        DateTime Today = S_Tools.GetServerDateTime();
        long TodayTime = 0;
        // The current time becomes a yyyyMMddHHmm number, which matches the twelve digits built
        // from a fund date plus four time digits. A row ending on day D therefore compares as D
        // followed by 2359.
        long.TryParse(Today.Year.ToString("0000") + Today.Month.ToString("00") + Today.Day.ToString("00") + Today.Hour.ToString("00") + Today.Minute.ToString("00"), out TodayTime);

        long EndTiem = long.Parse(m_ActivityNpgDBF.Fund_End.ToString() + END_HOUR_MINUTE.ToString("0000"));
        long StartTime = long.Parse(m_ActivityNpgDBF.Fund_Start.ToString() + BEGIN_HOUR_MINUTE.ToString("0000"));

        if (EndTiem < TodayTime || StartTime > TodayTime)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 找符合的DBF表格
    /// </summary>
    public S_ActivityNpg_Tmp GetActivityNpgDBF()
    {
        // The cache is cleared first so a failed search returns null. The first row covering the
        // current time wins, and the scan stops there.
        m_ActivityNpgDBF = null;
        DateTime Today = S_Tools.GetServerDateTime();
        long TodayTime = 0;
        long.TryParse(Today.Year.ToString("0000") + Today.Month.ToString("00") + Today.Day.ToString("00") + Today.Hour.ToString("00") + Today.Minute.ToString("00"), out TodayTime);

        int iSize = GameDataDB.ActivityNpgDB.GetDataSize();
        GameDataDB.ActivityNpgDB.ResetByOrder();
        for (int i = 0; i < iSize; i++)
        {
            S_ActivityNpg_Tmp data = GameDataDB.ActivityNpgDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }
            long EndTiem = long.Parse(data.Fund_End.ToString() + END_HOUR_MINUTE.ToString("0000"));
            long StartTime = long.Parse(data.Fund_Start.ToString() + BEGIN_HOUR_MINUTE.ToString("0000"));

            //當天在區間內
            if (EndTiem >= TodayTime && StartTime <= TodayTime)
            {
                m_EndDate = EndTiem;
                m_ActivityNpgDBF = data;
                break;
            }
        }
        return m_ActivityNpgDBF;
    }
    /// <summary>
    /// 活動狀態的打開
    /// </summary>
    public void OpenSystem()
    {
        //讀取基金暗號的UI模組與檔檔資料
        GameObject refGameObject = ResourceManager.Instance.GetGameObjectPrefab("NPG");
        // Without a cached row or the prefab, the main buttons are switched back on and nothing
        // opens.
        if (m_ActivityNpgDBF == null || refGameObject == null)
        {
            SWDApplication.UniWarningDebug("沒DBF資料或,BuyToWinUI.Prefab");
            ResetMainButton();
            return;
        }
        GameObject ins = GameObject.Instantiate(refGameObject) as GameObject;
        ActivityNpg_UIManager uiMg = ins.GetComponent<ActivityNpg_UIManager>();
        this.uiManager = uiMg;
        if (this.uiManager != null)
        {
            this.uiManager.Show();
        }
        // Storing the GUID turns off the badge condition checked in IsOpenNotify.
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.NPG_DBFID, m_ActivityNpgDBF.GUID);
    }

    public void ResetMainButton()
    {
        UI_MainButtonControl.instance.Switch_1(true);
    }

    public void CloseMainButton()
    {
        UI_MainButtonControl.instance.Switch_1(false);
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // Unlike ActivityBonusSys, the callback is not stored; it runs as soon as
        // CreateActivityScene returns.
        CreateActivityScene();
        if (iCallback != null)
        {
            iCallback();
        }
    }
}
