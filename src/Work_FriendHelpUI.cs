/*
 * Drives the helper panel shown before a notice or a work job starts. ChangeWorkContent reads the
 * selected notice or job template and lists the abilities its stage needs. It then picks a
 * candidate friend through GetClientFriend, which ranks friends by title level with QuickSort. A
 * help click either commits that friend (support Friend) or, when there is no candidate friend,
 * opens an ask box that shows a price; its OK sends a request, and OnReceiveRequireSuccess stores
 * the returned helper (support Careers). Both paths fill the face and bonus labels and press the
 * mode's execute button two seconds later. ResetData clears the choice and recomputes the
 * candidate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Work_FriendHelpUI : MonoBehaviour
{
	private enum EPage
	{
		Data,
		Ask,
	}
	/// <summary>
	/// Selects which template ChangeWorkContent reads and which execute and help buttons the click
	/// and response handlers press.
	/// </summary>
	public enum EMode
	{
		Notice,
		Work,
	}
	
	/// <summary>
	/// Mode of the last help click or reset. Server responses arriving later use it to pick Notice
	/// or Work buttons.
	/// </summary>
	private EMode m_Mode;
	
	[SerializeField]
	private GameObject[] uiPages;
	
	/// <summary>
	/// Kind of helper in use: Friend after a help click on a known friend, Careers after
	/// OnReceiveRequireSuccess. HaveHelpers, GetBonus, SaveRoleHelped and CheckAddDriend all branch
	/// on it.
	/// </summary>
	public ENUM_HelpFriendCheck support { get; private set; }
	/// <summary>
	/// The committed helper ID, copied from m_HelpRoleID on a help click. 0 means no friend, which
	/// HaveHelpers reports as Solo.
	/// </summary>
	public int iHelpRoleID { get; private set; }
	/// <summary>
	/// Set by GetClientFriend: true when the pick came from the talent list. The bonus rules read
	/// it to choose between Best/Good and General.
	/// </summary>
	public bool isPro { get; private set; }
	public ENUM_HelpFriendBonus bonus { get; private set; }
	public HelpFriendData helpers { get; private set; }

	
	[SerializeField]
	private Friend_SetFriendFace m_FriendFace;
	
	[SerializeField]
	private UILabel m_UiLabWorkProject,
					m_UiLabRoleName,
					m_UiLabTitleForFriend,
					m_UiLabBonusForFriend,
					m_UiLabBonusForCareers,
					m_UILabRemark;
	
	[SerializeField]
	private UILabel[] m_UILabNeeds;
	
	[SerializeField]
	private Work_ExcuteWorkOnClick m_ExecuteButton_Notice,
								   m_ExecuteButton_Work,
								   m_HelpButton_Notice,
								   m_HelpButton_Work,
								   m_DoneButton;
	
	[SerializeField]
	private UI_ReturnButtonEvent m_WorkReturn;
	
	/// <summary>
	/// Candidate friend ID computed by ChangeWorkContent, or 0 when no friend qualifies. It only
	/// becomes iHelpRoleID when a help button is clicked.
	/// </summary>
	private int m_HelpRoleID;
	private bool m_AlreadyCheck;
	
	/// <summary>
	/// Registers this instance with the notice system so that code can call back into it.
	/// </summary>
	void Awake() { SWDApplication.instance.noticeSystem.friendHelpUI = this; }

	/// <summary>
	/// Hides every page, then shows index 0 for Data or index 1 for Ask. At least two page
	/// references are required, otherwise it only logs.
	/// </summary>
	void SetPage(EPage _page)
	{
		if(uiPages == null || uiPages.Length < 2)
			{ SWDApplication.UniWarningDebug("ERROR:未設置頁面參照!"); return; }
		
		for (int i=0; i<uiPages.Length; i++ ) { if (uiPages[i] != null) uiPages[i].SetActive(false); }
		switch ( _page )
		{
			case EPage.Data: uiPages[0].SetActive(true); break;
			case EPage.Ask: uiPages[1].SetActive(true); break;
		}
	}
	/// <summary>
	/// Fills the face, name and bonus labels for a friend from the player's friend table. Callers
	/// check ContainsKey before calling, so the lookup is only reached for known IDs.
	/// </summary>
	void SetRoleData(int iRoleID)
	{
		var targetRole = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[iRoleID];
		if(targetRole == null)
			{ SWDApplication.UniWarningDebug("ERROR:好友資料null!"); return; }
		var artistTitle = GameDataDB.ArtistTitleDataDB.GetData(targetRole.iTitle);
		var level = SWDApplication.instance.titleSystem.GetTitleLevel(targetRole.iTitle);
		if(artistTitle == null)
			{ SWDApplication.UniWarningDebug("ERROR:稱號樣版null! : " + targetRole.iTitle); return; }
			
		if (m_UiLabRoleName != null) m_UiLabRoleName.text = targetRole.strRoleName;

		// Talent picks score Best when the friend's title level is strictly above the player's
		// main title level, and Good otherwise. For example, friend level 5 against player level 5
		// gives Good. If the player's main title has no template, the pick scores Best. Picks from
		// the title-only list are General.
		if(isPro)
		{
			var mainTitle = GameDataDB.ArtistTitleDataDB.GetData(SWDApplication.instance.roleSystem.GetRole_Title());
			if(mainTitle != null)
			{
				var titleLV =SWDApplication.instance.titleSystem.GetTitleLevel(mainTitle.GUID);
				if(level > titleLV)
					bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Best;
				else
					bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Good;
			}
			else
			{
				bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Best;
			}
		}
		else
		{
			bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_General;
		}
		
		SetTitleForFriend(artistTitle.TitleName);
		// Friend bonus goes on the friend label and the careers label is cleared. The helper
		// overload below does the reverse.
		SetBonusForFriend(string.Format(SentenceManager.GetSystemSentence(10103), (int)bonus));
		SetBonusForCareers(string.Empty);
		
		if (m_FriendFace != null)
		{
			// Slot order used by both overloads: 0 hair (with colour), 4 head, 1 eyes, 3 blush, 2
			// mouth.
			m_FriendFace.SetHairPartTexture(targetRole.sSalonID[0], targetRole.iHairColor);
			m_FriendFace.SetHeadPartTexture(targetRole.sSalonID[4]);
			m_FriendFace.SetEyesPartTexture(targetRole.sSalonID[1]);
			m_FriendFace.SetBlushPartTexture(targetRole.sSalonID[3]);
			m_FriendFace.SetMouthPartTexture(targetRole.sSalonID[2]);
		}
	}
	
	/// <summary>
	/// Fills the panel for a helper returned by the server. Unlike the friend overload, the bonus
	/// comes straight from data.emType rather than being computed from title levels.
	/// </summary>
	void SetRoleData(HelpFriendData data)
	{
		if(data == null)
			{ SWDApplication.UniWarningDebug("ERROR:協助者資料null!"); return; }
		
		if (m_UiLabRoleName != null) m_UiLabRoleName.text = data.strRoleName;
		bonus = data.emType;
		
		SetTitleForFriend(string.Empty);
		SetBonusForFriend(string.Empty);
		SetBonusForCareers(string.Format(SentenceManager.GetSystemSentence(10103), (int)bonus));
		
		if (m_FriendFace != null)
		{
			m_FriendFace.SetHairPartTexture(data.sSalonID[0], data.iHairColor);
			m_FriendFace.SetHeadPartTexture(data.sSalonID[4]);
			m_FriendFace.SetEyesPartTexture(data.sSalonID[1]);
			m_FriendFace.SetBlushPartTexture(data.sSalonID[3]);
			m_FriendFace.SetMouthPartTexture(data.sSalonID[2]);
		}
	}

	/// <summary>
	/// Shows the job name and one need label per ability. Each label's parent object is toggled so
	/// unused rows disappear. For example, with three labels and two abilities, rows 0 and 1 get
	/// text and row 2's parent is hidden. Strings beyond the label count are not shown. At least
	/// two labels must be assigned, otherwise only a warning is logged.
	/// </summary>
	void SetWorkData(string _project, List<string> _needStrs)
	{
		if (m_UiLabWorkProject != null) m_UiLabWorkProject.text = _project;
		else SWDApplication.UniWarningDebug("ERROR:未設置工作項目介面參照!");
		
		if (m_UILabNeeds != null && m_UILabNeeds.Length >= 2)
		{
			for (int i=0; i<m_UILabNeeds.Length; i++)
			{
				if (i < _needStrs.Count)
				{
					m_UILabNeeds[i].transform.parent.gameObject.SetActive(true);
					m_UILabNeeds[i].text = _needStrs[i];
				}
				else
				{
					m_UILabNeeds[i].transform.parent.gameObject.SetActive(false);
				}
			}
		}
		else SWDApplication.UniWarningDebug("ERROR:未設置需求能力介面參照!");
	}

	/// <summary>
	/// Commits the candidate chosen by ChangeWorkContent for a notice. If it is not in the friend
	/// table (typically 0), only the ask box is opened. Otherwise the help button's switch is
	/// fired, the friend data is shown, and execution is scheduled.
	/// </summary>
	public void OnClickHelp_Notice()
	{
		iHelpRoleID = m_HelpRoleID;
		
		m_Mode = EMode.Notice;
		
		if(!SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(iHelpRoleID))
		{
			// Price comes from the careers reset count. Sentence 10104 is used when the player has
			// no friends at all, and 10105 otherwise; sentence 5 fills the third slot.
			var _price = GetResetLimitTimesPrice( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCareersResetCount ) ;
			
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Count == 0 )
			{
				if( uiLabHelpAsk != null )
				{
					uiLabHelpAsk.text = string.Format( SentenceManager.GetSystemSentence( 10104 ), _price, SentenceManager.GetSystemSentence( 5 ));
				}
			}
			else
			{
				if( uiLabHelpAsk != null )
				{
					uiLabHelpAsk.text = string.Format( SentenceManager.GetSystemSentence( 10105 ), _price, SentenceManager.GetSystemSentence( 5 ));
				}
			}
			
			if(GetHelpAskBoxGO != null)
				GetHelpAskBoxGO.SetActive(true);
			
			return;
		}
		
		switch(m_Mode)
		{
			case EMode.Notice:
				var uiButtonSwitchGameobject = m_HelpButton_Notice.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject != null )
				{
					uiButtonSwitchGameobject.ActiveOnClick();
				}
			break;
		
			case EMode.Work:
				var uiButtonSwitchGameobject2 = m_HelpButton_Work.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject2 != null )
				{
					uiButtonSwitchGameobject2.ActiveOnClick();
				}
			break;
		}
		
		support = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend;
		SetRoleData(iHelpRoleID);
		// Shows the data page and hides the ask page directly, which assumes both page references
		// are set.
		uiPages[0].SetActive(true);
		uiPages[1].SetActive(false);
		
		// Invoke finds the method by name, so renaming ExecuteExecuteExecute breaks this delayed
		// call silently.
		Invoke("ExecuteExecuteExecute", 2f);
	}
	/// <summary>
	/// Work-mode twin of OnClickHelp_Notice. The steps are the same, but the Work buttons are used
	/// because m_Mode is set to Work first.
	/// </summary>
	public void OnClickHelp_Work()
	{
		iHelpRoleID = m_HelpRoleID;
		
		m_Mode = EMode.Work;
		
		if(!SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(iHelpRoleID))
		{
			var _price = GetResetLimitTimesPrice( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCareersResetCount ) ;
			
			if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Count == 0 )
			{
				if( uiLabHelpAsk != null )
				{
					uiLabHelpAsk.text = string.Format( SentenceManager.GetSystemSentence( 10104 ), _price, SentenceManager.GetSystemSentence( 5 ));
				}
			}
			else
			{
				if( uiLabHelpAsk != null )
				{
					uiLabHelpAsk.text = string.Format( SentenceManager.GetSystemSentence( 10105 ), _price, SentenceManager.GetSystemSentence( 5 ));
				}
			}
			
			if(GetHelpAskBoxGO != null)
				GetHelpAskBoxGO.SetActive(true);
			
			return;
		}
		
		switch(m_Mode)
		{
			case EMode.Notice:
				var uiButtonSwitchGameobject = m_HelpButton_Notice.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject != null )
				{
					uiButtonSwitchGameobject.ActiveOnClick();
				}
			break;
		
			case EMode.Work:
				var uiButtonSwitchGameobject2 = m_HelpButton_Work.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject2 != null )
				{
					uiButtonSwitchGameobject2.ActiveOnClick();
				}
			break;
		}
		
		support = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend;
		SetRoleData(iHelpRoleID);
		uiPages[0].SetActive(true);
		uiPages[1].SetActive(false);
		
		Invoke("ExecuteExecuteExecute", 2f);
	}

	
	/// <summary>
	/// Picks a friend not yet in the local help record. Friends at title level 7 or more, or below
	/// 7 with a positive title value in any needed ability, go into the talent list. Every friend
	/// below 7 also goes into the title list. A talent match wins over a title-only match.
	/// </summary>
	int GetClientFriend( List<ENUM_AbilityType> needTypes )
	{
		var _friends = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData;
		var _record = new ClientRolesDate();
		_record.GetData(ENUM_RolePrefsString.FriendHelpRecord);
		
		var _masterTalents = new List<int>();
		var _masterTitles = new List<int>();
		
		foreach(var _iter in _friends.Values)
		{
			if(_iter == null)
				continue;
			
			// 該好友已被記錄為協助紀錄
			if(_record.roles.Contains(_iter.iTargetRoleID))
				continue;

			var _artistTitle = GameDataDB.ArtistTitleDataDB.GetData(_iter.iTitle);
			var _level = SWDApplication.instance.titleSystem.GetTitleLevel(_iter.iTitle);

			if(_artistTitle == null)
				continue;
			
			// 稱號7(滿等)
			if(_level >= 7)
			{
				// A friend below level 7 is added once per matching ability. For example, with
				// needs Song and Wit and both title values positive, the same ID is added twice.
				_masterTalents.Add(_iter.iTargetRoleID);
			}
			else
			{
				// 稱號7以下 抓取有相關任務能力的 即稱號能力數值不為0的
				foreach(var _itr in needTypes)
				{
					switch(_itr)
					{
						case ENUM_AbilityType.ENUM_AbilityType_Acting:
							if(_artistTitle.Acting > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Song:
							if(_artistTitle.Song > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Manners:
							if(_artistTitle.Manners > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Eloquence:
							if(_artistTitle.Eloquence > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Dynamic:
							if(_artistTitle.Dynamic > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Wit:
							if(_artistTitle.Wit > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Confidence:
							if(_artistTitle.Confidence > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
						
						case ENUM_AbilityType.ENUM_AbilityType_Physical:
							if(_artistTitle.Physical > 0)
								_masterTalents.Add(_iter.iTargetRoleID);
						break;
					}
				}

				_masterTitles.Add(_iter.iTargetRoleID);
			}
		}
		
		if(_masterTalents.Count > 0)
		{
			// QuickSort orders ascending by title level, so the talent pick is the lowest-level
			// talent. The title list is reversed after sorting, so the title-only pick is the
			// highest-level friend.
			QuickSort(_masterTalents, 0, _masterTalents.Count-1);
			isPro = true;
			return _masterTalents[0];
		}
		else if(_masterTitles.Count > 0)
		{
			QuickSort(_masterTitles, 0, _masterTitles.Count-1);
			_masterTitles.Reverse();
			isPro = false;
			return _masterTitles[0];
		}

		// 0 means no candidate. ChangeWorkContent and the help clicks treat it as not a friend
		// because they check ContainsKey.
		return 0;
	}
	
	/// <summary>
	/// Hoare-style partition on friend IDs, comparing each ID's title level looked up through the
	/// friend table. Every ID in the list must therefore be a key there. The pivot is the middle
	/// element's level, and i and j move inward until they cross.
	/// </summary>
	void QuickSort(List<int> list, int left, int right)
	{
		if(left < right)
		{
			var i = left-1;
			var j = right+1;
			var pivot = SWDApplication.instance.titleSystem.GetTitleLevel(SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[list[(left+right)/2]].iTitle);
			
			while( true )
			{
				while(SWDApplication.instance.titleSystem.GetTitleLevel( SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[list[++i]].iTitle) < pivot) ;
		        while(SWDApplication.instance.titleSystem.GetTitleLevel( SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[list[--j]].iTitle) > pivot) ;
				
				if (i>=j) break;
		         
				Swap (list, i, j);
			}
			
			QuickSort(list, left, i - 1);
			QuickSort(list, j + 1, right);
		}
	}
	
	void Swap( List<int> list, int left, int right )
	{
		var tmp = list[left];
		list[left] = list[right];
		list[right] = tmp;
	}
	
	/// <summary>
	/// Uses reset rule 2 with the reset count to get the price. A missing rule yields int.MaxValue.
	/// </summary>
	int GetResetLimitTimesPrice( int iCareersResetCount )
	{
		var rule = GameDataDB.ResetRuleDB.GetData( 2 );
		if( rule == null )
		{
			return int.MaxValue;
		}
		
		return rule.GetResetPrice( iCareersResetCount );
	}
	
	/// <summary>
	/// Presses the execute button of the mode recorded by the last help click or reset.
	/// </summary>
	public void OnReceiveCheckFriendSuccess()
	{
		switch( m_Mode )
		{
		case EMode.Notice:
			if (m_ExecuteButton_Notice != null) m_ExecuteButton_Notice.ActiveClick();
			break;
		
		case EMode.Work:
			if (m_ExecuteButton_Work != null) m_ExecuteButton_Work.ActiveClick();
			break;
		}
	}
	
	/// <summary>
	/// Merges the server's list of helped friends into the local help record, so GetClientFriend
	/// skips them next time. A null list is ignored.
	/// </summary>
	public void OnSyncHelpedFriends(int[] helpedFriends)
	{
		if(helpedFriends == null)
			return;

		var _record = new ClientRolesDate();
		_record.GetData(ENUM_RolePrefsString.FriendHelpRecord);
		_record.Add(helpedFriends);
	}
	
	/// <summary>
	/// Clears the current choice, which also recomputes the candidate. For a Careers helper it
	/// deletes the stored server help data. It then replays the help click for the same mode so the
	/// new candidate or the ask box is shown.
	/// </summary>
	public void OnReceiveCheckFriendFailure()
	{
		ResetData();
		
		if(support == ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers)
			SWDApplication.instance.gsScript.RoleDeleteString(ENUM_RolePrefsString.ServerHelpData);
		
		switch( m_Mode )
		{
			case EMode.Notice:
				OnClickHelp_Notice();
			break;
		
			case EMode.Work:
				OnClickHelp_Work();
			break;
		}
	}
	
	/// <summary>
	/// Sends the careers support request with the same price the ask box displayed.
	/// </summary>
	public void OnClickRequire()
	{
		var _price = GetResetLimitTimesPrice( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCareersResetCount );
		JsonSlot_Schedule.FriendSupportCareers( _price );
	}
	
	/// <summary>
	/// Stores the server-supplied helper and switches support to Careers. It then shows the
	/// helper's data and schedules execution just like a friend help click. A null reply is
	/// ignored.
	/// </summary>
	public void OnReceiveRequireSuccess(HelpFriendData friendData)
	{
		if(friendData == null)
			return;

		switch(m_Mode)
		{
			case EMode.Notice:
				var uiButtonSwitchGameobject = m_HelpButton_Notice.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject != null )
				{
					uiButtonSwitchGameobject.ActiveOnClick();
				}
			break;
		
			case EMode.Work:
				var uiButtonSwitchGameobject2 = m_HelpButton_Work.GetComponentInChildren<SwitchGameobjectEnable>();
				if( uiButtonSwitchGameobject2 != null )
				{
					uiButtonSwitchGameobject2.ActiveOnClick();
				}
			break;
		}
		
		support = ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers;
		helpers = friendData;
		SetRoleData(friendData);
		uiPages[0].SetActive(true);
		uiPages[1].SetActive(false);
		
		Invoke("ExecuteExecuteExecute", 2f);
	}
	
	/// <summary>
	/// Runs two seconds after a helper is set. When the friend count minus the recorded-helper
	/// count is 1 or less, the bonus button labels are cleared. For example, 5 friends and 4
	/// recorded gives 1, so the labels are cleared. It then presses the execute button for the
	/// current mode.
	/// </summary>
	void ExecuteExecuteExecute()
	{
		var clientRecord = new ClientRolesDate();
		clientRecord.GetData(ENUM_RolePrefsString.FriendHelpRecord);	
		
		if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Count - clientRecord.roles.Count <= 1)
			SetAskContent(string.Empty);
		
		switch( m_Mode )
		{
		case EMode.Notice:
			m_ExecuteButton_Notice.ActiveClick();
			break;
		
		case EMode.Work:
			m_ExecuteButton_Work.ActiveClick();
			break;
		}
	}
	
	public bool CheckHelpers()
	{
		return false;
	}
	
	/// <summary>
	/// Reduces the state to what the run should use. A Friend with ID 0, a Careers helper that is
	/// null or has ID 0, and any other support value all give Solo.
	/// </summary>
	public ENUM_HelpFriendCheck HaveHelpers()
	{
		switch(support)
		{
			case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend:
				if(iHelpRoleID == 0)
					return ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;
				else
					return ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend;
			
			case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers:
				if(helpers == null || helpers.iTargetRoleID == 0)
					return ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;
				else
					return ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers;
		}
		
		return ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo;
	}
	
	/// <summary>
	/// True only for a Careers helper who is not already in the player's friend table.
	/// </summary>
	public bool CheckAddDriend()
	{
		if(support != ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers)
			return false;
		
		if(helpers == null)
			return false;
		
		return !SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(helpers.iTargetRoleID);
	}
	
	/// <summary>
	/// Friend support returns the computed bonus and Careers returns the helper's own type.
	/// Everything else, including a null Careers helper, returns 0.
	/// </summary>
	public int GetBonus()
	{
		switch(support)
		{
			case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend:
				return (int)bonus;
			
			case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers:
				if(helpers != null)
					return (int)helpers.emType;
			break;
		}
		
		return 0;
	}

	public void OnClickReturn()
	{
		ResetData();
	}
	
	/// <summary>
	/// Clears both helper IDs and the server helper. ChangeWorkContent then recomputes m_HelpRoleID
	/// and the bonus labels for the current mode.
	/// </summary>
	public void ResetData()
	{
		iHelpRoleID = 0;
		m_HelpRoleID = 0;
		helpers = null;
		m_AlreadyCheck = false;
		ChangeWorkContent(m_Mode, 0);
	}
	
	/// <summary>
	/// A friend helper's ID is added to the local help record so it is skipped later. A Careers
	/// helper instead removes the stored server help data.
	/// </summary>
	public void SaveRoleHelped()
	{
		switch(support)
		{
			case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Friend:
				if(iHelpRoleID != 0)
				{
					var _record = new ClientRolesDate();
					_record.GetData(ENUM_RolePrefsString.FriendHelpRecord);
					_record.Add(iHelpRoleID);
				}
			break;
			
		case ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers:
			SWDApplication.instance.gsScript.RoleDeleteString(ENUM_RolePrefsString.ServerHelpData);
			break;
		}
	}
		
	/// <summary>
	/// Sends the social application before ResetData, because ResetData sets helpers to null.
	/// </summary>
	public void OnClickCheckBox_OK()
	{
		if (helpers != null)JsonSlot_Social.ApplyForSocial(helpers.iTargetRoleID, helpers.bFriendFull);
		ResetData();
		CheckBoxSwitch(false);
		if(m_DoneButton != null)
			m_DoneButton.ActiveClick();
	}
	
	public void OnClickCheckBox_Close()
	{
		ResetData();
		CheckBoxSwitch(false);
		if(m_DoneButton != null)
			m_DoneButton.ActiveClick();
	}
	
	[SerializeField] GameObject m_CheckBoxGO;
	[SerializeField] UILabel uiLabContent;
	/// <summary>
	/// Opening the box formats sentence 10106 with the helper's name, so helpers must be set before
	/// calling with true.
	/// </summary>
	public void CheckBoxSwitch(bool sw)
	{
		if( sw )
		{
			if( uiLabContent != null )
			{
				uiLabContent.text = string.Format( SentenceManager.GetSystemSentence( 10106 ), helpers.strRoleName );
			}
		}
		
		if(m_CheckBoxGO != null)
			m_CheckBoxGO.SetActive(sw);
	}
	
	public void CloseWorkUI()
	{
		if(m_WorkReturn != null)
			m_WorkReturn.ActiveOnClick();
	}
	
	/// <summary>
	/// Collects the needed abilities in a fixed order: Acting, Song, Manners, Eloquence, Dynamic,
	/// Wit, Confidence, Physical. An ability is included when the stage value is positive. For
	/// example, a stage with Song 3 and Wit 1 yields labels [Song, Wit]. It then picks the
	/// candidate and writes its bonus onto the bonus buttons.
	/// </summary>
	public void ChangeWorkContent(EMode mode, int guid)
	{
		switch(mode)
		{
			case EMode.Notice:
			{
				// Notice mode reads the stage through the notice's OldStageID.
				var noticeTmp = GameDataDB.NoticeDB.GetData(SWDApplication.instance.tempDataSystem.selectedNoticeGUID);
				if( noticeTmp == null )
					{ SWDApplication.UniWarningDebug("ERROR:通告樣版null! : " + SWDApplication.instance.tempDataSystem.selectedNoticeGUID); return; }
				
				var _tmp = GameDataDB.StageDB.GetData(noticeTmp.OldStageID);
				
				if(_tmp == null)
					{ SWDApplication.UniWarningDebug("ERROR:關卡樣版null! : " + noticeTmp.StageID); return; }
				
				var _abilityString = new List<string>();
				var _needTypes = new List<ENUM_AbilityType>();

							
				if( _tmp.Acting > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Acting ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Acting );
				}
				if( _tmp.Song > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Song ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Song );
				}
							
				if( _tmp.Manners > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Manners ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Manners );
				}
				if( _tmp.Eloquence > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Eloquence ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Eloquence );
				}
						
				if( _tmp.Dynamic > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Dynamic ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Dynamic );
				}
				if( _tmp.Wit > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Wit ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Wit );
				}
						
				if( _tmp.Confidence > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Confidence ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Confidence );
				}
				if( _tmp.Physical > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Physical ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Physical );
				}
				
				SetWorkData(noticeTmp.Name, _abilityString);
				m_HelpRoleID = GetClientFriend(_needTypes);
			}
			break;
			
			case EMode.Work:
			{
				// Work mode takes the abilities from the job's mini-game stage, looked up through
				// workTmp.StageID.
				var workTmp = GameDataDB.WageEarnersDB.GetData(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
				if( workTmp == null )
					{ SWDApplication.UniWarningDebug("ERROR:通告樣版null! : " + SWDApplication.instance.tempDataSystem.selectedNoticeGUID); return; }
				
				var miniGameTmp = GameDataDB.StageDB.GetData(workTmp.StageID);
				if(miniGameTmp == null)
				{
					SWDApplication.UniWarningDebug("ERROR:找不到小遊戲關卡樣版! guid:" + workTmp.StageID);
					return;
				}
				var _tmp = workTmp;
				
				if(_tmp == null)
					{ SWDApplication.UniWarningDebug("ERROR:關卡樣版null! : " + workTmp.StageID); return; }
				
				var _abilityString = new List<string>();
				var _needTypes = new List<ENUM_AbilityType>();

							
				if( miniGameTmp.Acting > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Acting ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Acting );
				}
				if( miniGameTmp.Song > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Song ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Song );
				}
							
				if( miniGameTmp.Manners > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Manners ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Manners );
				}
				if( miniGameTmp.Eloquence > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Eloquence ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Eloquence );
				}
						
				if( miniGameTmp.Dynamic > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Dynamic ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Dynamic );
				}
				if( miniGameTmp.Wit > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Wit ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Wit );
				}
						
				if( miniGameTmp.Confidence > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Confidence ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Confidence );
				}
				if( miniGameTmp.Physical > 0 )
				{
					_abilityString.Add( S_Ability.GetAbilityWord( ENUM_AbilityType.ENUM_AbilityType_Physical ) );
					_needTypes.Add( ENUM_AbilityType.ENUM_AbilityType_Physical );
				}
				
				SetWorkData(workTmp.JobsName, _abilityString);
				m_HelpRoleID = GetClientFriend(_needTypes);
			}
			break;
		}
		
		// With no candidate friend (for example ID 0), the bonus buttons are cleared and no bonus
		// is computed.
		if(!SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(m_HelpRoleID))
		{
			SetAskContent(string.Empty);
			return;
		}
		
		var targetRole = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[m_HelpRoleID];
		if(targetRole == null)
			{ SWDApplication.UniWarningDebug("ERROR:好友資料null!"); return; }
		
		var artistTitle = GameDataDB.ArtistTitleDataDB.GetData(targetRole.iTitle);
		if(artistTitle == null)
			{ SWDApplication.UniWarningDebug("ERROR:稱號樣版null! : " + targetRole.iTitle); return; }

		// The same bonus rule as SetRoleData(int): Best only when the friend's title level is
		// strictly higher than the player's main title level.
		if(isPro)
		{
			var titleLV = SWDApplication.instance.titleSystem.GetTitleLevel(artistTitle.GUID);
			var mainTitle = GameDataDB.ArtistTitleDataDB.GetData(SWDApplication.instance.roleSystem.GetRole_Title());
			if(mainTitle != null)
			{
				var mainTitleLV =SWDApplication.instance.titleSystem.GetTitleLevel(mainTitle.GUID);
				if(titleLV > mainTitleLV)
					bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Best;
				else
					bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Good;
			}
			else
			{
				bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_Best;
			}
		}
		else
		{
			bonus = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_General;
		}
		
		SetAskContent(string.Format(SentenceManager.GetSystemSentence(10103), (int)bonus));
	}
	
	
	[SerializeField]
	private GameObject GetHelpAskBoxGO;
	[SerializeField]
	UILabel uiLabHelpAsk;
	[SerializeField]
	private UILabel[] uiLabBonusButton;
	
	/// <summary>
	/// Sends the request first, then hides the ask box.
	/// </summary>
	public void OnClickGetHelp_OK()
	{
		OnClickRequire();
		OnClickGetHelp_NO();
	}
	
	public void OnClickGetHelp_NO()
	{
		if(GetHelpAskBoxGO != null)
			GetHelpAskBoxGO.SetActive(false);
	}
	
	/// <summary>
	/// Writes the same text to every bonus button label. A null array is skipped.
	/// </summary>
	void SetAskContent(string str)
	{
		if(uiLabBonusButton == null)
			return;
		
		for(int idx = 0; idx<uiLabBonusButton.Length; idx++)
			uiLabBonusButton[idx].text = str;
	}
	
	void SetTitleForFriend(string title)
	{
		if(m_UiLabTitleForFriend != null)
		{
			m_UiLabTitleForFriend.text = title;
		}
	}

	void SetBonusForFriend(string bonus)
	{
		if(m_UiLabBonusForFriend != null)
		{
			m_UiLabBonusForFriend.text = bonus;
		}
	}

	void SetBonusForCareers(string bonus)
	{
		if(m_UiLabBonusForCareers != null)
		{
			m_UiLabBonusForCareers.text = bonus;
		}
	}
}
