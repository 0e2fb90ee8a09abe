/*
 * Serializable per-level settings for a bubble line stage. They cover the time, range size, number
 * of color kinds, a fall time, initial positive and negative timings and counts, and a fall effect
 * count. All are exposed through read-only properties, some of which return fields inherited from
 * GameStageLevelBase.
 */
using System;
using UnityEngine;

[Serializable]
public class BubbleLineLevel : GameStageLevelBase
{
    /// <summary>
    /// Initializers such as 15 for time and 5 by 5 for the range apply only when serialized data
    /// supplies no value.
    /// </summary>
    [SerializeField]
    private float m_Time = 15f;
    [SerializeField]
    private int m_RangeWidth = 5;
    [SerializeField]
    private int m_RangeHeight = 5;
    [SerializeField]
    private int m_ColorBallCount = 3;
    /// <summary>
    /// Fields without initializers stay 0 unless set in serialized data.
    /// </summary>
    [SerializeField]
    private float m_RuleFallTime;

    [SerializeField]
    private float m_InitPositiveTime;
    [SerializeField]
    private int m_InitPositiveCound;
    [SerializeField]
    private float m_InitNegativeTime;
    [SerializeField]
    private int m_InitNegativeCound;

    [SerializeField]
    private int m_FallEffectCount;

    public float time
    {
        get { return m_Time; }
    }

    public int rangeWidth
    {
        get { return m_RangeWidth; }
    }

    public int rangeHeight
    {
        get { return m_RangeHeight; }
    }

    public int colorBallCount
    {
        get { return m_ColorBallCount; }
    }


    public float ruleFallTime
    {
        get { return m_RuleFallTime; }
    }

    public float initPositiveTime
    {
        get { return m_InitPositiveTime; }
    }

    public int initPositiveCound
    {
        get { return m_InitPositiveCound; }
    }

    public float initNegativeTime
    {
        get { return m_InitNegativeTime; }
    }

    public int initNegativeCound
    {
        get { return m_InitNegativeCound; }
    }

    public float effectAddLessTime
    {
        get { return m_EffectAddLessTime; }
    }

    public int effectAddLessScore
    {
        get { return m_EffectAddLessScore; }
    }

    public float effectMultiple
    {
        get { return m_EffectMultiple; }
    }

    public float effectMultipleTime
    {
        get { return m_EffectMultipleTime; }
    }

    /// <summary>
    /// Returns the inherited array itself rather than a copy, so edits to its elements are seen by
    /// every reader.
    /// </summary>
    public GameEffectBallSwitch[] PositiveSwitch
    {
        get { return m_PositiveSwitch; }
    }

    public GameEffectBallSwitch[] NegativeSwitch
    {
        get { return m_NegativeSwitch; }
    }

    public int fallEffectCount
    {
        get { return m_FallEffectCount; }
    }
}
