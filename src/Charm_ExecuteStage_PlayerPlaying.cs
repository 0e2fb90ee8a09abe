/*
 * Runs the player's timed round of choosing actions for each topic. Execute blocks input, copies
 * the tip count and shows the first countdown label. OnCountdownFinished and StartGameShowFinish
 * are public and advance the countdown until topic 0 opens. While a topic is open, SystemUpdate
 * adds to m_Timer. A button click plays the chosen animation and checks the answer. A right answer
 * scores by elapsed time, may add a combo bonus, plays a flash and moves on. A wrong answer resets
 * the combo and moves on after 2 seconds. After the last topic, ReadyToFinished either turns one
 * remaining tip into score or ends the game.
 */
using UnityEngine;
using System.Collections;

public class Charm_ExecuteStage_PlayerPlaying : ICharm_ExecuteStage{


	// ============================================== Values ============================================== //

	//動作按鈕
	[SerializeField]
	Charm_ExecuteStage_PlayerPlaying_ActionButton[] m_AllActionButtons;

	//當前題號(size)
	int m_CurrTitle = -1;
	//提示機會
	[SerializeField]
	UILabel m_UILabTipCurr;
	//題號
	[SerializeField]
	UILabel m_UILabTitle;

	/// <summary>
	/// Tips left this round. Execute copies the count from the level; OnClickTip spends one per
	/// topic, and ReadyToFinished spends one per call after the last topic.
	/// </summary>
	int m_TipCurr;
	//計時
	float m_Timer;
	//選擇中
	bool m_Selecting;

	//白色
	[SerializeField]
	UISprite m_UISprWhite;

	//分數
	[SerializeField]
	UILabel m_UILabScore;
	//分數
	[SerializeField]
	UILabel m_UILabScoreText;
	//錯誤
	[SerializeField]
	UILabel m_UILabError;
	//連拼分數
	[SerializeField]
	UILabel m_UILabComboScore;

	//聚光燈
    [SerializeField]
    GameObject[] m_Spotlights;

	//連拼次數
	int m_ComboTimes;

	//是否使用過提示機會
	bool m_AlreadyTip;

	//是否允許暫停
	bool m_AllowPause = true;

    // ============================================== Functions ============================================== //

    //建構式
	public Charm_ExecuteStage_PlayerPlaying(){
		stageTtype = CharmUIManager.EStage_Playing.Player_Playing;
	}

	//初始化
	public override void Initialize(CharmUIManager uiManager){
		base.Initialize(uiManager);
		//註冊動作按鈕委派
		for(int i = 0; i < m_AllActionButtons.Length; i++){
			// Every button reports its clicks to the same handler, which reads the button's
			// actionNumber to know which action was chosen.
			m_AllActionButtons[i].SetCallback(OnClickActionButton);
		}
	}

	#region 電腦亂數法

	//執行
	public override void Execute(Callback onExecuted){
		// While this flag is set, clicks, tips and timing are all ignored. It stays set until
		// OnCountdownFinished finds the countdown below zero.
		m_IsCountdown = true;
		m_TipCurr = uiManager.noticeGame3LevelDataTmp.Tip;

		Countdown();
	}

	void OnClickActionButton(Charm_ExecuteStage_PlayerPlaying_ActionButton button){
		//倒數
		if(m_IsCountdown){ return; }
		//答案顯示中
		if(!m_Selecting){ return; }
		//開啟正確答案提示(關閉)
		OpenAnswerTipSwitch(false, false);
		//播放動作
		SWDApplication.instance.avatarSystem.ChangeAnimation(button.actionNumber);
		//檢查按鈕答案
		CheckAnswer(button);
	}

	//檢查按鈕答案
	void CheckAnswer(Charm_ExecuteStage_PlayerPlaying_ActionButton button){
		m_Selecting = false;
		m_AlreadyTip = false;
		// Clearing m_Selecting first stops the timer and blocks further clicks until NextSubject
		// opens the next topic.
		bool result = uiManager.CheckAnswer(m_CurrTitle, button.actionNumber);
		//設定按鈕顯示狀態
		button.SetStatus(result);
		//設定正確或錯誤
		if(result){
			uiManager.PlaySound(CharmUIManager.EClipType.Correct);
			m_ComboTimes++;
			// Score and evaluation both come from m_Timer. Using a tip sets m_Timer to GoodSec, so
			// the answer is scored as if that many seconds had passed.
			int score = uiManager.GetScore(m_Timer);
			uiManager.AddScore(score);

			ENUM_GameEvaluation evaluation = uiManager.GetSubjectEvaluation(m_Timer);
			CreateGetScoreEffect(button.transform.position, score, evaluation);
			
			//下一題
			SWDApplication.instance.StartCoroutine(PlayCombo(button));
		}
		else{
			uiManager.PlaySound(CharmUIManager.EClipType.Error);
			m_ComboTimes = 0;
			// Invoke is run by this stage itself. The coroutines used for right answers are
			// started on the application object, so they keep running even if this stage is
			// disabled.
			CreateErrorEffect(button.transform.position);
			//隔2秒後
			Invoke("NextSubject", 2f);
		}
	}

