/*
 * Drives the home page of the masters contest. At start it reads the current weekly schedule's
 * begin and end dates once; after that, each frame turns the server time remaining into a bar fill
 * ratio and a countdown label. Entering the page syncs the join button with the player's
 * registration state. Once the enter animation ends, a stored role pref decides whether last
 * week's result still has to be shown, and if so a history request is sent. ReceiveGetRoleData
 * then fades in either the player's own result or a winner panel, and the winner panel lifts the
 * avatar and particle cameras until its return button restores them. The isOpera flag gates every
 * navigation button until that flow lets input through.
 */
using UnityEngine;

using System;
using System.Globalization;


public class Masters_HomeManager : MastersPage
{
	// Main is GO.
	[SerializeField] private GameObject managerFreezeGO;
	[SerializeField] private GameObject managerLeftGO;
	[SerializeField] private GameObject managerRightGO;
	[SerializeField] private GameObject managerTopGO;

	// Acitive picture.
	[SerializeField] private UISprite uiSprActivePic;
	[SerializeField] private UILabel uiLabActiveName;

	// Button switch.
	[SerializeField] private GameObject[] joinButtonGOs;

	// Time bar.
	[SerializeField] private UISprite uiSprTimeBar;
	[SerializeField] private UILabel uiLsbTime;

	// Winner infor.
	[SerializeField] private GameObject[] winnerInforGOs;	// 显示第一名。

	// Own infor.
	[SerializeField] private GameObject ownInforGO;

	/// <summary>
	/// Its starting depth is saved in MastersAwake so OnClickReturnWinnerInfor can restore it after
	/// OnWinnerInforFadeInFinished raises it to 7.
	/// </summary>
	private Camera avatarCamera;	// 当显示获取第一名时，avatar相机最上显示。
	private float avatarCameraDepth;

	/// <summary>
	/// Found by the scene object name "ParticleCamera"; it is raised to depth 8 during the winner
	/// display and restored afterwards along with the avatar camera.
	/// </summary>
	private Camera particalCamera;	// 粒子遮罩相机。
	private float particalCameraDepth;

	/// <summary>
	/// True only when the role's masters state equals Registration; it is recomputed in OnEnterPage
	/// and OnMastersStateChange.
	/// </summary>
	private bool isJoined;			// 是否已参赛。

	[SerializeField] private UILabel uiLabFirstVote;
	[SerializeField] private UILabel uiLabFirstActiveName;
	[SerializeField] private UILabel uiLabFirstRoleName;
	[SerializeField] private UILabel uiLabOwnVote;
	[SerializeField] private UILabel uiLabOwnActiveName;
	[SerializeField] private UILabel uiLabOwnRoleName;
	[SerializeField] private UILabel uiLabOwnRank;
	[SerializeField] private UISprite uiSprOwnActive;


	public override void MastersAwake()
	{
		base.MastersAwake();

		// The depth is captured here, before any page code changes it, so the restore value is the
		// scene's own setting.
		avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
		if(avatarCamera != null)
		{
			avatarCameraDepth = avatarCamera.depth;
		}

		// The name lookup runs only while no camera is cached.
		if(particalCamera == null)
		{
			particalCamera = GameObject.Find("ParticleCamera").camera;
		}
		if(particalCamera != null)
		{
			particalCameraDepth = particalCamera.depth;
		}
	}

