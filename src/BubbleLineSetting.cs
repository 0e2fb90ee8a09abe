/*
 * Holds the Inspector-assigned ball prefabs and level list, and turns requests into new ball
 * instances. GetBallRandom picks a prefab by kind: either a random color ball or a weighted pick
 * among positive or negative effect balls. When that yields nothing it falls back to a random
 * color ball, then instantiates the prefab and applies the given atlas. Effect picks pair each
 * prefab with the switch of the same index in PositiveSwitch or NegativeSwitch, which must be
 * assigned from outside before effect balls can appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("GameStage/BubbleLineSetting")]
public class BubbleLineSetting : MonoBehaviour
{
    [SerializeField]
    private BubbleLineBall[] m_ColorBalls;
    [SerializeField]
    private BubbleLineBall[] m_PositiveBalls;
    [SerializeField]

    private BubbleLineBall[] m_NegativeBalls;

    [SerializeField]
    private BubbleLineLevel[] m_Levels;

    [SerializeField]
    private float floating = 1;

    public float Floating
    {
        get { return floating; }
    }

    public GameEffectBallSwitch[] PositiveSwitch { get; set; }

    public GameEffectBallSwitch[] NegativeSwitch { get; set; }

    /// <summary>
    /// 取指定关卡
    /// </summary>
    public BubbleLineLevel GetLevelData(EGameStageLevel level)
    {
        if (m_Levels == null || m_Levels.Length == 0)
        {
            return null;
        }
        // Out-of-range levels are clamped, not rejected: with 3 levels, a level value of 7 returns
        // the third and a negative value the first.
        int index = (int)level;
        index = Mathf.Clamp(index, 0, m_Levels.Length - 1);
        return m_Levels[index];
    }

    /// <summary>
    /// 获取随机小球
    /// </summary>
    public BubbleLineBall GetBallRandom(EBubbleCrushKind kind, int kindCount, List<int> excludes = null, UIAtlas _atlas = null)
    {
        BubbleLineBall prefab = null;
        switch (kind)
        {
            case EBubbleCrushKind.ColorBall:
                prefab = this.GetColorBallPrefabRandom(kindCount, excludes); ;
                break;
            case EBubbleCrushKind.P_EffectVall:
                prefab = this.GetEffectBallPrefabForPositive();
                break;
            case EBubbleCrushKind.N_EffectVall:
                prefab = this.GetEffectBallPrefabForNegative();
                break;
        }

        // Covers both a kind the switch does not handle and an effect pick that found no usable
        // prefab.
        if (prefab == null)
        {
            prefab = this.GetColorBallPrefabRandom(kindCount, excludes);
        }

        if (prefab == null)
        {
            return null;
        }
        // A new instance of the prefab is created and returned, with the given atlas passed on
        // unchanged.
        BubbleLineBall slicon = UnityEngine.Object.Instantiate(prefab) as BubbleLineBall;
        if (slicon == null)
        {
            return null;
        }
        slicon.SetAtlas(_atlas);
        return slicon;
    }

    // pickup a random effect ball from the array
    private BubbleLineBall GetEffectBallPrefabRandom(UIAtlas _atlas = null)
    {
        // Pools positive and negative switches, each paired with the prefab of the same index, and
        // keeps zero weights.
        List<GameEffectBallSwitch> list = new List<GameEffectBallSwitch>();

        if (this.PositiveSwitch != null)
        {
            for (int i = 0; i < this.PositiveSwitch.Length; i++)
            {
                if (this.PositiveSwitch[i] == null)
                {
                    continue;
                }
                if (this.PositiveSwitch[i].weights >= 0)
                {
                    this.PositiveSwitch[i].ball = m_PositiveBalls[i];
                    list.Add(this.PositiveSwitch[i]);
                }
            }
        }

        if (this.NegativeSwitch != null)
        {
            for (int i = 0; i < this.NegativeSwitch.Length; i++)
            {
                if (this.NegativeSwitch[i] == null)
                {
                    continue;
                }
                if (this.NegativeSwitch[i].weights >= 0)
                {
                    this.NegativeSwitch[i].ball = m_NegativeBalls[i];
                    list.Add(this.NegativeSwitch[i]);
                }
            }
        }


        int weightTotal = 0;

        for (int i = 0; i < list.Count; i++)
        {
            weightTotal += list[i].weights;
        }

        // Cumulative-weight pick: with weights 2, 5 and 3 the total is 10. A draw of 6 fails the
        // first entry, drops to 4, and selects the second since 4 < 5. Zero-weight entries are
        // never chosen, and a total of 0 yields null.
        int randomNumber = UnityEngine.Random.Range(0, weightTotal);

        for (int i = 0; i < list.Count; ++i)
        {
            if (randomNumber < list[i].weights)
            {
                BubbleLineBall slicon = (BubbleLineBall)list[i].ball;
                return slicon;
            }
            else
            {
                randomNumber -= list[i].weights;
            }
        }
        return null;
    }

    // pickup a random color ball from the array
    private BubbleLineBall GetColorBallPrefabRandom(int kindCount, List<int> excludes = null)
    {
        if (m_ColorBalls == null)
        {
            return null;
        }
        int maxDepth = 0;
        while (true)
        {
            // Limits the draw to the first kindCount prefabs, clamped between 1 and the array
            // length, so 5 with 3 prefabs becomes 3.
            kindCount = UnityEngine.Mathf.Min(kindCount, m_ColorBalls.Length);
            kindCount = UnityEngine.Mathf.Max(kindCount, 1);
            int index = UnityEngine.Random.Range(0, kindCount);
            if (m_ColorBalls[index] != null)
            {
                if (excludes == null)
                {
                    return m_ColorBalls[index];
                }
                bool isExcluded = false;
                // A prefab is rejected when its Number appears in excludes.
                for (int i = 0; i < excludes.Count; i++)
                {
                    if (excludes[i] == m_ColorBalls[index].Number)
                    {
                        isExcluded = true;
                    }
                }
                if (!isExcluded)
                {
                    return m_ColorBalls[index];
                }
            }
            maxDepth++;
            // Gives up after more than three failed draws per prefab: with 4 prefabs, the 13th
            // null or excluded draw ends the loop and null is returned.
            if (maxDepth > m_ColorBalls.Length * 3)
            {
                break;
            }
        }
        return null;
    }

    // pickup a random positive effect ball from the array
    private BubbleLineBall GetEffectBallPrefabForPositive()
    {
        // Returns null until PositiveSwitch has been assigned.
        if (m_PositiveBalls == null || m_PositiveBalls.Length == 0)
        {
            return null;
        }

        if (PositiveSwitch == null)
        {
            return null;
        }

        List<GameEffectBallSwitch> list = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_PositiveBalls.Length; i++)
        {
            if (m_PositiveBalls[i] == null)
            {
                continue;
            }
            // Prefabs past the last switch are ignored, as are null prefabs and switches with zero
            // or negative weight.
            if (i > this.PositiveSwitch.Length - 1)
            {
                break;
            }
            if (this.PositiveSwitch[i].weights <= 0)
            {
                continue;
            }

            // Writes into the shared switch object, so the pairing persists after this call.
            this.PositiveSwitch[i].ball = m_PositiveBalls[i];
            list.Add(this.PositiveSwitch[i]);
        }
        if (list.Count <= 0)
        {
            return null;
        }

        BubbleLineBall result = null;

        int weightTotal = 0;

        for (int i = 0; i < list.Count; i++)
        {
            weightTotal += list[i].weights;
        }

        // Same cumulative walk as above; the list is non-empty and every weight is positive, so a
        // result is always found.
        int randomNumber = UnityEngine.Random.Range(0, weightTotal);

        for (int i = 0; i < list.Count; ++i)
        {
            if (randomNumber < list[i].weights)
            {
                result = (BubbleLineBall)list[i].ball;
                break;
            }
            else
            {
                randomNumber -= list[i].weights;
            }
        }

        return result;
    }

    // pickup a random negative effect ball from the array
    private BubbleLineBall GetEffectBallPrefabForNegative()
    {
        if (m_NegativeBalls == null || m_NegativeBalls.Length == 0)
        {
            return null;
        }

        // Mirrors the positive picker, using m_NegativeBalls with NegativeSwitch.
        if (NegativeSwitch == null)
        {
            return null;
        }

        List<GameEffectBallSwitch> list = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_NegativeBalls.Length; i++)
        {
            if (m_NegativeBalls[i] == null)
            {
                continue;
            }
            if (i > this.NegativeSwitch.Length - 1)
            {
                break;
            }
            if (this.NegativeSwitch[i].weights <= 0)
            {
                continue;
            }

            this.NegativeSwitch[i].ball = m_NegativeBalls[i];
            list.Add(this.NegativeSwitch[i]);
        }
        if (list.Count <= 0)
        {
            return null;
        }

        BubbleLineBall result = null;

        int weightTotal = 0;

        for (int i = 0; i < list.Count; i++)
        {
            weightTotal += list[i].weights;
        }

        int randomNumber = UnityEngine.Random.Range(0, weightTotal);

        for (int i = 0; i < list.Count; ++i)
        {
            if (randomNumber < list[i].weights)
            {
                result = (BubbleLineBall)list[i].ball;
                break;
            }
            else
            {
                randomNumber -= list[i].weights;
            }
        }

        return result;
    }
}
