/*
 * Holds the tunable values for one level as serialized fields behind read-only properties: game
 * time, range width and height, flip count and angles, and the starting positive count and effect
 * life. The effect amounts and switch arrays read fields this class does not declare, so they
 * resolve to members inherited from GameStageLevelBase.
 */
using UnityEngine;

[System.Serializable]
public class BubbleJigsawLevel : GameStageLevelBase
{
	#region Serializable Fields

	[SerializeField]
	private int m_InitPositiveCound;
	[SerializeField]
	private float m_PositiveEffeftLife;
	
	// 翻轉次數
	[SerializeField]
	private int	m_TurnCount;
	[SerializeField]
	private float[]	m_TurnAngles;

	// 總遊戲時間
	[SerializeField]
	private float	m_Time = 15f;

	/// <summary>
	/// Both dimensions default to 3 until a serialized Inspector value replaces them.
	/// </summary>
	[SerializeField]
	private int	m_RangeWidth	= 3;
	[SerializeField]
	private int	m_RangeHeight	= 3;

	#endregion

	#region Propreties

	public float time {
		get {
			return this.m_Time;
		}
	}

	public int rangeWidth {
		get {
			return this.m_RangeWidth;
		}
	}

	public int rangeHeight {
		get {
			return this.m_RangeHeight;
		}
	}

	public int initPositiveCound {
		get {
			return this.m_InitPositiveCound;
		}
	}

	public float positiveEffeftLife {
		get {
			return this.m_PositiveEffeftLife;
		}
	}
	// 翻轉次數
	public int turnCount {
		get {
			return this.m_TurnCount;
		}
	}

	public float[] turnAngles {
		get {
			return this.m_TurnAngles;
		}
	}

	// 增減少秒數
	public float	effectAddLessTime {
		get {
			return this.m_EffectAddLessTime;
		}
	}
	
	// 增減加分數
	public int	effectAddLessScore {
		get {
			return this.m_EffectAddLessScore;
		}
	}
	
	// 倍數
	public float	effectMultiple {
		get {
			return this.m_EffectMultiple;
		}
	}

	// 倍率秒數
	public float	effectMultipleTime {
		get {
			return this.m_EffectMultipleTime;
		}
	}

	public GameEffectBallSwitch[]	PositiveSwitch {
		get {
			return this.m_PositiveSwitch;
		}
	}

	public GameEffectBallSwitch[]	NegativeSwitch {
		get {
			return this.m_NegativeSwitch;
		}
	}

	#endregion
}