	public override void MastersStart()
	{
		base.MastersStart();

		if(SWDApplication.instance.mastersSystem.MastersTmp != null)
		{
			SetActiveName(SWDApplication.instance.mastersSystem.MastersTmp.Name);
		}

		S_WeeklySchedule_Tmp weeklyTmp = SWDApplication.instance.mastersSystem.GetWeeklyScheduleTmp();
		if(weeklyTmp != null)
		{
			// Validity_End is a packed integer: dividing by 10000 keeps the year, taking the
			// remainder by 10000 and then dividing by 100 gives the month, and the remainder by
			// 100 gives the day.
			int year_end = weeklyTmp.Validity_End / 10000;
			int month_end = (weeklyTmp.Validity_End % 10000) / 100;
			int day_end = (weeklyTmp.Validity_End % 10000) % 100;
			string dateString_end = year_end.ToString("0000") + month_end.ToString("00") + day_end.ToString("00") + "235959";

			// The end time is 23:59:59 of the last day, so the whole final day counts. If parsing
			// fails, m_Deadline becomes DateTime.MinValue, which Update and CheckTimeOut treat as
			// already past.
			DateTime.TryParseExact(dateString_end, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out m_Deadline);

			int year_start = weeklyTmp.Validity_Begin / 10000;
			int month_start = (weeklyTmp.Validity_Begin % 10000) / 100;
			int day_start = (weeklyTmp.Validity_Begin % 10000) % 100;
			string dateString_start = year_start.ToString("0000") + month_start.ToString("00") + day_start.ToString("00") + "000000";
			
			// The start is 00:00:00 of the first day, so the window covers whole days.
			DateTime.TryParseExact(dateString_start, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate);

			TimeSpan total = m_Deadline - startDate;
			// This is the full window length in seconds and serves as the divisor in Update. For
			// example, a window running from midnight of day 1 to 23:59:59 of day 7 is 6 days
			// 23:59:59, which is 604799 seconds.
			totalSecs = total.Days * 3600 * 24 + total.Hours * 3600 + total.Minutes * 60 + total.Seconds;
		}
		else
		{
			// With no schedule, the deadline is simply the current server time, so Update shows
			// the finished state at once.
			m_Deadline = S_Tools.GetServerDateTime();
		}
	}

	public override void OnEnterPage(object obj)
	{
		base.OnEnterPage(obj);

		SWDApplication.instance.mastersSystem.BGSwitch(true);
		MapSystem.instance.mapTableSystem.StatusUISwitch(false);

		// Evaluated on every entry, so a state changed on another page is picked up when returning
		// here.
		isJoined = (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState == ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Registration) ? true : false;
		SetJoinButton(isJoined);

		if(avatarCamera != null)
		{
			avatarCamera.gameObject.SetActive(true);
		}
	}

	public override void EnterFinished(bool isReturn)
	{
		base.EnterFinished(isReturn);

		// This starts the champion-display decision; every path out of it eventually sets isOpera
		// and unlocks the buttons.
		ShowWinnerInfor();

		// 嘗試解決會卡頓的問題。
		managerLeftGO.GetComponent<UITweener>().duration = 0.75f;
	}

	#region Abstract method.
	public override GameObject[] GetFadeInGOs()
	{
		return new GameObject[]{ managerFreezeGO, managerLeftGO, managerRightGO, managerTopGO };
	}

	public override GameObject[] GetFadeOutGOs()
	{
		return new GameObject[]{ managerFreezeGO, managerLeftGO, managerRightGO, managerTopGO };
	}

	/// <summary>
	/// Same as the fade set but without managerLeftGO, which GetCurtainGO hands out separately.
	/// </summary>
	public GameObject[] GetFadeGOsForRecord()
	{
		return new GameObject[]{ managerFreezeGO, managerRightGO, managerTopGO };
	}

    public GameObject GetCurtainGO()
    {
        return managerLeftGO;
    }
	#endregion

	#region Buttons.
	public void OnClickReturn()
	{
		if(!isOpera)
		{
			return;
		}
		SWDApplication.instance.mastersSystem.PrevPage();
	}

