/*
 * Holds the inspector-set bubble kinds and level table for the bubble stage, and hands out fresh
 * kinds at random. Awake makes an object pool for each score-type ball prefab in ballKinds.
 * OnDisable unloads the same pools by name, so the DreamBubbleKind constructor can draw pooled
 * objects while the component is enabled. GetKind picks evenly among the first N ordinary kinds.
 * The positive and negative getters make a weighted pick using switch arrays that the stage
 * assigns from level data before calling them. Every getter returns a new DreamBubbleKind with its
 * own ball object, never the configured entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameStage/DreamBubbleSetting")]
public class DreamBubbleSetting : MonoBehaviour
{
    /// <summary>
    /// Number of balls spawned each time the shared generation timer fires; the stage treats zero
    /// or less as 1.
    /// </summary>
    [SerializeField]
    private int generationCount = 1;
    public int GenerationCount
    {
        get
        {
            return generationCount;
        }
    }

    [SerializeField]
    private EDreamBubblePathType pathType;

    /// <summary>
    /// A value above zero makes the stage spawn balls on this timer instead of replacing each ball
    /// as it leaves.
    /// </summary>
    [SerializeField]
    private float generationTime;
    public float GenerationTime
    {
        get
        {
            return generationTime;
        }
    }

    /// <summary>
    /// Ordinary kinds; GetRandomKind only draws from a prefix of this array, so the order decides
    /// which kinds appear when a level's colorBallCount is low.
    /// </summary>
    [SerializeField]
    private DreamBubbleKind[] ballKinds;

    [SerializeField]
	private DreamBubbleKind[] m_PositiveKinds;
    /// <summary>
    /// Weights matched to m_PositiveKinds by index and assigned by the stage from level data; the
    /// getter writes each matched kind back into its switch.
    /// </summary>
    public GameEffectBallSwitch[] PositiveSwitch { get; set; }

    [SerializeField]
	private DreamBubbleKind[] m_NegativeKinds;
    public GameEffectBallSwitch[] NegativeSwitch { get; set; }

    /// <summary>
    /// Base percentage in the normal score formula; at the default 100, a hit with no combo scores
    /// exactly baseScore.
    /// </summary>
    [SerializeField]
	private float floating = 100f;

	/// <summary>
	/// Indexed by level enum value; GetLevelData clamps out-of-range levels to the ends.
	/// </summary>
	[SerializeField]
	private DreamBubbleLevel[] m_Levels;

    void Awake()
    {
        if (ballKinds != null)
        {
            for (int i = 0; i < ballKinds.Length; i++)
            {
                if (ballKinds[i] == null)
                    continue;

                if (ballKinds[i].Ball == null)
                    continue;

                if (ballKinds[i].Ball.BallType != EDreamBubbleBallType.Score)
                    continue;

                // 顔色球做物件池
                string name = ballKinds[i].Ball.name;
                // The pool key is the prefab name, the same key the DreamBubbleKind constructor
                // and OnDisable use.
                GameObject go = Instantiate(ballKinds[i].Ball.gameObject) as GameObject;
                ObjectPool.NewObjectPool(name, go, 5, 15);
            }
        }
    }

    void OnDisable()
    {
        if (ballKinds != null)
        {
            for (int i = 0; i < ballKinds.Length; i++)
            {
                if (ballKinds[i] == null)
                    continue;

                if (ballKinds[i].Ball == null)
                    continue;

                if (ballKinds[i].Ball.BallType != EDreamBubbleBallType.Score)
                    continue;

                // Unloads by the same name Awake used, for the same score-type entries only.
                string name = ballKinds[i].Ball.name;
                ObjectPool.Unload(name);
            }
        }
    }
    
	/// <summary>
	/// The atlas goes into the new kind's ball. A failed draw, whether from an empty array or a
	/// null entry, logs a warning and returns null.
	/// </summary>
	public DreamBubbleKind GetKind(int kindCount, UIAtlas _atlas = null)
    {
        DreamBubbleKind kind = GetRandomKind(kindCount);
        if (kind == null)
        {
            SWDApplication.UniWarningDebug("Warning:隨機取失敗!");
            return null;
        }

		DreamBubbleKind result = new DreamBubbleKind (kind.Ball, kind.PathType, kind.CamPath, kind.PositionTrans, kind.GenerationTime,_atlas);
		return result;
    }

    /// <summary>
    /// kindCount is clamped to 1..Length and the index drawn from 0..kindCount-1, because integer
    /// Random.Range excludes its maximum. Example: with 6 kinds, kindCount 3 gives indices 0 to 2,
    /// int.MaxValue gives all 6, and 0 gives only index 0.
    /// </summary>
    private DreamBubbleKind GetRandomKind(int kindCount)
    {
        if (ballKinds == null || ballKinds.Length == 0)
            return null;

        kindCount = Mathf.Min(kindCount, ballKinds.Length);
        kindCount = Mathf.Max(kindCount, 1);
        return ballKinds[UnityEngine.Random.Range(0, kindCount)];
    }

	public float Floating
	{
		get{
			return floating;
		}
	}

	/// <summary>
	/// With 3 entries, a level value of 5 returns the last entry and -1 returns the first.
	/// </summary>
	public DreamBubbleLevel GetLevelData(EGameStageLevel level)
	{
		if (m_Levels == null || m_Levels.Length == 0)
			return null;
		
		int index = ((int)level);
		index = Mathf.Clamp (index, 0, m_Levels.Length - 1);
		return m_Levels[index];
	}
    
    /// <summary>
    /// A kind takes part only if it and its switch are non-null and the weight is positive. The
    /// loop stops at the end of the shorter switch array. Example: weights 3 and 1 give a total of
    /// 4; a roll of 0 to 2 picks the first kind and 3 picks the second.
    /// </summary>
    public DreamBubbleKind GetRandomPositiveKind(UIAtlas uiAt = null)
    {
        if (m_PositiveKinds == null || m_PositiveKinds.Length == 0)
            return null;

        if (PositiveSwitch == null)
            return null;

        List<GameEffectBallSwitch> switches = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_PositiveKinds.Length; ++i)
        {
            if (m_PositiveKinds[i] == null)
                continue;

            if (i > PositiveSwitch.Length - 1)
                break;

            if (PositiveSwitch[i] == null)
                continue;

            if (PositiveSwitch[i].weights <= 0)
                continue;

            PositiveSwitch[i].kind = m_PositiveKinds[i];
            switches.Add(PositiveSwitch[i]);
        }

        if (switches.Count <= 0)
            return null;

        int totalWeight = 0;
        for (int i = 0; i < switches.Count; ++i)
            totalWeight += switches[i].weights;

        DreamBubbleKind kind = null;
        int random = UnityEngine.Random.Range(0, totalWeight);
        for (int i = 0; i < switches.Count; ++i)
        {
            if (random < switches[i].weights)
            {
                kind = switches[i].kind;
                break;
            }
            random -= switches[i].weights;
        }

        if (kind == null)
            return null;

        return new DreamBubbleKind(kind.Ball, kind.PathType, kind.CamPath, kind.PositionTrans, kind.GenerationTime, uiAt);
    }

    /// <summary>
    /// Same weighted pick as GetRandomPositiveKind, over the negative kinds and NegativeSwitch.
    /// </summary>
    public DreamBubbleKind GetRandomNegativeKind(UIAtlas uiAt = null)
    {
        if (m_NegativeKinds == null || m_NegativeKinds.Length == 0)
            return null;

        if (NegativeSwitch == null)
            return null;

        List<GameEffectBallSwitch> switches = new List<GameEffectBallSwitch>();
        for (int i = 0; i < m_NegativeKinds.Length; ++i)
        {
            if (m_NegativeKinds[i] == null)
                continue;

            if (i > NegativeSwitch.Length - 1)
                break;

            if (NegativeSwitch[i] == null)
                continue;

            if (NegativeSwitch[i].weights <= 0)
                continue;

            NegativeSwitch[i].kind = m_NegativeKinds[i];
            switches.Add(NegativeSwitch[i]);
        }

        if (switches.Count <= 0)
            return null;

        int totalWeight = 0;
        for (int i = 0; i < switches.Count; ++i)
            totalWeight += switches[i].weights;

        DreamBubbleKind kind = null;
        int random = UnityEngine.Random.Range(0, totalWeight);
        for (int i = 0; i < switches.Count; ++i)
        {
            if (random < switches[i].weights)
            {
                kind = switches[i].kind;
                break;
            }
            random -= switches[i].weights;
        }

        if (kind == null)
            return null;

        return new DreamBubbleKind(kind.Ball, kind.PathType, kind.CamPath, kind.PositionTrans, kind.GenerationTime, uiAt);
    }
}

[Serializable]
public class DreamBubbleKind
{
	/// <summary>
	/// Takes a pooled object named after the prefab, or instantiates the prefab when the pool gives
	/// none, so each kind owns its own ball. With a null ball every field stays at its default and
	/// Ball is null.
	/// </summary>
	public DreamBubbleKind(DreamBubbleBall ball, EDreamBubblePathType pathType, CameraPathBezierAnimator camPath, Transform positionTrans,float generationTime,UIAtlas _atlas)
    {
        if (ball == null)
            return;

        GameObject go = ObjectPool.GetObject(ball.name, false);
        if (go == null)
            go = UnityEngine.Object.Instantiate(ball.gameObject) as GameObject;

        DreamBubbleBall tmpBall = go.GetComponent<DreamBubbleBall>();
        if (tmpBall != null) {
			tmpBall.SetAtlas(_atlas);
		}
        this.ball = tmpBall;
        this.pathType = pathType;
        this.camPath = camPath;
        this.positionTrans = positionTrans;
        this.generationTime = generationTime;
    }

    [SerializeField]
    private DreamBubbleBall ball;
    public DreamBubbleBall Ball
    {
        get
        {
            return ball;
        }
    }

    [SerializeField]
    private EDreamBubblePathType pathType;
    public EDreamBubblePathType PathType
    {
        get
        {
            return pathType;
        }
    }

    [SerializeField]
    private CameraPathBezierAnimator camPath;
    public CameraPathBezierAnimator CamPath
    {
        get
        {
            return camPath;
        }
    }

    [SerializeField]
    private Transform positionTrans;
    public Transform PositionTrans
    {
        get
        {
            return positionTrans;
        }
    }

    [SerializeField]
    private float generationTime;
    public float GenerationTime
    {
        get
        {
            return generationTime;
        }
    }
}
