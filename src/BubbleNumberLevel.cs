/*
 * Serializable per-level tuning for the number bubble stage. It exposes editor-set fields through
 * read-only properties: round time, grid width and height, colour-ball count, negative-ball count,
 * equation count and effect amounts. With the defaults shown, a level lasts 15 seconds on a 5 by 5
 * grid with 3 colours and one negative ball.
 */
using UnityEngine;
using System;

[Serializable]
public class BubbleNumberLevel : GameStageLevelBase
{
    [SerializeField]
    int m_EquationCount;

    [SerializeField]
    float m_Time = 15.0f;
    [SerializeField]
    int m_RangeWidth = 5;
    [SerializeField]
    int m_RangeHeight = 5;
    [SerializeField]
    int m_ColorBallCount = 3;

    [SerializeField]
    int m_NegativeCount = 1;


    public float time
    {
        get
        {
            return m_Time;
        }
    }

    public int rangeWidth
    {
        get
        {
            return m_RangeWidth;
        }
    }

    public int rangeHeight
    {
        get
        {
            return m_RangeHeight;
        }
    }

    public int colorBallCount
    {
        get
        {
            return m_ColorBallCount;
        }
    }

    public int negativeCount
    {
        get
        {
            return m_NegativeCount;
        }
    }

    public float effectAddLessTime
    {
        get
        {
            return m_EffectAddLessTime;
        }
    }

    public int effectAddLessScore
    {
        get
        {
            return m_EffectAddLessScore;
        }
    }

    public float effectMultiple
    {
        get
        {
            return m_EffectMultiple;
        }
    }

    public float effectMultipleTime
    {
        get
        {
            return m_EffectMultipleTime;
        }
    }

    public GameEffectBallSwitch[] NegativeSwitch
    {
        get
        {
            return m_NegativeSwitch;
        }
    }

    public int equationCount
    {
        get { return m_EquationCount; }
    }
}
