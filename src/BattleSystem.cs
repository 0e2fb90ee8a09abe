/*
 * Runs an arena PvP flow. It keeps three tiers of opponent lists plus battle data, the current
 * report and the record history, all filled from server results. It also builds and removes the
 * arena and battle UI prefabs and renders avatar portraits. RequestBattleOpenUI either asks the
 * server for targets or, from cached lists, calls BattleOpenUIResult directly; that method picks
 * one random opponent per tier, rebuilds the arena UI and fills it. BattleSelectTargetResult
 * captures player and opponent portraits and swaps the arena UI for the battle UI.
 * BattlePlayResult shows each round and, unless it is a draw, shows rewards and clears the cached
 * state so the next open asks the server again. m_ArenaManager and m_BattleManager are null until
 * their UI is added, so methods that use them depend on that order.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class BattleSystem {
	//Arena UI
	GameObject m_Arena;
	//Battle UI
	GameObject m_Battle;

	/// <summary>
	/// Set from the arena instance in AddArenaUI and nulled in RemoveArenaUI; ResetTimesResult,
	/// SetQualifyingMode and SetChallengeMode use it unchecked, so they need the arena UI to exist.
	/// </summary>
	Battle_ArenaManager m_ArenaManager;
	Battle_BattleManager m_BattleManager;

	/// <summary>
	/// Holds the argument of the last BattleOpenUIResult; when true and the refresh window has not
	/// passed, RequestBattleOpenUI rebuilds from cached lists instead of calling the server.
	/// </summary>
	private bool m_ServerTargetListEmpty;
	private int m_RankingByBattleDBFID;
	private int m_RankingByTimestamp;
	/// <summary>
	/// Server-side seconds value from SetCorrectionTime, against which CalEventTime measures event
	/// ages.
	/// </summary>
	private int m_ServerCorrectionTime;
	private int m_Countdown;

	/// <summary>
	/// Earliest server time for a full target-list refresh; starting at construction time makes the
	/// first open a full request, and BattlePlayResult sets it back to now.
	/// </summary>
	private DateTime m_NextRequestTargetListTime = S_Tools.GetServerDateTime();
	S_BattleData m_BattleData = new S_BattleData();
	S_BattleReport m_BattleReport = new S_BattleReport();
	List<S_BattleRecord> m_BattleRecordList = new List<S_BattleRecord>();
	S_BattleTargetOption m_BattleTargetOption = new S_BattleTargetOption();
	/// <summary>
	/// Filled by UpdateBattleTarget; BattleOpenUIResult draws option slots 0, 1 and 2 from the
	/// strong, general and weak lists respectively.
	/// </summary>
	List<S_BattleTarget> m_BattleTargetList_Strong = new List<S_BattleTarget>();
	List<S_BattleTarget> m_BattleTargetList_General = new List<S_BattleTarget>();
	List<S_BattleTarget> m_BattleTargetList_Weak = new List<S_BattleTarget>();

    /// <summary>
    /// Local clock reading taken at the last SetCorrectionTime, so CalEventTime can add the seconds
    /// elapsed since then.
    /// </summary>
    DateTime m_ClientCorrectionTime = S_Tools.GetServerDateTime();

	//Camera
	private GameObject arenaCamera;
	private GameObject arenaAvatar;
	private Texture2D m_PlayerTexture;
	private Texture2D m_TargetTexture;
	/// <summary>
	/// Remembered so that a camera whose targetTexture was cleared gets the earlier texture back
	/// before capture.
	/// </summary>
	private RenderTexture playerRT;
	private RenderTexture targetRT;

	/// <summary>
	/// Until this is called, EnableArenaCameraGroup does nothing.
	/// </summary>
	public void InitialArenaCamera(GameObject cameraGroup) {
		arenaCamera = cameraGroup;
	}

	public void EnableArenaCameraGroup(bool enable) {
		if (arenaCamera != null) {
			arenaCamera.SetActive(enable);
		}
	}

	/// <summary>
	/// Keeps at most one arena instance by removing any existing one first without returning to the
	/// map. If the prefab is missing, the map status UI stays hidden and no avatar work is done.
	/// Otherwise the player avatar is cloned for display and the original is hidden at the end.
	/// </summary>
	public void AddArenaUI() {
		if (m_Arena != null) {
			RemoveArenaUI(false);
		}
		MapSystem.instance.mapTableSystem.StatusUISwitch(false);
		GameObject arenaPrefab = ResourceManager.Instance.GetGameObjectPrefab ("UIArena");
		if (arenaPrefab == null) {
			return;
		}
		GameObject arena = (GameObject.Instantiate(arenaPrefab) as GameObject);
		arena.name = "UIArena";
		arena.transform.localScale = new Vector3 (1f,1f,1f);
		m_Arena = arena;
		
		m_ArenaManager = arena.GetComponent<Battle_ArenaManager>();

		//Camera
		SWDApplication.instance.avatarSystem.SetAvatarPosition (new Vector3(-10f,-10f,0f));
		SWDApplication.instance.avatarSystem.SetAvatarCameraActive (true);

		arenaAvatar = SWDApplication.instance.avatarSystem.CloneAvatar ();

		if (arenaAvatar != null) {
			arenaAvatar.transform.localPosition = new Vector3(1f,-3f,1f);
			arenaAvatar.transform.localScale = new Vector3 (2f, 2f, 1f);

			SWDApplication.instance.avatarSystem.SetAvatarCameraDepth(7f);	//for stardom background

			//For Fixing Trigger Update Bug
			arenaAvatar.GetComponent<Animator>().enabled = true;
			arenaAvatar.GetComponent<Avatar_Controller>().enabled = true;
			
			Avatar_TimingWink wink = arenaAvatar.GetComponent<Avatar_TimingWink>();
			wink.Freeze(true);
		}
		// Without the manager the clone still exists but is not handed over; only an error is
		// logged.
		if (m_ArenaManager != null) {
			m_ArenaManager.InitialArenaAvatar(arenaAvatar);
		} else {
			SWDApplication.UniErrorDebug("Initial ArenaManager Fail");
		}

		SWDApplication.UniWarningDebug("Add UIArena success");

		SWDApplication.instance.avatarSystem.SetAvatarActive (false);
	}

	/// <summary>
	/// Restores the map status UI on every call, even when no arena exists, and releases unused
	/// memory at the end in every case. Destroying the arena also destroys the avatar clone and
	/// undoes the camera depth of 7 set in AddArenaUI.
	/// </summary>
	public void RemoveArenaUI (bool returnToMap) {
		MapSystem.instance.mapTableSystem.StatusUISwitch(true);
		if (m_Arena != null) {
			GameObject.DestroyObject(m_Arena);
			m_Arena = null;
			m_ArenaManager = null;

			//Camera
			GameObject.DestroyObject(arenaAvatar);
			arenaAvatar = null;
			SWDApplication.instance.avatarSystem.ResetAvatarCameraDepth ();
		}
		
		//Return Map
		if (returnToMap) {
			SWDApplication.instance.avatarSystem.SetAvatarActive (true);

			//Update head icon
			SWDApplication.instance.mastersSystem.newsManager.ChangeWear();
		}

		SWDApplication.ReleaseUnusedMemory ();
	}

	/// <summary>
	/// The camera group and avatar are hidden before the early return, so a second call still hides
	/// them while keeping a single battle instance.
	/// </summary>
	public void AddPVPBattleUI() {
		EnableArenaCameraGroup (false);
		SWDApplication.instance.avatarSystem.SetAvatarActive(false);

		if (m_Battle != null) {
			return;
		}
		
		GameObject battlePrefab = ResourceManager.Instance.GetGameObjectPrefab ("UIBattle");
		if (battlePrefab == null) {
			return;
		}
		GameObject battle = (GameObject.Instantiate(battlePrefab) as GameObject);
		battle.name = "UIBattle";
		// Parented under the current UI camera so the battle UI renders in that camera's space.
		battle.transform.parent = UICamera.currentCamera.transform;
		battle.transform.localScale = new Vector3 (1f,1f,1f);
		m_Battle = battle;
		
		m_BattleManager = battle.GetComponent<Battle_BattleManager>();
		if (m_BattleManager == null) {
			SWDApplication.UniErrorDebug("Initial BattleManager Fail");
		} else {
            // Tells the battle UI whether this is the player's first battle, using the same
            // CheckFirst test that BattleOpenUIResult uses to choose the rank-battle view.
            m_BattleManager.isFirstBattle = m_BattleData.CheckFirst();
			SWDApplication.UniWarningDebug("Add UIBattle success : " + m_BattleManager.isFirstBattle);
		}
	}

	/// <summary>
	/// After tearing down the battle UI, moves the avatar back offscreen and goes through
	/// RequestBattleOpenUI, which leads back to the arena.
	/// </summary>
	public void RemoveBattleUI() {
		if (m_Battle != null) {
			GameObject.DestroyObject(m_Battle);
			m_Battle = null;
			m_BattleManager = null;
		}
		
		SWDApplication.instance.avatarSystem.SetAvatarPosition (new Vector3(-10f,-10f,1f));
		RequestBattleOpenUI();
	}

	//====================update cloud data====================
    public void UpdateBattleTarget(S_BattleTarget battleTarget)
    {
        // Entries of any other type are dropped; duplicates are not checked, so the same role can
        // be added twice.
        switch (battleTarget.emType)
        { 
            case ENUM_BattleTargetLevelType.ENUM_BattleTargetLevelType_Strong:
                m_BattleTargetList_Strong.Add(battleTarget);
                break;
            case ENUM_BattleTargetLevelType.ENUM_BattleTargetLevelType_General:
                m_BattleTargetList_General.Add(battleTarget);
                break;
            case ENUM_BattleTargetLevelType.ENUM_BattleTargetLevelType_Weak:
                m_BattleTargetList_Weak.Add(battleTarget);
                break;
        }
    }

    /// <summary>
    /// Removes at most one matching entry from each list.
    /// </summary>
    public void DeleteBattleTarget(int roleID)
    {
        foreach (S_BattleTarget obj in m_BattleTargetList_Strong)
        {
            if (obj.iRoleID.Equals(roleID))
            {
                m_BattleTargetList_Strong.Remove(obj);
                // Breaking right after Remove is required; continuing the foreach over a modified
                // List would throw InvalidOperationException.
                break;
            }
        }
        foreach (S_BattleTarget obj in m_BattleTargetList_General)
        {
            if (obj.iRoleID.Equals(roleID))
            {
                m_BattleTargetList_General.Remove(obj);
                break;
            }
        }
        foreach (S_BattleTarget obj in m_BattleTargetList_Weak)
        {
            if (obj.iRoleID.Equals(roleID))
            {
                m_BattleTargetList_Weak.Remove(obj);
                break;
            }
        }
    }

	public void ClearBattleTarget () {
		m_BattleTargetList_Strong.Clear();
		m_BattleTargetList_General.Clear();
		m_BattleTargetList_Weak.Clear();
	}

	/// <summary>
	/// True only when all three tier lists are empty, which forces a full server refresh in
	/// RequestBattleOpenUI.
	/// </summary>
	public bool CheckBattleTargetEmpty() {
		if (m_BattleTargetList_Strong.Count > 0) {
			return false;
		}
		if (m_BattleTargetList_General.Count > 0) {
			return false;
		}
		if (m_BattleTargetList_Weak.Count > 0) {
			return false;
		}
		return true;
	}
	
	public void UpdateBattleData(S_BattleData battleData) {
		m_BattleData = battleData;
	}
	
	public void UpdateBattleReport(S_BattleReport battleReport) {
		m_BattleReport = battleReport;
	}
	
	/// <summary>
	/// Records accumulate; RequestBattleRecord asks only for entries after the highest iID held
	/// here.
	/// </summary>
	public void UpdateBattleRecord(S_BattleRecord battleRecord) {
		m_BattleRecordList.Add(battleRecord);
	}

    public void SetCorrectionTime(int correctionTime)
    {
        m_ServerCorrectionTime = correctionTime;
        m_ClientCorrectionTime = S_Tools.GetServerDateTime();
    }

    /// <summary>
    /// The age is (server correction minus eventTime, floored at 0) plus whole seconds since
    /// SetCorrectionTime (floored at 0), then bucketed with integer division. Example: correction
    /// 10000, eventTime 6000 and 200 s elapsed give 4200, which falls in the hour bucket as
    /// 4200/3600 = 1, formatted into sentence 16062. Under 60 s, sentence 16060 is returned with no
    /// number.
    /// </summary>
    public string CalEventTime(int eventTime) {
        int server_correction = m_ServerCorrectionTime - eventTime;
        if (server_correction <= 0) {
            server_correction = 0;
        }
        TimeSpan client_correction = new TimeSpan(S_Tools.GetServerDateTime().Ticks - m_ClientCorrectionTime.Ticks);
        int client_correction_sec =  (int)client_correction.TotalSeconds;
        if (client_correction_sec <= 0) {
            client_correction_sec = 0;
        }
        
        int time_seg = server_correction + client_correction_sec;
        if (time_seg < 60) {
            return SentenceManager.GetSystemSentence(16060);
        }else if (time_seg < 3600) {
            int time_seg_min = time_seg / 60;
            return string.Format(SentenceManager.GetSystemSentence(16061), time_seg_min.ToString());
        }else if (time_seg < 86400) {
            int time_seg_hour = time_seg / 3600;
            return string.Format(SentenceManager.GetSystemSentence(16062), time_seg_hour.ToString());
        }else {
            int time_seg_day = time_seg / 86400;
            return string.Format(SentenceManager.GetSystemSentence(16063), time_seg_day.ToString());
        }
    }

    public S_BattleData GetBattleData()
    {
        return m_BattleData;
    }

    public void SetCountdown(int countdown) {
        m_Countdown = countdown;
    }

    public int GetCountdown() {
        return m_Countdown;
    }

    public int GetBattleTarget()
    {
        // Slot 0 is the one BattleOpenUIResult fills from the strong tier.
        return m_BattleTargetOption.sBattleTarget[0].iRoleID;
    }

	//====================send data to server====================
	public void RequestBattleOpenUI() {
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1f, 1f, 1f));
		SWDApplication.instance.avatarSystem.SetAvatarActive(true);
		
		if (S_Tools.GetServerDateTime() >= m_NextRequestTargetListTime ||
		    CheckBattleTargetEmpty()) {
			ClearBattleTarget();
			JsonSlot_Battle.BattleOpenUI (1);
			//every x sec request one time
			m_NextRequestTargetListTime = S_Tools.GetServerDateTime().AddSeconds(SentenceManager.GetDefineValueInt(1012));
    	}else {
			if (!m_ServerTargetListEmpty) {
				//not empty -> request
				JsonSlot_Battle.BattleOpenUI (0);
			}else {
				//empty, not send -> reset by client
				BattleOpenUIResult(true);
			}
		}
	}

    /// <summary>
    /// Sends the largest iID held, or 0 when there are no records; for ids 3, 7 and 5 it sends 7.
    /// </summary>
    public void RequestBattleRecord () {
        int lastRecordDB = 0;
        foreach (S_BattleRecord obj in m_BattleRecordList) {
            if (lastRecordDB < obj.iID) {
                lastRecordDB = obj.iID;
            }
        }
        JsonSlot_Battle.BattleRecord(lastRecordDB);
    }

	//====================data analysis====================
	public void BattleOpenUIResult(bool listEmpty) {
		m_ServerTargetListEmpty = listEmpty;

		m_BattleTargetOption.InitBattleTarget();

        int randomIndex = 0;
        if (m_BattleTargetList_Strong.Count > 0) {
            randomIndex = UnityEngine.Random.Range(0, m_BattleTargetList_Strong.Count);
			m_BattleTargetOption.SetattleTarget(0, m_BattleTargetList_Strong[randomIndex]);
		}
        if (m_BattleTargetList_General.Count > 0) {
            randomIndex = UnityEngine.Random.Range(0, m_BattleTargetList_General.Count);
			m_BattleTargetOption.SetattleTarget(1, m_BattleTargetList_General[randomIndex]);
		}
        if (m_BattleTargetList_Weak.Count > 0) {
            randomIndex = UnityEngine.Random.Range(0, m_BattleTargetList_Weak.Count);
			m_BattleTargetOption.SetattleTarget(2, m_BattleTargetList_Weak[randomIndex]);
		}

		m_BattleTargetOption.InitNpcData();

        S_Battle_Tmp battle_tmp = GameDataDB.BattleDB.GetData(m_BattleData.iDBFID + 1);
        if (battle_tmp != null) {
            m_BattleTargetOption.strCityName = battle_tmp.Name;
            m_BattleTargetOption.iNpcPower = m_BattleData.iNpcPower;
            m_BattleTargetOption.iNpcGUID = battle_tmp.NpcGUID;
        }

		// AddArenaUI destroys any arena already open, so repeated results rebuild it instead of
		// stacking instances.
		AddArenaUI();
		SWDApplication.instance.leaderboardSystem.RemoveLeaderboardUIByArena ();
		m_ArenaManager.SetPlayerStatus(m_BattleData.iDBFID, m_BattleData.iRank, m_BattleData.iPower, m_BattleData.iTimes, m_BattleData.iDailyResetCount);

		//Rank up button
        bool enable = false;
        // iDBFID 0 disables the button without a table lookup.
        if (m_BattleData.iDBFID != 0) {
            // Enabled when the current entry's Rank is at least the player's iRank; Rank 5 with
            // iRank 3 gives true.
            enable = GameDataDB.BattleDB.GetData(m_BattleData.iDBFID).Rank >= m_BattleData.iRank;
        }
        m_ArenaManager.SetRankUpButtonEnable(enable);

        // First-time players get the rank-battle NPC panel; others get the PvP list with one entry
        // per option slot.
        if (m_BattleData.CheckFirst()) {
            m_ArenaManager.SwitchBattleUI();
            m_ArenaManager.SetRankBattleNPCStatus(m_BattleTargetOption.iNpcGUID, m_BattleTargetOption.strCityName, m_BattleTargetOption.iNpcPower);
        }else {
            m_ArenaManager.rankBattleInfo.gameObject.SetActive(false);
            m_ArenaManager.enemyList.SetActive(true);

			m_ArenaManager.HideAllPVPTargetInfo();
			for (int i=0; i<m_BattleTargetOption.sBattleTarget.Length; i++) {
				m_ArenaManager.SetPVPTargetStatus(m_BattleTargetOption.sBattleTarget[i]);
			}
		}
	}

	/// <summary>
	/// Sorts a new list by iEventTime ascending, leaving m_BattleRecordList in insertion order;
	/// does nothing without an arena or with no records.
	/// </summary>
	public void OpenBattleRecordUI() {
		if (m_ArenaManager != null && m_BattleRecordList.Count != 0) {
			List<S_BattleRecord> battleRecords = m_BattleRecordList.OrderBy(o => o.iEventTime).ToList();
			m_ArenaManager.OpenBattleRecordUI(battleRecords.ToArray());
		}
	}

	/// <summary>
	/// Repeats the NPC branch of BattleOpenUIResult so the view can be switched without refetching.
	/// </summary>
	public void SetQualifyingMode()
	{
		m_ArenaManager.SetRankBattleNPCStatus(m_BattleTargetOption.iNpcGUID, m_BattleTargetOption.strCityName, m_BattleTargetOption.iNpcPower);
	}

	/// <summary>
	/// Repeats the PvP-list branch of BattleOpenUIResult.
	/// </summary>
	public void SetChallengeMode()
	{
		m_ArenaManager.HideAllPVPTargetInfo();
		for (int i=0; i<m_BattleTargetOption.sBattleTarget.Length; i++) {
			m_ArenaManager.SetPVPTargetStatus(m_BattleTargetOption.sBattleTarget[i]);
		}
	}

	/// <summary>
	/// Cached data is updated before the UI so a later rebuild of player status shows the same
	/// counts.
	/// </summary>
	public void ResetTimesResult(int times, int dailyResetCount) {
		m_BattleData.iTimes = times;
		m_BattleData.iDailyResetCount = dailyResetCount;
		m_ArenaManager.RefreshLimitTimes(times, dailyResetCount);
	}

	//====================open battle====================
	public void BattleSelectTargetResult() {
		EnableArenaCameraGroup(true);
		SWDApplication.instance.avatarSystem.SetAvatarActive(true);

		//Render PlayerTexture
		GameObject playerAvatar = SWDApplication.instance.avatarSystem.CloneAvatar();
		playerAvatar.transform.localPosition = new Vector3(-10f,-10f,0f);
		playerAvatar.transform.localScale = new Vector3(1f,1f,1f);
		Avatar_TimingWink m_wink = playerAvatar.GetComponent<Avatar_TimingWink>();
		m_wink.Freeze(true);
		
		SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-10f,0f,0f));
		
		GameObject m_PlayerCamera = GameObject.Find("ArenaPlayerCamera");
		if (m_PlayerCamera != null) {
			Camera camera = m_PlayerCamera.GetComponent<Camera>();
			// Reattaches a remembered texture if the camera lost it, then remembers whatever
			// texture the camera now holds.
			if (camera.targetTexture == null && playerRT != null) {
				camera.targetTexture = playerRT;
			}
			playerRT = camera.targetTexture;
			m_PlayerTexture = SWDApplication.instance.captureTool.GetStardomRenderTexture(camera);
		}
		
		//model
		SWDApplication.instance.avatarSystem.SetDefaultWearData();
		SWDApplication.instance.avatarSystem.SaveDefaultSalonData();
		
		SWDApplication.instance.avatarSystem.SetAvatarHairColor(m_BattleReport.iHairColor);
		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
		for (int i=0; i<m_BattleReport.sWearID.Length; i++) {
			// Wear ID 0 is skipped as an empty slot; salon IDs below are applied without that
			// check.
			if (m_BattleReport.sWearID[i] != 0) {
				SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_BattleReport.sWearID[i]);
			}
		}
		for (int i=0; i<m_BattleReport.sSalonID.Length; i++) {
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(m_BattleReport.sSalonID[i]);
		}
		
		//Render TargetTexture
		GameObject targetAvatar = SWDApplication.instance.avatarSystem.CloneAvatar();
		targetAvatar.transform.localPosition = new Vector3(-20f,-10f,0f);
		targetAvatar.transform.localScale = new Vector3(1f,1f,1f);
		Avatar_TimingWink m_wink_target = targetAvatar.GetComponent<Avatar_TimingWink>();
		m_wink_target.Freeze(true);
		
		GameObject m_TargetCamera = GameObject.Find("ArenaTargetCamera");
		if (m_TargetCamera != null) {
			Camera camera = m_TargetCamera.GetComponent<Camera>();
			if (camera.targetTexture == null && targetRT != null) {
				camera.targetTexture = targetRT;
			}
			targetRT = camera.targetTexture;
			m_TargetTexture = SWDApplication.instance.captureTool.GetStardomRenderTexture(camera);
		}

		// The arena goes without returning to the map, and the m_BattleManager calls that follow
		// rely on AddPVPBattleUI having set it.
		RemoveArenaUI(false);
		AddPVPBattleUI();
		m_BattleManager.SetPlayerAvatar(m_PlayerTexture);

        // Qualifying shows the NPC portrait and Challenge shows the captured opponent texture;
        // other types set neither.
        if (m_BattleReport.emType == ENUM_BattleType.ENUM_BattleType_Qualifying)
        {
            m_BattleManager.SetNpcPortrait(m_BattleReport.iNpcGUID);
        }else if (m_BattleReport.emType == ENUM_BattleType.ENUM_BattleType_Challenge) {
			m_BattleManager.SetTargetAvatar(m_TargetTexture);
		}
		m_BattleManager.SetPlayerBattleInfo(SWDApplication.instance.roleSystem.GetRoleName(), m_BattleReport.iOwnerPower, m_BattleReport.iOwnerPoint);
		m_BattleManager.SetEnemyBattleInfo(m_BattleReport.strTargetRoleName, m_BattleReport.iTargetPower, m_BattleReport.iTargetPoint);
		m_BattleManager.RefreshBattleBonusAndRound(m_BattleReport.iBattlePromptDBFID, m_BattleReport.iRound);

		// The clones are destroyed only after both textures have been captured from them.
		GameObject.DestroyObject(playerAvatar);
		GameObject.DestroyObject(targetAvatar);

		m_BattleManager.ActiveEnableUI(m_BattleReport.emType);
	}

	/// <summary>
	/// Each array pairs the owner at index 0 with the target at index 1. Names, power and points
	/// are refreshed from m_BattleReport, so any updated report must arrive through
	/// UpdateBattleReport first.
	/// </summary>
	public void BattlePlayResult(S_BattlePlayResult battlePlayResult) {
		m_BattleManager.SetUsedCardInfo( 
			new ENUM_BattleCardType[]{battlePlayResult.sOwnerBattlePlaer.emCardType, battlePlayResult.sTargetBattlePlaer.emCardType},
			new ENUM_BattleCardBonus[]{battlePlayResult.sOwnerBattlePlaer.emCardBonus, battlePlayResult.sTargetBattlePlaer.emCardBonus},
			new int[]{battlePlayResult.sOwnerBattlePlaer.iPoint, battlePlayResult.sTargetBattlePlaer.iPoint},
			new int[]{battlePlayResult.sOwnerBattlePlaer.iTotaldBonus, battlePlayResult.sTargetBattlePlaer.iTotaldBonus},
			new ENUM_BattleMoraResult[]{battlePlayResult.sOwnerBattlePlaer.emMoraResult, battlePlayResult.sTargetBattlePlaer.emMoraResult}
		);
		m_BattleManager.ShowResult(battlePlayResult.emeGameResult);
		m_BattleManager.SetPlayerBattleInfo(SWDApplication.instance.roleSystem.GetRoleName(), m_BattleReport.iOwnerPower, m_BattleReport.iOwnerPoint);
		m_BattleManager.SetEnemyBattleInfo(m_BattleReport.strTargetRoleName, m_BattleReport.iTargetPower, m_BattleReport.iTargetPoint);
		m_BattleManager.RefreshBattleBonusAndRound(m_BattleReport.iBattlePromptDBFID, m_BattleReport.iRound);

		//Draw
		if (battlePlayResult.emeGameResult == ENUM_BattleGameResult.ENUM_BattleGameResult_Deuce) {
			// A draw returns before the reset below, so data, targets and the borrowed outfit all
			// carry into the next round.
			return;
		}

		m_BattleManager.SetBattleReward(battlePlayResult.iOldRank, battlePlayResult.iNewRank, battlePlayResult.iAddViews);

        string pastArea = "--";
        string newArea = "--";
        // The past area is named from the entry at iDBFID - 1 and the new area from iDBFID;
        // "--" stays when an entry is missing.
        S_Battle_Tmp battle_tmp = GameDataDB.BattleDB.GetData(m_BattleData.iDBFID - 1);
        if (battle_tmp != null)
        {
            pastArea = battle_tmp.Name;
        }
        battle_tmp = GameDataDB.BattleDB.GetData(m_BattleData.iDBFID);
        if (battle_tmp != null)
        {
            newArea = battle_tmp.Name;
        }

		m_BattleManager.SetRankUpNextArea(pastArea, newArea);

		// Setting the time to now and clearing the empty flag makes the next RequestBattleOpenUI
		// do a full refresh.
		m_NextRequestTargetListTime = S_Tools.GetServerDateTime();
		m_ServerTargetListEmpty = false;

		m_BattleData.Init();
		m_BattleReport.Init();
		m_BattleTargetOption.Init();
		m_BattleTargetList_Strong.Clear();
		m_BattleTargetList_General.Clear();
		m_BattleTargetList_Weak.Clear();

		// Pairs with the SetDefaultWearData and SaveDefaultSalonData calls in
		// BattleSelectTargetResult.
		SWDApplication.instance.avatarSystem.ResetDefaultWearData (ENUM_ClothesImage.ENUM_CLothesImage_None);
		SWDApplication.instance.avatarSystem.ResetDefaultSalonData ();
	}
}
