/*
 * Runs the player-side closing curtain. Execute fades the two curtain objects in and out through
 * UIFade, then OnFinished invokes the passed onExecuted, which advances the UI manager's stage
 * cycle. Pausing is refused during this stage.
 */
using UnityEngine;

public class Charm_ExecuteStage_CloseToPlayer : ICharm_ExecuteStage {
	[SerializeField]
	private GameObject m_CurtainGO;
	
	[SerializeField]
	private GameObject m_CurtainTopGO;
	
	public Charm_ExecuteStage_CloseToPlayer() {
		stageTtype = CharmUIManager.EStage_Playing.Close_ToPlayer;
	}

	public override void Execute(Callback onExecuted) {
		UIFade.FadeInFadeOut(new GameObject[]{m_CurtainGO, m_CurtainTopGO}, null, OnFinished, onExecuted, true);
	}
	
	// 這個階段不可暫停
	public override bool AllowPause() {
		return false;
	}

	private void OnFinished(object obj) {
		Callback callback = (Callback)obj;
		if( callback != null ) {
			callback();
		}
	}
}
