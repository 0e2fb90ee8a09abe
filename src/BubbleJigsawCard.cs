/*
 * Drives one jigsaw card: it sets the picture, toggles the focus and placement markers, plays flip
 * clips and passes clicks to onClickCard. A timed effect sits on top of this. OpenEffect sets the
 * type, life and icon. Each EffectCountdown call drains the life by Time.deltaTime and updates the
 * seconds label, and at zero EffectSwitch(false) clears the type and fades the icon out. A life of
 * zero or less means no effect is running.
 */
using UnityEngine;

public class BubbleJigsawCard : MonoBehaviour
{
	#region Delegate

	public OnClickCardHandler onClickCard;

	public delegate void OnClickCardHandler(BubbleJigsawCard card);

	#endregion
	#region Serializable Fields

	[SerializeField]
	private UISprite		uiSprPicture;

	[SerializeField]
	private GameObject		focusGO;

	[SerializeField]
	private GameObject		properGO;
	
	[SerializeField]
	private Animation		anim;

	[SerializeField]
	private UISprite		m_UISprEffectICON;
	[SerializeField]
	private UILabel		m_UILabEffectSec;

	#endregion
	#region Fields

	private System.Collections.Generic.List<string>		m_AnimStrs;

	#endregion
	#region Properites

	public int id {
		get;
		set;
	}

	public int positionIndex {
		get;
		set;
	}

	public bool isSuccess {
		get;
		set;
	}

	public EGameEffectType currEffect {
		get;
		private set;
	}

	public float effectLife {
		get;
		private set;
	}

	#endregion

	#region Unity
	
	private void Awake ()
	{
		// Caches clip names in the order the Animation component enumerates them, because Flop
		// picks clips by position.
		this.m_AnimStrs = new System.Collections.Generic.List<string> ();
		foreach (AnimationState ani in anim) {
			this.m_AnimStrs.Add (ani.name);
		}
	}

	public BubbleJigsawCard ()
	{
		// These defaults mean no effect: a NULL type and a negative life, which OpenEffect treats
		// as a first effect and EffectCountdown skips.
		this.currEffect = EGameEffectType.NULL;

		this.effectLife = -1f;
	}

	#endregion
	#region Methods

	public void SetPicture (string sprName, UIAtlas uiAt)
	{
		if (this.uiSprPicture != null) {
		
			this.uiSprPicture.spriteName = sprName;
		
			this.uiSprPicture.atlas = uiAt;
		}
	}

	public void Focus (bool focus)
	{
		if (this.focusGO != null) {
			this.focusGO.SetActive (focus);
		}
	}

	public void Proper (bool proper)
	{
		if (this.properGO != null) {
		
			this.properGO.SetActive (proper);
		}
		
		this.isSuccess = proper;
	}

	/// <summary>
	/// Plays clip 0 when sw is true and clip 1 when it is false, so the Animation needs at least
	/// two clips. It returns the clip length so the caller can wait, or 0 when no Animation is set.
	/// </summary>
	public float Flop (bool sw)
	{
		if (this.anim == null) {
			
			return 0f;
		}
		
		string clip = null;
		if (!sw) {
				
			clip = this.m_AnimStrs [1];
		} else if (sw) {
				
			clip = this.m_AnimStrs [0];
		}
		
		this.anim.Play (clip);
		
		return this.anim [clip].length;
	}
	
	private void OnClick ()
	{	
		if (this.onClickCard != null) {
		
			this.onClickCard (this);
		}
	}

	public void SetRotate (float[] angles)
	{
		if (this.uiSprPicture == null) {
			return;
		}

		// Random.Range with ints excludes the upper bound, so any index of a non-empty array can
		// come up; for example, {0, 90, 180, 270} yields one of the four angles.
		float angle = angles [Random.Range (0, angles.Length)];
		this.SetRotate (angle);
	}

	public void SetRotate (float angle)
	{
		if (this.uiSprPicture == null) {
		
			return;
		}
		
		this.uiSprPicture.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, angle));
	}

	public void OpenEffect (EGameEffectType effect, float life)
	{
		// This is read before effectLife is overwritten, so the icon fades in only when no effect
		// was running; a new effect over a live one only swaps the icon and the timer.
		var firstEffect = this.effectLife <= 0f;
		this.currEffect = effect;
		this.effectLife = life; 
	  
		if (this.m_UISprEffectICON != null) {
			switch (this.currEffect) {
			case EGameEffectType.Posttive_1_AddSec:
				this.m_UISprEffectICON.spriteName = "Effect_AddSec_2";
				break;
			case EGameEffectType.Posttive_2_AddScore:
				this.m_UISprEffectICON.spriteName = "Effect_AddScore_2";
				break;
			case EGameEffectType.Posttive_3_ScoreDouble:
				this.m_UISprEffectICON.spriteName = "Effect_Multi_2";
				break;
			case EGameEffectType.Posttive_4_Clear:
				this.m_UISprEffectICON.spriteName = "Effect_AllScore_2";
				break;
			case EGameEffectType.Negative_1_LessSec:
				this.m_UISprEffectICON.spriteName = "Effect_MinusSec_2";
				break;
			case EGameEffectType.Negative_2_LessScore:
				this.m_UISprEffectICON.spriteName = "Effect_MinusScore_2";
				break;
			case EGameEffectType.Negative_3_ScoreHalf:
				this.m_UISprEffectICON.spriteName = "Effect_Divide_2";
				break;
			case EGameEffectType.Negative_4_Clear:
				this.m_UISprEffectICON.spriteName = "Effect_AllClear_2";
				break;
			}

			this.SetSecUI (this.effectLife);

			if (firstEffect) {
				this.EffectSwitch (true);
			}
		}
	}

	public void EffectCountdown ()
	{
		// With a life of 2.4 the label shows 3; once the life crosses zero the label is pinned to
		// 0 and the effect is switched off.
		if (this.effectLife <= 0f) {
			return;
		}

		this.effectLife -= Time.deltaTime;
		this.SetSecUI (this.effectLife);

		if (this.effectLife <= 0f) {
			this.SetSecUI (0f);
			this.EffectSwitch (false);
		}
	}

	public void EffectSwitch (bool sw)
	{
		// The type is cleared before the icon check, so it resets even when no icon is assigned.
		if (!sw) {
			this.currEffect = EGameEffectType.NULL;
		}

		if (this.m_UISprEffectICON == null) {
			return;
		}

		if (!sw) {
			UIFade.FadeOutFadeIn (m_UISprEffectICON.gameObject, null, null, null, 0f, true);
		} else if (sw) {
			UIFade.FadeInFadeOut (m_UISprEffectICON.gameObject, null, null, null, true);
		}
	}

	private void SetSecUI (float sec)
	{
		if (this.m_UILabEffectSec != null) {
			this.m_UILabEffectSec.text = Mathf.CeilToInt (sec).ToString ();
		}
	}
	#endregion
}
