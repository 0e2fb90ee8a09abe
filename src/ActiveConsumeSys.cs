/*
 * Runs the operational reward activity for operationalRewardType with a sequential claim rule:
 * rewards are flagged in order and at most once per day. GetAnnoData refreshes the template list
 * and caches the first template, PostGetInformation and OnGetInformation pair one data request
 * with its response through nowType, and CreateActivityScene builds a single window from its own
 * prefab. IsOpenNotify counts the claimed flags to pick which template is the next one that can
 * light the notify.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 活躍消耗
/// </summary>
public class ActiveConsumeSys : ActivityBase
{
    /// <summary>
    /// Assigned by the constructor; the latest constructed instance wins.
    /// </summary>
    public static ActiveConsumeSys instance { get; private set; }
    /// <summary>
    /// Remains null until the window component is found, and a non-null value prevents a second
    /// window.
    /// </summary>
    public OperationalRewardUIManage uiManager { get; private set; }
    /// <summary>
    /// Set by GetAnnoData to the group's first template and required non-null before a data request
    /// is sent.
    /// </summary>
    private S_OperationalReward_Tmp m_OperationalRewardTmp;
    /// <summary>
    /// 活動時間內的所有獎勵
    /// </summary>
    public List<S_OperationalReward_Tmp> OperatoinalRewardList = new List<S_OperationalReward_Tmp>();
    /// <summary>
    /// Selects both the player's record in sORData and the type passed with the data request.
    /// </summary>
    ENUM_OperationalRewardType operationalRewardType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume;

    public ActiveConsumeSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_14;
        instance = this;
    }

    /// <summary>
    /// Non-None only between PostGetInformation and the response that OnGetInformation handles.
    /// </summary>
    ENUM_ORRequestType nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;

    /// <summary>
    /// m_GetInfoCallback fires once per handled response and is cleared; m_RoomEntrCallback fires
    /// after the window is built.
    /// </summary>
    event Callback
        m_GetInfoCallback,
        m_RoomEntrCallback;

    /// <summary>
    /// Keeps the templates whose day range covers the server's current day; null while function
    /// switch 26 is off.
    /// </summary>
    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }
        DateTime datetime = S_Tools.GetServerDateTime();
        long serverdate = 0;
        // Year, month and day are zero-padded and concatenated, so day numbers order correctly;
        // month 11 and day 2 end in 1102.
        long.TryParse(datetime.Year.ToString("0000") + datetime.Month.ToString("00") + datetime.Day.ToString("00"), out serverdate);
        List<I_BaseDBF> activityTmpList = new List<I_BaseDBF>();
        for (int colIndex = 0; colIndex < OperatoinalRewardList.Count; colIndex++)
        {
            // Template times must be numeric day numbers in that layout, or long.Parse throws.
            long endTime = long.Parse(OperatoinalRewardList[colIndex].EndTime.ToString());
            long startTime = long.Parse(OperatoinalRewardList[colIndex].StartTime.ToString());
            if (endTime >= serverdate && startTime <= serverdate)
            {
                activityTmpList.Add(OperatoinalRewardList[colIndex]);
            }
        }
        return activityTmpList;
    }

    /// <summary>
    /// Yields one announcement entry, or null if the switch is off, nothing is in date, the group
    /// is empty, or its first template is null.
    /// </summary>
    public override List<ActivityAnno> GetAnnoData()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }
        S_OperationalReward sOR = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        OperatoinalRewardList.Clear();
        // Reloaded each call for the player's current type and group; FindTmp works on this field.
        OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOR.emType, sOR.iGroup);
        List<S_OperationalReward_Tmp> activityTmpList = this.FindActivityTmp<S_OperationalReward_Tmp>();
        if (activityTmpList == null)
        {
            return null;
        }
        if (activityTmpList.Count == 0)
        {
            return null;
        }
        if (OperatoinalRewardList.Count == 0)
        {
            return null;
        }
        // The banner uses the group's first template, even if only a later one is in date.
        m_OperationalRewardTmp = OperatoinalRewardList[0];
        if (m_OperationalRewardTmp == null)
        {
            return null;
        }
        List<ActivityAnno> activityAnnoList = new List<ActivityAnno>();
        ActivityAnno activityAnno = new ActivityAnno();
        activityAnno.activityType = ENUM_ActivityType.ENUM_ActivityType_14;
        activityAnno.guid = m_OperationalRewardTmp.GUID;
        activityAnno.uiAt = ResourceManager.Instance.GetUI(m_OperationalRewardTmp.BulletinAtlas);
        activityAnno.sprName = m_OperationalRewardTmp.BulletinPic;
        activityAnno.note = m_OperationalRewardTmp.Note;
        activityAnno.beginData = 0;
        activityAnno.endData = 0;
        activityAnnoList.Add(activityAnno);
        return activityAnnoList;
    }

    /// <summary>
    /// If GetAnnoData has not cached a template, this only logs, without storing the callback or
    /// requesting data.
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

    public override void OnGetInformation(int[] iParameters)
    {
        if (nowType == ENUM_ORRequestType.ENUM_ORRequestType_Bulletin)
        {
            // The notify is refreshed before the pending callback runs.
            IsOpenNotify(new int[] { m_OperationalRewardTmp.GUID });
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                // Cleared so it runs once per request.
                m_GetInfoCallback = null;
            }
            nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
        }
    }

    public override void BeforeOpenUI(int iGUID)
    {
        if (SWDApplication.instance.activitySystem.entranceButton != null)
        {
            SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
        }
    }

    public override void IsOpenNotify(int[] parameters)
    {
        bool isOpen = false;
        S_OperationalReward sOR = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (sOR == null) { return; }
        // Counts the set bits among flags 0 to 31, not the highest set index, so bits 0 and 3 set
        // give 2.
        int flag = 0;
        for (int i = 0; i < 32; ++i)
        {
            if (sOR.sFlag.GetFlag(i))
            {
                ++flag;
            }
        }

        List<S_OperationalReward_Tmp> operationalRewardTmpList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOR.emType, sOR.iGroup);
        if (operationalRewardTmpList == null || operationalRewardTmpList.Count == 0) { return; }
        for (int i = 0; i < operationalRewardTmpList.Count; i++)
        {
            // Only the template whose Flag equals that count can light the notify, and only when
            // nothing was taken today and iValue covers its Cost; with flags 0 and 1 claimed,
            // iToDayGet 0 and iValue 300, a Flag 2 template costing 250 lights it.
            if (!sOR.sFlag.GetFlag(operationalRewardTmpList[i].Flag) && sOR.iToDayGet == 0 && operationalRewardTmpList[i].Flag == flag && sOR.iValue >= operationalRewardTmpList[i].Cost)
            {
                isOpen = true;
            }
        }

        // parameters[0] is forwarded as the entry id.
        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(isOpen, activityType, parameters[0]);
    }

    /// <summary>
    /// Open while any template's flag is unclaimed; the daily limit, claim order, iValue and iGUID
    /// are not considered.
    /// </summary>
    public override bool IsActivityOpen(int iGUID)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return false;
        }
        S_OperationalReward sOR = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (sOR == null) { return false; }
        List<S_OperationalReward_Tmp> operationalRewardTmpList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOR.emType, sOR.iGroup);
        if (operationalRewardTmpList == null || operationalRewardTmpList.Count == 0) { return false; }
        for (int i = 0; i < operationalRewardTmpList.Count; i++)
        {
            if (!sOR.sFlag.GetFlag(operationalRewardTmpList[i].Flag))
            {
                return true;
            }
        }

        return false;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // The callback is stored before the window is built, so this call runs it.
        if (iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }

        CreateActivityScene();
    }

    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            // Runs on every entry, even when the window is already built.
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs);
        }

        // An existing window ends the call here, before the stored entrance callback runs.
        if (uiManager != null)
        {
            return;
        }

        // Uses a different prefab name from the other reward windows but the same component type.
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("OperationalReward2UI");
        if (prefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到營運獎勵預製物!");
            return;
        }

        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        OperationalRewardUIManage uiMgr = obj.GetComponent<OperationalRewardUIManage>();
        if (uiMgr != null)
        {
            S_OperationalReward sOR = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
            uiMgr.OpenUI(sOR);
        }
        // Set even when the component is missing, leaving it null so the next entry instantiates
        // again.
        uiManager = uiMgr;

        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    /// <summary>
    /// 獲獎成功
    /// </summary>
    public void OnGetLoginRewardSuccess()
    {
        // Call only after CreateActivityScene has built the window; uiManager is used without a
        // null check.
        uiManager.OnGetRewardSuccess();
    }
}
