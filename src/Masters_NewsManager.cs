/*
 * Shows and hides a news panel that dresses the avatar in another role's clothes and lets the
 * player approve or oppose that role, and on the map places a billboard by an ad button. Awake
 * registers the instance with mastersSystem and, on the map when CheckMapADTime passes, requests
 * canvassing history. OpenNewsPage fades the panel in and poses the avatar once the fade ends;
 * OnClickOK and OnClickReturn send the vote and call CloseNewsPage, whose fade-out callback
 * restores the avatar and clears the atlas. While nothing is open, Update resets the role's wear
 * once per dressing and lifts the freeze set by SetAvatarDataFollow.
 */
using UnityEngine;

public class Masters_NewsManager : MonoBehaviour
{
    /// <summary>
    /// When true, AvatarFollowButton leaves the avatar and its clothes alone.
    /// </summary>
    public bool isLock { get; set; }

    [SerializeField]
    Scene scene;

    [SerializeField]
    GameObject managerBGO;

    [SerializeField]
    GameObject managerFGO;

    [SerializeField]
    GameObject exampleGO;

    [SerializeField]
    GameObject[] fadeOutGOs;

    [SerializeField]
    GameObject returnButtonGO;

    [SerializeField]
    UILabel uiLabName;

    [SerializeField]
    UISprite uiSprActivePic;

    /// <summary>
    /// Kept from the last OpenNewsPage call; it is called with null on a failed open, or, in the
    /// Room scene, after the close fade ends.
    /// </summary>
    public AutoMessageSystem.OnMessageFinishedHandler onMessageFinished { private set; get; }

    Camera avatarCamera;
    /// <summary>
    /// Mode of the last successful open; OnClickOK and OnClickReturn use it to decide whether a
    /// vote is sent.
    /// </summary>
    bool isExample;

    /// <summary>
    /// Only ever set in the Map scene, through SetAdvertisingButtonTrans.
    /// </summary>
    Transform adButtonTrans;

    /// <summary>
    /// True from a successful OpenNewsPage until CloseNewsPage; while it is true, Update does
    /// nothing.
    /// </summary>
    bool isOpen;

    /// <summary>
    /// m_IsWearADClothes records that the map role's clothes were put on; isResetWear records that
    /// Update has already reset the wear since then.
    /// </summary>
    bool m_IsWearADClothes;
    bool isResetWear;

    [SerializeField]
    UISprite[] m_UISprs;

    /// <summary>
    /// Set when SetAvatarDataFollow freezes the avatar, so Update can unfreeze it once.
    /// </summary>
    bool isFreeze;

    RenderQueueModifier rqmAD;

    public enum Scene
    {
        Room,
        Map,
    }

    private void Awake()
    {
        // Registers as the shared news manager, so the last instance to wake replaces any earlier
        // one.
        SWDApplication.instance.mastersSystem.newsManager = this;
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
        // On the map, when the ad time check passes, clears the auto-request and right-now flags
        // and asks for canvassing history with role id 0.
        if (scene == Scene.Map && SWDApplication.instance.mastersSystem.CheckMapADTime())
        {
            SWDApplication.instance.mastersSystem.isRequestAuto = false;
            SWDApplication.instance.mastersSystem.rightNowAD = false;
            JsonSlot_Masters.GetMastersHistory(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Canvassing, 0);
        }
    }

    void Update()
    {
        // Idle work runs only when operability is false, no dialogue is active, the panel is
        // closed and the ad button is missing or hidden.
        if (Leisure_SceneContent.operability)
        {
            return;
        }
        if (SWDApplication.instance.dialogueSystem.isActiveDialogue)
        {
            return;
        }
        if (adButtonTrans != null && adButtonTrans.gameObject.activeInHierarchy && !isOpen)
        {
            return;
        }
        if (isOpen)
        {
            return;
        }
        // Cleared on every idle frame, so AvatarFollowButton dresses the avatar again later, which
        // clears isResetWear and lets the reset below run once more.
        m_IsWearADClothes = false;
        if (isResetWear == false)
        {
            SWDApplication.instance.mastersSystem.ResetRoleWear(false);
            isResetWear = true;
        }
        if (isFreeze)
        {
            isFreeze = false; 
            SWDApplication.instance.avatarSystem.FreezeSwitch(false);
        }
    }

