/*
 * Sets up the stage shown just before the player's turn. Execute first calls ReadyForPlayer, which
 * clears worn items and places and scales the avatar. It then shuffles the action buttons on
 * screen when the level asks for it, shows the tip and action buttons, fills the tip labels, and
 * turns on the spotlights and pause button. Last, it hands both curtain objects to
 * UIFade.FadeInFadeOut as its second group, where the teacher stage passes them as the first. The
 * onExecuted callback travels through UIFade as the state object and is run by OnFinished once the
 * fade completes.
 */
using UnityEngine;

public class Charm_ExecuteStage_OpenToPlayer : ICharm_ExecuteStage{
	
	// ============================================== Values ============================================== //

	//面簾
	[SerializeField]
	GameObject m_CurtainGO;
	[SerializeField]
	GameObject m_CurtainTopGO;
	//提示機會
	[SerializeField]
	GameObject m_TipButtonGO;
	[SerializeField]
	GameObject m_ActionButtonsGO;
	[SerializeField]
	Charm_ExecuteStage_PlayerPlaying_ActionButton[] m_AllActionButtons;

	//提示機會
	[SerializeField]
	UILabel m_UILabTipMax;
	//提示機會
	[SerializeField]
	UILabel m_UILabTipCurr;
	//題號
	[SerializeField]
	UILabel m_UILabTitle;

	//聚光燈
	[SerializeField]
	GameObject[] m_Spotlights;

	//設定化身座標
	[SerializeField]
	Vector3 m_AvatarPosition = new Vector3(0f, -0.99f, 1f);
	//設定化身大小
	[SerializeField]
	Vector3 m_AvatarScale = new Vector3(1.1f, 1.1f, 1.0f);

	//暫停按鈕
	[SerializeField]
	GameObject m_PauseButtonGO;

	// ============================================== Functions ============================================== //

	//建構式
	public Charm_ExecuteStage_OpenToPlayer(){
		stageTtype = CharmUIManager.EStage_Playing.Open_ToPlayer;
	}

	//初始化
	public override void Initialize(CharmUIManager uiManager){
		base.Initialize(uiManager);
	}

	//執行
	public override void Execute(Callback onExecuted){

		//設定玩家準備資訊
		ReadyForPlayer();
		//檢查按鈕亂序
		if(uiManager.noticeGame3LevelDataTmp.PoseButtonShuffled == 1){
			//開啟按鈕亂序
			ButtonIntermingle();
		}
		//開啟提示按鈕游標
		if(m_TipButtonGO != null){
			m_TipButtonGO.SetActive(true);
		}
		//開啟動作按鈕游標
		if(m_ActionButtonsGO != null){
			m_ActionButtonsGO.SetActive(true);
		}
		//設定提示機會
		int tip = uiManager.noticeGame3LevelDataTmp.Tip;
		// The maximum and current labels both get the level's tip count, so the player starts with
		// every tip available.
		SetTipMax(tip);
		SetTipCurr(tip);
		//開啟聚光燈
		SpotlightsSwitch(true);
		//開啟暫停按鈕
		PauseButtonSwitch(true);

		//淡入淡出
		UIFade.FadeInFadeOut(null, new GameObject[]{m_CurtainGO, m_CurtainTopGO}, OnFinished, onExecuted, true);
	}

	/// <summary>
	/// Sets every spotlight in the inspector array to the same state; each entry is used directly,
	/// so each slot must hold an object.
	/// </summary>
	void SpotlightsSwitch(bool sw) {
		for (int i = 0; i < m_Spotlights.Length; i++) {
			m_Spotlights[i].SetActive(sw);
		}
	}

	//設定提示機會上限
	void SetTipMax(int times){
		if(m_UILabTipMax != null){
			m_UILabTipMax.text = times.ToString();
		}
	}
	//設定提示機會
	void SetTipCurr(int times){
		if(m_UILabTipCurr != null){
			m_UILabTipCurr.text = times.ToString();
		}
	}

	//結束時
	void OnFinished(object obj){
		// The object here is the onExecuted callback that Execute passed to UIFade, so the stage
		// reports completion only after the fade has finished.
		Callback callback = (Callback)obj;
		if(callback != null){ callback(); }
	}

	/// <summary>
	/// 設定玩家準備資訊
	/// </summary>
	public void ReadyForPlayer(){
		//請除身上裝飾品
		uiManager.ResetRoleWear(false);
		//設定化身座標
		SWDApplication.instance.avatarSystem.SetAvatarPosition(m_AvatarPosition);
		//設定化身大小
		SWDApplication.instance.avatarSystem.SetAvatarScale(m_AvatarScale);
	}

	//開啟按鈕亂序
	void ButtonIntermingle(){
		// Performs 100 random swaps. The second index is requested with the first one in the list,
		// and both are lowered by one, because GetActionIndex returns one-based numbers. For
		// example, 3 and 1 swap buttons[2] and buttons[0].
		int times = 100;
		for(int i = 0; i < times; i++){
			int first = uiManager.GetActionIndex(new System.Collections.Generic.List<int>(){-1});
			int second = uiManager.GetActionIndex(new System.Collections.Generic.List<int>(){first});
			ChangePosition(m_AllActionButtons, first - 1, second - 1);
		}
	}

	//兩個按鈕交換位置
	void ChangePosition(Charm_ExecuteStage_PlayerPlaying_ActionButton[] buttons, int a, int b){
		// Only the screen positions trade places; the array order and each button's own data stay
		// the same. An index at or past the array length leaves the pair as it was.
		if(a >= buttons.Length){ return; }
		if(b >= buttons.Length){ return; }
		Vector3 dest = buttons[a].transform.localPosition;
		buttons[a].transform.localPosition = buttons[b].transform.localPosition;
		buttons[b].transform.localPosition = dest;
	}

	//取得是否允許暫停
	public override bool AllowPause(){ return false; }

	//開啟暫停按鈕
	void PauseButtonSwitch(bool sw){
		if(m_PauseButtonGO == null) return;
		m_PauseButtonGO.SetActive(sw);
	}
}
