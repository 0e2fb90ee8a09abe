/*
 * Backs a cumulative deposit reward activity: it reads the player's deposit reward data, builds
 * one bulletin entry from the first template row of the player's group, and opens a shared reward
 * window from a prefab. GetAnnoData must run first, because it fills OperatoinalRewardList and
 * m_OperationalRewardTmp, which the request and reply handlers depend on. PostGetInformation sends
 * a refresh, and when the reply reaches OnGetInformation it updates the entrance red dot and fires
 * the stored callback once. The red dot follows a claim order: the next tier to claim is the one
 * whose Flag equals the number of tiers already claimed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 累儲送
/// </summary>
public class ActiveDepositSys : ActivityBase
{
    /// <summary>
    /// Sets the activity type and registers itself as the static instance; the last object
    /// constructed wins.
    /// </summary>
    public ActiveDepositSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_13;
        instance = this;
    }

    public static ActiveDepositSys instance { get; private set; }
    /// <summary>
    /// GetAnnoData replaces this list with the template rows for the player's reward type and
    /// group, and FindTmp filters it by date.
    /// </summary>
    public List<S_OperationalReward_Tmp> OperatoinalRewardList = new List<S_OperationalReward_Tmp>();
    public OperationalRewardUIManage uiManager { get; private set; }

    /// <summary>
    /// The first template row, cached by GetAnnoData; while it is null, PostGetInformation does
    /// nothing.
    /// </summary>
    private S_OperationalReward_Tmp m_OperationalRewardTmp;
    private ENUM_OperationalRewardType operationalRewardType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit;
    /// <summary>
    /// Marks a pending bulletin request, so OnGetInformation ignores replies that were not asked
    /// for.
    /// </summary>
    private ENUM_ORRequestType nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
    private event Callback m_GetInfoCallback;
    private event Callback m_RoomEntrCallback;

    /// <summary>
    /// Returns null when function switch 26 is off; otherwise returns the rows whose start and end
    /// day include the current server day, which can be an empty list.
    /// </summary>
    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }

        DateTime dt = S_Tools.GetServerDateTime();
        long ltd = 0;
        // Builds a yyyyMMdd number, so day 5 of month 3 becomes the four-digit year followed by
        // 0305, and plain numeric comparison then follows calendar order.
        long.TryParse(dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00"), out ltd);
        List<I_BaseDBF> L_TmpBase = new List<I_BaseDBF>();
        for (int i = 0; i < OperatoinalRewardList.Count; i++)
        {
            long ltmpe = long.Parse(OperatoinalRewardList[i].EndTime.ToString());
            long ltmps = long.Parse(OperatoinalRewardList[i].StartTime.ToString());
            // Both bounds are inclusive, so a row counts as active on its start day and on its end
            // day.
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
        S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (tmpOperationalReward == null)
        {
            return null;
        }
        OperatoinalRewardList.Clear();
        // The list is refreshed before FindActivityTmp runs, so FindTmp, which reads it, filters
        // the current rows.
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
        // Only the first row feeds the bulletin, and it stays cached for later requests.
        m_OperationalRewardTmp = OperatoinalRewardList[0];
        if (m_OperationalRewardTmp == null)
        {
            return null;
        }
        List<ActivityAnno> result = new List<ActivityAnno>();
        ActivityAnno anno = new ActivityAnno();
        anno.activityType = ENUM_ActivityType.ENUM_ActivityType_13;
        anno.guid = m_OperationalRewardTmp.GUID;
        anno.uiAt = ResourceManager.Instance.GetUI(m_OperationalRewardTmp.BulletinAtlas);
        anno.sprName = m_OperationalRewardTmp.BulletinPic;
        anno.note = m_OperationalRewardTmp.Note;
        anno.beginData = 0;
        anno.endData = 0;

        result.Add(anno);
        return result;
    }

    /// <summary>
    /// Needs the row cached by GetAnnoData; then stores the callback, marks a bulletin request and
    /// asks for this reward type's data.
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
    /// Handles a reply only while a bulletin request is pending, refreshes the dot for the cached
    /// row's GUID, runs the callback once, then clears the pending mark.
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

    public override void BeforeOpenUI(int iGUID)
    {
        if (SWDApplication.instance.activitySystem.entranceButton != null)
        {
            SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
        }        
    }

    /// <summary>
    /// Leaves the dot unchanged when there is no player data or no template rows; otherwise sets it
    /// for parameters[0], which must have at least one element.
    /// </summary>
    public override void IsOpenNotify(int[] parameters)
    {
        bool bShowRedDot = false;

        S_OperationalReward OpenRew = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (OpenRew == null) return;

        int nTmpCount = 0;
        // Counts how many of flag bits 0 to 31 are set, which gives the number of tiers already
        // claimed.
        for (int i = 0; i < 32; i++)
        {
            if (OpenRew.sFlag.GetFlag(i))
            {
                nTmpCount++;
            }
        }

        List<S_OperationalReward_Tmp> OperaltaionRewardTmp = S_OperationalReward_Tmp.GetOperationalRewardTmp(OpenRew.emType, OpenRew.iGroup);
        if (OperaltaionRewardTmp == null || OperaltaionRewardTmp.Count == 0)
        {
            return;
        }
        for (int i = 0; i < OperaltaionRewardTmp.Count; i++)
        {
            // Shows the dot when the next tier in order is unclaimed, nothing has been claimed
            // today and the stored value reaches its Cost; for example bits 0 and 1 set give a
            // count of 2, so the tier with Flag 2 and Cost 300 qualifies when the value is 500.
            if (!OpenRew.sFlag.GetFlag(OperaltaionRewardTmp[i].Flag) && OpenRew.iToDayGet == 0 && OperaltaionRewardTmp[i].Flag == nTmpCount && OpenRew.iValue >= OperaltaionRewardTmp[i].Cost)
            {
                bShowRedDot = true;
            }
        }

        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(bShowRedDot, activityType, parameters[0]);
    }

    /// <summary>
    /// Open while function switch 26 is on and some template row's Flag bit is still unset; once
    /// every tier is claimed it reports closed.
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

    /// <summary>
    /// Stores the callback only when it is not null, so a null argument leaves any earlier callback
    /// in place.
    /// </summary>
    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // The callback is stored before the scene is built, so it runs once the scene is created.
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

        // If the prefab is missing, a warning is logged and no window is built and no callback
        // runs.
        GameObject TmpPrefab = ResourceManager.Instance.GetGameObjectPrefab("OperationalReward2UI");
        if (TmpPrefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到營運獎勵預製物!");
            return;
        }
        GameObject TmpGo = UnityEngine.Object.Instantiate(TmpPrefab) as GameObject;
        OperationalRewardUIManage TmpOper = TmpGo.GetComponent<OperationalRewardUIManage>();
        if (TmpOper != null)
        {
            S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
            // The window receives only the player's reward data; the template list is not passed
            // in.
            TmpOper.OpenUI(tmpOperationalReward);
        }
        // Assigned even when the component is missing, in which case it stays null.
        uiManager = TmpOper;

        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    /// <summary>
    /// Forwards a successful claim to the window, so the window must already exist when this is
    /// called.
    /// </summary>
    public void OnGetLoginRewardSuccess()
    {
        uiManager.OnGetRewardSuccess();
    }
}
