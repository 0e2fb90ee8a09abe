/*
 * Drives the craft animation states by cross-fading idle, make and result clips on one Animation.
 * The ball and clockwork sprite animations run only during the make clip. It keeps the
 * Craft_AnimationUI passed to InitialAnimation and forwards OpenResuleInfo to it. It also swaps
 * the chicken sprites between a normal and a pushed frame.
 */
using UnityEngine;

public class Craft_AnimationController : MonoBehaviour 
{
	[SerializeField] private Animation		m_Animation;
	[SerializeField] private UISpriteAnimation	m_LeftBall;
	[SerializeField] private UISpriteAnimation	m_LeftRollBall;
	[SerializeField] private UISpriteAnimation	m_RightBall;
	[SerializeField] private UISpriteAnimation	m_RightRollBall;
	[SerializeField] private UISpriteAnimation	m_Clockwork;
	[SerializeField] private GameObject			m_ResultObj;
	[SerializeField] private UISprite			m_LeftChicken;
	[SerializeField] private UISprite			m_RightChicken;
	
	Craft_AnimationUI							m_AnimationUI;

	Vector3 m_ResultIntialPos = new Vector3(-13.0f,-240,1);

	public void CraftMakeIdle () {
		m_Animation.enabled = true;
		m_Animation.CrossFade("Craft_Make_Idle");

		SpriteAnimationEnable(false);
		EnableResultObj(true);
	}

	public void PlayCraftMake () {
		m_Animation.CrossFade("Craft_Make");

		SpriteAnimationEnable(true);
	}

	public void PlayResult () {
		m_Animation.CrossFade("Craft_Result_Play");

		SpriteAnimationEnable(false);
	}

	public void OpenResuleInfo () {
		m_AnimationUI.ResultInfoOpen();
	}

	/// <summary>
	/// Must run before OpenResuleInfo, which uses the stored UI.
	/// </summary>
	public void InitialAnimation (Craft_AnimationUI iUI) {
		m_AnimationUI = iUI;
		
		CraftMakeIdle();
	}
	private void SpriteAnimationEnable (bool iIsEnable) {
		m_Clockwork.enabled = iIsEnable;
		m_RightRollBall.enabled = iIsEnable;
		m_RightBall.enabled = iIsEnable;
		m_LeftRollBall.enabled = iIsEnable;
		m_LeftBall.enabled = iIsEnable;
	}
	/// <summary>
	/// Returns true while any clip is still playing; Craft_AnimationUI reads false as the result
	/// having finished.
	/// </summary>
	public bool IsResultFinish () {

		return m_Animation.isPlaying;
	}
	public void LeftChickenNomal () {
		m_LeftChicken.spriteName = "GG01";
	}
	public void RightChickenNomal () {
		m_RightChicken.spriteName = "GG01";
	}
	public void RightChickenPush () {
		m_RightChicken.spriteName = "GG02";
	}
	public void LeftChickenPush () {
		m_LeftChicken.spriteName = "GG02";
	}
	public void EnableResultObj (bool iIsEnable) {
		m_ResultObj.SetActive(iIsEnable);
	}
}
