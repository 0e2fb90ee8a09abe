/*
 * Runs the craft animation screen's life cycle. OpenUI resets the controller to idle and fades the
 * screen in, after which the make clip starts and the CraftUIManager is told MAKE_PLAY. CloseUI
 * fades out, runs the stored close callback once, tells the manager MAKE_IDLE and hides the
 * object. OnOpenResult plays the result clip and keeps a callback that ResultInfoOpen fires once
 * and clears.
 */
using UnityEngine;

public class Craft_AnimationUI : MonoBehaviour 
{
	CraftUIManager	m_UIManager;
	Callback<object> m_AnimationCallback;
	Callback m_CloseFinishCallback;
	object m_CallbackObj;

	public Craft_AnimationController		m_AnimationController;

	public void OpenUI (CraftUIManager iUIManager) {
		m_AnimationController.InitialAnimation(this);
		m_UIManager = iUIManager;
		UIFade.FadeInFadeOut(gameObject,null,OnFadeInFinished, null,true);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// A null callback leaves any earlier stored callback in place.
	/// </summary>
	public void OnOpenResult (Callback<object> iCallback, object iObj = null) {
		if (iCallback != null) {
			m_AnimationCallback = iCallback;
			m_CallbackObj = iObj;
		}

		m_AnimationController.PlayResult();
	}

	public void ResultInfoOpen () {
		if (m_AnimationCallback != null) {
			m_AnimationCallback.Invoke(m_CallbackObj);
			m_AnimationCallback = null;
			m_CallbackObj =null;
		}

		m_AnimationController.EnableResultObj(false);
	}
	public bool CheckReslutAnimation () {
		if (m_AnimationController.IsResultFinish()) {
			return false;	
		}
		
		return true;
	}
	public void CloseUI (Callback iCallback) {
		if(iCallback != null){
			m_CloseFinishCallback = iCallback;
		}
		UIFade.FadeOutFadeIn(gameObject,null,OnFadeOutFinished,null,0f,true);

	}

	private void OnFadeOutFinished (object iObj) {
		if(m_CloseFinishCallback != null){
			m_CloseFinishCallback();
			m_CloseFinishCallback = null;
		}
		m_UIManager.StartMake(CraftUIManager.ANIMATION_TYPE.MAKE_IDLE);
		gameObject.SetActive(false);
	}
	private void OnFadeInFinished (object obj) {
		m_AnimationController.PlayCraftMake();

		m_UIManager.StartMake(CraftUIManager.ANIMATION_TYPE.MAKE_PLAY);

	}
}