    /// <summary>
    /// OpenNewsPage calls this with true, pointing every sprite at the Masters_Public atlas;
    /// OnFadeOutFinished calls it with false just before ReleaseUnusedMemory.
    /// </summary>
    private void AtlasSwitch(bool sw)
    {
        if (m_UISprs == null)
        {
            return;
        }
        switch (sw)
        {
            case false:
                for (int i = 0; i < m_UISprs.Length; i++)
                {
                    m_UISprs[i].atlas = null;
                }
                break;
            case true:
                UIAtlas uiAt = ResourceManager.Instance.GetUI("Masters_Public");
                for (int i = 0; i < m_UISprs.Length; i++)
                {
                    m_UISprs[i].atlas = uiAt;
                }
                break;
        }
    }

    void OnDisable()
    {
        // Disabling the component lifts the avatar freeze whoever set it.
        isFreeze = false;
        SWDApplication.instance.avatarSystem.FreezeSwitch(false);
    }

    // 顯示 好感度 報紙
    public void OpenNewsPage(
        bool isExample = false,
        S_MastersHistory roleData = null,
        AutoMessageSystem.OnMessageFinishedHandler onMessageFinished = null)
    {
        this.onMessageFinished = onMessageFinished;

        // 攤出報紙失敗
        if (!isExample && roleData == null)
        {
            if (this.onMessageFinished != null)
            {
                this.onMessageFinished(null);
            }
            return;
        }

        AtlasSwitch(true);

        isOpen = true;
        if (!isExample)
        {
            // Falls back to an empty activity name when MastersTmp is null.
            string activeName = SWDApplication.instance.mastersSystem.MastersTmp == null ? string.Empty : SWDApplication.instance.mastersSystem.MastersTmp.Name;
            SetName(roleData.strRoleName, activeName);
            // Role id 0 keeps the current clothes; the name is still shown.
            if (roleData.iRoleID != 0)
            {
                SWDApplication.instance.mastersSystem.SetAvatarClothes(roleData, true);
            }
        }
        // The avatar stays hidden during the fade and is shown again in OnFadeInFinished after it
        // is posed.
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        this.isExample = isExample;
        if (!isExample)
        {
            // isExample travels as the fade callback argument so OnFadeInFinished knows which mode
            // finished.
            UIFade.FadeOutFadeIn(fadeOutGOs, new GameObject[2] { managerBGO, managerFGO }, OnFadeInFinished, isExample, 0.0f, true);
        }
        else
        {
            UIFade.FadeOutFadeIn(null, exampleGO, OnFadeInFinished, isExample, 0.0f, true);

        }
    }

