/*
 * Holds the number-ball prefabs and level table, and instantiates balls on request. GetBallRandom
 * picks a uniformly random colour prefab, or a weighted negative-effect prefab for the negative
 * kind. It falls back to a colour prefab when nothing is chosen, then instantiates the result and
 * applies the atlas. NegativeSwitch must be assigned before a negative ball can be drawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("GameStage/BubbleNumberSetting")]
public class BubbleNumberSetting : MonoBehaviour
{
    [SerializeField]
    BubbleNumberBall[] m_ColorBalls;

    [SerializeField]
    BubbleNumberBall[] m_NegativeBalls;

	[SerializeField]
	BubbleNumberLevel[] m_Levels;

    [SerializeField]
    float floating = 1.0f;
    
    public float Floating
    {
        get { return floating; }
    }

    public GameEffectBallSwitch[] NegativeSwitch { set; get; }

    public BubbleNumberLevel GetLevelData(EGameStageLevel level)
    {
        if (m_Levels == null || m_Levels.Length == 0)
        {
            return null;
        }
        int _level = (int)level;
        // Out-of-range levels clamp to the nearest entry; level 7 with 3 entries uses index 2.
        _level = Mathf.Clamp(_level, 0, m_Levels.Length - 1);

        return m_Levels[_level];
    }

    public BubbleNumberBall GetBallRandom(EBubbleCrushKind kind, UIAtlas _atlas = null)
    {
        BubbleNumberBall _prefab = null;
        switch (kind)
        {
            case EBubbleCrushKind.ColorBall:
                _prefab = GetColorBallPrefabRandom();
                break;
            case EBubbleCrushKind.N_EffectVall:
                _prefab = GetEffectBallPrefabForNegative();
                break;
        }

        // Other kinds, and negative picks that return nothing, fall back to a random colour ball.
        if (_prefab == null)
        {
            _prefab = GetColorBallPrefabRandom();
        }

        if (_prefab == null)
        {
            return null;
        }

        BubbleNumberBall _ball = UnityEngine.Object.Instantiate(_prefab) as BubbleNumberBall;

        if (_ball == null)
        {
            return null;
        }
		
        _ball.SetAtlas(_atlas);
        return _ball;
    }

    // 顏色球
    private BubbleNumberBall GetColorBallPrefabRandom()
    {
        if (m_ColorBalls == null || m_ColorBalls.Length == 0)
        {
            return null;
        }

        int _index = UnityEngine.Random.Range(0, m_ColorBalls.Length);
        return m_ColorBalls[_index];
    }

    // 特效球!
    private BubbleNumberBall GetEffectBallPrefabForNegative()
    {
        if (m_NegativeBalls == null || m_NegativeBalls.Length == 0)
        {
            return null;
        }
        if (NegativeSwitch == null)
        {
            return null;
        }
        List<GameEffectBallSwitch> _use = new List<GameEffectBallSwitch>();

        // Switch entries pair with prefabs by index. Null prefabs and non-positive weights are
        // skipped, and the loop stops past the last switch. Each used switch entry has its ball
        // field set to the matching prefab.
        for (int _i = 0; _i < m_NegativeBalls.Length; _i++)
        {
            if (m_NegativeBalls[_i] == null)
            {
                continue;
            }
            if (_i > NegativeSwitch.Length - 1)
            {
                break;
            }
            if (NegativeSwitch[_i].weights <= 0)
            {
                continue;
            }
            NegativeSwitch[_i].ball = m_NegativeBalls[_i];
            _use.Add(NegativeSwitch[_i]);
        }
        if (_use.Count <= 0)
        {
            return null;
        }

        BubbleNumberBall _prefab = null;
        int _weight = 0;
        for (int _i = 0; _i < _use.Count; _i++)
        {
            _weight += _use[_i].weights;
        }
        // Weighted pick: weights 3 and 1 give a roll of 0..3. A roll of 0 to 2 picks the first
        // entry and 3 picks the second.
        int _random = UnityEngine.Random.Range(0, _weight);
        for (int _i = 0; _i < _use.Count; _i++)
        {

            if (_random < _use[_i].weights)
            {
                _prefab = (BubbleNumberBall)_use[_i].ball;
                break;
            }
            _random -= _use[_i].weights;
        }

        return _prefab;
    }
}