	/// <summary>
	/// For a player who is already registered, a click does nothing; otherwise it opens the fitting
	/// room page.
	/// </summary>
	public void OnClickJoin()
	{
		if(!isOpera)
		{
			return;
		}

		if(!isJoined)	// 没有参加，进试衣。
		{
			if(isLevelAccord())
			{
				SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.FittingRoom);
			}
			else
			{
				SWDApplication.UniWarningDebug("等級不符合！");
			}
		}
	}

	public void OnClickReview()
	{
		if(!isOpera)
		{
			return;
		}
		SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.Review);
	}

	public void OnClickRank()
	{
		if(!isOpera)
		{
			return;
		}
		SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.Rank);
	}

	public void OnClickRecord()
	{
		if(!isOpera)
		{
			return;
		}
		SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.Record);
	}
	#endregion

	#region Public method.
	private DateTime m_Deadline;
	private DateTime deadline
    {
		get
		{
			return m_Deadline;
		}
	}
	#endregion

	#region Function method.
	/// <summary>
	/// The atlas is replaced only when one is passed; otherwise sprName is looked up in whatever
	/// atlas the sprite already uses.
	/// </summary>
	public void SetActivePic(string sprName, UIAtlas uiAt = null)
	{
		if(uiSprActivePic == null)
		{
			return;
		}

		if(uiAt != null)
		{
			uiSprActivePic.atlas = uiAt;
		}
		uiSprActivePic.spriteName = sprName;
	}

	public void SetActiveName(string activeName)
	{
		if(uiLabActiveName != null)
		{
			uiLabActiveName.text = activeName;
		}
	}

	/// <summary>
	/// Slot 0 is shown when the player is registered and slot 1 when not. An array shorter than two
	/// leaves both untouched.
	/// </summary>
	public void SetJoinButton(bool already)
	{
		if(joinButtonGOs == null)
		{
			return;
		}
		if(joinButtonGOs.Length < 2)
		{
			return;
		}

		if(joinButtonGOs[0] != null)
		{
			joinButtonGOs[0].SetActive(already);
		}
		if(joinButtonGOs[1] != null)
		{
			joinButtonGOs[1].SetActive(!already);
		}
	}

	public void SetTimeBar(float prob)
	{
		// Clamping keeps out-of-range ratios in bounds; for example, a server clock before the
		// start date gives a ratio above 1, which is shown as a full bar.
		prob = Mathf.Clamp(prob, 0f, 1f);

		if(uiSprTimeBar != null)
		{
			uiSprTimeBar.fillAmount = prob;
		}
	}

	private DateTime startDate;
	private int totalSecs;

	/// <summary>
	/// The tiers run as follows. 1 day 2:03:04 gives the day count, sentence 7044, then "02:03:04".
	/// 0 days 0 hours 10 min 5 s gives "00:10:05". 3 minutes gives sentence 7041. All zeros, which
	/// Update passes once the deadline is reached, gives sentence 7042.
	/// </summary>
	public void SetTimeText(int day, int hour, int min, int sec)
	{
		if(uiLsbTime == null)
		{
			SWDApplication.UniWarningDebug("ERROR:未設置時間顯示介面實力參照!");
			return;
		}

		// A remainder of at most this many minutes with no hours left shows a fixed sentence
		// instead of a clock.
		int minuteMax=5;
		string lab = string.Empty;
		if(day > 0)	
		{	//1:超過一天,	2:剩餘天,時,分,秒.		
			lab = day.ToString() + SentenceManager.GetSystemSentence(7044) + hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");				
		}
		else if(hour > 0)	
		{	//1:未超過一天,	2:超過1小時,*
			lab = hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");				
		}	
		else if(min > minuteMax)	
		{	//1:不超過1小時,	2:超過5分鐘.
			lab = hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");	
		}	
		else if(min >0 || sec >0)	
		{	//1:不超過5分	2:超過0分鐘*
			lab = SentenceManager.GetSystemSentence(7041);//new {分鐘前}
		}	
		else
		{
			lab = SentenceManager.GetSystemSentence(7042);//new {進行中}
		}									
		uiLsbTime.text = lab;
	}


	private bool isLevelAccord()
	{
		return true;
	}

	public void OnMastersStateChange()
	{
		// Uses the same Registration test as OnEnterPage so the button reflects changes made while
		// the page stays open.
		isJoined = (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState == ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Registration) ? true : false;
		SetJoinButton(isJoined);
	}

	private void Update()
	{
		// The masters system's own timeout check takes priority; the page's deadline is tested
		// only when that check passes.
		if(SWDApplication.instance.mastersSystem.CheckTimeOut())
		{
			SetTimeBar(0);
			SetTimeText(0, 0, 0, 0);
			return;
		}

		DateTime now = S_Tools.GetServerDateTime();

		if(m_Deadline <= now)	// 確定當下時間是否超過匹配週了,是:直接結束界面
		{
			SetTimeBar(0);
			SetTimeText(0, 0, 0, 0);
			return;
		}
			
		TimeSpan dt = m_Deadline - now;
		// This counts whole seconds left, with fractional seconds dropped. For example, 3 days
		// left gives 259200, and 259200 / 604799 gives a bar about 0.43 full.
		int usage = dt.Seconds + dt.Minutes * 60 + dt.Hours * 3600 + dt.Days * 3600 * 24;
		float prolen = (float)usage / (float)totalSecs;

		SetTimeBar(prolen);
		SetTimeText(dt.Days, dt.Hours, dt.Minutes, dt.Seconds);
	}

	private void ShowWinnerInfor()
	{
		// 获取上一周的record0,展示。

		// 如果没有上一周的0record，不做展示，检查新的周几匹配榜单。
		// 如果有上一周的0record，做记录，然后展示。

		int laseWeekGuid = SWDApplication.instance.mastersSystem.GetPrevWeeklyScheduleDBFID(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID());

		if(!SWDApplication.instance.gsScript.CheckRolePrefsKey(ENUM_RolePrefsInt.MastersChampion))
		{
			ExecuteShowWinnerInfor(laseWeekGuid);
		}
		else
		{
			int champion = SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.MastersChampion);

			// An id of 0 means there is no previous week, so there is nothing to display.
			if(laseWeekGuid == 0)
			{
				isOpera = true;
				SWDApplication.instance.mastersSystem.PostGetEntriesMolding();
				return;
			}
			else if(laseWeekGuid == champion)
			{
				isOpera = true;
				SWDApplication.instance.mastersSystem.PostGetEntriesMolding();
				return;
			}
			else
			{
				ExecuteShowWinnerInfor(laseWeekGuid);
			}
		}
	}

	private void ExecuteShowWinnerInfor(int laseWeekGuid)
	{
		base.Invoke("Test", 1.0f);	// 為了預防優勝者不存在審核中,優勝者一樣展示動畫,所以設立一段延時.遊戲操作限制開關.

		// The id is stored before requesting, so the next visit in the same week takes the skip
		// branch even if the display is never finished.
		SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.MastersChampion, laseWeekGuid);

		// This first request passes role id 0. The later request from OnWinnerInforFadeOutFinished
		// passes the player's id, and ReceiveGetRoleData separates the replies by comparing
		// record.iRoleID with the player's own id.
		JsonSlot_Masters.GetMastersHistory(laseWeekGuid, ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_History, 0);
	}

	private void Test()
	{
		isOpera = true;
	}
    
    /// <summary>
    /// Receives the get role data.
    /// Get str avatar swap to role avatar.
    /// </summary>
    public void ReceiveGetRoleData(S_MastersHistory record)
	{
		// A missing record, or one with schedule id 0, has nothing to display, so the page moves
		// straight on to posting the entries.
		if(record == null)
		{
			SWDApplication.instance.mastersSystem.PostGetEntriesMolding();
			return;
		}

		if(record.iWeeklyScheduleDBFID == 0)
		{
			SWDApplication.instance.mastersSystem.PostGetEntriesMolding();
			return;
		}

		// If the schedule lookup fails, masterTmp stays null and the active-name labels are left
		// as they were.
		S_WeeklySchedule_Tmp tmp = GameDataDB.WeeklyScheduleDB.GetData(record.iWeeklyScheduleDBFID);
		S_Masters_Tmp masterTmp = null;
		if(tmp != null)
		{
			masterTmp = GameDataDB.MastersDB.GetData(tmp.MastersGUID);
		}

		if(record.iRoleID == SWDApplication.instance.roleSystem.GetRoleID())
		{
			// Show self infor.
			SetOwnVote(record.iVotes);
            SetOwnRoleName(record.strRoleName);
			SetOwnRank(record.iRank);

			if(masterTmp != null)
			{
				SetOwnActiveName(masterTmp.Name);
			}

			// No completion callback is passed, so the own-result panel leaves the camera depths
			// unchanged.
			UIFade.FadeInFadeOut
			(
				ownInforGO,
				null,
				null,
				null
			);
		}
		else
		{
			// Show others infor.
			SWDApplication.instance.mastersSystem.SetAvatarClothes(record, true);
			SetFirstVote(record.iVotes);
			SetFirstRoleName(record.strRoleName);

			if(masterTmp != null)
			{
				SetFirstActiveName(masterTmp.Name);
			}

			UIFade.FadeInFadeOut
			(
				winnerInforGOs,
				null,
				OnWinnerInforFadeInFinished,
				null
			);
		}
	}

	private void OnWinnerInforFadeInFinished(object obj)
	{
		// The avatar is moved right and scaled up. The camera depths 7 and 8 then draw the avatar,
		// and above it the particles, over the page UI.
		SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.6f, -1.1f, 1f));
		SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(1.1f, 1.1f, 1f));

		if(avatarCamera != null)
		{
			avatarCamera.depth = 7f;
		}
		if(particalCamera != null)
		{
			particalCamera.depth = 8f;
		}
	}

	public void OnClickReturnWinnerInfor() 
	{
		// The return buttons unlock input directly, as does the delayed Test call.
		isOpera = true; 

		if(avatarCamera != null)
		{
			avatarCamera.depth = avatarCameraDepth;
		}
		if(particalCamera != null)
		{
			particalCamera.depth = particalCameraDepth;
		}

		// The player's own wear and avatar position are reset before the panel fades out, undoing
		// SetAvatarClothes and the move in OnWinnerInforFadeInFinished.
		SWDApplication.instance.mastersSystem.ResetRoleWear(false);
		SWDApplication.instance.avatarSystem.ResetDefaultPosition();

		UIFade.FadeOutFadeIn
		(
			winnerInforGOs,
			null,
			OnWinnerInforFadeOutFinished,
			null
		);

		SWDApplication.instance.mastersSystem.PostGetEntriesMolding();  //	下周匹配孩纸信息.
	}

	private void OnWinnerInforFadeOutFinished(object obj)
	{
		// The previous-week id is recomputed with the same calls as in ShowWinnerInfor rather than
		// stored. Passing the player's role id here asks for the player's own record for that
		// week.
		int laseWeekGuid = SWDApplication.instance.mastersSystem.GetPrevWeeklyScheduleDBFID(SWDApplication .instance.mastersSystem.GetWeeklyScheduleDBFID());
		JsonSlot_Masters.GetMastersHistory( laseWeekGuid, ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_History, SWDApplication.instance.roleSystem.GetRoleID());
	}

	public void OnClickReturnOwnInfor()
	{
		isOpera = true;

		// After the own-result panel closes, nothing further is requested, which ends the display
		// sequence.
		SWDApplication.instance.mastersSystem.PostGetEntriesMolding();  //	下周匹配孩纸信息.
		
		UIFade.FadeOutFadeIn
		(
			ownInforGO,
			null,
			null,
			null
		);
	}

	// ========================================
	private void SetFirstVote(int vote)
	{
		if(uiLabFirstVote != null)
		{
			uiLabFirstVote.text = vote.ToString();
		}
	}

	private void SetFirstActiveName(string aName)
	{
		if(uiLabFirstActiveName != null)
		{
			uiLabFirstActiveName.text = aName;
		}
	}

	private void SetFirstRoleName(string rName)
	{
		if(uiLabFirstRoleName != null)
		{
			uiLabFirstRoleName.text = rName;
		}
	}

	private void SetOwnVote(int vote)
	{
		if(uiLabOwnVote != null)
		{
			uiLabOwnVote.text = vote.ToString();
		}
	}

	private void SetOwnActiveName(string aName)
	{
		if(uiLabOwnActiveName != null)
		{
			uiLabOwnActiveName.text = aName;
		}
	}

	private void SetOwnRoleName(string rName)
	{
		if(uiLabOwnRoleName != null)
		{
			uiLabOwnRoleName.text = rName;
		}
	}

	private void SetOwnRank(int rank)
	{
		if(uiLabOwnRank != null)
		{
			uiLabOwnRank.text = rank.ToString();
		}
	}

	// For manager review GO.
	public void ReviewOperaSwitch(bool sw)
	{
		// Without an assigned collider this does nothing.
		if(reviewCoide != null)
		{
			reviewCoide.enabled = sw;
			
			// Reset Collider On & Off.
			reviewCoide.gameObject.SetActive(false);
			// The GameObject is cycled off and on right after enabled is set, even when sw matches
			// the current value.
			reviewCoide.gameObject.SetActive(true);
		}
	}

	[SerializeField] private Collider reviewCoide;
	#endregion

	#region interface implement.
	/// <summary>
	/// 當下時間在週期中,true:確定外部不要進入匹配完成週.false:外部可以再次送出取得匹配資料事件.
	/// </summary>
	/// <returns><c>true</c>, if time out was checked, <c>false</c> otherwise.</returns>
	public bool CheckTimeOut()
	{
		DateTime now = S_Tools.GetServerDateTime();
		// Returns true from the deadline moment onward, using the same test as Update.
		return m_Deadline <= now;
	}
	#endregion

	#region fields.
	/// <summary>
	/// Starts false and is only ever set to true in this class, so once the page unlocks, its
	/// buttons stay usable.
	/// </summary>
	private bool isOpera;

	#endregion
}
