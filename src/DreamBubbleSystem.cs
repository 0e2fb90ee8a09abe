/*
 * Runs a timed bubble-popping stage. StartExecute loads the level row, fills a queue of upcoming
 * bubbles and starts a UI countdown that ends in Play. Bubbles move from setting into
 * m_ReadyKinds, then into m_CurrBalls when GetBall places them through the UI manager, and back to
 * ObjectPool when they break, time out or the stage ends. Update drives the stage clock, freeze
 * time, the shared spawn timer, effect bubbles and the end of score multipliers. The ball
 * callbacks update score, time and combo and, without a shared timer, schedule a delayed
 * replacement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DreamBubbleSystem : IGameStage
{
    public const float GAME_TIME = 60f;

    /// <summary>
    /// Size the ready queue is kept at: each GetBall removes one kind and draws one more.
    /// </summary>
    private const int READY_COUNT = 4;

	private const float PROPS_FREEZE_TIME = 15.0f;

	private const int DEFAULT_COUNT = 1;

    /// <summary>
    /// Combo steps beyond this count add no more score in GetScore.
    /// </summary>
    private const int MAX_COMBO_TIMES = 10;

    [SerializeField]
    private DreamBubbleSetting setting;

    [SerializeField]
    private Transform fixedTranParent;

    [SerializeField]
    private Transform camPathParent;

	[SerializeField]
	private UIPanel uiPnlCenter;

    private float m_CurrSec;
    /// <summary>
    /// One flag per EDreamBubblePropsType value, sized in StartExecute.
    /// </summary>
    private bool[] m_PropsFlag;

    /// <summary>
    /// Upcoming bubbles in spawn order; the UI is given the whole queue again after each change.
    /// </summary>
    private Queue<DreamBubbleKind> m_ReadyKinds;
    /// <summary>
    /// Bubbles now in play; OnBallDestroyed scores only balls found in this list.
    /// </summary>
    private List<DreamBubbleBall> m_CurrBalls;

    /// <summary>
    /// Consecutive score hits on the same ball Guid, minus one; m_LastDamageNumber holds the Guid
    /// of the previous score hit.
    /// </summary>
    private int m_CumulativeTimes;
    private int m_LastDamageNumber;

    /// <summary>
    /// Last camera path state, so Update switches the path and ball countdowns only when the state
    /// changes.
    /// </summary>
    private bool m_IsCamPathRunning;

	private float m_FreezeTime;

    /// <summary>
    /// Set when setting has a positive GenerationTime; bubbles then spawn on a timer instead of one
    /// for one.
    /// </summary>
    private bool m_PublicGeneration;
    /// <summary>
    /// Starts at zero, so with the shared timer the first playing frame spawns at once.
    /// </summary>
    private float m_GenerationTime;
    private int m_BreakCount;
    private int m_ComboCount;
    /// <summary>
    /// Highest single score-ball award, taken before the multiplier.
    /// </summary>
    private int m_SingleHighest;

    private UIAtlas m_CurrAtlas;
    private DreamBubbleLevel m_CurrLevelData;

    /// <summary>
    /// Seconds left on the current score multiplier; when it reaches zero, m_CurrMultiple goes back
    /// to 1.
    /// </summary>
    private float m_CurrMultipleTime;
    private float m_CurrMultiple = 1f;

	public override void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
    {
		base.StartExecute (onFinished, stageGuid, executeTimes);

		if (uiManager != null)
			uiManager.SetUIPanelCenter (uiPnlCenter);

        // Base start time, replaced by the level's time when level data is found.
        m_CurrSec = tmpTime;

        S_Stage_Tmp sData = GameDataDB.StageDB.GetData(stageGuid);
        if (sData != null)
        {
			// Stage levels start at 1 and the enum at 0; GetLevelData clamps anything out of
			// range.
			m_CurrLevelData = setting.GetLevelData((EGameStageLevel)(sData.Level - 1));
		}

		if (m_CurrLevelData != null) {
			m_CurrSec = m_CurrLevelData.time;
			m_EffectBallTimer = m_CurrLevelData.spacingFront;
			m_PositiveCount = m_CurrLevelData.positiveCount;
			m_NegativeCount = m_CurrLevelData.negativeCount;
            // The switches must be on setting because the positive and negative getters return
            // null while they are unset.
            setting.PositiveSwitch = m_CurrLevelData.PositiveSwitch;
            setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
		}

		if (uiManager != null)
			uiManager.SetCurrSec (m_CurrSec, m_CurrLevelData != null ? m_CurrLevelData.time : m_CurrSec);

		if (sData != null) {
			// Loaded before Ready, because every queued bubble receives this atlas.
			m_CurrAtlas = ResourceManager.Instance.GetUI(sData.BallAtlas);
		}

        Ready();

        // Read later by Play, after the countdown, to decide whether to place a first bubble.
        m_PublicGeneration = setting.GenerationTime > 0 ? true : false;    
        m_PropsFlag = new bool[System.Enum.GetNames(typeof(EDreamBubblePropsType)).Length];

        if (uiManager != null)
            uiManager.ReadyCountdown(new OnGameStart(Play), isFirst);
    }

    public override Transform GetFixedTranParent()
    {
        return fixedTranParent;
    }

    public override Transform GetCamPathParent()
    {
        return camPathParent;
    }

    public override void OnUseItem(int itemIndex)
    {

    }

    /// <summary>
    /// Stops play and freezes the path and balls before reporting a Quit result with the current
    /// score.
    /// </summary>
    public override void OnQuit()
    {
        isPlaying = false;
        CameraPathSwitch(false);
        BallsReciprocalSwitch(false);
        BallsOperaSwitch(false);

        ENUM_GameEvaluation result = ENUM_GameEvaluation.ENUM_GameEvaluation_Quit;
        if (onFinished != null)
        {
            onFinished(result, currScore, false, null);
        }
    }

    /// <summary>
    /// Besides the base pause, freezes ball input, the camera path and ball countdowns; Resume
    /// turns the same three back on.
    /// </summary>
    public override void Pause()
    {
        base.Pause();

        BallsOperaSwitch(false);
        CameraPathSwitch(false);
        BallsReciprocalSwitch(false);
    }

    public override void Resume()
    {
        base.Resume();

        BallsOperaSwitch(true);
        CameraPathSwitch(true);
        BallsReciprocalSwitch(true);
    }

    /// <summary>
    /// A setting of zero or less counts as 1, and a missing setting falls back to DEFAULT_COUNT.
    /// </summary>
    private int GenerationCount
    {
        get
        {
            if (setting != null)
            {
                if (setting.GenerationCount <= 0)
                    return 1;

                return setting.GenerationCount;
            }

            return DEFAULT_COUNT;
        }
    }

    protected override void Update() 
    {
        base.Update();

        if (!isPlaying)
            return;

        if (isPause)
            return;

        if (m_CurrSec <= 0.0f)
            TimeOut();

        // While frozen, the path and ball countdowns are switched off once, and balls do not count
        // down.
        if (m_FreezeTime > 0f)
        {
            if (m_IsCamPathRunning)
            {
                CameraPathSwitch(false);
                BallsReciprocalSwitch(false);
            }

            m_FreezeTime -= Time.deltaTime;
        }
        else
        {
            if (!m_IsCamPathRunning)
            {
                CameraPathSwitch(true);
                BallsReciprocalSwitch(true);
            }

            // Ball countdowns advance only on frames that are not frozen.
            CurrBallReciprocal();
        }

        if (m_CurrSec > 0)
            m_CurrSec -= Time.deltaTime;

        if (uiManager != null)
            uiManager.SetCurrSec(m_CurrSec, 0f);
        else
            SWDApplication.UniWarningDebug("未設置介面管理參照實例!");

        // Example: GenerationTime 2 and GenerationCount 3 place three bubbles every two seconds,
        // each taken from the ready queue.
        if (m_PublicGeneration) 
        {
            m_GenerationTime -= Time.deltaTime;            
            if (m_GenerationTime <= 0) {
                m_GenerationTime = setting.GenerationTime;
                for (int i = 0; i < GenerationCount; ++i)
                    GetBall();
            }
        }

		m_EffectBallTimer -= Time.deltaTime;
		// Effect bubbles need level data, which ExecuteEffect relies on. The spacing changes at
		// half the level time: with time 60, a timer that runs out at 40 seconds left restarts
		// with spacingFront, and one at 20 seconds left with spacingBehind.
		if (m_CurrLevelData != null && m_EffectBallTimer <= 0) {

			// check half time
			if (m_CurrSec > m_CurrLevelData.time * 0.5f)
			{
				m_EffectBallTimer = m_CurrLevelData.spacingFront;
			}
			else
			{
				m_EffectBallTimer = m_CurrLevelData.spacingBehind;
			}

			ArrangeEffectBall ();
		}

		if (m_CurrMultipleTime > 0.0f)
		{
			if (uiManager != null)
			{ 
			}

			// When the multiplier time runs out, scores go back to their unscaled value.
			m_CurrMultipleTime -= Time.deltaTime;
			if (m_CurrMultipleTime <= 0.0f)
			{
				if (uiManager != null)
				{ 
				}

				m_CurrMultiple = 1f;
			}
		}
    }

	/// <summary>
	/// Effect bubbles still to come this run, loaded from level data; m_EffectBallTimer counts down
	/// to the next one.
	/// </summary>
	private int m_PositiveCount = 0;
	private int m_NegativeCount = 0;
	private float m_EffectBallTimer = 0f;

	/// <summary>
	/// Picks positive or negative in proportion to what remains: with 3 positive and 1 negative
	/// left, a roll of 0 to 2 draws positive. The count drops even if no kind comes back. Effect
	/// bubbles skip the ready queue and get CreateNewData(1).
	/// </summary>
	private void ArrangeEffectBall()
	{
		if (m_PositiveCount <= 0 && m_NegativeCount <= 0)
			return;

		int random = UnityEngine.Random.Range (0, m_PositiveCount + m_NegativeCount);
		DreamBubbleKind kind = null;
        if (random < m_PositiveCount)
        {
            --m_PositiveCount;  
            kind = setting.GetRandomPositiveKind(m_CurrAtlas);
        }
		else
		{
            --m_NegativeCount;
            kind = setting.GetRandomNegativeKind(m_CurrAtlas);
        }			

		if (kind != null) {
			kind.Ball.delayTime = kind.GenerationTime;
			kind.Ball.onDamage = OnBallDestroyed;
			kind.Ball.onTimeOut = OnBallTimeOut;
			kind.Ball.OperaSwitch(true);
			kind.Ball.ReciprocalSwitch(m_IsCamPathRunning);
            kind.Ball.CreateNewData(1);
			m_CurrBalls.Add (kind.Ball);
			uiManager.SetBall(kind, m_IsCamPathRunning, m_StageType);
		}
	}
		
    /// <summary>
    /// When not playing, the path is forced off whatever sw says; the UI then pauses or plays the
    /// camera path to match.
    /// </summary>
    private void CameraPathSwitch(bool sw)
    {
        bool curSw = true;

        m_IsCamPathRunning = sw;
        if (!isPlaying)
            m_IsCamPathRunning = isPlaying;

        if (!m_IsCamPathRunning)
        {
            if (uiManager != null)
                uiManager.CamPathPause();
        }
        else if (m_IsCamPathRunning == curSw)
        {
            if (uiManager != null)
                uiManager.CamPathPlay();
        }
    }

    private void BallsOperaSwitch(bool sw)
    {
        if (m_CurrBalls != null)
        {
            for (int i = 0; i < m_CurrBalls.Count; ++i)
            {
                if (m_CurrBalls[i] != null)
                    m_CurrBalls[i].OperaSwitch(sw);
            }
        }
    }

    private void BallsReciprocalSwitch(bool sw)
    {
        if (m_CurrBalls != null)
        {
            for (int i = 0; i < m_CurrBalls.Count; ++i)
            {
                if (m_CurrBalls[i] != null)
                    m_CurrBalls[i].ReciprocalSwitch(sw);
            }
        }
    }

    /// <summary>
    /// Called from Update on every frame that is not frozen, to move each ball's own countdown
    /// forward.
    /// </summary>
    private void CurrBallReciprocal() 
    {
        if (m_CurrBalls == null)
            return;

        for (int i = 0; i < m_CurrBalls.Count; ++i)
        {
            if (m_CurrBalls[i] != null)
                m_CurrBalls[i].Reciprocal();
        }        
    }

    /// <summary>
    /// Fills the queue with READY_COUNT kinds, limited to the level's colorBallCount, or to all
    /// ordinary kinds when there is no level data. A failed draw logs a warning and leaves the
    /// queue short.
    /// </summary>
    private void Ready()
    {
         if (setting == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置實例!");
            return;
        }

        if (uiManager == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置實例!");
            return;
        }

        if (m_ReadyKinds == null)
            m_ReadyKinds = new Queue<DreamBubbleKind>();

		int count = int.MaxValue;
		if (m_CurrLevelData != null) {
			count = m_CurrLevelData.colorBallCount;
		}

        for (int i = 0; i < READY_COUNT; ++i)
        {
            DreamBubbleKind kind = setting.GetKind(count, m_CurrAtlas);
            if (kind != null)
            {
                m_ReadyKinds.Enqueue(kind);
                kind.Ball.CreateNewData(GetClickTimes());
            }
            else
                SWDApplication.UniWarningDebug("取得預備泡泡球失敗!");
        }

        uiManager.SetReadyPosition(m_ReadyKinds.ToArray());
    }

    /// <summary>
    /// Without the shared timer, play starts with DEFAULT_COUNT bubbles, and each later one
    /// replaces a bubble that left.
    /// </summary>
    private void Play()
    {
        if (!m_PublicGeneration)
            SetInitBall();

        isPlaying = true;
        if (uiManager != null)
            uiManager.SetAvatarActive(actName);
    }

    private void SetInitBall()
    {
        if (uiManager == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置介面管理參照!");
            return;
        }

        for (int i = 0; i < DEFAULT_COUNT; ++i)
        {
            GetBall();
        }

    }

    /// <summary>
    /// 當球被破壞時發送事件
    /// </summary>
    /// <param name="ball"></param>
    private void OnBallDestroyed(DreamBubbleBall ball)
    {
        // Breaks after time out or quit are ignored.
        if (!isPlaying)
            return;

        if (ball == null)
            return;

        // A ball not in the list, such as one already removed by a clear, is only sent back to the
        // pool.
        if (!m_CurrBalls.Contains(ball))
        {
            ball.transform.parent = null;
            ObjectPool.PutObject(ball.gameObject);
            return;
        }

        // Counts every scored break, whatever its type.
        ++ m_BreakCount;
        switch (ball.BallType)
        {
            case EDreamBubbleBallType.Score:
                {
                    AddScore(ball);                    
                }
                break;

            case EDreamBubbleBallType.Second:
                {
                    // 增加時間
                    m_CurrSec += ball.Second;
                }
                break;

            case EDreamBubbleBallType.Props:
                {
                    ExecuteEffect(ball);
                }
                break;
        }

        if (m_CurrBalls.Contains(ball))
            m_CurrBalls.Remove(ball);

        // The replacement waits for the ball's delayTime, copied from its kind's GenerationTime,
        // and runs on SWDApplication.instance. The coroutine skips spawning if play ended during
        // the wait.
        if (!m_PublicGeneration && isPlaying)
            SWDApplication.instance.StartCoroutine(GetBall(ball.delayTime));


        if (uiManager != null){
			uiManager.PlaySound(GameStageUIManager.ESoundType.Break);
            uiManager.CreateBreakEffect(ball.transform.position);
        }

        ball.transform.parent = null;
        ObjectPool.PutObject(ball.gameObject);
    }

    /// <summary>
    /// 增加分數
    /// </summary>
    /// <param name="ball"></param>
    private void AddScore(DreamBubbleBall ball)
    {
        // Repeat hits on the same Guid grow the combo and any other Guid resets it; m_ComboCount
        // keeps the longest streak as a hit count.
        if (ball.Guid == m_LastDamageNumber)
        {
            ++m_CumulativeTimes;
        }
        else
        {
            m_CumulativeTimes = 0;
        }
        m_LastDamageNumber = ball.Guid;

        int score = GetScore();
        if (m_CumulativeTimes + 1 > m_ComboCount)
            m_ComboCount = m_CumulativeTimes + 1;
       
        if (score > m_SingleHighest)
            m_SingleHighest = score;

		// The multiplier is applied after the single-hit record is taken, and the total never
		// drops below zero.
		score = (int)(score * m_CurrMultiple);
        currScore += score;
        currScore = Mathf.Max(currScore, 0);

        if (uiManager != null)
            uiManager.CreateScoreEffect(ball.transform.position, score, m_CumulativeTimes + 1, false);
    }

    /// <summary>
    /// The combo c is capped at MAX_COMBO_TIMES and the result rounded up. Activity stages use 100
    /// + 10c, so c=3 gives 130 and c of 10 or more gives 200. Otherwise, with baseScore 20,
    /// Floating 100 and c=2, the score is 20 × 110 / 100 = 22.
    /// </summary>
    private int GetScore()
    {
        if (GameStageSystem.isActivityStage)
        {
            return Mathf.CeilToInt(100.0f * (100 + 10.0f * Mathf.Min(m_CumulativeTimes, MAX_COMBO_TIMES)) / 100.0f);
        }
        return Mathf.CeilToInt(baseScore * (setting.Floating + 5.0f * Mathf.Min(m_CumulativeTimes, MAX_COMBO_TIMES)) / 100.0f);
    }

    /// <summary>
    /// Reads m_CurrLevelData without checking it; effect bubbles only spawn when it is set.
    /// </summary>
    private void ExecuteEffect(DreamBubbleBall ball)
    {
        if (ball == null)
            return;

        int score = 0;
        switch (ball.effectType)
        {
            case EGameEffectType.Posttive_1_AddSec:
                m_CurrSec += m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Posttive_2_AddScore:
                score = baseScore + m_CurrLevelData.effectAddLessScore;
                break;
            case EGameEffectType.Posttive_3_ScoreDouble:
                m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                m_CurrMultiple = m_CurrLevelData.effectMultiple;

			 	// 建立得分動畫
				if (uiManager != null)
				{ 
					uiManager.CreateEffectBallMove(EGameEffectType.Posttive_3_ScoreDouble, ball.transform.position, m_CurrLevelData.effectMultipleTime);
				}
                break;
            case EGameEffectType.Posttive_4_Clear:
                score = ClearAllBall(true, ball);
                break;
            case EGameEffectType.Negative_1_LessSec:
                m_CurrSec -= m_CurrLevelData.effectAddLessTime;
                break;
            case EGameEffectType.Negative_2_LessScore:
                score = -(baseScore + m_CurrLevelData.effectAddLessScore);
                break;
            case EGameEffectType.Negative_3_ScoreHalf:
   				m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
				// Dividing makes this the inverse of the positive multiplier: an effectMultiple of
				// 2 gives 0.5.
				m_CurrMultiple = 1f / m_CurrLevelData.effectMultiple;

				// 建立得分動畫
				if (uiManager != null)
				{ 
					uiManager.CreateEffectBallMove(EGameEffectType.Negative_3_ScoreHalf, ball.transform.position, m_CurrLevelData.effectMultipleTime);
				}
                break;
            case EGameEffectType.Negative_4_Clear:
                score = ClearAllBall(false, ball);
                break;
        }

        // The current multiplier also scales penalties, so a negative award during doubling costs
        // twice as much.
        score = (int)(score * m_CurrMultiple);
        currScore += score;
        currScore = Mathf.Max(currScore, 0);
        if (score != 0 && uiManager != null)
            uiManager.CreateScoreEffect(ball.transform.position, score, 1, false);
    }

    /// <summary>
    /// Sends every other ball in play to the pool and empties the list, so the caller's later
    /// Remove finds nothing and no replacement is scheduled for the cleared balls. Only a positive
    /// clear pays: baseScore per score ball. Example: 5 other balls with 3 score balls and
    /// baseScore 20 give 60 before the multiplier.
    /// </summary>
    private int ClearAllBall(bool getScore, DreamBubbleBall ball)
    {
        if (m_CurrBalls == null)
            return 0;

        int count = 0;
        for (int i = 0; i < m_CurrBalls.Count; ++i)
        {
            if (m_CurrBalls[i] == null)
                continue;

            if (m_CurrBalls[i] == ball)
                continue;

            if (m_CurrBalls[i].BallType == EDreamBubbleBallType.Score)
                count++;

            uiManager.CreateBreakEffect(m_CurrBalls[i].transform.position);
            m_CurrBalls[i].transform.parent = null;
            ObjectPool.PutObject(m_CurrBalls[i].gameObject);
        }

        m_CurrBalls.Clear();
        return getScore ? count * baseScore : 0;
    }

    /// <summary>
    /// Halts play and freezes the camera and balls, without pooling balls or reporting a result.
    /// </summary>
    private void Pass()
    {
        isPlaying = false;
        CameraPathSwitch(false);
        BallsReciprocalSwitch(false);
        BallsOperaSwitch(false);
    }

    /// <summary>
    /// Returns active and queued bubbles to the pool, then puts the UI into its time-out state and
    /// hands OnGameFinished to GameFinished.
    /// </summary>
    protected override void TimeOut()
    {
        isPlaying = false;
        CameraPathSwitch(false);
        BallsReciprocalSwitch(false);
        BallsOperaSwitch(false);

        if (m_CurrBalls != null)
        {
            for (int i = 0; i < m_CurrBalls.Count; ++i)
            {
                if (m_CurrBalls[i] != null)
                {
                    m_CurrBalls[i].transform.parent = null;
                    ObjectPool.PutObject(m_CurrBalls[i].gameObject);
                }
            }
        }

        if (m_ReadyKinds != null)
        {
            while (m_ReadyKinds.Count > 0)
            {
                DreamBubbleKind kind = m_ReadyKinds.Dequeue();
                if (kind != null)
                    ObjectPool.PutObject(kind.Ball.gameObject);
            }
        }

        if (uiManager != null)
        {
            uiManager.isTimeOut = true;
            uiManager.TimeOutMaskSwitch(true);
            uiManager.SetAvatarActive(idleName);
            uiManager.GameFinished(OnGameFinished);
        }
    }

    /// <summary>
    /// 當球逾時時發送遺件
    /// </summary>
    /// <param name="ball"></param>
    private void OnBallTimeOut(DreamBubbleBall ball)
    {
        // A timeout scores nothing and plays no effect. The replacement is scheduled even after
        // play has ended, but the coroutine checks isPlaying after its wait.
        if (ball == null)
            return;

        if (m_CurrBalls.Contains(ball))
            m_CurrBalls.Remove(ball);

        if (!m_PublicGeneration)
            SWDApplication.instance.StartCoroutine(GetBall(ball.delayTime));

        ball.transform.parent = null;
        ObjectPool.PutObject(ball.gameObject);
    }

    /// <summary>
    /// isPlaying is checked only after the wait, so a stage that ended during the delay gets no new
    /// ball.
    /// </summary>
    IEnumerator GetBall(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        if (!isPlaying)
            yield break;

        GetBall();
    }

    /// <summary>
    /// Dequeue throws on an empty queue, so the queue must hold a kind. The front kind is placed
    /// and one new kind is drawn to refill the queue; if that draw fails, the queue stays one short
    /// and later calls log a warning.
    /// </summary>
    private void GetBall()
    {
        if (m_ReadyKinds == null)
        {
            SWDApplication.UniWarningDebug("趕快創建隊列!");
            return;
        }

        if (m_ReadyKinds.Count < READY_COUNT)
        {
            SWDApplication.UniWarningDebug("趕快補滿隊列!");
        }

        if (m_CurrBalls == null)
            m_CurrBalls = new List<DreamBubbleBall>();

        DreamBubbleKind kindOther = m_ReadyKinds.Dequeue();
        kindOther.Ball.delayTime = kindOther.GenerationTime;
        kindOther.Ball.onDamage = OnBallDestroyed;
        kindOther.Ball.onTimeOut = OnBallTimeOut;
        kindOther.Ball.OperaSwitch(true);
        kindOther.Ball.ReciprocalSwitch(m_IsCamPathRunning);
        m_CurrBalls.Add(kindOther.Ball);

        if (uiManager != null)
            uiManager.SetBall(kindOther, m_IsCamPathRunning, m_StageType);

        int count = int.MaxValue;
        if (m_CurrLevelData != null)
        {
            count = m_CurrLevelData.colorBallCount;
        }

        DreamBubbleKind kind = setting.GetKind(count, m_CurrAtlas);
        if (kind == null || kind.Ball == null)
            return;

        kind.Ball.CreateNewData(GetClickTimes());
        m_ReadyKinds.Enqueue(kind);

        if (uiManager != null)
            uiManager.SetReadyPosition(m_ReadyKinds.ToArray());
    }

    /// <summary>
    /// Camera paths of the current level, or null before level data is loaded.
    /// </summary>
    public CameraPathBezierAnimator[] GatAllCamPath()
    {
        if (m_CurrLevelData == null)
            return null;

        return m_CurrLevelData.camPaths;
    }

    /// <summary>
    /// Weighted pick of a click count, skipping null entries and those with zero times or weight.
    /// Example: (1, weight 6), (2, weight 3), (3, weight 1) total 10; a roll of 0 to 5 gives 1, 6
    /// to 8 gives 2, and 9 gives 3. With nothing usable, it returns 1.
    /// </summary>
    private int GetClickTimes()
    {
        if (m_CurrLevelData == null)
            return 1;

        if (m_CurrLevelData.timesWeights == null || m_CurrLevelData.timesWeights.Length == 0)
            return 1;

        int max = 0;
        List<DreamBubbleTimes> levelData = new List<DreamBubbleTimes>();
        for (int i = 0; i < m_CurrLevelData.timesWeights.Length; ++i)
        {
            if (m_CurrLevelData.timesWeights[i] == null)
                continue;

            if (m_CurrLevelData.timesWeights[i].times == 0)
                continue;

            if (m_CurrLevelData.timesWeights[i].weights == 0)
                continue;

            max += m_CurrLevelData.timesWeights[i].weights;
            levelData.Add(m_CurrLevelData.timesWeights[i]);
        }

        int random = UnityEngine.Random.Range(0, max);
        for (int i = 0; i < levelData.Count; ++i)
        {
            if (random < levelData[i].weights)
                return levelData[i].times;
            random -= levelData[i].weights;
        }

        return 1;
    }

    /// <summary>
    /// The level's range width, clamped to 1 to 7, or 7 when there is no level data; GetHeight does
    /// the same within 1 to 5.
    /// </summary>
    public int GetWidth()
    {
        if (m_CurrLevelData != null)
        {
            return Mathf.Clamp(m_CurrLevelData.rangeWidth, 1, 7);
        }
        return 7;
    }

    public int GetHeight()
    {
        if (m_CurrLevelData != null)
        {
            return Mathf.Clamp(m_CurrLevelData.rangeHeight, 1, 5);
        }
        return 5;
    }
}
