/*
 * Runs the leaderboard screen. On start it raises the avatar camera depth and plays the entry
 * animation. StartDefaultSetting or StartBattleSetting opens a sub-button group and clicks a
 * category button after a short delay. When a Leaderboard_ButtonEvent sees a reply, CreateRankList
 * fills the player's own row, from the list or from local role data when the player isn't ranked,
 * and shows the champion's clothes. It then shows the list for that type, building it once through
 * Leaderboard_SetupRankList and caching it. The return button is disabled while a category loads
 * and comes back when a new list is built or after a five-second timer in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Leaderboard_Manager : MonoBehaviour 
{
    /// <summary>
    /// Template that is cloned once per leaderboard type; each clone takes its parent and local
    /// position.
    /// </summary>
    public GameObject rankListItem;
    /// <summary>
    /// Row filled with the player's own entry each time a list is shown.
    /// </summary>
    public Leaderboard_ItemDetail ownLeaderboardDetail;
    public GameObject visitButton;
    public GameObject returnButton;
    public Animation entryAnimation;
    /// <summary>
    /// Category buttons clicked by the delayed default and battle setups.
    /// </summary>
    public Leaderboard_ButtonEvent defaultStatusButton;
    public Leaderboard_ButtonEvent battleRankButton;
    public Leaderboard_SubButtonSwitch subButtonController;

    public GameObject arenaBackground;

    /// <summary>
    /// Seconds left before Update re-enables the return button; a value of 0 or less means no timer
    /// runs.
    /// </summary>
    float unlockCount;

    /// <summary>
    /// One built list per type; a type already present is only reactivated, so its rows keep the
    /// values they got when first built.
    /// </summary>
    Dictionary<ENUM_LeaderboardType, GameObject> rankListDic = new Dictionary<ENUM_LeaderboardType, GameObject>();

    /// <summary>
    /// Avatar camera depth while this screen is open; the CloseUI button resets it.
    /// </summary>
    float leaderboardDepth = 7.0f;

	void Start () 
    {
        SWDApplication.instance.avatarSystem.SetAvatarCameraDepth(leaderboardDepth);
        entryAnimation.Play("UIEanble_Up");
	}

    public void SwitchClickEnable(bool isEnable)
    {
        // Disabling also starts a 5-second fallback, so the return button comes back even if no
        // list is built; enabling cancels the timer.
        if (!isEnable)
            unlockCount = 5.0f;
        else
            unlockCount = 0.0f;

        BoxCollider returnBoxCollider = returnButton.GetComponent<BoxCollider>();
        if(returnBoxCollider!=null)
        {
            returnBoxCollider.enabled = isEnable;
        }
    }

    public void EnableArenaBackground()
    {
        arenaBackground.SetActive(true);
        SWDApplication.instance.avatarSystem.PartSelector.avatarGirl.GetComponent<Animator>().enabled = true;
        SWDApplication.instance.avatarSystem.PartSelector.avatarGirl.GetComponent<Avatar_Controller>().enabled = true;
        SWDApplication.instance.avatarSystem.PartSelector.avatarGirl.GetComponent<Avatar_TimingWink>().enabled = true;
    }

    public void StartDefaultSetting()
    {
        SwitchClickEnable(false);
        // The coroutine's 0.4-second wait runs with the return button already disabled.
        StartCoroutine(EnableDefaultSetting());
    }

    public void StartBattleSetting()
    {
        SwitchClickEnable(false);
        StartCoroutine(EnableBattleSetting());
    }

    IEnumerator EnableDefaultSetting()
    {
        yield return new WaitForSeconds(0.4f);
        // SwitchSubBttonsOne toggles, so if group one is already open this closes it before the
        // default category is clicked.
        subButtonController.SwitchSubBttonsOne();
        defaultStatusButton.ActiveOnClick();
    }

    IEnumerator EnableBattleSetting()
    {
        yield return new WaitForSeconds(0.4f);
        subButtonController.SwitchSubBttonsThree();
        battleRankButton.ActiveOnClick();
        // Besides sending the category request, this also clicks the battle button's
        // SwitchGameobjectEnable component.
        battleRankButton.gameObject.GetComponent<SwitchGameobjectEnable>().ActiveOnClick();
    }


	// Update is called once per frame
	void Update () 
    {
        // No visit button is shown while the player's own role is selected, since visiting targets
        // currentSelectRole.
        if (SWDApplication.instance.leaderboardSystem.currentSelectRole == SWDApplication.instance.roleSystem.GetRoleID())
        {
            visitButton.SetActive(false);
        }
        else
        {
            visitButton.SetActive(true);
        }

        // Counts down the fallback set by SwitchClickEnable(false); e.g. at 60 frames per second,
        // about 300 frames pass before the button is enabled again.
        if (unlockCount > 0.0f)
        {
            unlockCount -= Time.deltaTime;
            if (unlockCount <= 0.0f)
            {
                SwitchClickEnable(true);
            }
        }
	}

    public void CreateRankList(ENUM_LeaderboardType type)
    {
        // Called from Leaderboard_ButtonEvent.Update after the reply for this type arrives.
        S_LeaderboardList leaderboardList = SWDApplication.instance.roleSystem.GetLeaderboardList(type);
        bool bInRank = false;

        // Scans every row for the player's role ID; if the ID appears in more than one row, the
        // last one processed is what the own row shows.
        foreach (S_LeaderboardData data in leaderboardList.sLeaderboardData)
        {
            if (data.iRoleID == SWDApplication.instance.roleSystem.GetRoleID())
            {
                string description = string.Empty;

                switch (type)
                {
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_0:
                        description = SentenceManager.GetSystemSentence(17001) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_1:
                        description = SentenceManager.GetSystemSentence(17002) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_2:
                        description = SentenceManager.GetSystemSentence(17003) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_3:
                        description = SentenceManager.GetSystemSentence(17004) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_4:
                        description = SentenceManager.GetSystemSentence(17005) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_5:
                        description = SentenceManager.GetSystemSentence(17006) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_6:
                        description = SentenceManager.GetSystemSentence(17007) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_7:
                        description = SentenceManager.GetSystemSentence(17008) + data.iValue.ToString();
                        break;

                    // The battle entry shows the player's current battle name and rank from the
                    // battle system rather than this row's value; a battle missing from BattleDB
                    // shows "--".
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_8:
                        {
                            S_BattleData battleData = SWDApplication.instance.battleSystem.GetBattleData();
                            S_Battle_Tmp battle = GameDataDB.BattleDB.GetData(battleData.iDBFID);
                            if (battle != null)
                                description = string.Format(SentenceManager.GetSystemSentence(17009), battle.Name, battleData.iRank.ToString());
                            else
                                description = "--";
                        }
                        break;
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_9:
                        // Masters puts the value into a format sentence instead of appending it.
                        description = string.Format(SentenceManager.GetSystemSentence(17071), data.iValue);
                        break;
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_10:
                        description = SentenceManager.GetSystemSentence(17014) + data.iValue.ToString();
                        break;
                }

                // Same three texts as the list rows: name, category value, and level after its
                // prefix sentence.
                string[] details = {SWDApplication.instance.roleSystem.GetRoleName(), 
                                    description, 
                                    SentenceManager.GetSystemSentence(152) + SWDApplication.instance.roleSystem.GetRole_Level().ToString() };

                ownLeaderboardDetail.SetRankItemDetail(data.iRoleID, data.iRank, details);
                // Ranked: the own row's mask is turned off.
                ownLeaderboardDetail.ShowNotInRank(false);
                bInRank = true;
            }
        }

        // Not ranked: the value is worked out from local role data so the own row still shows a
        // figure, with rank 0, which hides the number graphics.
        if (!bInRank)
        {
            int iValue = 0;
            string description = string.Empty;

            switch (type)
            {
                case ENUM_LeaderboardType.ENUM_LeaderboardType_0:
                    description = SentenceManager.GetSystemSentence(17001) + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Views).ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_1:
                    description = SentenceManager.GetSystemSentence(17002) + SWDApplication.instance.roleSystem.GetRole_Money().ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_2:
                    // Acting sums three abilities, e.g. Acting 40 + Eloquence 30 + Confidence 20
                    // shows 90; the next four categories likewise sum their own three.
                    iValue = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Acting) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Eloquence) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Confidence);

                    description = SentenceManager.GetSystemSentence(17003) + iValue.ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_3:
                    iValue = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Song) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Wit) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Confidence);

                    description = SentenceManager.GetSystemSentence(17004) + iValue.ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_4:
                    iValue = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Manners) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Sexy) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Fashion);

                    description = SentenceManager.GetSystemSentence(17005) + iValue.ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_5:
                    iValue = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Eloquence) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Wit) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Affinity);

                    description = SentenceManager.GetSystemSentence(17006) + iValue.ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_6:
                    iValue = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Dynamic) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Physical) +
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sArtistData.sAbility.Get(ENUM_AbilityType.ENUM_AbilityType_Manners);

                    description = SentenceManager.GetSystemSentence(17007) + iValue.ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_7:
                    // Clothes and furniture use the player's item counts instead of abilities.
                    description = SentenceManager.GetSystemSentence(17008) + SWDApplication.instance.roleSystem.GetClothesCounte().ToString();
                    break;

                case ENUM_LeaderboardType.ENUM_LeaderboardType_8:
                    {
                        S_BattleData battleData = SWDApplication.instance.battleSystem.GetBattleData();
                        S_Battle_Tmp battle = GameDataDB.BattleDB.GetData(battleData.iDBFID);
                        if (battle != null)
                            description = string.Format(SentenceManager.GetSystemSentence(17009), battle.Name, battleData.iRank.ToString());
                        else
                            description = "--";
                    }
                    break;
                case ENUM_LeaderboardType.ENUM_LeaderboardType_9:
                    // Masters has no local value, so "--" fills the format.
                    description = string.Format(SentenceManager.GetSystemSentence(17071), "--");
                    break;
                case ENUM_LeaderboardType.ENUM_LeaderboardType_10:
                    description = SentenceManager.GetSystemSentence(17014) + SWDApplication.instance.roleSystem.GetFurnitureCount().ToString();
                    break;
            }

            string[] champinDetails = {SWDApplication.instance.roleSystem.GetRoleName(), 
                                description, 
                                SentenceManager.GetSystemSentence(152) + SWDApplication.instance.roleSystem.GetRole_Level().ToString()};

            ownLeaderboardDetail.SetRankItemDetail(SWDApplication.instance.roleSystem.GetRoleID(), 0, champinDetails);
            // The own row's mask now marks the player as unranked.
            ownLeaderboardDetail.ShowNotInRank(true);
        }


        //要求冠軍的Avatar 必須把資料解開
        S_LeaderboardAvatar avatarData = SWDApplication.instance.roleSystem.GetLeaderboardChampionAvatar(type);
        // Without a champion avatar, the clothes shown so far stay.
        if (avatarData != null)
        {
            SWDApplication.instance.leaderboardSystem.UpdateLeaderboardAvatarClothes(avatarData);
        }

        // Every cached list is hidden first, so only the requested type stays visible.
        if (rankListDic.Count > 0)
        {
            foreach (GameObject obj in rankListDic.Values)
            {
                obj.SetActive(false);
            }
        }

        if (rankListDic.ContainsKey(type))
        {
            rankListDic[type].SetActive(true);
        }
        else
        {
            // First visit to this type: clone the template at the template's position, fill it
            // through Leaderboard_SetupRankList, and cache it.
            GameObject newList = Instantiate(rankListItem) as GameObject;
            newList.transform.parent = rankListItem.transform.parent;
            newList.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            newList.transform.localPosition = new Vector3(rankListItem.transform.localPosition.x,
                                                    rankListItem.transform.localPosition.y,
                                                    rankListItem.transform.localPosition.z);

            Leaderboard_SetupRankList setupRank = newList.GetComponent<Leaderboard_SetupRankList>();
            if (setupRank != null)
            {
                setupRank.SetupRankList(type);
            }
            
            
            newList.SetActive(true);
            rankListDic.Add(type, newList);
            // Only a newly built list re-enables the return button here; showing a cached one
            // again leaves that to the timer in Update.
            SwitchClickEnable(true);
        }
    }
}
