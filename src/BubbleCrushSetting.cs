/*
 * Holds the inspector-assigned ball prefabs and level data for the bubble crush stage, and makes
 * ball instances from them. GetBallRandom picks a prefab by kind, falls back to a random color
 * ball when no prefab results, then clones it and gives the clone the atlas. Effect balls are
 * drawn by weight from PositiveSwitch or NegativeSwitch, whose entry i pairs with prefab i of the
 * matching array. These switch arrays must be assigned before an effect ball can be drawn; until
 * then every request yields a color ball.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameStage/BubbleCrushSetting")]
public class BubbleCrushSetting : MonoBehaviour
{
    [SerializeField] BubbleCrushBall[] m_ColorBalls;
    [SerializeField] BubbleCrushBall[] m_PositiveBalls;
    [SerializeField] BubbleCrushBall[] m_NegativeBalls;
    [SerializeField] BubbleCrushLevel[] m_Levels;
    /// <summary>
    /// Exposed read-only through Floating; defaults to 1 if not set in the inspector.
    /// </summary>
    [SerializeField] float floating = 1.0f; // 浮动速度

    public float Floating
    {
        get { return floating; }
    }
    /// <summary>
    /// Entry i gives the draw weight of m_PositiveBalls[i]; left null, no positive effect ball is
    /// ever chosen.
    /// </summary>
    public GameEffectBallSwitch[] PositiveSwitch { get; set; }
    public GameEffectBallSwitch[] NegativeSwitch { get; set; }


    /// <summary>
    /// 获得决定数据
    /// </summary>
    /// <param name="level"></param>
    public BubbleCrushLevel GetLevelData(EGameStageLevel level)
    {
        if (m_Levels == null || m_Levels.Length == 0)
        {
            return null;
        }
        int idx = (int)level;
        // The enum value is used as an index and clamped, so with 3 levels a value of 5 gives the
        // last level and a negative value gives the first.
        idx = Mathf.Clamp(idx, 0, m_Levels.Length - 1);
        return m_Levels[idx];
    }

    /// <summary>
    /// ボールを生成
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="kindCount"></param>
    /// <param name="excludes"></param>
    public BubbleCrushBall GetBallRandom(EBubbleCrushKind kind, int kindCount, List<int> excludes = null, UIAtlas _atles=null)
    {
        BubbleCrushBall prefab = null;
        switch (kind)
        {
            case EBubbleCrushKind.ColorBall:
                prefab = GetColorBallPrefabRandom(kindCount, excludes);
                break;
            case EBubbleCrushKind.P_EffectVall:
                prefab = GetEffectBallPrefabForPositive();
                break;
            case EBubbleCrushKind.N_EffectVall:
                prefab = GetEffectBallPrefabForNegative();
                break;
        }
        // Reached when an effect draw returns null (switches unset, all weights zero or no usable
        // prefab) or the kind matches no case.
        if (prefab == null)
        {
            //設定値がおかしいととおる
            prefab = GetColorBallPrefabRandom(kindCount, excludes);
        }

        if (prefab == null)
        {
            return null;
        }

        BubbleCrushBall obj = Instantiate(prefab) as BubbleCrushBall;
        if (obj == null)
        {
            return null;
        }
        obj.SetAtlas(_atles);
        return obj;
    }


    /// <summary>
    /// Draws only from the first kindCount color prefabs, skipping null slots and balls whose
    /// Number is in excludes.
    /// </summary>
    BubbleCrushBall GetColorBallPrefabRandom(int kindCount, List<int> excludes = null)
    {
        if (m_ColorBalls == null)
        {
            return null;
        }

        int tget = 0;
        while (true)
        {
            kindCount = Mathf.Min(kindCount, m_ColorBalls.Length);
            // kindCount is held between 1 and the array length, so 0 or a negative count still
            // draws from index 0 only.
            kindCount = Mathf.Max(kindCount, 1);
            int n = Random.Range(0, kindCount);
            if (m_ColorBalls[n] != null)
            {
                if (excludes == null)
                {
                    return m_ColorBalls[n];
                }
                else
                {
                    bool isHit = false;
                    for (int i = 0; i < excludes.Count; ++i)
                    {
                        if (excludes[i] == m_ColorBalls[n].Number)
                        {
                            isHit = true;
                        }
                    }
                    if (isHit == false)
                    {
                        return m_ColorBalls[n];
                    }
                }
            }
            ++tget;
            // Gives up after Length * 3 + 1 draws, e.g. 13 draws for 4 prefabs, and returns null
            // if each draw hit a null slot or an excluded ball.
            if (tget > m_ColorBalls.Length * 3)
            {
                break;
            }
        }

        return null;
    }

    BubbleCrushBall GetEffectBallPrefabForPositive()
    {
        if (m_PositiveBalls == null || m_PositiveBalls.Length == 0)
        {
            return null;
        }

        if(PositiveSwitch == null)
        {
            return null;
        }

        List<GameEffectBallSwitch> switchList = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_PositiveBalls.Length; ++i)
        {
            if (m_PositiveBalls[i] == null)
            {
                continue;
            }
            // Switch entries map to prefabs by index, so prefabs past the end of the switch array
            // are never eligible.
            if (i > PositiveSwitch.Length - 1)
            {
                break;
            }
            if (PositiveSwitch[i].weights <= 0)
            {
                continue;
            }
            // The prefab is written into the switch entry so the weighted draw below can return
            // it.
            PositiveSwitch[i].ball = m_PositiveBalls[i];
            switchList.Add(PositiveSwitch[i]);
        }

        if (switchList.Count <= 0)
        {
            return null;
        }

        BubbleCrushBall switchBall = null;
        int num = 0;
        for (int k = 0; k < switchList.Count; ++k)
        {
            num += switchList[k].weights;
        }
        // Picks by walking cumulative weights: with weights 3 and 1, num is 4; a roll of 0 to 2
        // picks the first, a roll of 3 becomes 0 after subtracting 3 and picks the second.
        int randomNum = Random.Range(0, num);
        for (int k = 0; k < switchList.Count; ++k)
        {
            if (randomNum < switchList[k].weights)
            {
                switchBall = (BubbleCrushBall)switchList[k].ball;
                break;
            }
            else
            {
                randomNum -= switchList[k].weights;
            }
        }

        return switchBall;
    }

    /// <summary>
    /// Same weighted draw as the positive case, using m_NegativeBalls and NegativeSwitch.
    /// </summary>
    BubbleCrushBall GetEffectBallPrefabForNegative()
    {
        if (m_NegativeBalls == null || m_NegativeBalls.Length == 0)
        {
            return null;
        }

        if (NegativeSwitch == null)
        {
            return null;
        }

        List<GameEffectBallSwitch> switchList = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_NegativeBalls.Length; ++i)
        {
            if (m_NegativeBalls[i] == null)
            {
                continue;
            }
            if (i > NegativeSwitch.Length - 1)
            {
                break;
            }
            if (NegativeSwitch[i].weights <= 0)
            {
                continue;
            }
            NegativeSwitch[i].ball = m_NegativeBalls[i];
            switchList.Add(NegativeSwitch[i]);
        }

        if (switchList.Count <= 0)
        {
            return null;
        }

        BubbleCrushBall switchBall = null;
        int num = 0;
        for (int k = 0; k < switchList.Count; ++k)
        {
            num += switchList[k].weights;
        }
        int randomNum = Random.Range(0, num);
        for (int k = 0; k < switchList.Count; ++k)
        {
            if (randomNum < switchList[k].weights)
            {
                switchBall = (BubbleCrushBall)switchList[k].ball;
                break;
            }
            else
            {
                randomNum -= switchList[k].weights;
            }
        }
        return switchBall;
    }
}