    void OnFadeInFinished(object obj)
    {
        // Unboxes the bool passed by OpenNewsPage; without an avatar camera the avatar stays
        // hidden.
        bool isExample = (bool)obj;
        if (avatarCamera == null)
        {
            return;
        }

        // Depth 7 only for a real news page on the map; CloseNewsPage sets it to 4 on the map.
        if (scene == Scene.Map && isExample == false)
            avatarCamera.depth = 7;

        SetAvatarPositionPoster();
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    void SetAvatarPositionPoster()
    {
        // Fixed poster pose: shifted left and down, turned 180 degrees with a -7.5 degree tilt, at
        // 0.9 scale.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-0.59f, -0.8f, 1));
        SWDApplication.instance.avatarSystem.SetAvatarRotation(Quaternion.Euler(new Vector3(0, 180, -7.5f)));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.9f, 0.9f, 1));
    }

    public void SetAdvertisingButtonTrans(Transform buttonTrans)
    {
        // Ignored outside the Map scene; otherwise stores the button and moves the billboard to
        // it.
        if (scene != Scene.Map)
        {
            return;
        }
        this.adButtonTrans = buttonTrans;
        SetAvatarDataFollow();
    }

    /// <summary>
    /// Billboard found by name on the first SetAvatarDataFollow; while it is null the lookup
    /// repeats on each call, and it is shown on discovery only when mapRoleData exists.
    /// </summary>
    GameObject adGO;

    public void SetAvatarDataFollow()
    {
        if (adGO == null)
        {
            adGO = GameObject.Find("MastersAD");
            if (SWDApplication.instance.mastersSystem.mapRoleData != null)
            {
                BillboardSwitch(true);
            }
        }

        // Freezes the avatar and records that, so Update can unfreeze it once the panel is closed
        // and the ad button is gone.
        SWDApplication.instance.avatarSystem.FreezeSwitch(true);
        isFreeze = true;

        if (adGO != null && adButtonTrans != null)
        {
            // Keeps the billboard's z and puts it 0.15 units above the button; a button at (2, 1)
            // puts it at (2, 1.15).
            adGO.transform.position = new Vector3(
                adButtonTrans.transform.position.x,
                adButtonTrans.transform.position.y + 0.15f,
               adGO.transform.position.z);
        }
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        SWDApplication.instance.avatarSystem.SetAvatarRotation(Quaternion.Euler(new Vector3(0, 180, 0)));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1f));
    }

    public void BillboardSwitch(bool sw)
    {
        if (adGO == null)
        {
            return;
        }
        // Hides by scaling to zero and shows at unit scale; the object itself stays active.
        switch (sw)
        {
            case false:
                adGO.transform.localScale = Vector3.zero;
                break;
            case true:
                adGO.transform.localScale = Vector3.one;
                break;
        }
    }

    void AvatarFollowButton()
    {
        // Skipped outside the map, while a leaderboard is open, or while isLock is set.
        if (scene != Scene.Map)
        {
            return;
        }
        if (SWDApplication.instance.leaderboardSystem.IsLeaderboardOpen())
        {
            return;
        }
        if (isLock)
        {
            return;
        }
        if (adButtonTrans != null)
        {
            if (!SWDApplication.instance.avatarSystem.GetAvatarActive())
            {
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
            }
            // Moves the avatar to (-10, -10, 0), activating it first if needed.
            SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-10f, -10f, 0f));
        }

        // Dresses the avatar once per reset cycle; the flag is set even when there is no role to
        // dress, so the attempt waits until Update clears it.
        if (!m_IsWearADClothes && !isOpen)
        {
            S_MastersHistory roleData = SWDApplication.instance.mastersSystem.mapRoleData;
            if (roleData != null && roleData.iRoleID != 0)
                SWDApplication.instance.mastersSystem.SetAvatarClothes(roleData, true);
            m_IsWearADClothes = true;

            isResetWear = false;
        }
    }

    /// <summary>
    /// Unlike AvatarFollowButton, returns without touching any flag when there is no map role or
    /// its id is 0, and applies the same rotation and scale as SetAvatarDataFollow.
    /// </summary>
    public void ChangeWear()
    {
        S_MastersHistory roleData = SWDApplication.instance.mastersSystem.mapRoleData;
        if (roleData == null || roleData.iRoleID == 0)
        {
            return;
        }

        if (roleData != null && roleData.iRoleID != 0)
            SWDApplication.instance.mastersSystem.SetAvatarClothes(roleData, true);
        m_IsWearADClothes = true;

        isResetWear = false;
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        SWDApplication.instance.avatarSystem.SetAvatarRotation(Quaternion.Euler(new Vector3(0, 180, 0)));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1f));
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-10f, -10f, 0f));
    }

    public void CloseNewsPage(bool isExample = false)
    {
        // Both branches hide the avatar, reset its position and set the map camera depth to 4, but
        // only the non-example branch resets the wear and gets OnFadeOutFinished; isOpen is
        // cleared either way.
        if (!isExample)
        {
            if (scene == Scene.Map)
                avatarCamera.depth = 4;

            SWDApplication.instance.mastersSystem.ResetRoleWear(false);
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            SWDApplication.instance.avatarSystem.ResetDefaultPosition();
            // Reverses the fades of OpenNewsPage: the panel fades out and fadeOutGOs fade back in.
            UIFade.FadeOutFadeIn(new GameObject[2] { managerBGO, managerFGO }, fadeOutGOs, OnFadeOutFinished, null, 0.0f, true);
        }
        else
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            if (scene == Scene.Map)
                avatarCamera.depth = 4;
            SWDApplication.instance.avatarSystem.ResetDefaultPosition();
            UIFade.FadeOutFadeIn(exampleGO, null, null, null, 0.0f, true);
        }

        isOpen = false;
    }

    void OnFadeOutFinished(object obj)
    {
        // On the map the avatar gets back the rotation and scale of SetAvatarDataFollow; in the
        // Room it reappears and the stored onMessageFinished runs.
        if (scene == Scene.Map)
        {
            SWDApplication.instance.avatarSystem.SetAvatarRotation(Quaternion.Euler(new Vector3(0, 180, 0)));
            SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1f));
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        }
        else if (scene == Scene.Room)
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
            if (onMessageFinished != null)
            {
                onMessageFinished(null);
            }
        }
        AtlasSwitch(false);
        SWDApplication.ReleaseUnusedMemory();
    }

    void SetReturnButton(bool enable)
    {
        if (returnButtonGO != null)
        {
            returnButtonGO.SetActive(enable);
        }
    }

    void OnClick()
    {
        OpenNewsPage();
    }

    public void OnClickOK()
    {
        // 請求「出日報」
        if (!isExample)
        {
            ExecuteVote(true);
            CloseNewsPage();
        }

        BillboardSwitch(false);
    }

    public void OnClickReturn()
    {
        // 請求「出日報」
        if (!isExample)
        {
            ExecuteVote(false);
        }

        CloseNewsPage(isExample);

        BillboardSwitch(false);
    }

    void SetName(string roleName, string activeName)
    {
        if (uiLabName != null)
        {
            // Joins the role name and the activity name with a fixed phrase.
            uiLabName.text = roleName + "參加了" + activeName;
        }
    }

    void SetActivePicture(string sprName, UIAtlas uiAt = null)
    {
        if (uiSprActivePic == null)
        {
            return;
        }

        if (uiAt != null)
        {
            uiSprActivePic.atlas = uiAt;
        }
        uiSprActivePic.spriteName = sprName;
    }

    void ExecuteVote(bool accolade)
    {
        // Takes the role id from autoRoleData when isRequestAuto is set, otherwise from
        // mapRoleData, and clears the source it read, so a second call sends role id 0.
        SWDApplication.instance.mastersSystem.gotAD = true;
        int roleID = 0;
        if (SWDApplication.instance.mastersSystem.isRequestAuto)
        {
            if (SWDApplication.instance.mastersSystem.autoRoleData != null)
            {
                roleID = SWDApplication.instance.mastersSystem.autoRoleData.iRoleID;
            }
            SWDApplication.instance.mastersSystem.autoRoleData = null;
        }
        else
        {
            if (SWDApplication.instance.mastersSystem.mapRoleData != null)
            {
                roleID = SWDApplication.instance.mastersSystem.mapRoleData.iRoleID;
            }
            SWDApplication.instance.mastersSystem.mapRoleData = null;
        }

        // true gives Approval (OnClickOK) and false gives Oppose (OnClickReturn); the ballot grid
        // is Left in both cases.
        ENUM_MastersVoteType eMastersVoteType = accolade ? ENUM_MastersVoteType.ENUM_MastersVoteType_Approval : ENUM_MastersVoteType.ENUM_MastersVoteType_Oppose;
        JsonSlot_Masters.Vote(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), eMastersVoteType, ENUM_MastersBallotGrid.ENUM_MastersBallotGrid_Left, roleID);

    }
    public void OnClickPraise()
    {
        // Forwards the click to the first Leisure_EntryScene on ADGO or its children; does nothing
        // if either is missing.
        var adGo = GameObject.Find("ADGO");
        if (adGo != null)
        {
            var entryScene = adGo.GetComponentInChildren<Leisure_EntryScene>();
            if (entryScene != null)
            {
                entryScene.ActiveOnClick();
            }
        }
    }
}
