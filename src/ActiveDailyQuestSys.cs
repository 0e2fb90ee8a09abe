/*
 * Backs a daily quest reward activity: it picks the reward template rows for the player's reward
 * type and group, builds one bulletin entry from the first row, and opens the quest reward window
 * from a prefab. GetAnnoData must run first, because it fills OperatoinalRewardList and
 * m_OperationalRewardTmp, which PostGetInformation, OnGetInformation, IsOpenNotify and
 * CreateActivityScene all read. A refresh goes out through PostGetInformation, and when the reply
 * reaches OnGetInformation it updates the entrance red dot and fires the stored callback once. A
 * per-day open marker, kept in role preferences, is reset on a new server day and set when the
 * window is built, which turns the red dot off for the rest of that day.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 新任務-營運獎勵
/// </summary>
public class ActiveDailyQuestSys : ActivityBase
{
    /// <summary>
    /// Sets the activity type, then registers itself as the static instance before the daily
    /// counters are loaded.
    /// </summary>
    public ActiveDailyQuestSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_20;
        instance = this;

        // The stored login date and open count are read from the BonusLimitedDate and
        // BonusLimitedTimes preference keys.
        SetDateAndTimes();
    }

    /// <summary>
    /// Each constructor call overwrites it, so it points at the most recently constructed object.
    /// </summary>
    public static ActiveDailyQuestSys instance { get; private set; }
    /// <summary>
    /// GetAnnoData replaces this list with the template rows for the player's reward type and
    /// group, FindTmp filters it by date, and CreateActivityScene hands it to the window.
    /// </summary>
    public List<S_OperationalReward_Tmp> OperatoinalRewardList = new List<S_OperationalReward_Tmp>();
    public OperationalRewardQuestManage uiManager { get; private set; }

    /// <summary>
    /// The first row of OperatoinalRewardList, set in GetAnnoData; while it is null,
    /// PostGetInformation does nothing and IsOpenNotify turns the red dot off.
    /// </summary>
    private S_OperationalReward_Tmp m_OperationalRewardTmp;
    private ENUM_OperationalRewardType operationalRewardType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_Quest;
    /// <summary>
    /// Marks a pending bulletin request, so OnGetInformation only reacts to replies that
    /// PostGetInformation asked for.
    /// </summary>
    private ENUM_ORRequestType nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
    private int m_LoginDate;
    /// <summary>
    /// Only ever 0 or 1: AddOpenTimes sets it to 1, and SetDateAndTimes resets it to 0 on a new
    /// server day, so it works as an opened-today marker.
    /// </summary>
    private int m_OpenTimes;
    public int OpenTimes { get { return m_OpenTimes; } }

    /// <summary>
    /// Holds one callback at a time; a later non-null callback replaces the earlier one.
    /// </summary>
    private event Callback m_GetInfoCallback;
    private event Callback m_RoomEntrCallback;

    /// <summary>
    /// Returns null when function switch 26 is off; otherwise returns the rows of
    /// OperatoinalRewardList whose start and end day include the current server day, which can be
    /// an empty list.
    /// </summary>
    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }
        
        DateTime dt = S_Tools.GetServerDateTime();
        long ltd = 0;
        // Builds a yyyyMMdd number, so month 3 day 5 becomes the four-digit year followed by 0305,
        // and plain numeric comparison then follows calendar order.
        long.TryParse(dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00"), out ltd);
        List<I_BaseDBF> L_TmpBase = new List<I_BaseDBF>();
        for (int i = 0; i < OperatoinalRewardList.Count; i++)
        {
            long ltmpe = long.Parse(OperatoinalRewardList[i].EndTime.ToString());
            long ltmps = long.Parse(OperatoinalRewardList[i].StartTime.ToString());
            // Both bounds are inclusive, so a row is active on its start day and on its end day.
            if (ltmpe >= ltd && ltmps <= ltd)
            {
                L_TmpBase.Add(OperatoinalRewardList[i]);
            }
        }
        return L_TmpBase;
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }
        // sORData is indexed by the reward type's enum value, so this class always reads the quest
        // slot.
        S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        OperatoinalRewardList.Clear();
        // The list is refreshed here before FindActivityTmp runs, so FindTmp, which reads this
        // list, filters the current rows and not stale ones.
        OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(tmpOperationalReward.emType,
            tmpOperationalReward.iGroup);
        if (OperatoinalRewardList.Count == 0)
        {
            return null;
        }
        List<S_OperationalReward_Tmp> tmpCompenTmp = FindActivityTmp<S_OperationalReward_Tmp>();
        if (tmpCompenTmp == null)
        {
            return null;
        }
        if (tmpCompenTmp.Count == 0)
        {
            return null;
        }
        // Only the first template row is used for the bulletin, and it stays cached for the later
        // request and notify steps.
        m_OperationalRewardTmp = OperatoinalRewardList[0];
        if (m_OperationalRewardTmp == null)
        {
            return null;
        }
        List<ActivityAnno> result = new List<ActivityAnno>();
        ActivityAnno anno = new ActivityAnno();
        anno.activityType = ENUM_ActivityType.ENUM_ActivityType_20;
        anno.guid = m_OperationalRewardTmp.GUID;
        anno.uiAt = ResourceManager.Instance.GetUI(m_OperationalRewardTmp.BulletinAtlas);
        anno.sprName = m_OperationalRewardTmp.BulletinPic;
        anno.note = m_OperationalRewardTmp.Note;
        // Begin and end are left at 0; the date window is applied in FindTmp and not carried in
        // the entry.
        anno.beginData = 0;
        anno.endData = 0;

        result.Add(anno);
        return result;
    }

    /// <summary>
    /// Does nothing until GetAnnoData has cached a template row; otherwise stores the callback,
    /// marks the request as a bulletin request and asks for this reward type's data.
    /// </summary>
    public override void PostGetInformation(int iGUID, Callback iCallback = null)
    {
        if (m_OperationalRewardTmp == null)
        {
            SWDApplication.UniDebug("樣版資料不正確");
            return;
        }

        if (iCallback != null)
        {
            m_GetInfoCallback = iCallback;
        }
        nowType = ENUM_ORRequestType.ENUM_ORRequestType_Bulletin;
        JsonSlot_Reward.GetOperationalRewardData((int)operationalRewardType);
    }

    /// <summary>
    /// Handles a reply only when a bulletin request is pending: it refreshes the red dot for the
    /// cached row's GUID, runs the stored callback once, then clears the pending mark so repeated
    /// replies are ignored.
    /// </summary>
    public override void OnGetInformation(int[] iParameters)
    {
        if (nowType == ENUM_ORRequestType.ENUM_ORRequestType_Bulletin)
        {
            IsOpenNotify(new int[] { m_OperationalRewardTmp.GUID });
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }
            nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
        }
    }

    /// <summary>
    /// Asks the entrance button to refresh its own information before the window opens.
    /// </summary>
    public override void BeforeOpenUI(int iGUID)
    {
        if (SWDApplication.instance.activitySystem.entranceButton != null)
        {
            SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
        }
    }

    /// <summary>
    /// Turns the red dot for parameters[0] on or off; parameters must have at least one element.
    /// </summary>
    public override void IsOpenNotify(int[] parameters)
    {
        S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];

        if (m_OperationalRewardTmp == null)
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
        }
        else
        {
            bool bTmp = false;
            // Shows the dot only when the window has not been opened today, the stored value is at
            // most the row's Flag, and the daily quest count is below the row's Cost; for example
            // Flag 3, value 2, Cost 5 and a count of 4 shows it, while a count of 5 hides it.
            if (OpenTimes == 0 && tmpOperationalReward.iValue <= m_OperationalRewardTmp.Flag && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iQuestDailyCount < m_OperationalRewardTmp.Cost)
            {
                bTmp = true;
            }
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(bTmp, activityType, parameters[0]);
        }
    }

    /// <summary>
    /// Open while function switch 26 is on and at least one template row's Flag bit is still unset
    /// in the player's flag set; once every row's bit is set it reports closed.
    /// </summary>
    public override bool IsActivityOpen(int iGUID)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return false;
        }
        S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (tmpOperationalReward == null)
        {
            return false;
        }
        List<S_OperationalReward_Tmp> tmp = S_OperationalReward_Tmp.GetOperationalRewardTmp(tmpOperationalReward.emType,
            tmpOperationalReward.iGroup);
        if (tmp == null || tmp.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < tmp.Count; i++)
        {
            if (!tmpOperationalReward.sFlag.GetFlag(tmp[i].Flag))
            {
                return true;
            }
        }
        return false;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // The callback is stored before the scene is created, so it runs once the scene is built.
        if (iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }
        CreateActivityScene();
    }

    /// <summary>
    /// Fades the entrance objects, then builds the window only if none exists yet; when a window is
    /// already there, the stored callback does not run.
    /// </summary>
    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, null, 0, true);
        }
        //如果有Scene了只顯示進來按鈕
        if (uiManager != null)
        {
            return;
        }

        // The prefab is looked up by name on each build; if it is missing, a warning is logged and
        // no window or callback follows.
        var TmpPrefab = ResourceManager.Instance.GetGameObjectPrefab("OperationalRewardQuestUI");
        if (TmpPrefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到營運獎勵預製物!");
            return;
        }
        GameObject TmpGo = UnityEngine.Object.Instantiate(TmpPrefab) as GameObject;
        OperationalRewardQuestManage TmpOper = TmpGo.GetComponent<OperationalRewardQuestManage>();
        if (TmpOper != null)
        {
            // The day is marked as opened before the window is shown, so IsOpenNotify stops
            // showing the dot from now on.
            AddOpenTimes();

            S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
            TmpOper.OpenUI(tmpOperationalReward, OperatoinalRewardList);
        }
        // Assigned even when the component is missing, in which case it stays null.
        uiManager = TmpOper;

        // Runs the callback that RoomBtnEntrance stored, once the new window has been opened.
        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    /// <summary>
    /// Loads the stored day and open marker, and when the server day is later than the stored one,
    /// writes the new day and a zero marker back to role preferences so the reset survives
    /// restarts.
    /// </summary>
    private void SetDateAndTimes()
    {
        m_LoginDate = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BonusLimitedDate);
        m_OpenTimes = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.BonusLimitedTimes);
        int nTmp = S_Tools.GetServerDateFormatForDay();

        // On a new server day the stored date is advanced and the open count reset to 0.
        if (m_LoginDate < nTmp)
        {
            m_LoginDate = nTmp;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedDate, m_LoginDate);

            m_OpenTimes = 0;
            SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedTimes, m_OpenTimes);
        }
    }

    /// <summary>
    /// Sets the marker to 1 rather than adding to it, and saves it at once, so opening the window
    /// several times in one day still leaves 1.
    /// </summary>
    public void AddOpenTimes()
    {
        m_OpenTimes = 1;
        SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.BonusLimitedTimes, m_OpenTimes);
    }
}
