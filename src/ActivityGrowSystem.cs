/*
 * Runs the grow-competition activity: it picks the templates whose date window holds the server
 * time, checks a feature switch, a player level threshold and the player's grow data before entry,
 * and opens the scene prefab whose ActivityGrowUIManager it keeps. Requests go out through
 * growSystem, and replies come back through OnGetRankDataSuccess, OnGetAvatarSuccess and
 * OnSignInSuccess, which store the data and move the UI to the matching page. The static
 * ActivityTmp and se_SignInTyep are read by the UI classes, so PostGetInformation or Condition
 * must set ActivityTmp before the scene opens. A ranked player's avatar can be shown and their
 * room visited, and m_IsVist blocks UI input during a visit.
 */
using UnityEngine;
using System.Globalization;  // 計算時間用
using System.Collections.Generic;  // 活動連結子內 List用

public class ActivityGrowSystem : ActivityBase
{
	/// <summary>
	/// Appended as HHmm digits to a yyyyMMdd date, so the window opens at 12:00 on the begin date;
	/// it must stay four digits for the concatenated number to line up with checkTime.
	/// </summary>
	private const int BEGIN_HOUR_MINUTE = 1200; // 開啟!
	/// <summary>
	/// Closing time on the end date, 23:50; ChangeTime reuses it and appends "00" seconds.
	/// </summary>
	private const int END_HOUR_MINUTE = 2350; // 關閉!

	private const int m_ClothesSize = 90;
	private const int m_ItemSize = 80;
	private const int m_ConsumSize = 56;
	
	private const int m_GrowOpenLevel = 6;
	
	private S_GrowRankingList m_GrowRankingList;
	
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed instance; the UI
	/// classes reach the system through it.
	/// </summary>
	public static ActivityGrowSystem instance
	{
		get;
		private set;
	}
	
	public ActivityGrowUIManager uiManager
	{
		get;
		private set;
	}

	/// <summary>
	/// Template of the activity being shown; PostGetInformation and Condition set it, and the UI
	/// pages and the reward panel read it.
	/// </summary>
	public static S_ActivityGrow_Tmp ActivityTmp;
	/// <summary>
	/// Grow data for the GUID last checked by IsActivityOpen or Condition; CheckSignInAndRewardType
	/// derives the button state from it.
	/// </summary>
	S_GrowData m_GrowData;

	/// <summary>
	/// Outfit copied from the last fetched rank avatar; VisitRankRoom does nothing until it is set.
	/// </summary>
	S_VisitData m_InitWearData;
	int m_CurrentRankBoxRole;
	S_LeaderboardAvatar m_AvatarTmp;

	public enum SIGN_IN_TYPE
	{
		NONE = 0,
		SIGNED, // 今日已簽到但領獎未開啟
		OPEN_REWARD, // 今日已簽到且領獎開啟
		GOT_REWARD, // 已領獎 
		CLOSE_REWARD, // 未達成
		MAX,
	}
	
	/// <summary>
	/// Shared sign-in/reward button state, written by CheckSignInAndRewardType and OnSignInSuccess
	/// and read by the poster buttons.
	/// </summary>
	public static SIGN_IN_TYPE se_SignInTyep = SIGN_IN_TYPE.NONE;
	
	public ActivityGrowSystem():base()
	{
		activityType = ENUM_ActivityType.ENUM_ActivityType_3;

		instance = this;
	}
	
	//活動呼叫
	public override void CreateActivityScene()
	{
		// 活動背包按鈕隱藏
		if(SWDApplication.instance.activitySystem != null)
		{
			// Runs before the early return, so the entrance button objects fade even when the
			// scene already exists.
			UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs);
		}
		
		if(uiManager != null)
		{
			return;
		}

		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityScene_Grow");
		if(prefab == null)
		{
			SWDApplication.UniWarningDebug("Error:找不到成長競賽活動系統場景預製物!");
			return;
		}
		GameObject instanceObj = Object.Instantiate(prefab) as GameObject;
		ActivityGrowUIManager ui = instanceObj.GetComponent<ActivityGrowUIManager>();
		if(ui != null)
		{
			ui.SetCorrespondAtlas();
			ui.OpenUI();
		}
		uiManager = ui;

