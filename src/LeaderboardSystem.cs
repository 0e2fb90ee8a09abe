/*
 * Opens and closes the leaderboard UI under a parent object, dresses the shared avatar in a ranked
 * player's outfit, and lets the player visit that player's room. The addByArena flag chooses arena
 * or default setup on open and decides how RemoveLeaderboardUI closes. The player's own wear and
 * salon data is saved on open and restored on a non-arena close, because showing a ranked player
 * changes the shared avatar. avatarDataTmp and m_InitWearData keep the last shown player, so the
 * outfit can be put back after a room visit.
 */
using UnityEngine;
using LitJson;

public class LeaderboardSystem
{
    public int currentSelectRole;
    GameObject m_OptionUI;
    GameObject m_LeaderboardUI;
    GameObject parent;
    Leaderboard_Manager m_leaderboardManager;

    /// <summary>
    /// Set by AddLeaderboardUIByArena and cleared only by RemoveLeaderboardUIByArena.
    /// </summary>
    bool addByArena = false;
    public bool requestMastersDataSuccess;
    S_LeaderboardAvatar avatarDataTmp;

    S_VisitData m_InitWearData; //用來記錄原始角色服裝與髮色

    public LeaderboardSystem(GameObject obj)
    {
        parent = obj;
    }

    public void InitialOptionUI(GameObject optionUI)
    {
        m_OptionUI = optionUI;
    }

    public void AddLeaderboardUI()
    {
        // Defaults are saved on every call, even when the UI already exists and the method returns
        // below.
        SWDApplication.instance.avatarSystem.SetDefaultWearData();
        SWDApplication.instance.avatarSystem.SaveDefaultSalonData();

        // Only one instance: a second call returns here.
        if (m_LeaderboardUI != null)
            return;

        GameObject LBSys = ResourceManager.Instance.GetGameObjectPrefab("UIRank");
        if (LBSys == null)
            return;

        GameObject tmpObj = GameObject.Instantiate(LBSys) as GameObject;
        tmpObj.transform.parent = this.parent.transform;
        tmpObj.name = "LeaderboardUI";
        // Scale is reset to 1 after reparenting.
        tmpObj.transform.localScale = new Vector3(1, 1, 1);

        m_LeaderboardUI = tmpObj;
        m_leaderboardManager = m_LeaderboardUI.GetComponent<Leaderboard_Manager>();
        if (m_leaderboardManager != null)
        {
            if (!addByArena)
            {
                m_leaderboardManager.StartDefaultSetting();
            }
            else
            {
                m_leaderboardManager.EnableArenaBackground();
                m_leaderboardManager.StartBattleSetting();
            }
        }

        SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
        SWDApplication.UniWarningDebug("Add LeaderboardUI success");
    }

    public void AddLeaderboardUIByArena()
    {
        addByArena = true;
        // The flag is set before AddLeaderboardUI runs, so it takes the arena branch; the arena UI
        // is removed first.
        SWDApplication.instance.battleSystem.RemoveArenaUI(false);
        AddLeaderboardUI();

        MapSystem.instance.mapTableSystem.StatusUISwitch(false);
    }

    public bool IsLeaderboardOpen()
    {
        return m_LeaderboardUI != null;
    }

    public void RemoveLeaderboardUI()
    {
        // In arena mode, closing hands control back to the battle system; the UI is not destroyed
        // and the saved look is not restored here.
        if (addByArena)
        {
            SWDApplication.instance.battleSystem.RequestBattleOpenUI();
        }
        else
        {
            if (m_LeaderboardUI != null)
            {
                GameObject.DestroyObject(m_LeaderboardUI);
            }

            // Restores the player's own look saved in AddLeaderboardUI.
            SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
            SWDApplication.instance.avatarSystem.ResetDefaultSalonData();
        }
    }

    public void RemoveLeaderboardUIByArena()
    {
        addByArena = false;
        if (m_LeaderboardUI != null)
        {
            GameObject.DestroyObject(m_LeaderboardUI);
        }
    }

    public void UpdateLeaderboardAvatarClothes(S_LeaderboardAvatar avatarData)
    {
        // Snapshot of the shown player, used both to dress the avatar and as the outfit handed to
        // the visit room.
        m_InitWearData = new S_VisitData();
        m_InitWearData.iHairColor = avatarData.iHairColor;
        m_InitWearData.sSalonID = avatarData.sSalonID;
        m_InitWearData.sWearID = avatarData.sWearID;

        currentSelectRole = avatarData.iRoleID;
        avatarDataTmp = avatarData;

        SetAvatarClothes(m_InitWearData);

        SWDApplication.instance.avatarSystem.SetAvatarHairColor(avatarData.iHairColor);
        // Fixed placement and scale for the leaderboard view.
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-0.38f, -0.88f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.96f, 0.96f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    void SetAvatarClothes(S_VisitData userData, bool wearPartical = false)
    {
        if (userData == null)
        {
            SWDApplication.UniWarningDebug("Warning:角色資料空值！");
            return;
        }

        // Removes all wear first so no part from the previously shown player remains.
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

        if (userData.sWearID != null)
        {
            // Slots 8, 9 and 14 are reset to 0, then set from any item in sWearID for that slot; a
            // later item in the same slot overwrites an earlier one. A list with only a slot-9
            // item leaves 8 and 14 at 0.
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

            for (int i = 0; i < userData.sWearID.Length; i++)
            {
                S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(userData.sWearID[i]);

                if (clothes == null)
                    continue;

                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);

                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);

                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);
            }

            // Every wear ID gets its texture applied, including those in the three slots above.
            for (int i = 0; i < userData.sWearID.Length; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sWearID[i], wearPartical);
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:角色衣著空值！");
        }

        // A null salon list only logs an error; the hair color is still set below.
        if (userData.sSalonID != null)
        {

            for (int i = 0; i < userData.sSalonID.Length; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sSalonID[i], wearPartical);
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:角色沙龍空值！");
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(userData.iHairColor);
    }

    public void VisitTargetRoom(S_VisitData data)
    {
        GameObject visitroom = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");
        if (visitroom != null)
        {
            GameObject obj = GameObject.Instantiate(visitroom) as GameObject;
            VisitManager visitManager = obj.GetComponent<VisitManager>();
            if (visitManager != null)
            {
                // The leaderboard and option UI are hidden only once a VisitManager is found;
                // m_LeaderboardUI is passed so the finish handler can show it again.
                this.m_LeaderboardUI.SetActive(false);
                if (this.m_OptionUI != null)
                {
                    this.m_OptionUI.SetActive(false);
                }
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);

                visitManager.OpenVisitRoom(data, m_InitWearData, OnVisitFinishedHandler, this.m_LeaderboardUI, false);
            }
        }
    }

    private void OnVisitFinishedHandler(object obj)
    {
        ((GameObject)obj).SetActive(true);
        if (this.m_OptionUI != null)
        {
            m_OptionUI.SetActive(true);
        }
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        // Dresses the avatar again from avatarDataTmp, the last player shown.
        UpdateLeaderboardAvatarClothes(avatarDataTmp);
    }
}
