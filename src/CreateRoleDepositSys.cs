/*
 * Backs a reward activity tied to deposits after character creation, sharing the reward window
 * prefab and claim-order red dot rules with the other deposit-style activities. GetAnnoData reads
 * this type's player reward data, takes the template rows for its group and caches the first for
 * the bulletin, with no date filter, since FindTmp returns an empty list. A refresh is sent
 * through PostGetInformation, and OnGetInformation handles only the matching reply, updating the
 * dot and firing the stored callback once. Unlike the others, CreateActivityScene here runs the
 * entry callback both when it builds the window and when a window already exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleDepositSys : ActivityBase
{
    /// <summary>
    /// Sets the activity type and registers itself as the static instance; the last object
    /// constructed wins.
    /// </summary>
    public CreateRoleDepositSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_11;
        instance = this;
    }

    public static CreateRoleDepositSys instance { get; private set; }
    public List<S_OperationalReward_Tmp> OperatoinalRewardList = new List<S_OperationalReward_Tmp>();
    public OperationalRewardUIManage uiManager { get; private set; }

    private S_OperationalReward_Tmp m_OperationalRewardTmp;
    private ENUM_OperationalRewardType operationalRewardType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit;
    private ENUM_ORRequestType nowType = ENUM_ORRequestType.ENUM_ORRequestType_None;
    private event Callback m_GetInfoCallback;
    private event Callback m_RoomEntrCallback;

    /// <summary>
    /// Always returns a new empty list, so no start or end day filter applies to this activity.
    /// </summary>
    protected override List<I_BaseDBF> FindTmp()
    {
        List<I_BaseDBF> TmpI_BseDBFs = new List<I_BaseDBF>();
        return TmpI_BseDBFs;
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_26) == 0)
        {
            return null;
        }
        // sORData is indexed by this reward type's enum value; a null slot means there is no
        // bulletin.
        S_OperationalReward tmpOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (tmpOperationalReward == null)
        {
            return null;
        }
        OperatoinalRewardList.Clear();
        OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(tmpOperationalReward.emType,
            tmpOperationalReward.iGroup);
        if (OperatoinalRewardList.Count == 0)
        {
            return null;
        }

        // The first row supplies the bulletin entry and stays cached for the later request and
        // notify steps.
        m_OperationalRewardTmp = OperatoinalRewardList[0];
        if (m_OperationalRewardTmp == null)
        {
            return null;
        }
        List<ActivityAnno> result = new List<ActivityAnno>();
        ActivityAnno anno = new ActivityAnno();
        anno.activityType = ENUM_ActivityType.ENUM_ActivityType_11;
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
    /// asks for this type's reward data.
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
    /// Handles a reply only while a bulletin request is pending, runs the callback once and then
    /// clears the pending mark.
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
    /// Leaves the dot unchanged when player data or template rows are missing; parameters must hold
    /// the GUID at index 0.
    /// </summary>
    public override void IsOpenNotify(int[] parameters)
    {
        bool bShowRedDot = false;

        S_OperationalReward OpenRew = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)operationalRewardType];
        if (OpenRew == null) return;

        int nTmpCount = 0;
        // The number of set bits among 0 to 31 is the number of tiers already claimed.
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
            // For example, with bits 0 to 2 set the count is 3, so the tier with Flag 3 lights the
            // dot if its bit is unset, nothing was claimed today and the value reaches its Cost.
            if (!OpenRew.sFlag.GetFlag(OperaltaionRewardTmp[i].Flag) && OpenRew.iToDayGet == 0 && OperaltaionRewardTmp[i].Flag == nTmpCount && OpenRew.iValue >= OperaltaionRewardTmp[i].Cost)
            {
                bShowRedDot = true;
            }
        }

        SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(bShowRedDot, activityType, parameters[0]);
    }

    /// <summary>
    /// Reports open while function switch 26 is on and at least one template row's Flag bit is
    /// unset.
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
        // The callback is saved before creation, so it runs once the window is ready.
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
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, null, 0, true);
        }
        //如果有Scene了只顯示進來按鈕
        if (uiManager != null)
        {
            // An existing window skips the build but still runs the stored callback, so the caller
            // is notified either way.
            if (m_RoomEntrCallback != null)
            {
                m_RoomEntrCallback();
            }
            return;
        }

        // If the prefab is missing, a warning is logged and neither a window nor the callback
        // follows.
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
