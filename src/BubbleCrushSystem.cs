/*
 * Runs one match-three stage on a grid of columns of balls. StartExecute reads the stage and level
 * data, builds the columns and their starting balls, and hands Play to the UI countdown, which
 * turns input on. A first click picks a ball and a second click swaps it with another, followed by
 * a timed chain that marks runs of three or more equal colour balls, removes them, refills the
 * columns and checks again until nothing bursts. The first burst of a move spends one move, and a
 * swap that bursts nothing is swapped back for free. When a cascade ends its combo is scored, a
 * column round step runs and its own cascade is scored, then play resumes or the stage times out,
 * with per-move counters shared in fields across these delayed calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Its timed steps are chained with Invoke by method name, so ExeCheckBurst, StartOpera,
/// DestroyBalls and ReplenishBalls must keep their names or the chain stops without a compile
/// error.
/// </summary>
public class BubbleCrushSystem : IGameStage
{
    /// <summary>
    /// Level table and ball source; StartExecute also writes the current level's positive and
    /// negative switches into it, replacing values from any earlier level.
    /// </summary>
    [SerializeField]
    private BubbleCrushSetting setting = null;

	/// <summary>
	/// Moves left. Lowered once per successful swap in ExeCheckBurst, raised by AddAP balls in
	/// matched runs, and compared with zero only after a move's whole cascade and round step are
	/// done.
	/// </summary>
	private int m_MoveTimes;
	/// <summary>
	/// One column per grid x position; each entry's columnIndex equals its array index, which
	/// ReplaceEffectBall relies on when it maps a column index back to an entry.
	/// </summary>
	private BubbleCrushColumn[] m_AllColumns;
    
    //选择的泡泡
    private BubbleCrushBall m_ChoosedBall;

    //当前UI的颜色图谱
    private UIAtlas m_CurrAtlas;

    //当前关卡数据
    private BubbleCrushLevel m_CurrLevelData;
    /// <summary>
    /// Starting effect balls picked by SetInitEffectBallData and passed to every column in Ready;
    /// stays null when no level data is found.
    /// </summary>
    private List<InitEffectCrushBallData> m_InitEffectBalls { get; set; }

    private const int MOVE_TIMES = 60;
    /// <summary>
    /// Level data is looked up with the stage's Level minus one, so Level 1 maps to the first
    /// EGameStageLevel value. Ready runs only after the effect-ball list and atlas are set, since
    /// it hands the list to each column and GetBallRandom draws with the atlas.
    /// </summary>
    public override void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
    {
        base.StartExecute(onFinished, stageGuid, executeTimes);
        // Starts from the inherited tmpTime and is replaced by the level's step count when level
        // data is found.
        m_MoveTimes = tmpTime;

		var d = GameDataDB.StageDB.GetData(stageGuid);
        if (d != null)
        {
            m_CurrLevelData = setting.GetLevelData((EGameStageLevel)(d.Level-1));
        }

        if (m_CurrLevelData != null)
        {
            //步数
            m_MoveTimes = m_CurrLevelData.step;

            // Needs m_CurrLevelData, since it reads the effect counts and grid size from it, and
            // must come before Ready, which places these balls.
            SetInitEffectBallData();
            setting.PositiveSwitch = m_CurrLevelData.PositiveSwitch;
            setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
        }

        if (uiManager != null)
            uiManager.SetCurrTimes(m_MoveTimes, m_CurrLevelData.step);

        if (d != null)
        {
            // The ball atlas comes from the stage record rather than the level data.
            m_CurrAtlas = ResourceManager.Instance.GetUI(d.BallAtlas);   
        }

        Ready();

        if (uiManager != null)
            uiManager.ReadyCountdown(Play, this.isFirst);
    }

    public override Transform GetFixedTranParent()
    {
        return null;
    }

    public override Transform GetCamPathParent()
    {
        return null;
    }

    public  override void OnUseItem(int itemIndex)
    {
        
    }

    /// <summary>
    /// Reports a Quit evaluation with the score so far to the stage callback, if one was given.
    /// </summary>
    public override void OnQuit()
    {
        var eval = ENUM_GameEvaluation.ENUM_GameEvaluation_Quit;
        if (onFinished != null)
            onFinished(eval, currScore, false, null);
    }

	/// <summary>
	/// Builds an empty parent under the UI's column root, then one column object per grid column on
	/// a 105-unit pitch centred on that parent. Without level data the width here falls back to 1,
	/// while GetWidth would give 7.
	/// </summary>
	private void Ready()
	{
        int width = 0;

        if (m_CurrLevelData != null)
        {
            width = GetWidth();
        }

        width = Mathf.Max(1, width);

		m_AllColumns = new BubbleCrushColumn[width];
        
		var ballParent = new GameObject("BallParent").transform;
		ballParent.parent = uiManager.GetColumnParent();
		ballParent.localPosition = Vector3.zero;
		ballParent.localScale = Vector3.one;
        
        float _width = 105;
		// Centres the columns horizontally: with 7 columns, initX = -(7 × 0.5 × 105) + 52.5 =
		// -315, giving x = -315, -210, …, 315.
		float initX = - (m_AllColumns.Length * 0.5f * _width) + (_width * 0.5f);

		float _height = 105;
		// Half the grid height above the parent, less half a cell: with height 5, initY = 5 × 0.5
		// × 105 − 52.5 = 210.
		float initY = GetHeight() * 0.5f * _height - (_height * 0.5f);

		for (int i = 0; i < m_AllColumns.Length; ++i)
		{
			var columnGo = new GameObject();
			m_AllColumns[i] = columnGo.AddComponent<BubbleCrushColumn>();
			columnGo.transform.parent = ballParent;
			columnGo.transform.localScale = Vector3.one;
			columnGo.transform.localPosition = new Vector3(initX + _width * i, initY, 0);
			columnGo.name = "Column_" + i;

			m_AllColumns[i].columnIndex = i;
            m_AllColumns[i].system = this;
            m_AllColumns[i].uiManager = this.uiManager;
		}

		// A second pass, so every column exists and is stored in m_AllColumns before any of them
		// fills; each gets the same height, the click handler and the shared effect-ball list.
		for (int i = 0; i < m_AllColumns.Length; ++i)
		{
            m_AllColumns[i].CreateInitBalls(GetHeight(), OnClickBall, m_InitEffectBalls);
		}
    }

    //游戏开始
    private void Play()
    {
        isPlaying = true;

        if (uiManager != null)
            uiManager.SetAvatarActive(actName);
    }

    /// <summary>
    /// Delegates to the setting with the level's colorBallCount, the excluded values and the
    /// current atlas; returns null without a setting and needs m_CurrLevelData set.
    /// </summary>
    public BubbleCrushBall GetBallRandom(EBubbleCrushKind kind, List<int> excludes = null)
    {
        if (setting == null)
        {
            return null;
        }

		var ball = setting.GetBallRandom(kind, m_CurrLevelData.colorBallCount, excludes, m_CurrAtlas);

		return ball;
    }

    /// <summary>
    /// Only the upper end of column is checked; the row index is left to the column's GetBall.
    /// </summary>
    public BubbleCrushBall GetBall(int column, int index)
	{
        if (m_AllColumns == null)
            return null;

        if (column >= m_AllColumns.Length)
            return null;
        return m_AllColumns[column].GetBall(index);
    }

    
    //选择泡泡泡
    private void OnClickBall(BubbleCrushBall ball)
    {
        // Clicks count only while input is on and the stage isn't paused. A first click selects
        // and highlights, the same ball again deselects, and a different ball starts a swap; no
        // adjacency check is made here.
        if (!isPlaying)
            return;
        if (isPause)
            return;

        if (ball == null)
            return;

        if (uiManager != null)
            uiManager.PlaySound(GameStageUIManager.ESoundType.Select);

        if (m_ChoosedBall == null)
        {
            m_ChoosedBall = ball;
            ball.Focus(true);
        }
        else
        {
            if (m_ChoosedBall == ball)
            {
                m_ChoosedBall = null;
                ball.Focus(false);
            }
            else
            {
                // Input goes off before the swap so clicks during the animation and cascade are
                // ignored; StartOpera or ExeCheckBurst turns it back on.
                isPlaying = false;
                ChangeBall(m_ChoosedBall, ball, true);
                m_ChoosedBall = null;
            }
        }
    }

    /// <summary>
    /// The last swapped pair, kept so ExeCheckBurst can swap them back when the move matches
    /// nothing.
    /// </summary>
    BubbleCrushBall ball_1;
    BubbleCrushBall ball_2;
    /// <summary>
    /// Each ball gets the other's world position as its target and is written into the other's
    /// column slot, then both tween there over 0.5 s. The per-move counters are cleared here,
    /// starting a new move's bookkeeping. With check set ExeCheckBurst follows; without it the call
    /// is a swap-back and only StartOpera runs to restore input.
    /// </summary>
    void ChangeBall(BubbleCrushBall ball_1, BubbleCrushBall ball_2, bool check = true)
    {
        if (ball_1 == null || ball_2 == null)
            return;

        this.ball_1 = ball_1;
        this.ball_2 = ball_2;

        //前置位置
        ball_1.destPos = ball_2.transform.position;
        ball_2.destPos = ball_1.transform.position;

        // Columns are captured before SetBall runs, so each ball goes into the other's original
        // column whatever SetBall changes on the ball.
        BubbleCrushColumn c1 = ball_1.column;
        BubbleCrushColumn c2 = ball_2.column;

        //更新列状态
        c1.SetBall(ball_2, ball_1.indexInColumn);
        c2.SetBall(ball_1, ball_2.indexInColumn);

        c1.ResetBallState();
        c2.ResetBallState();

        float duration = 0.5f;
        // iTween.Defaults is static, so this ease also applies to later tweens that use the
        // default.
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        ball_1.MoveToDestination(duration);
        ball_2.MoveToDestination(duration);

        ball_1.Focus(false);
        ball_2.Focus(false);

        m_MaxBallCount = 0;
        m_Combo = 0;
        m_LessTimes = false;

        if (uiManager != null)
            uiManager.PlaySound(GameStageUIManager.ESoundType.Move);

        m_MoveTotalCount = 0;
        m_ScoreEffectCount = 0;
        m_MultiplyffectCount = 0;
        m_RoundCheck = false;

        // The extra 0.05 s makes the call land after the 0.5 s tween has finished.
        if (check)
            Invoke("ExeCheckBurst", duration + 0.05f);
        else
            Invoke("StartOpera", duration + 0.05f);
    }

    void StartOpera()
    {
        isPlaying = true;
    }

    /// <summary>
    /// Set once a move's first burst has spent a move, so later cascades and the round step of the
    /// same move spend no more; cleared only in ChangeBall.
    /// </summary>
    bool m_LessTimes = false;
    /// <summary>
    /// Colour balls marked to burst since the last reset; ReplenishBalls uses it to decide on an
    /// effect-ball replacement.
    /// </summary>
    int m_MoveTotalCount = 0;
    /// <summary>
    /// Net count of score-adding minus score-lowering props burst; may be negative.
    /// </summary>
    int m_ScoreEffectCount = 0;
    /// <summary>
    /// Net count of score-doubling minus score-halving props burst; its sign picks multiply or
    /// divide in Score.
    /// </summary>
    int m_MultiplyffectCount = 0;
    /// <summary>
    /// True once RoundHandler has run for the current move, so an empty check no longer reverts the
    /// swap and instead ends the move.
    /// </summary>
    bool m_RoundCheck = false;

    /// <summary>
    /// One step of the cascade: bursts lead back here through DestroyBalls and ReplenishBalls, and
    /// an empty check ends the cascade with scoring.
    /// </summary>
    void ExeCheckBurst()
    {
        // A burst schedules DestroyBalls after 0.05 s, ReplenishBalls 0.51 s later and this method
        // again 1.05 s after that, so a move with two bursting checks passes here three times
        // before scoring.
        if (CheckBurst())
        {
            //播放效果  
            if (!m_LessTimes)
            {
                m_LessTimes = true;
                --m_MoveTimes;

                if (uiManager != null)
                    uiManager.SetCurrTimes(Mathf.CeilToInt(m_MoveTimes), 0);
            }
            
            //消除效果
            Invoke("DestroyBalls", 0.05f);
            
        }else
        {
            // m_MaxBallCount accumulates over the cascade, so it is 0 here only when no check
            // since the swap found a run; the revert goes through ChangeBall without check and
            // returns before OldBall.
            if (m_MaxBallCount == 0 && m_RoundCheck == false)
            {
                ChangeBall(ball_1,ball_2, false);
                return;
            }

            // Scores what has built up since the last reset; RoundHandler resets again, so the
            // cascade before the round step and the one after it score separately.
            Score();

            if (m_RoundCheck == false)
            {
                RoundHandler();
            }
            else
            {
                // Moves are tested only here, after the round step's cascade, so the last move
                // still plays out fully before TimeOut.
                if (m_MoveTimes <= 0)
                    TimeOut();
                else
                    isPlaying = true;
            }
        }

        // Clears newBall on every ball after each check, so only balls flagged after it count in
        // ReplaceEffectBall.
        OldBall();
    }

    /// <summary>
    /// Lets each column run its round step, then resets the combo and effect counters but not
    /// m_LessTimes, so bursts it causes score on their own without spending another move.
    /// ExeCheckBurst runs at once, with no delay, now with m_RoundCheck set.
    /// </summary>
    void RoundHandler()
    {
        for (int i = 0; i < m_AllColumns.Length; ++i)
        {
            if (m_AllColumns[i] == null)
                continue;

            m_AllColumns[i].RoundHandler(OnClickBall); 
        }

        m_MaxBallCount = 0;
        m_Combo = 0;
        m_MoveTotalCount = 0;
        m_ScoreEffectCount = 0;
        m_MultiplyffectCount = 0;

        m_RoundCheck = true;

        ExeCheckBurst();
    }

    void OldBall()
    {
        for (int col = 0; col < m_AllColumns.Length; ++col )
        {
            if (m_AllColumns[col] == null)
                continue;
            if (m_AllColumns[col].balls == null)
                continue;
            for (int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null)
                    continue;
                m_AllColumns[col].balls[row].newBall = false;
            }
        }
    }

    /// <summary>
    /// Adds a column's index once per ball still flagged newBall, so a column with three new balls
    /// is three times as likely to be drawn, then calls that column's ReplaceEffectBall with the
    /// sign and the level's ruleFallRound plus one. At least one flagged ball must exist, or the
    /// empty list has no entry to index.
    /// </summary>
    void ReplaceEffectBall(bool isPositive)
    {
        List<int> posi = new List<int>();
        for (int col = 0; col < m_AllColumns.Length; ++col)
        {
            if (m_AllColumns[col] == null)
                continue;
            if (m_AllColumns[col].balls == null)
                continue;
            for (int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null)
                    continue;
                if (m_AllColumns[col].balls[row].newBall == true)
                {
                    posi.Add(m_AllColumns[col].columnIndex);
                }
            }
        }
        
        // Random.Range with ints excludes the upper bound, so the draw is a valid list position.
        int r = posi[UnityEngine.Random.Range(0,posi.Count)];
        m_AllColumns[r].ReplaceEffectBall(isPositive, OnClickBall, m_CurrLevelData.ruleFallRound + 1);
    }

    /// <summary>
    /// Longest run found since the last reset; Score picks its rate from it.
    /// </summary>
    int m_MaxBallCount = 0;//最大消除数量
    /// <summary>
    /// Runs found since the last reset, plus one for each AddBreak ball in those runs.
    /// </summary>
    int m_Combo = 0;
    /// <summary>
    /// Example: baseScore 10, Floating 1, longest run 4 (rate 2) and m_Combo 3 give 60; one
    /// AddScore prop with effectAddLessScore 5 adds 15 for 75; one ScoreDouble prop with
    /// effectMultiple 2 makes 150, while one ScoreHalf instead gives (int)(75 / 2) = 37.
    /// </summary>
    void Score()
    {
        float combo = 0f;
        switch (m_MaxBallCount)
        {
            case 3:
                combo = 1f;
                break;
            case 4:
                combo = 2f;
                break;
            case 5:
                combo = 3f;
                break;
            // Also taken for runs longer than 5 and for a count of 0, as after a round step that
            // finds nothing; then m_Combo is 0 and GetScore gives 0.
            default:
                combo = 3f;
                break;
        }

        //计算分数
        int score = GetScore(combo);

        //加上特殊球效果分数
        int effectscore = (m_CurrLevelData.effectAddLessScore + this.baseScore) * m_ScoreEffectCount;
        // Negative when score-lowering props outnumber score-adding ones, so this can reduce the
        // total.
        score += effectscore;

        //计算特殊球效果倍率
        if (m_MultiplyffectCount > 0)
            score = (int)(score * (m_MultiplyffectCount * m_CurrLevelData.effectMultiple));
        else if (m_MultiplyffectCount < 0)
            score = (int)(score / (-m_MultiplyffectCount * m_CurrLevelData.effectMultiple));

        // The score popup is anchored to the ball at column 2, row 2, or the nearest cell on a
        // smaller grid.
        if (score != 0 && uiManager != null)
            uiManager.CreateScoreEffect(GetBall(Mathf.Min(2, m_AllColumns.Length - 1), Mathf.Min(2, GetHeight() - 1)).transform.position, score, m_Combo, false);

        // The clamp after this keeps effects from pushing the stage score below 0.
        currScore += score;

        //防止得轮数为负数
        currScore = Mathf.Max(0,currScore);
    }

    /// <summary>
    /// Activity stages use a fixed base of 100 and ignore Floating; other stages use baseScore ×
    /// rate × m_Combo × setting.Floating, rounded up. Example: base 10, rate 2, combo 3, Floating
    /// 1.5 gives 90.
    /// </summary>
    int GetScore(float comboRate)
    {
        if (GameStageSystem.isActivityStage)
        {
            return Mathf.CeilToInt(100f * comboRate * m_Combo * 1f);
        }
        

        return Mathf.CeilToInt(this.baseScore * comboRate * m_Combo * setting.Floating);
    }

    /// <summary>
    /// The same vertical and horizontal run search as CheckBurst, but it marks no balls and returns
    /// true at the first run of three or more. It still raises m_MaxBallCount, m_Combo and
    /// m_MoveTimes and updates the move display, so ReplenishBalls saves and restores those fields
    /// around the call.
    /// </summary>
    bool OnlyCheck()
    {
        if (m_AllColumns == null)
            return false;

        for(int col = 0; col < m_AllColumns.Length; ++col)
        {
            if (m_AllColumns[col] == null)
                continue;

            if (m_AllColumns[col].balls == null)
                continue;

            for(int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null || m_AllColumns[col].balls[row].ballType != EDreamBubbleBallType.ColorBall)
                    continue;

                if (m_AllColumns[col].balls[row].burst_V == true)
                    continue;

                var bushCrushBall = m_AllColumns[col].balls[row];

                //记录数量
                int ballCount = 1;
                List<BubbleCrushBall> ballList = new List<BubbleCrushBall>();
                ballList.Add(bushCrushBall);

                int lowCombo = 0;
                int steadyBall = 0;
                if (bushCrushBall.AddBreak == true)
                {
                    lowCombo++;
                }
                if (bushCrushBall.AddAP == true)
                {
                    steadyBall++;
                }

                for (int r = row + 1; r < m_AllColumns[col].balls.Count; ++r)
                {
                    if (m_AllColumns[col].balls[r] == null || m_AllColumns[col].balls[r].ballType != EDreamBubbleBallType.ColorBall) //中断
                    {
                        if (ballCount >= 3) 
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true; //只有一个是消除的话
                        }
                        break;//跳出列等待下次执行
                    }
                    
                    if (m_AllColumns[col].balls[r].Number != bushCrushBall.Number) //不相同
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true;//这里中断说明有ballCount个相连相同
                        }
                        break;//跳出列等待下次执行
                    }

                    //满足条件
                    ballList.Add(m_AllColumns[col].balls[r]);
                    ballCount++;
                    
                    if (m_AllColumns[col].balls[r].AddBreak)
                    {
                        lowCombo++;
                    }

                    if (m_AllColumns[col].balls[r].AddAP)
                    {
                        steadyBall++;
                    }

                    //最后一个也相同
                    if (r == m_AllColumns[col].balls.Count - 1)
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true;
                        }
                        break;
                    }
                }
            }
        }     
        
        for(int col = 0; col < m_AllColumns.Length; ++col)
        {
            if (m_AllColumns[col] == null)
                continue;

            if (m_AllColumns[col].balls == null)
                continue;

            for(int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null || m_AllColumns[col].balls[row].ballType != EDreamBubbleBallType.ColorBall)
                    continue;
                   
                if (m_AllColumns[col].balls[row].burst_H == true)
                    continue;
                
                var bushCrushBall = m_AllColumns[col].balls[row];

                //记录数量
                int ballCount = 1;
                List<BubbleCrushBall> ballList = new List<BubbleCrushBall>();
                ballList.Add(bushCrushBall);

                int lowCombo = 0;
                int steadyBall = 0;
                if (bushCrushBall.AddBreak == true && bushCrushBall.burst_V == false)
                {
                    lowCombo++;
                }
                if (bushCrushBall.AddAP == true && bushCrushBall.burst_V == false)
                {
                    steadyBall++;
                }

                for (int c = col + 1; c < m_AllColumns.Length; ++c)
                {
                    if (m_AllColumns[c].balls[row] == null || m_AllColumns[c].balls[row].ballType != EDreamBubbleBallType.ColorBall) //中断
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true;//只有一个是消除的话
                        }
                        break;//中断
                    }
                    
                    if (m_AllColumns[c].balls[row].Number != bushCrushBall.Number) //不相同
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true;
                        }
                        break;
                    }

                    //满足条件
                    ballList.Add(m_AllColumns[c].balls[row]);
                    ballCount++;

                    if (m_AllColumns[c].balls[row].AddBreak && m_AllColumns[c].balls[row].burst_V == false)
                    {
                        lowCombo++;
                    }
                    if (m_AllColumns[c].balls[row].AddAP && m_AllColumns[c].balls[row].burst_V == false)
                    {
                        steadyBall++;
                    }

                    //最后一个也相同
                    if (c == m_AllColumns.Length - 1)
                    {
                        if (ballCount >= 3)
                        {
                            
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            return true;
                        }
                        break;
                    }
                }
            }
        }

		return false;
    }

    /// <summary>
    /// Marks every ball to burst and returns whether any colour-ball run of three or more exists.
    /// The first pass scans each column downward from every start row, the second scans each row
    /// rightward from every column, the third spreads marks onto adjacent props and tallies their
    /// effects, and the fourth sets burst on marked balls and counts colour balls. Each run adds 1
    /// plus its AddBreak balls to m_Combo and its AddAP balls to m_MoveTimes.
    /// </summary>
    bool CheckBurst()
	{
        if (m_AllColumns == null)
            return false;

        bool res = false;
        for(int col = 0; col < m_AllColumns.Length; ++col)
        {
            if (m_AllColumns[col] == null)
                continue;

            if (m_AllColumns[col].balls == null)
                continue;

            for(int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null || m_AllColumns[col].balls[row].ballType != EDreamBubbleBallType.ColorBall)
                    continue;

                // Balls already in a vertical run are skipped as starts; without this a run on
                // rows 0–3 would be found again from row 1 as a run of 3, adding another combo.
                if (m_AllColumns[col].balls[row].burst_V == true)
                    continue;

                var bushCrushBall = m_AllColumns[col].balls[row];

                //记录数量
                int ballCount = 1;
                List<BubbleCrushBall> ballList = new List<BubbleCrushBall>();
                ballList.Add(bushCrushBall);

                int lowCombo = 0;
                int steadyBall = 0;
                if (bushCrushBall.AddBreak == true)
                {
                    lowCombo++;
                }
                if (bushCrushBall.AddAP == true)
                {
                    steadyBall++;
                }

                // A run ends at an empty or non-colour cell, at a different Number, or at the
                // column's last row, and each exit records it only with at least 3 balls. Example:
                // rows 0–2 share a Number and row 3 differs, so ballCount is 3, m_Combo rises by 1
                // and rows 0–2 get burst_V.
                for (int r = row + 1; r < m_AllColumns[col].balls.Count; ++r)
                {
                    if (m_AllColumns[col].balls[r] == null || m_AllColumns[col].balls[r].ballType != EDreamBubbleBallType.ColorBall) //中断
                    {
                        if (ballCount >= 3) //只有一个是消除的话
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_V = true;
                            }
                            res = true;
                        }
                        break;//跳出列等待下次执行
                    }
                    
                    if (m_AllColumns[col].balls[r].Number != bushCrushBall.Number) //不相同
                    {
                        if (ballCount >= 3)//有这么多个球相
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_V = true;
                            }
                            res = true;
                        }
                        break;//跳出列等待下次执行
                    }

                    //满足条件
                    ballList.Add(m_AllColumns[col].balls[r]);
                    ballCount++;

                    if (m_AllColumns[col].balls[r].AddBreak)
                    {
                        lowCombo++;
                    }
                    if (m_AllColumns[col].balls[r].AddAP)
                    {
                        steadyBall++;
                    }

                    //最后一个也相同
                    if (r == m_AllColumns[col].balls.Count - 1)
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_V = true;
                            }
                            res = true;

                        }
                        break;
                    }
                }
            }
        }

        for(int col = 0; col < m_AllColumns.Length; ++col)
        {
            if (m_AllColumns[col] == null)
                continue;

            if (m_AllColumns[col].balls == null)
                continue;

            for(int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null || m_AllColumns[col].balls[row].ballType != EDreamBubbleBallType.ColorBall)
                    continue;


                // Only burst_H stops a start here; balls in a vertical run can still start or join
                // a horizontal one, which is how crossing runs are both found.
                if (m_AllColumns[col].balls[row].burst_H == true)
                    continue;

                var bushCrushBall = m_AllColumns[col].balls[row];

                //记录数量
                int ballCount = 1;
                List<BubbleCrushBall> ballList = new List<BubbleCrushBall>();
                ballList.Add(bushCrushBall);

                int lowCombo = 0;
                int steadyBall = 0;
                // Bonuses count only for balls not already in a vertical run, so a ball where two
                // runs cross adds its AddBreak or AddAP once. Example: an L shape whose corner has
                // AddAP gives +1 move, not +2.
                if (bushCrushBall.AddBreak == true && bushCrushBall.burst_V == false)
                {
                    lowCombo++;
                }
                if (bushCrushBall.AddAP == true && bushCrushBall.burst_V == false)
                {
                    steadyBall++;
                }

                // Reads balls[row] in the columns to the right without checks, so each must hold
                // at least row + 1 entries; Ready passes the same height to every column.
                for (int c = col + 1; c < m_AllColumns.Length; ++c)
                {
                    if (m_AllColumns[c].balls[row] == null || m_AllColumns[c].balls[row].ballType != EDreamBubbleBallType.ColorBall) //中断
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_H = true;
                            }
                            res = true;
                        }
                        break;//中断
                    }
                    
                    if (m_AllColumns[c].balls[row].Number != bushCrushBall.Number) //不相同
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_H = true;
                            }
                            res = true;
                        }
                        break;
                    }

                    //满足条件
                    ballList.Add(m_AllColumns[c].balls[row]);
                    ballCount++;

                    if (m_AllColumns[c].balls[row].AddBreak && m_AllColumns[c].balls[row].burst_V == false)
                    {
                        lowCombo++;
                    }
                    if (m_AllColumns[c].balls[row].AddAP && m_AllColumns[c].balls[row].burst_V == false)
                    {
                        steadyBall++;
                    }

                    //最后一个也相同
                    if (c == m_AllColumns.Length - 1)
                    {
                        if (ballCount >= 3)
                        {
                            if (ballCount > m_MaxBallCount)
                                m_MaxBallCount = ballCount;

                            m_Combo++;
                            m_Combo += lowCombo;
                            m_MoveTimes += steadyBall;
                            uiManager.SetCurrTimes(m_MoveTimes, 0);
                            for (int i = 0; i < ballList.Count; ++i)
                            {
                                ballList[i].burst_H = true;
                            }
                            res = true;
                        }
                        break;
                    }
                }
            }
        }

        // Props take part only by adjacency: a prop left or right of a burst_H colour ball gets
        // burst_H, and one at row − 1 or row + 1 of a burst_V colour ball in its column gets
        // burst_V. Runs stop at non-colour cells, so these are props at the ends of a run in its
        // own direction. Props never change the return value.
        for (int col = 0; col < m_AllColumns.Length; ++col)
        {
            for (int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] == null)
                    continue;
                if (m_AllColumns[col].balls[row].ballType != EDreamBubbleBallType.Props)
                    continue;
                
                bool effect = false;
                if (col > 0)
                {
                    if (m_AllColumns[col - 1].balls[row] != null && m_AllColumns[col - 1].balls[row].ballType == EDreamBubbleBallType.ColorBall)
                        if (m_AllColumns[col - 1].balls[row].burst_H == true)
                        {
                            m_AllColumns[col].balls[row].burst_H = true;
                            effect = true;
                        }
                }
                if (col < m_AllColumns.Length - 1)
                {
                    if (m_AllColumns[col + 1].balls[row] != null && m_AllColumns[col + 1].balls[row].ballType == EDreamBubbleBallType.ColorBall)
                        if (m_AllColumns[col + 1].balls[row].burst_H == true)
                        {
                            m_AllColumns[col].balls[row].burst_H = true;

                            effect = true;
                        }
                }
                if (row > 0)
                {
                    if (m_AllColumns[col].balls[row - 1] != null && m_AllColumns[col].balls[row - 1].ballType == EDreamBubbleBallType.ColorBall)
                        if (m_AllColumns[col].balls[row - 1].burst_V == true)
                        {
                            m_AllColumns[col].balls[row].burst_V = true;

                            effect = true;
                        }
                }
                if (row < m_AllColumns[col].balls.Count - 1)
                {
                    if (m_AllColumns[col].balls[row + 1] != null && m_AllColumns[col].balls[row + 1].ballType == EDreamBubbleBallType.ColorBall)
                        if (m_AllColumns[col].balls[row + 1].burst_V == true)
                        {
                            m_AllColumns[col].balls[row].burst_V = true;

                            effect = true;
                        }

                }

                // The effect flag makes a prop count once even when marks reach it from several
                // sides; only the score-adding, doubling, lowering and halving types change
                // counters here.
                if (effect)
                {
                    switch (m_AllColumns[col].balls[row].effectType)
                    {
                        case EGameEffectType.Posttive_1_AddSec:
                            break;
                        case EGameEffectType.Posttive_2_AddScore:
                            m_ScoreEffectCount++;
                            break;
                        case EGameEffectType.Posttive_3_ScoreDouble:
                            m_MultiplyffectCount++;
                            break;
                        case EGameEffectType.Posttive_4_Clear:
                            break;
                        case EGameEffectType.Negative_1_LessSec:
                            break;
                        case EGameEffectType.Negative_2_LessScore:
                            m_ScoreEffectCount--;

                            break;
                        case EGameEffectType.Negative_3_ScoreHalf:
                            m_MultiplyffectCount--;
                            break;
                        case EGameEffectType.Negative_4_Clear:
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        
        // Props get burst too, but only colour balls add to m_MoveTotalCount.
        for (int col = 0; col < m_AllColumns.Length; ++col)
        {
            for (int row = 0; row < m_AllColumns[col].balls.Count; ++row)
            {
                if (m_AllColumns[col].balls[row] != null)
                {
                    if (m_AllColumns[col].balls[row].burst_V == true || m_AllColumns[col].balls[row].burst_H == true)
                    {
                        m_AllColumns[col].balls[row].burst = true;
                        if (m_AllColumns[col].balls[row].ballType == EDreamBubbleBallType.ColorBall)
                        {
                            m_MoveTotalCount++;//计算消除球总数
                        }
                    }
                }
            }
        }

        return res;
	}

    /// <summary>
    /// 消除泡泡前播放消除效果
    /// </summary>
    void DestroyBalls()
    {  
        // Columns remove marked balls with a 0.5 s effect, and ReplenishBalls is scheduled 0.51 s
        // later so the refill starts after it.
        if (uiManager != null)
            uiManager.PlaySound(GameStageUIManager.ESoundType.Break);

        float pf = 0.5f;
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        for (int i = 0; i < m_AllColumns.Length; ++i)
        {
            if (m_AllColumns[i] != null)
                m_AllColumns[i].DeleteBrustedItems(pf);
        }

        Invoke("ReplenishBalls", pf + 0.01f);
    }

    /// <summary>
    /// Refills every column with a 1 s animation and schedules the next check 1.05 s later. If
    /// OnlyCheck finds no run already on the refilled board and more than 5 colour balls have burst
    /// since the last reset, one new ball is replaced by an effect ball, positive for an even
    /// count: 6 gives positive, 7 negative.
    /// </summary>
    void ReplenishBalls()
    {
        float pFloat = 1.0f;
        for (int i = 0; i < m_AllColumns.Length; ++i)
        {
            m_AllColumns[i].ReplenishBalls(OnClickBall, pFloat);
        }
        // OnlyCheck adds to these three while searching, so they are saved and written back to
        // keep this cascade's scoring totals and move count unchanged.
        int combo = m_Combo, maxCount = m_MaxBallCount, moveTimes = m_MoveTimes;
        bool ready = OnlyCheck();
        m_Combo = combo; m_MaxBallCount = maxCount; m_MoveTimes = moveTimes;
        if (!ready && m_MoveTotalCount > 5)
        {
            ReplaceEffectBall(m_MoveTotalCount % 2 == 0);
        }
        Invoke("ExeCheckBurst", pFloat + 0.05f);
    }
    #region 提示玩家有一条自动消除
    void Teaching()
    {
    }
    #endregion

    #region 特效泡泡的初始化
    /// <summary>
    /// Builds the starting effect-ball list: initPositiveCound positive entries with
    /// initPositiveRound, then initNegativeCound negative ones with initNegativeRound, each at a
    /// cell no earlier entry uses.
    /// </summary>
    void SetInitEffectBallData()
    {
        m_InitEffectBalls = new List<InitEffectCrushBallData>();
        var initP = this.m_CurrLevelData.initPositiveCound;
        for (int i = 0; i < initP; ++i)
        {
            var item = new InitEffectCrushBallData();
            item.kind = EBubbleCrushKind.P_EffectVall;
            item.round = m_CurrLevelData.initPositiveRound;
            // The list is passed while being filled, so each new position avoids every entry added
            // before it; it is never null here.
            item.position = GetInitEffectBallPosition(this.m_InitEffectBalls);
            this.m_InitEffectBalls.Add(item);
        }
        var initN = this.m_CurrLevelData.initNegativeCound;
        for (int i = 0; i < initN; ++i)
        {
            var item = new InitEffectCrushBallData();
            item.kind = EBubbleCrushKind.N_EffectVall;
            item.round = m_CurrLevelData.initNegativeRound;
            item.position = GetInitEffectBallPosition(this.m_InitEffectBalls);
            this.m_InitEffectBalls.Add(item);
        }
    }

    /// <summary>
    /// 初始化特效球在表格中的位置
    /// </summary>
    Vector2 GetInitEffectBallPosition(List<InitEffectCrushBallData> already)
    {
        // Draws cells with x in 0..width−1 and y in 0..height−1 (int Random.Range excludes the
        // maximum) until one matches no cell in already, compared as ints. The loop ends only when
        // a free cell exists, so the level's positive plus negative counts must not exceed width ×
        // height, 35 on a 7 × 5 grid.
        if (already == null)
        {
            return new Vector2(UnityEngine.Random.Range(0, GetWidth()), UnityEngine.Random.Range(0, GetHeight()));
        }
        else
        {
            Vector2 result = Vector2.zero;
            while (true)
            {
                result = new Vector2(UnityEngine.Random.Range(0, GetWidth()), UnityEngine.Random.Range(0, GetHeight()));
                bool flag = false;
                for (int i = 0; i < already.Count; ++i)
                {
                    if ((int)already[i].position.x == (int)result.x)
                    {
                        if ((int)already[i].position.y == (int)result.y)
                        {
                            flag = true;
                        }
                    }
                }
                if (!flag)
                {
                    break;
                }
            }
            return result;
        }
    }
    #endregion
    /// <summary>
    /// Level width clamped to 1–7 columns, 7 without level data; rangeWidth 9 gives 7 and 0 gives
    /// 1.
    /// </summary>
    public int GetWidth()
    {
        if (m_CurrLevelData != null)
            return Mathf.Clamp(m_CurrLevelData.rangeWidth, 1, 7);
        return 7;
    }
    /// <summary>
    /// Level height clamped to 1–5 rows, 5 without level data; rangeHeight 8 gives 5.
    /// </summary>
    public int GetHeight()
    {
        if (m_CurrLevelData != null)
            return Mathf.Clamp(m_CurrLevelData.rangeHeight, 1, 5);
        return 5;
    }
}
