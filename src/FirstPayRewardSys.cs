/*
 * Handles activity type 6, a first-pay reward offer. Its template comes from ActivityLoginRewardDB
 * using the GUID in define value 2701, and GetAnnoData and IsActivityOpen both refresh the cached
 * m_ActivityTmp that the other methods read. The offer is hidden when function switch 21 is 0 or
 * the role already has the bFirstPayReward flag. Entering from the room dresses the avatar in the
 * template clothes, then CreateActivityScene fades out the entrance buttons, instantiates the
 * FirstPayReward prefab, opens its UI and fires any stored entry callback. The entrance badge is
 * shown when the role has the bPay flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FirstPayRewardSys : ActivityBase
{
    /// <summary>
    /// Once this is non-null, CreateActivityScene returns early instead of building a second UI.
    /// </summary>
    public FirstPayRewardUIManage uiManager { get; private set; }

    public static FirstPayRewardSys instance { get; private set; }

    /// <summary>
    /// Both callbacks are stored by plain assignment, so a new one replaces the old one instead of
    /// being added.
    /// </summary>
    event Callback m_GetInfoCallback;
    event Callback m_RoomEntrCallback;

    /// <summary>
    /// Avatar layout from the last InitialAvarta call, reused by UpdateAvatarClothes.
    /// </summary>
    Vector3 m_AvartaScale;
    Vector3 m_AvartaPosition;
    float m_AvartaDepth;
    /// <summary>
    /// Set by GetAnnoData and IsActivityOpen; the other methods read it without reloading.
    /// </summary>
    S_ActivityLoginReward_Tmp m_ActivityTmp;

    public FirstPayRewardSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_6;
        // The most recently constructed instance becomes the static one that
        // FirstPayRewardUIManage calls.
        instance = this;
    }

    public override void CreateActivityScene()
    {
        // The entrance buttons fade out even when the UI already exists and the method returns
        // below.
        if (SWDApplication.instance.activitySystem != null && SWDApplication.instance.activitySystem.entranceButton != null)
        {
            UIFade.FadeOutFadeIn(
            SWDApplication.instance.activitySystem.entranceButton.DisableGOs,
            null,
            null,
            null);
        }

        if (uiManager != null)
        {
            return;
        }

        GameObject iPrefab = ResourceManager.Instance.GetGameObjectPrefab("FirstPayReward");
        if (iPrefab == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到首儲禮包預製物!");
            return;
        }
        GameObject iUIGObj = UnityEngine.Object.Instantiate(iPrefab) as GameObject;
        FirstPayRewardUIManage iUIManager = iUIGObj.GetComponent<FirstPayRewardUIManage>();
        if (iUIManager != null)
        {
            iUIManager.OpenUI();
        }
        // Holds whatever GetComponent returned, which can be null if the prefab lacks the
        // component.
        uiManager = iUIManager;
        // Fires after the UI is opened; the callback stays stored afterward.
        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback.Invoke();
        }
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        // A switch value of 0 turns the activity off.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_21) == 0)
        {
            return null;
        }
        DateTime iNowDateTime = S_Tools.GetServerDateTime();

        List<I_BaseDBF> iResult = new List<I_BaseDBF>();

        // Define value 2701 holds the template GUID used for the lookup.
        int iDefine = GameDataDB.DefineValueIntDB.GetData(2701).ValueInt;
        S_ActivityLoginReward_Tmp iTemp = GameDataDB.ActivityLoginRewardDB.GetData(iDefine);
        if (iTemp == null)
        {
            return null;
        }
        iResult.Add(iTemp);
        return iResult;

    }

    public override List<ActivityAnno> GetAnnoData()
    {
        // No announcement when the feature is switched off or the reward has already been claimed.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_21) == 0 ||
            SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward))
        {
            return null;
        }
        int iDefine = GameDataDB.DefineValueIntDB.GetData(2701).ValueInt;
        m_ActivityTmp = GameDataDB.ActivityLoginRewardDB.GetData(iDefine);
        if (m_ActivityTmp == null)
        {
            return null;
        }
        List<ActivityAnno> iNews = new List<ActivityAnno>();
        ActivityAnno iAnno = new ActivityAnno();
        iAnno.activityType = ENUM_ActivityType.ENUM_ActivityType_6;
        iAnno.guid = m_ActivityTmp.GUID;
        iAnno.uiAt = ResourceManager.Instance.GetUI(m_ActivityTmp.BulletinAtlas);
        iAnno.sprName = m_ActivityTmp.BulletinPic;
        iAnno.note = m_ActivityTmp.Note;
        // Begin and end are both 0 for this announcement.
        iAnno.beginData = 0;
        iAnno.endData = 0;
        iNews.Add(iAnno);

        // Refreshes the entrance badge for this announcement right away.
        PostGetInformation(iAnno.guid);

        return iNews;
    }

    public override void PostGetInformation(int iGUID, Callback iCallback = null)
    {
        // Needs a template cached earlier by GetAnnoData or IsActivityOpen.
        if (m_ActivityTmp == null)
        {
            SWDApplication.UniDebug("樣版資料不正確");
            return;
        }
        if (iCallback != null)
        {
            // A null callback leaves any earlier pending callback in place.
            m_GetInfoCallback = iCallback;
        }
        // No request is sent; the information step is completed here with null parameters.
        OnGetInformation(null);
    }

    public override void OnGetInformation(int[] iParameters)
    {
        // Uses the cached template GUID and ignores iParameters.
        IsOpenNotify(new int[] { m_ActivityTmp.GUID });
        if (m_GetInfoCallback != null)
        {
            m_GetInfoCallback();
            // Cleared after use so it fires only once.
            m_GetInfoCallback = null;
        }
    }

    public override void BeforeOpenUI(int iGUID)
    {
        // The avatar wears the template clothes before the UI opens.
        UpdateAvatarClothes(m_ActivityTmp, true);
        if (SWDApplication.instance.activitySystem.entranceButton != null)
        {
            SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
        }
    }

    public override void IsOpenNotify(int[] parameters)
    {
        if (SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bPay))
        {
            // parameters must hold at least one GUID; its first element keys the badge.
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, parameters[0]);
        }
        else
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
        }
    }

    public override bool IsActivityOpen(int iGUID)
    {
        // Same gate as GetAnnoData; it also refreshes the cached template.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_21) == 0 ||
            SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward))
        {
            return false;
        }
        int iDefine = GameDataDB.DefineValueIntDB.GetData(2701).ValueInt;
        m_ActivityTmp = GameDataDB.ActivityLoginRewardDB.GetData(iDefine);
        if (m_ActivityTmp == null)
        {
            return false;
        }

        return true;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        // Does nothing to the avatar if no template has been cached yet.
        UpdateAvatarClothes(m_ActivityTmp, true);
        if (iCallback != null)
        {
            // The callback is stored before CreateActivityScene runs, so it fires on this scene
            // creation.
            m_RoomEntrCallback = iCallback;
        }
        CreateActivityScene();
    }

    public void InitialAvarta(Vector3 iPosition, Vector3 iScale, float iDepth, bool iIsEnable = false)
    {
        // Stored so that UpdateAvatarClothes can apply the same layout again later.
        m_AvartaScale = iScale;
        m_AvartaPosition = iPosition;
        m_AvartaDepth = iDepth;
        ActivityTool.InitialAvarta(iPosition, iScale, iDepth, iIsEnable);
    }

    void UpdateAvatarClothes(S_ActivityLoginReward_Tmp iActivityTmp, bool iIsEnable = false)
    {
        if (iActivityTmp == null)
        {
            return;
        }
        // Sets the clothes first, then reapplies the stored layout with the requested enable
        // state.
        ActivityTool.SetAvatar(iActivityTmp.ClothesData, false);
        InitialAvarta(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, iIsEnable);
    }

    public S_ActivityLoginReward_Tmp GetNowActivityTmp()
    {
        if (m_ActivityTmp == null)
        {
            return null;
        }
        return m_ActivityTmp;
    }

    public void OnGetLoginRewardSuccess()
    {
        // Depends on CreateActivityScene having set uiManager.
        uiManager.OnGetRewardSuccess();
    }
}
