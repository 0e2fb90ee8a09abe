/*
 * Drives the charm mini-game. Initialize loads level data and prepares each stage instance, the
 * score bar, camera and avatar, then calls OnFirstMethod on the Open_ToTeacter stage. Play, and
 * then each stage's completion callback, advance m_CurrPlayingStage by one and execute the
 * matching instance, looping through the stages until GameFinished. Stage instances call back into
 * the subject list, answer checks, scoring and sounds, and scores are kept on m_GameSystem.
 * CloseUI restores the saved avatar and camera state before fading the UI out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharmUIManager : IGameUI {
	/// <summary>
	/// GetNextPlayingStage steps through these members by integer value and wraps at Max, so
	/// reordering or inserting members changes the stage cycle.
	/// </summary>
	public enum EStage_Playing {
		Close_ToTeacher = 0,
		Open_ToTeacter,
		Teacter_Playing,
		Close_ToPlayer,
		Open_ToPlayer,
		Player_Playing,
		Max,
	}

	[SerializeField]
	private float m_AvatarCameraDepth = 6;
	
	/// <summary>
	/// Avatar camera depth, position, scale and active flag are captured in Initialize and written
	/// back in YieldClose.
	/// </summary>
	private float m_OriCameraDepth;
	private Vector3 m_OriAvatarPosition;
	private Vector3 m_OriAvatarScale;
	private bool m_OriAvatarActive;
	
	// 計分板
	[SerializeField]
	private GameScoreBar m_ScoreBar;

	/// <summary>
	/// The instance for the running stage. SystemUpdate, Pause, Resume and OnClickQuit forward to
	/// it, and it stays null until Play runs.
	/// </summary>
	private ICharm_ExecuteStage m_CurrStageInstance;
	[SerializeField]
	private ICharm_ExecuteStage[] m_AllStageInstance;
	
	/// <summary>
	/// Starts at Open_ToTeacter, so the first Play advances to Teacter_Playing.
	/// </summary>
	private EStage_Playing m_CurrPlayingStage = EStage_Playing.Open_ToTeacter;
	
	/// <summary>
	/// Set on the first SetSubject call, so later calls keep the existing subject list.
	/// </summary>
	private bool m_NewSubject = false;
	
	// 花式舞步結算畫面
	[SerializeField]
	private UILabel m_UILabTotlaScore;
	
	// 音效
	[SerializeField]
	private AudioClip m_AdClipBGM;
	[SerializeField]
	private AudioClip m_AdClipTake;
	[SerializeField]
	private AudioClip m_AdClipCorrect;
	[SerializeField]
	private AudioClip m_AdClipError;
	[SerializeField]
	private AudioClip m_AdClipCombo;
	[SerializeField]
	private AudioClip m_AdClipChange;
	//======

	
	// 屬於運算用的類別/變數
	public class Subject {
		/// <summary>
		/// title is the subject's creation index and survives shuffling, action is in 1..6, and
		/// reverse flips which answers count as correct.
		/// </summary>
		public int title { get; set; }
		public int action { get; set; }
		public bool reverse { get; set; }
	}
	public List<Subject> subjects { get; private set; }
	public S_NoticeGame3LevelData_Tmp noticeGame3LevelDataTmp {get; private set;}
	//===
	
	
	
	
	
	#region implemented abstract members of IGameUI

	public override void Initialize(int noticeGUID) {
		// 遊戲大廳 BGM 設定
		SWDApplication.instance.soundSetting.SetSoundAndPlay(m_AdClipBGM, true);
		//================
		// 設定關卡資料樣版
		S_Notice_Tmp nt = GameDataDB.NoticeDB.GetData(noticeGUID);
		// Level data comes from the notice's StageID, falling back to level 1 when the notice or
		// its level is missing.
		if( nt != null ) {
			noticeGame3LevelDataTmp = GameDataDB.NoticeGame3LevelDataDB.GetData(nt.StageID);
		}
		
		if( noticeGame3LevelDataTmp == null ) {
			noticeGame3LevelDataTmp = GameDataDB.NoticeGame3LevelDataDB.GetData(1);	// 目前只有1關
		}
		
		// Without level data the method stops here, so stage instances, the score bar, the camera
		// and the avatar are left untouched.
		if( noticeGame3LevelDataTmp == null ) {
			SWDApplication.UniWarningDebug("ERROR:找不到小遊戲資料樣版 " + (nt != null ? nt.StageID : noticeGUID));
			return;
		}
		//==============
		
		// 進入小遊戲
		for( int i = 0; i < m_AllStageInstance.Length; ++i ) {
			m_AllStageInstance[i].Initialize(this);
		}
		//===============
		
		// 設定計分板資料
		if( m_ScoreBar != null ) {
			// The three grade thresholds go in ascending order, matching GetEvaluation and
			// GetLevelData.
			m_ScoreBar.SetScore(new int[]{ noticeGame3LevelDataTmp.DeportmentGrade_1, noticeGame3LevelDataTmp.DeportmentGrade_2, noticeGame3LevelDataTmp.DeportmentGrade_3 });
		}
		//===============
		
		// (規則強制)服裝:輕便服裝
		ruleGUID = 5003;	//顏色1
		//===============
		
		
		// 設定攝影機遠近
		m_OriCameraDepth = SWDApplication.instance.avatarSystem.GetAvatarCameraDepth();
		SWDApplication.instance.avatarSystem.SetAvatarCameraDepth(m_AvatarCameraDepth);
		//===============
		
		
		// 設定角色位置
		m_OriAvatarPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
		m_OriAvatarScale = SWDApplication.instance.avatarSystem.GetAvatarSize();
		m_OriAvatarActive = SWDApplication.instance.avatarSystem.GetAvatarActive();
		SWDApplication.instance.avatarSystem.SetAvatarActive(true);
		// 禁用動作池
		SWDApplication.instance.avatarSystem.AnimationSwitch(false);
		//===============
		
		// 開始遊戲
		ICharm_ExecuteStage firstInstance = GetStageInstance(this.m_CurrPlayingStage);
		if( firstInstance != null ) {
			firstInstance.OnFirstMethod();
		}
		//===============
	}
	
	// 遊戲開始
	public override void Play() {
		// Moves from the initial Open_ToTeacter to Teacter_Playing and runs it; OnExecuted
		// continues the cycle from there.
		EStage_Playing next = GetNextPlayingStage(this.m_CurrPlayingStage);
		m_CurrPlayingStage = next;
		ExecuteStage(next);
	}
	// 遊戲結束:判斷為、優、甲、乙
	public override ENUM_GameEvaluation GetEvaluation() {
		if( noticeGame3LevelDataTmp == null ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
		}
		// 優
		if( m_GameSystem.playerScore >= noticeGame3LevelDataTmp.DeportmentGrade_3 ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
		}
		// 甲
		if( m_GameSystem.playerScore >= noticeGame3LevelDataTmp.DeportmentGrade_2 ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
		}
		// 乙
		if( m_GameSystem.playerScore >= noticeGame3LevelDataTmp.DeportmentGrade_1 ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
		}
		// 為
		return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
	}
	
	public override void SystemUpdate ()
	{
		base.SystemUpdate ();
		
		if( m_CurrStageInstance != null ) {
			m_CurrStageInstance.SystemUpdate();
		}
		if( Input.GetKeyDown(KeyCode.A) ) {
			
			
			// 測試用
			int index = UnityEngine.Random.Range(1, 7);
			Debug.LogError(index);
			SWDApplication.instance.avatarSystem.ChangeAnimation(index);
		}
	}

	private EStage_Playing GetNextPlayingStage(EStage_Playing curr) {
		int currInte = (int)curr;
		currInte++;
		// Wraps to 0 (Close_ToTeacher), so after Player_Playing the cycle restarts on the teacher
		// side.
		if( currInte == (int)EStage_Playing.Max ) {
			currInte = 0;
		}
		return (EStage_Playing)currInte;
	}
	
	private void ExecuteStage(EStage_Playing stage) {
		m_CurrStageInstance = GetStageInstance(stage);
		if( m_CurrStageInstance != null ) {
			// The stage calls OnExecuted when it is done, which chains into the next stage.
			m_CurrStageInstance.Execute(OnExecuted);
		}
		else {
			// With no matching instance nothing calls OnExecuted, so the stage cycle stops here.
			SWDApplication.UniWarningDebug("ERROR:執行各階段功能失敗，沒有 " + stage + " 實例");
		}
	}
	private ICharm_ExecuteStage GetStageInstance(EStage_Playing stage) {
		for( int i = 0; i < m_AllStageInstance.Length; ++i ) {
			// The first instance whose stageTtype matches is returned.
			if( m_AllStageInstance[i].stageTtype == stage ) {
				return m_AllStageInstance[i];
			}
		}
		return null;
	}
	private void OnExecuted() {
		EStage_Playing nextPlaying = GetNextPlayingStage(this.m_CurrPlayingStage);
		m_CurrPlayingStage = nextPlaying;
		ExecuteStage(nextPlaying);
	}
	
	public void SetSubject() {
		if( m_NewSubject ) {
			return;
		}
		// The flag is set before the null check, so a call made without level data blocks any
		// later rebuild.
		m_NewSubject = true;
		
		if( noticeGame3LevelDataTmp == null ) {
			return;
		}
		
		subjects = new List<Subject>();
		
		List<int> reverseIndexs = GetReverseIndexs(noticeGame3LevelDataTmp.AllTopic, noticeGame3LevelDataTmp.RedBox_Probability);
		// The previous subject's action is excluded when picking the next one, so consecutive
		// subjects differ before shuffling. The starting -1 matches no action.
		int currSelect = -1;
		for( int i = 0; i < noticeGame3LevelDataTmp.AllTopic; ++i) {
			Subject sub = new Subject();
			sub.title = i;
			sub.action = GetActionIndex(new List<int>() {currSelect});
			currSelect = sub.action;
			sub.reverse = reverseIndexs.Contains(sub.title);
			
			subjects.Add(sub);
		}
		// Shuffles by repeatedly moving a random remaining item into a new list. Titles keep their
		// creation indices, so lookups by title still work afterwards.
		if( noticeGame3LevelDataTmp.Shuffled == 1 ) {
			List<Subject> tempList = new List<Subject>();
			for( int i = subjects.Count, j = 0; j < i; ++j ) {
				int removeIndex = Random.Range(0, subjects.Count);
				Subject removed = subjects[removeIndex];
				subjects.RemoveAt(removeIndex);
				tempList.Add(removed);
			}
			subjects = tempList;
		}
	}
	
	/// <summary>
	/// Keeps redBoxCount random indices from 0..subjectCount-1 by removing the others. Example: 10
	/// subjects and 3 red boxes remove 7, leaving 3. If redBoxCount is at least subjectCount,
	/// nothing is removed.
	/// </summary>
	private List<int> GetReverseIndexs(int subjectCount, int redBoxCount) {
		List<int> all = new List<int>();
		for( int i = 0; i < subjectCount; ++i ) {
			all.Add(i);
		}

		for( int i = 0; i < subjectCount - redBoxCount; ++i ) {
			all.RemoveAt(Random.Range(0, all.Count));
		}

		return all;
	}

	public int GetActionIndex(List<int> exclude) {
		List<int> all = new List<int>() {1,2,3,4,5,6};
		int repeat = 0;
		// Redraws while the pick is in exclude, but after 500 tries accepts any pick, so the loop
		// always ends. A null exclude takes the first draw.
		while( true ) {
			repeat++;
			int actionIndex = all[Random.Range(0, all.Count)];

			if( repeat <= 500 && exclude != null && exclude.Contains(actionIndex) ) {
				continue;
			}
			
			
			return actionIndex;
		}
		
	}

	/// <summary>
	/// Clears worn parts and resets defaults, then reapplies the player's outfit list or wear list
	/// depending on the clothes image, then salon parts and hair color. Other clothes images get
	/// only salon parts and hair color.
	/// </summary>
	public void ResetRoleWear(bool wearPartical = false) {
		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
		SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
		
		List<int> equipGUID = new List<int>();
		if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit ) {
			for( int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData.Count; ++i ) {
				int guid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
				equipGUID.Add(guid);
			}
		}
		else if( SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear ) {
			for( int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; ++i ) {
				int guid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
				equipGUID.Add(guid);
			}
		}
		
		for( int i = 0; i < equipGUID.Count; ++i ) {
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(equipGUID[i], wearPartical);
		}
		
		List<int> salonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
		for( int i = 0; i < salonData.Count; ++i ) {
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salonData[i], wearPartical);
		}
		
		SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
	}
	
	public override void Pause ()
	{
		base.Pause ();
		if( m_CurrStageInstance != null ) {
			m_CurrStageInstance.Pause();
		}
	}
	
	public override void Resume ()
	{
		base.Resume ();
		if( m_CurrStageInstance != null ) {
			m_CurrStageInstance.Resume();
		}
	}
	
	public bool CheckAnswer(int title, int number) {
		if( subjects == null  ) {
			return false;
		}
		
		for( int i = 0; i < subjects.Count; ++i ) {
			if( subjects[i].title == title ) {
				// A reversed subject counts any number except its action as correct. Example:
				// action 4 reversed accepts 2 and rejects 4.
				if( subjects[i].reverse ) {
					return number != subjects[i].action;
				}
				else {
					return number == subjects[i].action;
				}
			}
		}
		// An unknown title is treated as a wrong answer.
		return false;
	}
	
	public int GetScore(float sec) {
		if( noticeGame3LevelDataTmp == null ) {
			return 0;
		}
		// Faster answers are checked first: sec at or under PerfectSec earns PerfectScore, at or
		// under GoodSec earns GoodScore, and anything slower earns BadScore.
		if( sec <= noticeGame3LevelDataTmp.PerfectSec ) {
			return noticeGame3LevelDataTmp.PerfectScore;
		}
		if( sec <= noticeGame3LevelDataTmp.GoodSec ) {
			return noticeGame3LevelDataTmp.GoodScore;
		}
		return noticeGame3LevelDataTmp.BadScore;
	}
	
	public int GetComboScore(float sec, int times) {
		// Below ComboFloor there is no bonus.
		if( times < noticeGame3LevelDataTmp.ComboFloor ) {
			return 0;
		}
		
		// The multiplier grows by ComboValueAdd per combo past the floor and is capped at
		// ComboValueLimit; only the extra over the base score is returned. Example: floor 3, times
		// 5, ComboValue 1, Add 1 and Limit 2 give min(3, 2) = 2, so a base of 100 returns 200 -
		// 100 = 100.
		times -= noticeGame3LevelDataTmp.ComboFloor;
		float curr = Mathf.Min(noticeGame3LevelDataTmp.ComboValue + (times * noticeGame3LevelDataTmp.ComboValueAdd), noticeGame3LevelDataTmp.ComboValueLimit);
		return Mathf.FloorToInt(GetScore(sec) * curr) - GetScore(sec);
	}
	
	public ENUM_GameEvaluation GetSubjectEvaluation(float sec) {
		if( noticeGame3LevelDataTmp == null ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
		}
		if( sec <= noticeGame3LevelDataTmp.PerfectSec ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
		}
		if( sec <= noticeGame3LevelDataTmp.GoodSec ) {
			return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
		}
		return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
	}
	
	public void GameFinished() {
		// Success means the score reached at least DeportmentGrade_1.
		m_GameSystem.GameFinished(GetEvaluation() != ENUM_GameEvaluation.ENUM_GameEvaluation_0);
	}
	#endregion
	
	public override void CloseUI(Callback callback) {
		SWDApplication.instance.StartCoroutine(YieldClose(callback));
	}
	
	private System.Collections.IEnumerator YieldClose(Callback callback) {
		// A fixed 4-second delay comes before the avatar is restored and the UI fades.
		yield return new WaitForSeconds(4);
		
		//UI角色測試
		SWDApplication.instance.avatarSystem.SetAvatarCameraDepth(m_OriCameraDepth);
		SWDApplication.instance.avatarSystem.SetAvatarPosition(m_OriAvatarPosition);
		SWDApplication.instance.avatarSystem.SetAvatarScale(m_OriAvatarScale);
		SWDApplication.instance.avatarSystem.SetAvatarActive(m_OriAvatarActive);
		SWDApplication.instance.avatarSystem.AnimationSwitch(true);
		
		// The caller's callback travels as the fade's object argument and is invoked by
		// OnCloseFinished once the fade completes.
		UIFade.FadeOutFadeIn(new GameObject[] {m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft}, null, OnCloseFinished, callback, 0f, true);
	}
	
	private void OnCloseFinished(object obj) {
		Callback callback = (Callback)obj;
		if( callback != null ) {
			callback();
		}
	}
	
	private void SetTotalScore(int total) {
		if( m_UILabTotlaScore != null ) {
			m_UILabTotlaScore.text = total.ToString();
		}
	}
	
	
	//音效
	public enum EClipType {
		Take,
		Correct,
		Error,
		Combo,
		Change,
	}
	public void AddScore(int score) {
		// The score is kept on the game system; the bar and the total label both show its running
		// total.
		m_GameSystem.AddScore(score);
		m_ScoreBar.SetValue(m_GameSystem.playerScore);
		SetTotalScore(m_GameSystem.playerScore);
	}

	public int GetAnswer(int subject) {
		for( int i = 0; i < subjects.Count; ++i ) {
			if( subjects[i].title == subject ) {
				return subjects[i].action;
			}
		}
		// 0 is never a drawn action, since actions come from 1..6.
		return 0;
	}

	public bool GetReverse(int subject) {
		for( int i = 0; i < subjects.Count; ++i ) {
			if( subjects[i].title == subject ) {
				return subjects[i].reverse;
			}
		}
		return false;
	}
	
	public void PlaySound(EClipType type) {
		// An unassigned clip plays nothing.
		AudioClip clip = null;
		switch( type ) {
			case EClipType.Take:
				clip = m_AdClipTake;
			break;
			case EClipType.Correct:
				clip = m_AdClipCorrect;
			break;
			case EClipType.Error:
				clip = m_AdClipError;
			break;
			case EClipType.Combo:
				clip = m_AdClipCombo;
			break;
			case EClipType.Change:
				clip = m_AdClipChange;
			break;
		}
		
		if( clip == null ) {
			return;
		}
		
		SWDApplication.instance.soundSetting.PlayEffectSound(clip, 1);
	}
	
	public override void OnClickQuit(){
		//按下暫停時改變遊戲狀態
		//動作進行中不可暫停
		if( m_CurrStageInstance != null && !m_CurrStageInstance.AllowPause() ) {
			return;
		}
		
		if( m_GameSystem != null ) {
			// When m_GameSystem is a CharmSystem, its OnPause calls Pause here, which then pauses
			// the current stage.
			m_GameSystem.OnPause();
		}
	}
	
	/// <summary>
	/// Returns the three grade thresholds, or null when there is no level data.
	/// </summary>
	public override int[] GetLevelData() {
		if( noticeGame3LevelDataTmp != null ) {
			return new int[]{noticeGame3LevelDataTmp.DeportmentGrade_1, noticeGame3LevelDataTmp.DeportmentGrade_2, noticeGame3LevelDataTmp.DeportmentGrade_3 };
		}
		return null;
	}
}