	//播放評論
	IEnumerator PlayCombo(Charm_ExecuteStage_PlayerPlaying_ActionButton button){
		// Timeline for a right answer: 0.8 s, then the combo check, then 0.7 s with no bonus or
		// 1.5 s with one, then the flash, then 0.6666667 s more before the next topic.
		yield return new WaitForSeconds(0.8f);
		int score = uiManager.GetComboScore(m_Timer, m_ComboTimes);
		if(score <= 0){
			SWDApplication.instance.StartCoroutine(PlayTakeEffect(0.7f));
		}
		else{
			uiManager.PlaySound(CharmUIManager.EClipType.Combo);
			uiManager.AddScore(score);
			CreateGetComboEffect(button.transform.position, score);

			SWDApplication.instance.StartCoroutine(PlayTakeEffect(1.5f));
		}
	}

	//合照效果
	IEnumerator PlayTakeEffect(float delay){
		yield return new WaitForSeconds(delay);

		uiManager.PlaySound(CharmUIManager.EClipType.Take);
		//白轉透明
		m_UISprWhite.alpha = 1f;
		// Alpha drops at 1.5 per second, so the white overlay goes from fully opaque to clear in
		// about 0.67 s.
		while(m_UISprWhite.alpha > 0f){
			m_UISprWhite.alpha -= Time.deltaTime * 1.5f;
			yield return 0;
		}

		yield return new WaitForSeconds(0.6666667f);

		//下一題
		NextSubject();
	}

	//下一題
	void NextSubject(){
		// Topic indexes are zero-based. With AllTopic 10, the round ends after index 9, and
		// pausing is switched off at that point.
		if(m_CurrTitle >= uiManager.noticeGame3LevelDataTmp.AllTopic - 1){
			m_AllowPause = false;
			SpotlightsSwitch(true);
			//結束遊戲
			ReadyToFinished();
		}
		else{
			//設定計時
			m_Timer = 0;
			//題號+1
			m_CurrTitle++;
			//設定題號
			SetSubject();
			//按鈕重置狀態
			AllButtonResetStatus();
			//答案顯示中
			m_Selecting = true;
		}
	}

	//結束遊戲
	public void ReadyToFinished(){
		//還有提示機會
		if(m_TipCurr > 0){
			// Each call turns one leftover tip into TipScore. GameFinished is reached only on a
			// call made when no tips remain.
			m_TipCurr--;
			SetTipCurr(m_TipCurr);
			PlayCurrTipEffect();
			uiManager.AddScore(uiManager.noticeGame3LevelDataTmp.TipScore);
		}
		else{
			uiManager.GameFinished();
		}
	}

	void AllButtonResetStatus(){
		for(int i = 0; i < m_AllActionButtons.Length; i++){
			m_AllActionButtons[i].ResetStatus();
		}
	}

	//開啟提示
	public void OnClickTip(){
		//倒數
		if(m_IsCountdown){ return; }
		//答案顯示中
		if(!m_Selecting){ return; }
		//播放次數已經到達上限了
		if(m_TipCurr <= 0){ return; }
		//本題目是否使用過提示機會了
		if(m_AlreadyTip){ return; }
		//標記使用過提示機會
		m_AlreadyTip = true;
		//播放次數-1
		m_TipCurr--;
		//設定提示機會
		SetTipCurr(m_TipCurr);
		//計時變動良好秒數
		m_Timer = uiManager.noticeGame3LevelDataTmp.GoodSec;
		//開啟正確答案提示(啟動)
		OpenAnswerTipSwitch(true, uiManager.GetReverse(m_CurrTitle));
	}

