/*
 * Runs a charm round's lifecycle for its UI manager. ReadyPlay starts play, and GameFinished
 * stores the result, shows the end UI and asks the UI to close. The close callback reports
 * evaluation, score, success and level data to m_OnFinished, then destroys this object.
 */
using UnityEngine;

public class CharmSystem : IGameSystem {
	private enum EStage {
		Countdown,
		Playing,
		Timeout,
	}
	
	private EStage m_CurrStage;
	private bool m_IsSuccess;

	public CharmSystem() {
	}
	
	public override void ReadyPlay() {
		m_CurrStage = EStage.Playing;
		if( m_UIManager != null ) {
			m_UIManager.Play();
		}
	}
	
	public override bool IsOperating() {
		return true;
	}
	
	public override void GameFinished(bool isSuccess) {
		m_IsSuccess = isSuccess;
		m_CurrStage = EStage.Timeout;
		m_UIManager.PlayEndUI(isSuccess);
		m_UIManager.CloseUI(OnCloseUIFinished);
	}
	
	private void OnCloseUIFinished() {
		if( m_OnFinished != null ) {
			m_OnFinished(m_UIManager.GetEvaluation(), playerScore, m_IsSuccess, m_UIManager.GetLevelData());
		}
		Destroy(gameObject);
	}
	
	public override void OnPause() {
		// Once GameFinished has set Timeout, pause requests are ignored, so no pause is applied
		// while the end UI and close sequence run.
		if( m_CurrStage == EStage.Timeout ) {
			return;
		}
		m_IsPause = true;
		if( m_UIManager != null ) {
			m_UIManager.Pause();
		}
	}
}
