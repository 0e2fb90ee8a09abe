/*
 * Serialized tuning values for a bubble-crush level. Each private field can be edited in Unity and
 * is read through a get-only property, so game code reads these values but does not change them
 * through this class. The initialisers below only hold until serialized data provides other
 * values.
 */
using System;
using UnityEngine;

[Serializable]
public class BubbleCrushLevel : GameStageLevelBase {
    /// <summary>
    /// This field has no initialiser, so it is 0 unless set in serialized data.
    /// </summary>
    [SerializeField]
    private int m_RuleFallRound;

    /// <summary>
    /// 正向初始化加的round
    /// </summary>
    [SerializeField]
    private int m_InitPositiveRound;

    /// <summary>
    /// 正向初始化加的數量
    /// </summary>
    [SerializeField]
    private int m_InitPositiveCound;

    /// <summary>
    /// 負向初始化加的round
    /// </summary>
    [SerializeField]
    private int m_InitNegativeRound;

    /// <summary>
    /// 負向初始化加的數量
    /// </summary>
    [SerializeField]
    private int m_InitNegativeCound;

    /// <summary>
    /// Defaults are step 15, a 5 by 5 range and a colour ball count of 3.
    /// </summary>
    [SerializeField]
    private int m_Step = 15;

    [SerializeField]
    private int m_RangeWidth = 5;

    [SerializeField]
    private int m_RangeHeight = 5;

    [SerializeField]
    private int m_ColorBallCount = 3;

    public int step {
        get { return m_Step; }
    }

    public int rangeWidth {
        get { return m_RangeWidth; }
    }

    public int rangeHeight {
        get { return m_RangeHeight; }
    }

    public int colorBallCount {
        get { return m_ColorBallCount; }
    }

    /// <summary>
    /// 消除幾回合才下一回掉落
    /// </summary>
    public int ruleFallRound {
        get { return m_RuleFallRound; }
    }

    /// <summary>
    /// 正向初始化加的round
    /// </summary>
    public int initPositiveRound {
        get { return m_InitPositiveRound; }
    }

    /// <summary>
    /// 正向初始化加的數量
    /// </summary>
    public int initPositiveCound {
        get { return m_InitPositiveCound; }
    }

    /// <summary>
    /// 負向初始化加的round
    /// </summary>
    public int initNegativeRound {
        get { return m_InitNegativeRound; }
    }

    /// <summary>
    /// 負向初始化加的數量
    /// </summary>
    public int initNegativeCound {
        get { return m_InitNegativeCound; }
    }

    /// <summary>
    /// 額外加幾秒
    /// </summary>
    public int effectAddLessScore {
        get { return m_EffectAddLessScore; }
    }

    /// <summary>
    /// 高倍率的倍數
    /// </summary>
    public float effectMultiple {
        get { return m_EffectMultiple; }
    }

    /// <summary>
    /// 效果球顯示機率
    /// </summary>
    public GameEffectBallSwitch[] PositiveSwitch {
        get { return m_PositiveSwitch; }
    }

    /// <summary>
    /// DreamPig = 負面效果球顯示機率
    /// </summary>
    public GameEffectBallSwitch[] NegativeSwitch {
        get { return m_NegativeSwitch; }
    }
}
