/*
 * Turns notice templates from the game database into list rows and detail panels, decides whether
 * the player may accept a notice, and runs the mini-game flow for both work shifts and notices.
 * AddGameStagetStystem stores the schedule type and ID and checks costs. It then either submits a
 * result directly, starts an accuracy game, or spawns a GameStageSystem that calls back
 * OnStageFinished. OnStageFinished turns the score and any friend bonus into an evaluation and
 * hands it to JsonSlot_Schedule or JsonSlot_Notice, while coroutines raise their success flags
 * after a short delay. Completion, failure and demotion state live in fields set by DetectNotice
 * and SetDemote and read by the query methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; //使用泛型集合

public class NoticeSystem{
	/// <summary>
	/// Picks the branch in AddGameStagetStystem and OnStageFinished: work shifts read the
	/// WageEarners table, notices read the Notice table.
	/// </summary>
	public enum ScheduleType{
		ScheduleType_Work = 0,		//打工
		ShceduleType_Notice = 1,	//通告
	}
	
	
	public Notice_Gifting gifting { get; set; }				// 贈禮
	public int noticeExpUp;						//通告經驗值獎勵
	public S_NoticeFinishWage NoticeFinishWage; //通告結算

    public Work_FriendHelpUI friendHelpUI { get; set; }
	public Work_WorkExcuteInfo scoreUI { get; set; }			//預留
	/// <summary>
	/// Written by DetectNotice; FailureTooManyTimes reports it only while m_IsNotice is also true.
	/// </summary>
	public bool IsFailureTooManyTimes;			//是否失敗次數過多
    public int NoticeExpUpBonus = 0;			//通告經驗滿意度加倍
	/// <summary>
	/// Set only through the second argument of SetDemote.
	/// </summary>
	private bool m_IsNotice = false;			//是否通告壓力警告
	public int ConatctingNotice;				//連絡中的通告(無作用)

	public Notice_ConditionCompare m_comditionCompare;	// 通告條件比較介面

	public void Update(){
		
	}
				
	/// <summary>
	/// RefreshNoticeList forwards to the list stored here, so this must run before it.
	/// </summary>
	public void InitialNoticeList(Notice_SetupNoticeList noticeList){
		m_NoticeList = noticeList;
	}
	
	public void InitialConditionCompare(Notice_ConditionCompare conditionpare){
		m_comditionCompare = conditionpare;
	}
	
	/// <summary>
	/// Does nothing until InitialConditionCompare has supplied a comparer.
	/// </summary>
	public void UpdateCompareValue(){
		if( m_comditionCompare != null){
			m_comditionCompare.UpdateCurrentValue();
		}
	}

	public List<int> workAbilityUp = new List<int>();			//基礎值成長列表
	public List<int> noticeAbilityUp = new List<int>();			//表演值成長列表
	public List<int> BonusAbility = new List<int>();			//爆擊值列表

	/// <summary>
	/// Fills one list row from the Notice template; an unknown ID returns early and leaves the row
	/// as it was. Type, target, time limit, wage, stars, special flag and allow state are each
	/// looked up or derived separately, so a missing type record only skips the type text.
	/// </summary>
	public void SetupNoticeItemInfo(int noticeID, Notice_NoticeItemInfo noticeItemInfo){
		S_Notice_Tmp NoticeTmp = GameDataDB.NoticeDB.GetData(noticeID);
		
		if( NoticeTmp == null){
			return;
		}
		
		SWDApplication.UniWarningDebug("Notice GUID : " + noticeID);
		
		// Set Notice Type Name
		S_NoticeType_Tmp NoticeTypeTmp = GameDataDB.NoticeTypeDB.GetData( NoticeTmp.Type);
		if(NoticeTypeTmp != null)
		    noticeItemInfo.SetNoticeType( NoticeTypeTmp.TypeName);
	
		// Set Notice Title
        noticeItemInfo.SetNoticeTitle(NoticeTmp.Name);
	
		// Set Notice Target Name
		int NoticeTargetGUID =(int)NoticeTmp.NoteObject;
		
		S_NoticeTarget_Tmp NoticeTargetTmp = GameDataDB.NoticeTargetDB.GetData((int)NoticeTmp.NoteObject);
		
		if(NoticeTargetTmp != null){
			noticeItemInfo.SetNoticeTarget( NoticeTargetTmp.TargetName);			
		}else{
			// Without a target record the raw target ID is shown as text, e.g. target 12 is shown
			// as "12".
			noticeItemInfo.SetNoticeTarget(NoticeTargetGUID.ToString());						
		}
	
		// Set Notice Limit
		string strTime = string.Empty;
		// Indefinite notices show one fixed sentence; others show the Limites value with a unit
		// sentence appended.
		if(NoticeTmp.IsIndefinite()){
	        strTime = SentenceManager.GetSystemSentence(1071);
		}else{
			strTime = NoticeTmp.Limites + SentenceManager.GetSystemSentence(10026);
		}
		noticeItemInfo.SetNoticeTime(strTime);
	
		// Set Notice Reward
		noticeItemInfo.SetNoticeReward(NoticeTmp.Wage.ToString());
		// Set Star
		noticeItemInfo.SetNoticeLevel(NoticeTmp.Difficulty);
		
		// Any nonzero OpenEventFlag marks the row as a special notice.
		noticeItemInfo.SetSpecialNotice( !(NoticeTmp.OpenEventFlag == 0));
		
		noticeItemInfo.SetAllow( CheckAllow(NoticeTmp));
	}

	/// <summary>
	/// Returns true only when all five ability conditions are met and no accepted notice of the
	/// selected company has passed its end time.
	/// </summary>
	private	bool CheckAllow( S_Notice_Tmp noticeTmp){

		// 檢查能力條件
		bool Result= false;
		// Each helper returns true when its condition is NOT met. The non-short-circuit |
		// evaluates all five calls, and any single true blocks the notice.
		Result = LessCondition(noticeTmp.AbilityType1, noticeTmp.AbilityValue1) |
		LessCondition(noticeTmp.AbilityType2, noticeTmp.AbilityValue2) |
		LessCondition(noticeTmp.AbilityType3, noticeTmp.AbilityValue3) |
		LessCondition(noticeTmp.AbilityType4, noticeTmp.AbilityValue4) |
		LessSpecialCondition(noticeTmp.AbilityType5, noticeTmp.AbilityValue5);
		
		if( Result){
			return false;	// 條件不允許
		}
		
		// 檢查是否有通告違約
		if( SWDApplication.instance.noticeSystem.CheckNoticeBreach()){
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// True when the player's total ability of this type is below value, e.g. 45 against 50 gives
	/// true (blocked); 50 against 50 passes.
	/// </summary>
	private bool LessCondition(ENUM_AbilityType type, int value){
		if( SWDApplication.instance.roleSystem.GetTotalAbility( type) < value){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same polarity as LessCondition. Values 0 to 14 are handled as ordinary ability types; the
	/// two special cases compare the highest or the sum of abilities 0 to 4 against value; any
	/// other value, None included, never blocks.
	/// </summary>
	private bool LessSpecialCondition(ENUM_AbilitySpecialConditionsType type, int value){
		
		if( ((int)type >= 0) &&
		    ((int)type <= 14) ){
			return LessCondition( (ENUM_AbilityType)type, value);
		}
		
		switch( type){
		default:
			return false;
		case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_None:					// 無特殊條件
			return false;
		case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_16:					// 角色能力最高值
			// Takes the highest of abilities 0 to 4, e.g. 30, 55, 20, 10, 40 gives 55, which
			// blocks only if value is above 55.
			int iMaxValue = 0;
			for( int i = 0;
			     i <= 4; i++){
				int temp = SWDApplication.instance.roleSystem.GetTotalAbility( (ENUM_AbilityType)i);
				if( temp > iMaxValue){
					iMaxValue = temp;
				}			
			}
				
			if(iMaxValue >= value){
				return false;
			}
			break;
		case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_17:					// 角色能力總和
			// Sums abilities 0 to 4; with the same numbers the total is 155.
			int Total = 0;
			for( int i = 0;
			     i <= 4; i++){
				Total += SWDApplication.instance.roleSystem.GetTotalAbility( (ENUM_AbilityType)i);			
			}
				
			if(Total >= value){
				return false;
			}
			break;
		}
		// Reached through break only when the maximum or the sum falls short of value.
		return true;
	}
	
	//==================================================================================================
	
	/// <summary>
	/// 設置 NoticeContent(通告說明內容)
	/// </summary>
	/// <param name='noticeID'>
	/// 通告ID 
	/// </param>
	/// <param name='noticeContent'>
	/// 通告說明物件
	/// </param>
	public void SetupNoticeContent(int noticeID, Notice_NoticeContent noticeContent){
		
		// Stores the company of the player's current scene in the CompanyGUID field; this happens
		// before the template lookup, so the panel receives both IDs even when the notice is
		// missing.
		CompanyGUID = SWDApplication.instance.noticeSystem.GetCompanyByScene( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID);
		noticeContent.SetCompanyAndNoticeID( CompanyGUID, noticeID);
		
		S_Notice_Tmp NoticeTmp = GameDataDB.NoticeDB.GetData(noticeID);
		
		if( NoticeTmp == null){
			noticeContent.DisableNoticeUI();
			SWDApplication.UniErrorDebug(" CompanyGUID : " + CompanyGUID + " Notice GUID : " + noticeID + " Null");
			return;
		}
		
		SWDApplication.UniWarningDebug("Notice GUID : " + noticeID);
		// Type
		S_NoticeType_Tmp NoticeTypeTmp = GameDataDB.NoticeTypeDB.GetData( NoticeTmp.Type);
		if(NoticeTypeTmp != null){
		    noticeContent.SetNoticeType( NoticeTypeTmp.TypeName);	
            noticeContent.SetNoticeTypeIcon( NoticeTypeTmp.GetGUID());
		}
		
		// Set Notice Title
        noticeContent.SetNoticeTitle(NoticeTmp.Name);
	
		// Set Notice Target Name
		int NoticeTargetGUID =(int)NoticeTmp.NoteObject;
		S_NoticeTarget_Tmp NoticeTargetTmp = GameDataDB.NoticeTargetDB.GetData((int)NoticeTmp.NoteObject);
		
		if(NoticeTargetTmp != null){
			noticeContent.SetNoticeTarget( NoticeTargetTmp.TargetName);			
		}else{
			noticeContent.SetNoticeTarget(NoticeTargetGUID.ToString());						
		}
	
		// Set Notice Limit
        string strTime = string.Empty;
        if(NoticeTmp.IsIndefinite()){
	        strTime = SentenceManager.GetSystemSentence(1071);
        }else{
		    strTime = NoticeTmp.Limites + SentenceManager.GetSystemSentence(10026);
        }
        noticeContent.SetNoticeDate(strTime);
   
		// Runs before slots 0 to 4 are filled; slots whose ability type is negative are not
		// written afterwards.
		noticeContent.ResetNoticeCondition();

        // A negative ability type marks an unused slot. isAllow uses value >= required, the same
        // test CheckAllow applies, so 50 against 50 is shown as allowed.
        if ( NoticeTmp.AbilityType1 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(0, S_Ability.GetAbilityWord(NoticeTmp.AbilityType1) + " > " + NoticeTmp.AbilityValue1.ToString());

            //目前主角能力
            int value = SWDApplication.instance.roleSystem.GetTotalAbility(NoticeTmp.AbilityType1);
            bool isAllow = value >= NoticeTmp.AbilityValue1;
            noticeContent.SetPlayerCondition(0, S_Ability.GetAbilityWord(NoticeTmp.AbilityType1) + " = " + value.ToString(), isAllow);
	    }
        if ( NoticeTmp.AbilityType2 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(1, S_Ability.GetAbilityWord(NoticeTmp.AbilityType2) + " > " + NoticeTmp.AbilityValue2.ToString());

            //目前主角能力
            int value = SWDApplication.instance.roleSystem.GetTotalAbility(NoticeTmp.AbilityType2);
            bool isAllow = value >= NoticeTmp.AbilityValue2;
            noticeContent.SetPlayerCondition(1, S_Ability.GetAbilityWord(NoticeTmp.AbilityType2) + " = " + value.ToString(), isAllow);
	    }
        if ( NoticeTmp.AbilityType3 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(2, S_Ability.GetAbilityWord(NoticeTmp.AbilityType3) + " > " + NoticeTmp.AbilityValue3.ToString());

            //目前主角能力
            int value = SWDApplication.instance.roleSystem.GetTotalAbility(NoticeTmp.AbilityType3);
            bool isAllow = value >= NoticeTmp.AbilityValue3;
            noticeContent.SetPlayerCondition(2, S_Ability.GetAbilityWord(NoticeTmp.AbilityType3) + " = " + value.ToString(), isAllow);
	    }
        if ( NoticeTmp.AbilityType4 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(3, S_Ability.GetAbilityWord(NoticeTmp.AbilityType4) + " > " + NoticeTmp.AbilityValue4.ToString());

            //目前主角能力
            int value = SWDApplication.instance.roleSystem.GetTotalAbility(NoticeTmp.AbilityType4);
            bool isAllow = value >= NoticeTmp.AbilityValue4;
            noticeContent.SetPlayerCondition(3, S_Ability.GetAbilityWord(NoticeTmp.AbilityType4) + " = " + value.ToString(), isAllow);
	    }
        
        // The special-condition slot 4 is always written, and never with a player value.
        noticeContent.SetNoticeCondition(4, S_Ability.GetAbilitySpecialConditionsWord(NoticeTmp.AbilityType5) + " > " + NoticeTmp.AbilityValue5.ToString());

        string difficulty;
		// Difficulty 1 to 5 becomes that many stars; any other value, such as 0 or 6, shows one
		// star.
		switch( NoticeTmp.Difficulty){
		case 1:
			difficulty = "★"; 
			break;
		case 2:
			difficulty = "★★";
			break;
		case 3:
			difficulty = "★★★";
			break; 
		case 4:
			difficulty = "★★★★";
			break; 
		case 5:
			difficulty = "★★★★★"; 
			break;
		default:
			difficulty = "★";
			break;
		}
        noticeContent.SetNoticeLevel(difficulty);

		noticeContent.SetNoticeReward(NoticeTmp.Wage.ToString());
        
		// The experience line fills the total experience into the format sentence.
		string strSignning = string.Format(SentenceManager.GetSystemSentence(10114), NoticeTmp.GetTotalExp());
		noticeContent.SetNoticeExp(strSignning);

        // 對主角能力點影響
        string strLimit = NoticeTmp.Maximum.ToString();

        // A Maximum of 0 is shown as "--" instead of a number.
        if( strLimit.Equals("0")){
            strLimit = "--";
        }
		string strChange = string.Format(SentenceManager.GetSystemSentence(10114), strLimit);
        noticeContent.SetNoticeStatusLimit(strChange);

		// Integer division: a wage of 1234 gives a signing fee of 246.
		int signningFee = NoticeTmp.Wage / 5;
        noticeContent.SetNoticeSigning(signningFee.ToString());

        noticeContent.SetNoticeWorkDays(NoticeTmp.GetNoticeTotalCountString());
		noticeContent.SetNoticeSpecialCondition(string.Empty);	
		noticeContent.SetNoticeContent(NoticeTmp.Note);
	}

	/// <summary>
	/// 設置NoticeContent  根據通告 GUID
	/// </summary>
	/// <param name='noticeGUID'>
	/// 通告的GU ID
	/// </param>
	/// <param name='noticeContent'>
	/// 要顯示的 UI 物
	/// </param>
	public void SetupNoticeContentByNoticeGUID(int noticeGUID, Notice_NoticeContent noticeContent){
		
		// Template-only variant of SetupNoticeContent: it sets no company ID, type icon, player
		// ability values, experience or status limit, and logs nothing when the template is
		// missing.
		S_Notice_Tmp NoticeTmp = GameDataDB.NoticeDB.GetData(noticeGUID);
		
		if( NoticeTmp == null){
			noticeContent.DisableNoticeUI();
			return;
		}
		
		// Type
		S_NoticeType_Tmp NoticeTypeTmp = GameDataDB.NoticeTypeDB.GetData( NoticeTmp.Type);
		if(NoticeTypeTmp != null)
		    noticeContent.SetNoticeType( NoticeTypeTmp.TypeName);
	
		// Set Notice Title
        noticeContent.SetNoticeTitle(NoticeTmp.Name);
	
		// Set Notice Target Name
		int NoticeTargetGUID =(int)NoticeTmp.NoteObject;
		S_NoticeTarget_Tmp NoticeTargetTmp = GameDataDB.NoticeTargetDB.GetData((int)NoticeTmp.NoteObject);
		
		if(NoticeTargetTmp != null){
			noticeContent.SetNoticeTarget( NoticeTargetTmp.TargetName);			
		}else{
			noticeContent.SetNoticeTarget(NoticeTargetGUID.ToString());						
		}
	
		// Set Notice Limit
		string strTime = string.Empty;
		if(NoticeTmp.IsIndefinite()){
	        strTime = SentenceManager.GetSystemSentence(1071);
		}else{
			strTime = NoticeTmp.Limites + SentenceManager.GetSystemSentence(10026);
		}
        noticeContent.SetNoticeDate(strTime);
   
		noticeContent.ResetNoticeCondition();
        if ( NoticeTmp.AbilityType1 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(0, S_Ability.GetAbilityWord(NoticeTmp.AbilityType1) + " > " + NoticeTmp.AbilityValue1.ToString());
	    }
		if ( NoticeTmp.AbilityType2 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(1, S_Ability.GetAbilityWord(NoticeTmp.AbilityType2) + " > " + NoticeTmp.AbilityValue2.ToString());
	    }
		if ( NoticeTmp.AbilityType3 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(2, S_Ability.GetAbilityWord(NoticeTmp.AbilityType3) + " > " + NoticeTmp.AbilityValue3.ToString());

	    }
		if ( NoticeTmp.AbilityType4 >= 0){
		    //通告條件
            noticeContent.SetNoticeCondition(3, S_Ability.GetAbilityWord(NoticeTmp.AbilityType4) + " > " + NoticeTmp.AbilityValue4.ToString());

	    }
		noticeContent.SetNoticeCondition(4, S_Ability.GetAbilitySpecialConditionsWord(NoticeTmp.AbilityType5) + " > " + NoticeTmp.AbilityValue5.ToString());

        string difficulty;
		switch( NoticeTmp.Difficulty){
		case 1:
			difficulty = "★"; 
			break;
		case 2:
			difficulty = "★★";
			break;
		case 3:
			difficulty = "★★★";
			break; 
		case 4:
			difficulty = "★★★★";
			break; 
		case 5:
			difficulty = "★★★★★"; 
			break;
		default:
			difficulty = "★";
			break;
		}
        noticeContent.SetNoticeLevel(difficulty);

		noticeContent.SetNoticeReward(NoticeTmp.Wage.ToString());

        // Multiplies before dividing: a wage of 1234 gives 2468 / 5 = 493, about twice the fee
        // SetupNoticeContent shows for the same wage.
        int signningFee = NoticeTmp.Wage * 2 / 5;
        noticeContent.SetNoticeSigning(signningFee.ToString());

        noticeContent.SetNoticeWorkDays(NoticeTmp.GetNoticeTotalCountString());
		noticeContent.SetNoticeSpecialCondition(string.Empty);	
		noticeContent.SetNoticeContent(NoticeTmp.Note);
	}

	//==================================================================================================

	public void DetectNotice(S_NoticeData data){
        // An unknown template leaves both successNotice and IsFailureTooManyTimes unchanged.
        S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(data.iDBFID);
        if (tmp != null)
        {
            // Complete once the accumulated count reaches the template's TotalCount, e.g. 5 of 5;
            // 4 of 5 is not.
            if (data.iTotalCount >= tmp.TotalCount)
            {
                successNotice = true;
            }
            else
            {
                successNotice = false;
            }

            S_DefineValueInt_Tmp valueInt = GameDataDB.DefineValueIntDB.GetData(613);
            // A missing define value or a value of 0 means no limit; otherwise only failures above
            // the value count, e.g. 4 failures against 3 sets the flag and 3 does not.
            if (valueInt == null || valueInt.ValueInt.Equals(0) || data.iFailureCount <= valueInt.ValueInt)
            {
                IsFailureTooManyTimes = false;
            }
            else
            {
                IsFailureTooManyTimes = true;
            }
        }
    }

    public bool FailureTooManyTimes()
    {
        // Both flags must hold: the one from SetDemote and the one from DetectNotice.
        if (m_IsNotice && IsFailureTooManyTimes) // 此通告 且 不符合次數
        {
            return true;
        }
        return false;
    }

    public bool GetPressureWarning()
    {
        // Only the exact value 1 stored by SetDemote gives a warning.
        if(isDemote == 1)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Sets the values read by GetPressureWarning and FailureTooManyTimes; leaving iIsNotice at its
    /// default false makes FailureTooManyTimes return false.
    /// </summary>
    public void SetDemote(int iValue, bool iIsNotice = false)
    {
        isDemote = iValue;
        m_IsNotice = iIsNotice;
    }
	/// <summary>
	/// Scans the player's accepted notices and returns true at the first one that has a template,
	/// belongs to the selected company, has a deadline, and whose client end time is not after the
	/// server time.
	/// </summary>
	public bool CheckNoticeBreach(){
		
		int noticeGUID = 0;
		S_Notice_Tmp noticeTmp;
		
		foreach( KeyValuePair<int, S_NoticeData> noticeData in SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData){
			
			noticeGUID = noticeData.Value.iDBFID;
			
			noticeTmp = GameDataDB.NoticeDB.GetData( noticeGUID);
			
			if( noticeTmp == null){
				continue;
			}

			// 不違約 
			if( noticeTmp.CompanyGUID != SWDApplication.instance.tempDataSystem.selectedCompany){
				continue;
			}
			
			// 無期限
			if( noticeTmp.IsIndefinite()){
				continue;
			}
			
			long endTimeTicks = noticeData.Value.sEndTimeForClient.Ticks;
						
			System.TimeSpan times = new System.TimeSpan(endTimeTicks - S_Tools.GetServerDateTime().Ticks);
						
			// The cast truncates toward zero, so an end time 0.9 s ahead gives 0 and already
			// counts as overdue.
			System.Int32 spanSecond = (int)times.TotalSeconds;

			if( spanSecond <= 0){
				return true;
			}
		}
		return false;
	}
	
	//==================================================================================================
	private int CompanyGUID;
	
	// 取得通告場景ID
	public int GetNoticeScene( int CompanyGUID){
		// Returns 0 when the company ID has no record.
		S_Company_Tmp Company = GameDataDB.CompanyDB.GetData( CompanyGUID);
		if( Company == null){
			return 0;
		}else{
			return Company.SceneGUID;	// 通告場景ID
		}
	}
	
	// 取得通告職員表上限
	public int GetListLimit( int CompanyGUID){
		// Returns 0 when the company ID has no record.
		S_Company_Tmp Company = GameDataDB.CompanyDB.GetData( CompanyGUID);
		if( Company == null){
			return 0;
		}else{
			return Company.ListLimit;	// 打工職員表上限
		}
	}
	
	/// <summary>
	/// 根據 場景ID取得通告的方向編號
	/// </summary>
	/// <param name='sceneID'>
	/// 場景ID
	/// </param>
	public int GetCompanyByScene( int sceneID){
		
		// Scans the string-keyed dictionary in key order; the first company whose SceneGUID
		// matches is returned, and 0 means no company uses the scene.
		SortedDictionary<string, S_Company_Tmp> Dictionary = GameDataDB.CompanyDB.GetDataDictionary();
		
		foreach( KeyValuePair<string, S_Company_Tmp> d in Dictionary){
			if( d.Value.SceneGUID == sceneID){
				return d.Value.GUID;
			}			
		}
		
		return 0;
	}

	//==================================================================================================
	
	
	private Notice_SetupNoticeList m_NoticeList;
	
	/// <summary>
	/// 重新讀取 通告資訊
	/// </summary>
	public void RefreshNoticeList(){
		// Requires InitialNoticeList to have stored the list first.
		m_NoticeList.RefreshNoticeList();
	}
	
	//==================================================================================================
		
	// RoleID, CompanyGUID, StageGUID, ScheduleType, GameEvaluation, HelpFriendCheck, HelpFriendGUID, HelpFriendRoleID, StageResultScore
	
	public Dictionary<int,S_CompanyData> m_CompanyDataList = new Dictionary<int, S_CompanyData>();
	/// <summary>
	/// Together with iWorkID, set by AddGameStagetStystem and read by the later callbacks to know
	/// which table and ID the finished game belongs to.
	/// </summary>
	private ScheduleType scheduleType;
	private int iWorkID;
	public int stageID = 0;
	public ENUM_GameEvaluation gameEvaluation;
	/// <summary>
	/// The evaluation as reported by the stage, before the helper bonus and pass rules change it.
	/// </summary>
	public ENUM_GameEvaluation oriGameEvaluation;
	public int salaryGet;
	public int scoreGet;
	/// <summary>
	/// Updated only when friends helped; otherwise it keeps the value of an earlier game.
	/// </summary>
	public int bonusScoreGet;
	public bool successNotice;
	public GameObject noticeGameParent;
	/// <summary>
	/// Written by SetDemote and compared with 1 by GetPressureWarning.
	/// </summary>
	private int isDemote;

	/// <summary>
	/// Adds the entry or replaces the one with the same iDBFID.
	/// </summary>
	public void UpdateCompanyData( S_CompanyData companyData){
		
		if( m_CompanyDataList.ContainsKey( companyData.iDBFID)){
			m_CompanyDataList[ companyData.iDBFID] = companyData;
		}else{
			m_CompanyDataList.Add( companyData.iDBFID, companyData);
		}		
	}
	
	/// <summary>
	/// Returns null when no data was stored for the selected company.
	/// </summary>
	public S_CompanyData GetCompanyData(){
		
		if( m_CompanyDataList.ContainsKey( SWDApplication.instance.tempDataSystem.selectedCompany)){
			return m_CompanyDataList[ SWDApplication.instance.tempDataSystem.selectedCompany];
		}else{
			return null;
		}
	}
	
	/// <summary>
	/// Starts a work or notice game. Returns true only when the GameStageSystem prefab was
	/// instantiated; failed cost checks and the leisure and training routes all return false,
	/// though the latter two still submit or start a result.
	/// </summary>
	public bool AddGameStagetStystem( ScheduleType type, int workID, GameObject parent){
		this.scheduleType = type;
		this.iWorkID = workID;
		
		// Reset so that the leisure and training routes, which return before assigning it, do not
		// keep a previous stage ID.
		stageID = 0;
		
		if( scheduleType == ScheduleType.ScheduleType_Work){
			S_WageEarners_Tmp workTmp = GameDataDB.WageEarnersDB.GetData( iWorkID);
			
			// AP must be at least CostAP: 10 AP against a cost of 10 passes, 9 fails.
			if( SWDApplication.instance.roleSystem.GetRole_AP() < workTmp.CostAP){
				SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(50103).Name);
				return false;
			}
			
			if( SWDApplication.instance.roleSystem.GetRole_Money() < workTmp.CostMoney){
				SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(50104).Name);
				return false;
			}


            if (workTmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely)  // 休閒行程
            {
                SWDApplication.UniWarningDebug(" 休閒類型不進小遊戲 : " + workTmp.Type);
                // Leisure work skips the mini-game and is submitted as solo with a fixed
                // Evaluation_2 and score 0.
                JsonSlot_Schedule.MakeSchedules(iWorkID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General, ENUM_GameEvaluation.ENUM_GameEvaluation_2, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0, 1);
                SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
                return false;
            }
            else if (workTmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train) // 訓練行程
            {
                // Training starts the success-flag coroutine and the accuracy game, whose result
                // reaches OnAccuracyGameFinished.
                SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());
                Avatar_WorkModelController.avatarIsHolding = true;
                SWDApplication.instance.StartCoroutine(StartPlayAccuracy(workTmp));
                return false;
            }
			stageID = workTmp.StageID;
		}else if( scheduleType == ScheduleType.ShceduleType_Notice){
			S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData( iWorkID);
						
			// Notices check AP only; there is no money check on this route.
			if( SWDApplication.instance.roleSystem.GetRole_AP() < noticeTmp.CostAP){
				SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(50103).Name);
				return false;
			}
			
			stageID = noticeTmp.StageID;
		}
				
		GameObject resourcePrefabNoticeUI = ResourceManager.Instance.GetGameObjectPrefab( "GameStageSystem");
		
		if( resourcePrefabNoticeUI != null){
			GameObject noticeUI = (GameObject)GameObject.Instantiate( resourcePrefabNoticeUI);
			
			noticeUI.name = "GameStageSystem";
			// Attached under the given parent with unit scale.
			noticeUI.transform.parent = parent.transform;
			noticeUI.transform.localScale = new Vector3( 1f, 1f, 1f);
			GameStageSystem m_GameStageSystem = noticeUI.GetComponent<GameStageSystem>();

            if (m_GameStageSystem != null)
            {
				// OnStageFinished receives the result; type and workID are passed on as given.
				m_GameStageSystem.StartExecute(OnStageFinished, type, workID);
            }
			
			SWDApplication.UniWarningDebug("Add GameStageSystem success : " + stageID);
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// Picks the accuracy difficulty from the work level after a 1.125 s wait. With no configured
    /// trainingLevels, level 4 uses the fourth default entry (180, 50, 8), because Min(4, 3) is 3.
    /// </summary>
    private IEnumerator StartPlayAccuracy(S_WageEarners_Tmp wageTmp) {
        yield return new WaitForSeconds(1.125f);
        SWDApplication.UniWarningDebug(" 訓練類型進入準確度小遊戲 : " + wageTmp.Type);       
        AccuracyData[] datas = new AccuracyData[] { 
            new AccuracyData(150, 80, 20), 
            new AccuracyData(160, 70, 16),
            new AccuracyData(170, 60, 12),
            new AccuracyData(180, 50, 8) };
        int level = Work_SetupWorkList.GetWorkLevel(iWorkID);
        // The level is clamped to 0 to 4; the four default entries reuse the last one for level
        // 4, and configured trainingLevels must then have at least five entries.
        level = Mathf.Clamp(level, 0, 4);        
        AccuracyData data = null;
        if (Work_ShowResult.trainingLevels == null || Work_ShowResult.trainingLevels.Length == 0)
            data = datas[Mathf.Min(level, datas.Length - 1)];
        else
            data = Work_ShowResult.trainingLevels[level];
        AccuracySystem.OpenSystem(OnAccuracyGameFinished, data.perc_2, data.perc_3, data.velocityPixel);
    }

    /// <summary>
    /// Submits the accuracy result for the stored work ID as a solo general schedule with score 0.
    /// </summary>
    void OnAccuracyGameFinished(ENUM_GameEvaluation evaluation) {
        JsonSlot_Schedule.MakeSchedules(iWorkID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General, evaluation, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0, 1);
    }

	/// <summary>
	/// Converts a finished stage into an evaluation and submits it. With helpers the score rises by
	/// the bonus percent, e.g. 200 with bonus 15 gives 200 + ceil(30) = 230, and the evaluation is
	/// recomputed; a failed pass always ends as Evaluation_0.
	/// </summary>
	private void OnStageFinished( ENUM_GameEvaluation evaluation, int score, bool isPass, System.Object obj){
		oriGameEvaluation = evaluation;
		scoreGet = score;
		int uploadScore = score;

        if (SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers() != ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo)
        {

            if (scheduleType == ScheduleType.ScheduleType_Work)
            {
                S_Stage_Tmp stageTemp = GameDataDB.StageDB.GetData(stageID);
                if (stageTemp != null)
                {
                    int bonus = SWDApplication.instance.noticeSystem.friendHelpUI.GetBonus();
                    bonusScoreGet  = score + Mathf.CeilToInt((float)score / 100f * (float)bonus);
                    // 加 遊戲次數與分數
                    int workCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(iWorkID);
                    // The pass score rises by 10 for each finished run beyond three: Score 100
                    // with 5 runs gives 120, with 1 run 80. A bonus score of 230 against 120 then
                    // gives Evaluation_1.
                    int passScore = stageTemp.Score + (workCount - 3) * 10;
                    evaluation = GetEvaluation(bonusScoreGet, passScore);
                    uploadScore = bonusScoreGet;
                }
            }
            else if (scheduleType == ScheduleType.ShceduleType_Notice)
            {
                // obj is read as up to four ints: the third-, second- and first-place thresholds
                // and a pass flag; missing entries stay 0. With thresholds 100, 200 and 300, a
                // bonus score of 230 gives Evaluation_2.
                int[] numbers = (int[])obj;
                int thridScore = 0;
                int secondeScore = 0;
                int first = 0;
                if (numbers != null)
                {
                    if (numbers.Length > 0)
                    {
                        thridScore = numbers[0];
                    }
                    if (numbers.Length > 1)
                    {
                        secondeScore = numbers[1];
                    }
                    if (numbers.Length > 2)
                    {
                        first = numbers[2];
                    }
                }
                int bonus = SWDApplication.instance.noticeSystem.friendHelpUI.GetBonus();
                bonusScoreGet = score + Mathf.CeilToInt((float)score / 100f * (float)bonus);
                if (bonusScoreGet < thridScore)
                {
                    evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_0;
                }
                else if (bonusScoreGet < secondeScore)
                {
                    evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_1;
                }
                else if (bonusScoreGet < first)
                {
                    evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_2;
                }
                else
                {
                    evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_3;
                }
                // A fourth entry of 0 makes reaching the lowest threshold count as a pass.
                if (numbers != null && numbers.Length > 3 && numbers[3] == 0) // 為 0 才有及格
                {
                    if (bonusScoreGet >= thridScore)
                    {
                        isPass = true;              
                    }
                }
                // Evaluation_0 always fails, even if the rule above granted a pass.
                if (evaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_0)
                {
                    isPass = false;
                }
                uploadScore = bonusScoreGet;
            }
        }
		
		// Applies on every route, including games played without helpers.
		if( !isPass){
			evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_0;
		}
					
		if( scheduleType == ScheduleType.ScheduleType_Work){
            SWDApplication.instance.StartCoroutine(OpenScoreUIForWork());

            ENUM_HelpFriendCheck friendHelp = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
            JsonSlot_Schedule.MakeSchedules( iWorkID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General, evaluation, friendHelp, uploadScore, 1);
		}else if( scheduleType == ScheduleType.ShceduleType_Notice){
            // The result is submitted at once, while the coroutine raises the success flag 0.75 s
            // later.
            SWDApplication.instance.StartCoroutine(OpenScoreUIForNotice());
            
            ENUM_HelpFriendCheck friendHelp = SWDApplication.instance.noticeSystem.friendHelpUI.HaveHelpers();
            ENUM_NoticePersonalBestType stageType = ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Max;

            S_Notice_Tmp tmp = GameDataDB.NoticeDB.GetData(iWorkID);

            stageType = GetNoticType(tmp);

            JsonSlot_Notice.NoticeGame( iWorkID, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General, evaluation, friendHelp, uploadScore, stageType);
		}

		Debug.Log("Small Game Finished : " + evaluation + " Type : " + scheduleType + " : Score : " + score);
	}

    /// <summary>
    /// When function switch 38 is 1, old stage IDs 32, 33 and 34 map to fixed categories. Otherwise
    /// the category comes from the target of the level prefab named after StageID, and any other
    /// target gives _Max.
    /// </summary>
    public ENUM_NoticePersonalBestType GetNoticType(S_Notice_Tmp iNoticeTmp)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_38) == 1)
        {
            if (iNoticeTmp.OldStageID > 31 && iNoticeTmp.OldStageID < 35)
            {
                switch (iNoticeTmp.OldStageID)
                {
                    case 32:
                        return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Musical;
                    case 33:
                        return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Pose;
                    case 34:
                        return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Crossword;
                    default:
                        break;
                }
            }
        }

        GameObject resourcePrefabNoticeUI = ResourceManager.Instance.GetGameObjectPrefab("Notice_Level_" + iNoticeTmp.StageID);
        LevelButton profile = resourcePrefabNoticeUI.GetComponent<LevelButton>();

        switch (profile.profile.target)
        {
            case FieldTarget.Block:
                return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Brick;
            case FieldTarget.Color:
                return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Color;
            case FieldTarget.Jelly:
                return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Jelly;
            case FieldTarget.Score:
                return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Score;
            case FieldTarget.SugarDrop:
                return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Drop;
            default:
                break;
        }

        return ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Max;
    }
	
    /// <summary>
    /// Started from the leisure, training and finished-work routes; it raises the schedule success
    /// flag after a 0.75 s wait.
    /// </summary>
    public IEnumerator OpenScoreUIForWork() {
        yield return new WaitForSeconds(0.75f);

        JsonSlot_Schedule.scheduleSuccess = true;
    }

    public IEnumerator OpenScoreUIForNotice() {
        yield return new WaitForSeconds(0.75f);

        JsonSlot_Notice.noticeGameSuccess = true;
    }
    /// <summary>
    /// Grades by multiples of the pass score: with 120, below 120 gives 0, below 240 gives 1, below
    /// 360 gives 2, and anything higher gives 3.
    /// </summary>
    protected ENUM_GameEvaluation GetEvaluation(int currScore, int passScore) {
        if (currScore < passScore)
            return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
        if (currScore < passScore * 2)
            return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
        if (currScore < passScore * 3)
            return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
        return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
    }

    public void ExecuteNoticeEventImmediate() {
        // Acts only when the pending event value is positive, and closes the work UI only if the
        // speak event actually started.
        if (JsonSlot_Notice.MustActNoticeEvent > 0)
        {
            bool success = SWDApplication.instance.dialogueSystem.ExecuteSpeakEvent();
            if (success)
            {
                SWDApplication.instance.dialogueSystem.m_SwitchEnableObject.OpenOrCloseMainSceneFunctionUI(Dialogue_SwitchEnableObject.UIType.UI_Work, false);
                SWDApplication.UniWarningDebug(" 通告完成事件-馬上演出 " + JsonSlot_Notice.MustActNoticeEvent);
            }
        }
    }

    public Work_ChooseNotice breachNotice;

    public void SetBreachNotice(Work_ChooseNotice chooseNotice) {
        breachNotice = chooseNotice;
    }
}