		// 註冊戰斗内進入房間后的callback
		if(m_RoomEntrCallback != null)
		{
			// Stored by RoomBtnEntrance; it fires only when a new scene is built, not when the
			// early return above is taken.
			m_RoomEntrCallback();
		}
	}
	
	#region 活動系統介面宣告
	/// <summary>
	/// Returns null when the feature switch is off, but returns an empty list when no template is
	/// in its window.
	/// </summary>
	protected override List<I_BaseDBF> FindTmp()
	{
		// 確定功能是否開啟
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_12) == 0)
		{
			return null;
		}

		System.DateTime serverTime = S_Tools.GetServerDateTime();
		long checkTime = 0;
		// Builds a yyyyMMddHHmm number, so the begin and end bounds below can be compared as plain
		// longs.
		long.TryParse(serverTime.Year.ToString("0000")+serverTime.Month.ToString("00")+serverTime.Day.ToString("00")+serverTime.Hour.ToString("00")+serverTime.Minute.ToString("00"),out checkTime);
		
		int cnt = GameDataDB.ActivityGrowDB.GetDataSize();
		// Rewinds the ordered reader; each of the cnt GetDataByOrder calls then returns the next
		// row.
		GameDataDB.ActivityGrowDB.ResetByOrder();
		List<I_BaseDBF> listTMP = new List<I_BaseDBF>();

		for(int k = 0; k < cnt; k++)
		{
			S_ActivityGrow_Tmp tmp = GameDataDB.ActivityGrowDB.GetDataByOrder();
			if(tmp == null)
			{
				continue;	
			}
			// End_Date is a yyyyMMdd int, and appending 2350 gives the same 12-digit yyyyMMddHHmm
			// form as checkTime; both bounds are inclusive.
			long endTimeDigital = long.Parse(tmp.End_Date.ToString()+END_HOUR_MINUTE);
			long beginDigital = long.Parse(tmp.Begin_Date.ToString()+BEGIN_HOUR_MINUTE);
			
			if(endTimeDigital >= checkTime && beginDigital <= checkTime)
			{
				listTMP.Add(tmp);
			}
		}
		
		return listTMP;
	}
	
	/// <summary>
	/// A non-null callback replaces the stored one. It runs at once if the template is missing or
	/// the activity has timed out. Otherwise it waits for OnGetInformation after the server
	/// request.
	/// </summary>
	public override void PostGetInformation(int GUID, Callback iCallback)
	{
		ActivityTmp = GameDataDB.ActivityGrowDB.GetData(GUID);

		if(iCallback != null)
		{
			m_GetInfoCallback = iCallback;
		}

		if(ActivityTmp == null)
		{
			SWDApplication.UniWarningDebug("Warning:取成長競賽活動資訊錯誤，找不到活動樣版! guid:"+ GUID);
			if(m_GetInfoCallback != null)
			{
				m_GetInfoCallback();
				m_GetInfoCallback = null;
			}
			return;
		}

		// The end moment (end date at 23:50:00) is handed to ResetTime before CheckTimeOut is
		// consulted.
		System.DateTime ChangeData = ChangeTime(ActivityTmp.End_Date);
		ResetTime(ChangeData);

		if(CheckTimeOut())
		{
			if(m_GetInfoCallback != null)
			{
				m_GetInfoCallback();
				m_GetInfoCallback = null;
			}

			return;
		}

		SWDApplication.instance.growSystem.ServerGetGrowData(ActivityTmp.GUID);
	}
	
	/// <summary>
	/// Builds one announcement per active template from its bulletin fields, and returns null
	/// instead of an empty list when there are none.
	/// </summary>
	public override List<ActivityAnno> GetAnnoData()
	{
		List<S_ActivityGrow_Tmp> listTmp = FindActivityTmp<S_ActivityGrow_Tmp>();
		if(listTmp == null || listTmp.Count == 0)
		{
			return null;
		}

		List<ActivityAnno> ret = new List<ActivityAnno>();

		for(int k = 0; k < listTmp.Count; k++)
		{
			ActivityAnno tmp = new ActivityAnno();
			tmp.activityType = ENUM_ActivityType.ENUM_ActivityType_3;
			tmp.guid = listTmp[k].GUID;
			tmp.uiAt = ResourceManager.Instance.GetUI(listTmp[k].BulletinAtlas);
			tmp.sprName = listTmp[k].BulletinPic;
			tmp.note = listTmp[k].Note;
			tmp.beginData = listTmp[k].Begin_Date;
			tmp.endData = listTmp[k].End_Date;
			ret.Add(tmp);
		}
		
		return ret;
	}

	/// <summary>
	/// Splits a yyyyMMdd int by division: date/10000 is the year, the next two digits are the month
	/// and the last two are the day. If parsing fails, TryParseExact leaves DateTime.MinValue.
	/// </summary>
	protected override System.DateTime ChangeTime(int date)
	{
		System.DateTime ina;
		ina = new System.DateTime();
		int year = date/10000;
		int month = (date%10000)/100;
		int day = (date%10000)%100;
		// "2350" plus "00" makes the time part six digits, giving the 14 characters the exact
		// format needs.
		string ychuan = year.ToString("0000")+month.ToString("00")+day.ToString("00")+END_HOUR_MINUTE+"00";
		System.DateTime.TryParseExact(ychuan, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out ina);
		
		return ina;
	}
	#endregion

	#region 活動系統public方法
	
	/// <summary>
	/// Holds the callback passed to PostGetInformation; OnGetInformation invokes it without
	/// clearing it.
	/// </summary>
	event Callback m_GetInfoCallback;
	/// <summary>
	/// Three checks, in order: the feature switch, the level threshold, and whether growSystem has
	/// data for the GUID. It overwrites m_GrowData as a side effect.
	/// </summary>
	public override bool IsActivityOpen(int iGUID)
	{		
		// 確定功能是否開啟
		if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_12) == 0)
		{
			return false;
		}
		
		// The threshold comes from this define-value row, and m_GrowOpenLevel is used only when
		// the row is absent.
		S_DefineValueInt_Tmp defineTmp = GameDataDB.DefineValueIntDB.GetData(2901);
		if(defineTmp != null)
		{
			if(SWDApplication.instance.roleSystem.GetRole_Level() < defineTmp.ValueInt)
			{
				return false;
			}
		}
		else
		{
			if(SWDApplication.instance.roleSystem.GetRole_Level() < m_GrowOpenLevel)
			{
				return false;
			}
		}
		
		//確定開啟後有無活動資料
		m_GrowData = null;
		m_GrowData = SWDApplication.instance.growSystem.GetGrowData(iGUID);
		if(m_GrowData == null)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Condition shows its own level message on failure, so the entrance button is asked to
	/// continue only on success.
	/// </summary>
	public override void BeforeOpenUI(int iGUID)
	{
		if(Condition(iGUID))
		{
			if(SWDApplication.instance.activitySystem.entranceButton != null)
			{
				SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
			}
		}
	}

	// 活動紅色提醒
	public override void IsOpenNotify(int[] parameters)
	{
		// parameters[0] is the activity GUID. The red dot shows when today's score is positive and
		// the reward was not claimed on the player's current system year day, the same case that
		// CheckSignInAndRewardType maps to OPEN_REWARD.
		S_GrowData growData = SWDApplication.instance.growSystem.GetGrowData(parameters[0]);
			
		if(growData != null)
		{
			if(growData.iLastRceivedYearDay != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay && growData.iTodayScore > 0)
			{
				SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, parameters[0]);
				return;
			}
		}
		SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
	}

	/// <summary>
	/// Checks the level, with the same fallback as IsActivityOpen, but tells the player the
	/// required level and does not check the feature switch. It then loads the grow data and
	/// template, and it must load them first because CheckSignInAndRewardType reads m_GrowData.
	/// </summary>
	bool Condition(int iGUID)
	{
		// 等級是否足夠
		S_DefineValueInt_Tmp defineTmp = GameDataDB.DefineValueIntDB.GetData(2901);
		if(defineTmp != null)
		{
			if(SWDApplication.instance.roleSystem.GetRole_Level() < defineTmp.ValueInt)
			{
				string sentence = string.Format(SentenceManager.GetSystemSentence(28021), defineTmp.ValueInt.ToString());
				SWDApplication.instance.activitySystem.IsOpenPerant(true);
				SWDApplication.instance.ShowConfirmWindow(sentence);
				return false;
			}
		}
		else
		{
			if(SWDApplication.instance.roleSystem.GetRole_Level() < m_GrowOpenLevel)
			{
				string sentence = string.Format(SentenceManager.GetSystemSentence(28021), m_GrowOpenLevel.ToString());
				SWDApplication.instance.activitySystem.IsOpenPerant(true);
				SWDApplication.instance.ShowConfirmWindow(sentence);
				return false;
			}
		}                
		
		//確定開啟後有無活動資料
		m_GrowData = null;
		m_GrowData = SWDApplication.instance.growSystem.GetGrowData(iGUID);
		if(m_GrowData == null)
		{
			return false;
		}

		// Set here as well, so a scene opened from the room button has the template that OpenUI
		// reads.
		ActivityTmp = GameDataDB.ActivityGrowDB.GetData(iGUID);
		if(ActivityTmp == null)
		{
			return false;
		}

		CheckSignInAndRewardType();
		
		return true;
	}

	void OpenBulletin()
	{
		SWDApplication.instance.activitySystem.entranceButton.OnClickActiveButton();
	}

	event Callback m_RoomEntrCallback;
	/// <summary>
	/// The callback is stored before Condition, so after a failed check it stays pending for a
	/// later successful CreateActivityScene.
	/// </summary>
	public override void RoomBtnEntrance(int iGUID, Callback iCallback)
	{
		if(iCallback != null)
        {
            m_RoomEntrCallback = iCallback;
        }

		if(Condition(iGUID))
		{
			// 回房间内
			CreateActivityScene();
		}
	}
	
	/// <summary>
	/// Fires the pending info callback on every call; it is not cleared afterwards.
	/// </summary>
	public override void OnGetInformation(int[] iParameters)
	{
		if(m_GetInfoCallback != null)
		{
			m_GetInfoCallback();
		}
	}

	// 確定簽到與領獎領取在海報的按鈕狀態
	void CheckSignInAndRewardType()
	{
		if(m_GrowData == null)
		{
			se_SignInTyep = SIGN_IN_TYPE.NONE;
			return;
		}


		se_SignInTyep = SIGN_IN_TYPE.CLOSE_REWARD;
		
		if(m_GrowData.iTodayScore <= 0)
		{
			se_SignInTyep = SIGN_IN_TYPE.CLOSE_REWARD;
			return;
		}
		else if(m_GrowData.iLastRceivedYearDay == SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay)
		{
			se_SignInTyep = SIGN_IN_TYPE.GOT_REWARD;
			return;
		}
		else
		{
			se_SignInTyep = SIGN_IN_TYPE.OPEN_REWARD;
		}
	}

	public S_GrowData GetGrowData()
	{
		if(m_GrowData == null)
		{
			return null;
		}
		return m_GrowData;
	}

	// 打Server拿排行 在海報
	public void PostGetRankData()
	{
		// Needs ActivityTmp to be set; the answer is handled by OnGetRankDataSuccess.
		SWDApplication.instance.growSystem.ServerGetGrowRanking(ActivityTmp.GUID);
	}

	// hookToServer
	public void OnGetRankDataSuccess(S_GrowRankingList iGrowRankingList)
	{
		// The list is stored before the page change, so the Rank page can read it through
		// GetRankList when it enters.
		m_GrowRankingList = iGrowRankingList;
		if(uiManager != null)
		{
			uiManager.ChangePage(ActivityGrowUIManager.EPage.Rank);
		}
	}

	/// <summary>
	/// A missing or empty ranking is reported as null, so callers need only one check.
	/// </summary>
	public S_GrowRankingList GetRankList()
	{
		if(m_GrowRankingList == null || m_GrowRankingList.listGrowRankData == null || m_GrowRankingList.listGrowRankData.Count == 0)
		{
			return null;
		}
		
		return m_GrowRankingList;
	}

	/// <summary>
	/// Avatar placement kept so UpdateAvatarClothes can re-place the avatar the same way after new
	/// clothes load.
	/// </summary>
	Vector3 m_AvartaScale;
	Vector3 m_AvartaPosition;
	float m_AvartaDepth;

	/// <summary>
	/// OpenUI passes the manager's serialized placement with iIsEnable false, so the avatar stays
	/// hidden until rank data arrives.
	/// </summary>
	public void InitialAvartaForGrow(Vector3 iPosition, Vector3 iScale, float iDepth, bool iIsEnable = false)
	{
		m_AvartaScale = iScale;
		m_AvartaPosition = iPosition;
		m_AvartaDepth = iDepth;
		ActivityTool.InitialAvarta(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, iIsEnable);
	}

	public void OnGetAvatarSuccess(S_LeaderboardAvatar iLeaderboardAvatar)
	{
		UpdateAvatarClothes(iLeaderboardAvatar);
		uiManager.RankGetAvatarSuccess();
	}

	/// <summary>
	/// A null reply clears m_AvatarTmp and hides the avatar, so Onvisit returns without doing
	/// anything afterwards.
	/// </summary>
	void UpdateAvatarClothes(S_LeaderboardAvatar avatarData)
	{
		if (avatarData == null)
		{			
			m_AvatarTmp = null;
			SWDApplication.instance.avatarSystem.SetAvatarActive(false);
			SWDApplication.UniDebug ("SERVER回傳角色資料為空");
			return;
		} 

		// The same wear data dresses the displayed avatar and later serves as the starting outfit
		// in VisitRankRoom.
		m_InitWearData = new S_VisitData();
		m_InitWearData.iHairColor = avatarData.iHairColor;
		m_InitWearData.sSalonID = avatarData.sSalonID;
		m_InitWearData.sWearID = avatarData.sWearID;		
		m_CurrentRankBoxRole = avatarData.iRoleID;
		m_AvatarTmp = avatarData;

		ActivityTool.SetAvatar(m_InitWearData, avatarData.iHairColor, false);
		InitialAvartaForGrow(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, true);
	}
	
	/// <summary>
	/// m_IsVist makes IsCanInput reject all UI input until OnVisitFinishedHandler clears it.
	/// </summary>
	public void Onvisit()
	{
		if(m_AvatarTmp == null)
		{
			return;
		}

		m_IsVist = true;
		JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Grow, m_AvatarTmp.iRoleID, 0);
	}	

	public bool m_IsVist;

	/// <summary>
	/// Hides the grow UI and the avatar before the visit room opens; OnVisitFinishedHandler shows
	/// them again.
	/// </summary>
	public void VisitRankRoom(S_VisitData data)
	{
		if(m_InitWearData == null)
		{
			return;
		}

		GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");
		if(prefab != null)
		{				
			GameObject instanceObj = Object.Instantiate(prefab) as GameObject;	
			VisitManager script = instanceObj.GetComponent<VisitManager>();
			if(script != null)
			{
				if(uiManager != null)
				{
					uiManager.EnableUIManagePage(false);
				}
				
				SWDApplication.instance.avatarSystem.SetAvatarActive(false);
				
				script.OpenVisitRoom(data, m_InitWearData, OnVisitFinishedHandler, null, false);
			}
		}
	}
	
	/// <summary>
	/// Re-dresses the avatar from m_AvatarTmp so the rank view looks as it did before the visit.
	/// </summary>
	void OnVisitFinishedHandler(object obj)
	{
		if(uiManager != null)
		{
			uiManager.EnableUIManagePage(true);
		}
		
		UpdateAvatarClothes(m_AvatarTmp);		
		m_IsVist = false;
	}
	#endregion	

	/// <summary>
	/// Refreshes the content buttons for the new state; only GOT_REWARD also opens the reward
	/// result page with the item.
	/// </summary>
	public void OnSignInSuccess(SIGN_IN_TYPE ieType, S_Item_Tmp iItemTmp = null)
	{
		se_SignInTyep = ieType;

		if(uiManager != null)
		{
			uiManager.RefrashContentBtn();

			if(se_SignInTyep == SIGN_IN_TYPE.GOT_REWARD)
			{
				uiManager.OpenContenPageGetReward(iItemTmp);
			}
		}
	}

	// 設定Icon數值
	public void SetIconValue(UISprite iIcon, UILabel iConut, UILabel iIconName, UISprite iCountBG, int iCountBGWidth, S_Item_Tmp iTemTmp)
    {
        if (iIcon != null)
        {
            iIcon.atlas = ResourceManager.Instance.GetUI(iTemTmp.IconAtlas);
            iIcon.spriteName = iTemTmp.IconSprite;
        }
        if (iConut != null)
        {
            iConut.text = ActivityTmp.ItemCount.ToString();
			
		    if(iCountBG != null && iConut.width >= iCountBG.width)
		    {
			    iCountBG.width = iConut.width + iCountBGWidth;
		    }
        }
        if (iIconName != null)
        {
            iIconName.text = iTemTmp.Name;
        }
    }
}
