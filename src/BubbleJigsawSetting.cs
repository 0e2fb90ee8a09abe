/*
 * Scene-side settings for the jigsaw game: per-level data, cloned cards with a chosen picture, tip
 * time and sound clips. RandomGetEffect makes a weighted draw over PositiveSwitch and
 * NegativeSwitch, which are assigned from outside through their setters; when both are null the
 * draw yields NULL.
 */
using UnityEngine;

public class BubbleJigsawSetting : MonoBehaviour
{
	#region Serializable Fields

	[SerializeField]
	private BubbleJigsawCard	cardTemplet;

	[SerializeField]
	private float	tipTime = 2f;

	[SerializeField]
	private AudioClip	successClip;
	[SerializeField]
	private AudioClip	failureClip;


	[SerializeField]
	private BubbleJigsawLevel[]	m_Levels;

	[SerializeField]
	private float	floating = 100f;
	
	#endregion

	#region Properites

	public float TipTime {
		get {
			return this.tipTime;
		}
	}

	public AudioClip SuccessClip {
		get {
			return this.successClip;
		}
	}

	public AudioClip FailureClip {
		get {
			return this.failureClip;
		}
	}

	public GameEffectBallSwitch[] PositiveSwitch {
		get;
		set;
	}

	public GameEffectBallSwitch[] NegativeSwitch {
		get;
		set;
	}
	#endregion

	public float Floating {
		get {
			return floating;
		}
	}
	#region Methods

	public BubbleJigsawLevel GetLevelData (EGameStageLevel level)
	{
		if (this.m_Levels == null || this.m_Levels.Length == 0) {
			return null;
		}

		var index = (int)level;
		// Clamps the enum value into the array, so with three levels a value of 5 gives the last
		// entry and a negative value gives the first.
		index = Mathf.Clamp (index, 0, this.m_Levels.Length - 1);
		
		return this.m_Levels [index];
	}

	public BubbleJigsawCard GetCardTemplet (string sprName, UIAtlas uiAt)
	{
		if (this.cardTemplet == null) {
			return null;
		}
		
		// Each call makes a new clone; if the template has no BubbleJigsawCard component the
		// result is null.
		var card_go = Instantiate (this.cardTemplet.gameObject) as GameObject;
		var jig_card = card_go.GetComponent <BubbleJigsawCard> ();
		if (jig_card != null) {
			jig_card.SetPicture (sprName, uiAt);
		}
		
		return jig_card;
	}

	/// <summary>
	/// 透過權重取得效果
	/// </summary>
	/// <returns>The get effect.</returns>
	public EGameEffectType RandomGetEffect ()
	{
		var allWeights = new System.Collections.Generic.List<GameEffectBallSwitch> ();

		if (this.PositiveSwitch != null) {
			for (var j = 0; j < this.PositiveSwitch.Length; j++) {
				if (this.PositiveSwitch [j] == null) {
					continue;
				}

				if (this.PositiveSwitch [j].weights >= 0) {
					// Also writes the type onto the shared switch object: positive slot j becomes
					// enum value j+1, and negative slot j becomes j+5.
					this.PositiveSwitch [j].effectType = (EGameEffectType)(j + 1);		// 跳過 NULL
					allWeights.Add (this.PositiveSwitch [j]);
				}
			}
		}
		
		if (this.NegativeSwitch != null) {
			for (var j = 0; j < this.NegativeSwitch.Length; j++) {
				if (this.NegativeSwitch [j] == null) {
					continue;
				}
				
				if (this.NegativeSwitch [j].weights >= 0) {
					this.NegativeSwitch [j].effectType = (EGameEffectType)(j + 5);		// 跳過 NULL & Pos
					allWeights.Add (this.NegativeSwitch [j]);
				}
			}
		}

		var effect = EGameEffectType.NULL;	// 預設 NULL

		var weights = 0;
		for (var i = 0; i < allWeights.Count; i++) {
			weights += allWeights [i].weights;
		}

		// Walks the weights cumulatively: with weights 2, 0, 3 the total is 5, and a roll of 3
		// skips the first (3 becomes 1), skips the zero weight and picks the third. Zero-weight
		// entries are never picked, and a total of 0 matches nothing, so NULL is returned.
		var index = Random.Range (0, weights);
		for (var i = 0; i < allWeights.Count; i++) {

			if (index < allWeights [i].weights) {

				effect = allWeights [i].effectType;
				break;
			} else {
				index -= allWeights [i].weights;
			}
		}

		return effect;
	}
	#endregion
}