	//設定播放次數
	void SetTipCurr(int times){
		if(m_UILabTipCurr != null){
			m_UILabTipCurr.text = times.ToString();
		}
	}
	//播放當前提示特效
	void PlayCurrTipEffect(){
		// The tween is rewound before playing, so the label pulses again on every tip spent, even
		// if an earlier pulse had not finished.
		TweenScale tw = m_UILabTipCurr.GetComponent<TweenScale>();
		if(tw == null){ return; }
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	//設定題號
	void SetTitle(int title){
		if(m_UILabTitle != null){
			m_UILabTitle.text = title.ToString();
		}
	}

	void SetSubject(){
		// The label shows m_CurrTitle + 1, so topic index 0 is displayed as 1.
		SetTitle(m_CurrTitle + 1);
		SWDApplication.instance.StartCoroutine(PlayTitleEffect());
		//允許點擊按鈕
		m_Selecting = true;
	}

	// ============================================== SystemUpdate ============================================== //

	public override void SystemUpdate(){
		base.SystemUpdate();

		//倒數
		if(m_IsCountdown){ return; }
		//答案顯示中
		if(!m_Selecting){ return; }
		//計時
		m_Timer += Time.deltaTime;

		// Logs the running timer every frame while a topic is open.
		Debug.LogWarning("timer : "+m_Timer);
	}

	//題號動畫
	IEnumerator PlayTitleEffect(){
		if(m_UILabTitle == null){ yield break; }

		Vector3 init = Vector3.one;
		Vector3 dest = init * 1.75f;
		float t = 0;
		while(t < 1.0f){
			// At 5 per second, the scale reaches 1.75 in about 0.2 s and returns in about 0.2 s.
			// Vector3.Lerp clamps t, so any overshoot past 1 or below 0 has no visible effect.
			t += Time.deltaTime * 5.0f;
			m_UILabTitle.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		while(t > 0){
			t -= Time.deltaTime * 5.0f;
			m_UILabTitle.transform.localScale = Vector3.Lerp(init, dest, t);
			yield return 0;
		}
		m_UILabTitle.transform.localScale = init;
	}
	#endregion

	/// <summary>
	/// 倒數
	/// </summary>
	protected int m_CountdownSecond = 3;
	/// <summary>
	/// 倒數預置物
	/// </summary>
	[SerializeField]
	protected GameObject m_CountdownPrefab;
	/// <summary>
	/// 開始遊戲圖片
	/// </summary>
	[SerializeField]
	protected GameObject m_StartObj;
	/// <summary>
	/// 倒數遊戲物體
	/// </summary>
	protected GameObject m_CountdownGO;
	/// <summary>
	/// 倒數中
	/// </summary>
	bool m_IsCountdown;
	/// <summary>
	/// 倒數
	/// </summary>
	void Countdown(){

		// Trace with m_CountdownSecond 3: this shows "3" and leaves 2. Each OnCountdownFinished
		// then shows "2" and "1", and at 0 shows the start picture, leaving the value at -1.
		// StartGameShowFinish then calls OnCountdownFinished, which starts topic 0.
		m_CountdownGO = Instantiate(m_CountdownPrefab) as GameObject;
		m_CountdownGO.transform.parent = m_CountdownPrefab.transform.parent;
		m_CountdownGO.transform.localPosition = m_CountdownPrefab.transform.localPosition;
		m_CountdownGO.transform.localScale = Vector3.one;
		m_CountdownGO.SetActive(true);

		UILabel labCountdown = m_CountdownGO.GetComponent<UILabel>();

		if(m_CountdownSecond > 0){
			labCountdown.text = m_CountdownSecond.ToString();
		}
		else{
			labCountdown.text = "Go!";
		}

		m_CountdownSecond--;
	}

	//下一個倒數
	void NewCountdown(){

		if(m_CountdownSecond > 0){
			m_CountdownGO = Instantiate(m_CountdownPrefab) as GameObject;
			m_CountdownGO.transform.parent = m_CountdownPrefab.transform.parent;
			m_CountdownGO.transform.localPosition = m_CountdownPrefab.transform.localPosition;
			m_CountdownGO.transform.localScale = Vector3.one;
			m_CountdownGO.SetActive(true);

			UILabel labCountdown = m_CountdownGO.GetComponent<UILabel>();
			labCountdown.text = m_CountdownSecond.ToString();
		}
		else{
			//開始遊戲圖片
			OpenStartGamePic();
		}
		m_CountdownSecond--;
	}

	//開始遊戲圖片
	void OpenStartGamePic(){
		m_StartObj.gameObject.SetActive(true);
	}
	//開始遊戲圖片結束時
	public void StartGameShowFinish(){
		m_StartObj.gameObject.SetActive(false);

		OnCountdownFinished();
	}

	//倒數結束時
	public void OnCountdownFinished(){
		Destroy(m_CountdownGO);
		// Play begins only once the counter has passed below zero, which happens after the start
		// picture step has decremented it.
		if(m_CountdownSecond < 0){
			m_IsCountdown = false;

			//題號歸零
			m_CurrTitle = 0;
			//設定題號
			SetSubject();
		}
		else{
			NewCountdown();
		}
	}

	//遊戲暫停開關
	public override void Pause(){
		base.Pause();
		if(m_CountdownGO != null){
			// Disabling the countdown label's tweens freezes its animation, which holds the
			// countdown in place until Resume turns them back on.
			m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
			m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
		}
	}
	//遊戲暫停開關
	public override void Resume(){
		base.Resume();
		if(m_CountdownGO != null){
			m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = true;
			m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = true;
		}
	}

	void CreateGetScoreEffect(Vector3 pos, int score, ENUM_GameEvaluation evaluation){

		if(m_UILabScore == null){
			SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
			return;
		}

		string str = null;
		switch(evaluation){
			// Each of the four evaluations selects a system sentence; any other value leaves the
			// text null.
			case ENUM_GameEvaluation.ENUM_GameEvaluation_0: str = SentenceManager.GetSystemSentence(10006); break;
			case ENUM_GameEvaluation.ENUM_GameEvaluation_1: str = SentenceManager.GetSystemSentence(10007); break;
			case ENUM_GameEvaluation.ENUM_GameEvaluation_2: str = SentenceManager.GetSystemSentence(10008); break;
			case ENUM_GameEvaluation.ENUM_GameEvaluation_3: str = SentenceManager.GetSystemSentence(10009); break;
		}
		m_UILabScoreText.text = str;

		UILabel labScore = Instantiate(m_UILabScore) as UILabel;
		labScore.transform.parent = m_UILabScore.transform.parent;
		labScore.transform.localScale = Vector3.one;
		// The copy is placed at the button's world position, and its tween then rises 200 local
		// units from that point.
		labScore.transform.position = pos;
		if(labScore != null){
			labScore.text = score.ToString();
		}

		TweenPosition tw = labScore.GetComponent<TweenPosition>();
		if(tw != null){
			tw.from = labScore.transform.localPosition;
			tw.to = labScore.transform.localPosition + new Vector3(0f, 200f, 0f);
		}
		labScore.gameObject.SetActive(true);
	}

	//建立錯誤效果
	void CreateErrorEffect(Vector3 pos){
		if(m_UILabError == null){
			SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
			return;
		}

		UILabel labScore = Instantiate(m_UILabError) as UILabel;
		labScore.transform.parent = m_UILabError.transform.parent;
		labScore.transform.localScale = Vector3.one;
		labScore.transform.position = pos;
		
		TweenPosition tw = labScore.GetComponent<TweenPosition>();
		if(tw != null){
			tw.from = labScore.transform.localPosition;
			tw.to = labScore.transform.localPosition + new Vector3(0f, 200f, 0f);
		}
		labScore.gameObject.SetActive(true);
	}

	//建立得分連擊效果
	void CreateGetComboEffect(Vector3 pos, int score){

		if(m_UILabComboScore == null){
			SWDApplication.UniWarningDebug("Warning:找不到分數效果預製物!");
			return;
		}

		UILabel labScore = Instantiate(m_UILabComboScore) as UILabel;
		labScore.transform.parent = m_UILabComboScore.transform.parent;
		labScore.transform.localScale = Vector3.one;
		labScore.transform.position = pos;
		if(labScore != null){
			labScore.text = score.ToString();
		}

		TweenPosition tw = labScore.GetComponent<TweenPosition>();
		if(tw != null){
			tw.from = labScore.transform.localPosition;
			tw.to = labScore.transform.localPosition + new Vector3(0f, 200f, 0f);
		}
		labScore.gameObject.SetActive(true);
	}

	//開啟正確答案提示
	void OpenAnswerTipSwitch(bool sw, bool isReverse){
		//取得答案
		int answer = uiManager.GetAnswer(m_CurrTitle);
		for(int i = 0; i < m_AllActionButtons.Length; i++){
			if(!isReverse){
				// Normally only the correct button is highlighted. When GetReverse is true for the
				// topic, every button except the correct one is highlighted instead. Passing false
				// for sw clears all highlights.
				m_AllActionButtons[i].TipSwitch(sw && (answer == m_AllActionButtons[i].actionNumber));
			}
			else{
				m_AllActionButtons[i].TipSwitch(sw && !(answer == m_AllActionButtons[i].actionNumber));
			}
		}
	}

	//聚光燈開關
	void SpotlightsSwitch(bool sw) {
		for (int i = 0; i < m_Spotlights.Length; i++) {
			m_Spotlights[i].SetActive(sw);
		}
	}

	/// <summary>
	/// Pausing is allowed from the start of the round until NextSubject finds the final topic
	/// finished.
	/// </summary>
	public override bool AllowPause(){ return m_AllowPause; }
}
