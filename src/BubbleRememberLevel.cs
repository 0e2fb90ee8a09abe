/*
 * Serializable tuning for one level of the memory game. It exposes the pair, lid and
 * positive-effect counts, the time limit, the maximum width, the effect values and the positive
 * and negative effect weight switches as read-only properties.
 */
using System;
using UnityEngine;


//! 泡泡記憶關卡資訊
[Serializable]
public class BubbleRememberLevel : GameStageLevelBase
{
	/// <summary>
	/// When passed to GetSpriteNameGroup, each pair gives two cards with the same picture.
	/// </summary>
	[SerializeField] int m_PairCount = 0;					//!< 對數

    [SerializeField] int m_LidCount = 0;                    //!< 蓋子數

	[SerializeField] float m_Time = 15f;					//!< 秒數

	[SerializeField] int m_RangeWidth = 5;					//!< 範圍 - 最大寬	

	[SerializeField] int m_PositiveCount = 5;				//!< Positive數量

	// ----  ----  ----  ----  ----  ----  ----  ----  ----  ----

	//! 秒數
	public float time
	{
        get { return m_Time; }
    }

	//! 範圍 - 最大寬
	public int rangeWidth
	{
		get { return m_RangeWidth; }
	}

    #region 

	//! 組數
	public int pairCount
	{
        get { return m_PairCount; }
    }

	//! 正面效果
	public int positiveCount
	{
		get { return m_PositiveCount; }
	}

    //! 蓋子
    public int lidCount
    {
        get { return m_LidCount; }
    }

    #endregion


    #region 效果
    #region Posive

    public float effectAddLessTime { get { return m_EffectAddLessTime; } }

    public int effectAddLessScore { get { return m_EffectAddLessScore; } }

    public float effectMultiple { get { return m_EffectMultiple; } }

    public float effectMultipleTime { get { return m_EffectMultipleTime; } }


    #endregion
    #region Negative

    public GameEffectBallSwitch[] PositiveSwitch { get { return m_PositiveSwitch; } }

    public GameEffectBallSwitch[] NegativeSwitch { get { return m_NegativeSwitch; } }
    #endregion
    #endregion
}
