/*
 * Runs a timed game where the player taps numbered balls in order. Ready places numbered balls on
 * a grid in random cells, and OnClickBall accepts only the ball that carries currNumber, scoring
 * it and moving the count on. StartExecute gets the level data from the stage record and sizes the
 * grid and time from it. It then builds the first board and passes Play to the UI countdown, so
 * clicks do nothing until isPlaying is set. When the last number of a board is cleared,
 * ClearAllBall and Ready build a new board. Update counts currSec down, calls TimeOut while it is
 * at or below zero, and ends the temporary score multiplier that prop balls set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class BubbleNumberSystem : IGameStage
{
	public const float GAME_TIME = 60f;

    /// <summary>
    /// Seconds left in the round. StartExecute sets it, Update counts it down, and
    /// Negative_1_LessSec balls cut it further.
    /// </summary>
    private float currSec;
    /// <summary>
    /// Every ball Ready created for the current board, including balls already destroyed by clicks.
    /// ClearAllBall empties it before the next board is built.
    /// </summary>
    private List<BubbleNumberBall> allBalls;

    [SerializeField] BubbleNumberSetting setting;

	/// <summary>
	/// Holds GetWidth(), the number of cells per row; in Ready, index % m_RowCount gives a ball's
	/// column.
	/// </summary>
	int m_RowCount = 5;						//!< 行數
	/// <summary>
	/// Holds GetHeight(), the number of rows, once level data is found.
	/// </summary>
	int m_ColumnCount = 5;					//!< 列數

    int currNumber;							//!< 目前要點選的數字
    int currRound;							//!< 目前回合數

    /// <summary>
    /// Factor applied to every score gain and to prop penalties. Negative_3_ScoreHalf lowers it,
    /// and Update sets it back to 1 when m_CurrMultipleTime runs out.
    /// </summary>
    float m_CurrMultiple = 1f;				//!< 目前倍率

	//----  ----  ----  ----  ----  ----  ----  ----  ----  ----
	UIAtlas m_CurrAtlas;
	BubbleNumberLevel m_CurrLevelData;		//!< 關卡資訊
	float m_CurrMultipleTime;				//!< 目前倍率時間

	//*@brief 開始執行
	public override void StartExecute(GameStageSystem.OnStageFinished onFinished, int stageGuid, int executeTimes)
	{
		base.StartExecute(onFinished, stageGuid, executeTimes);
		currSec = tmpTime;
		var data = GameDataDB.StageDB.GetData(stageGuid);
		if (data != null)
		{
			// The stage Level is lowered by one before the cast, so Level 1 maps to enum value 0.
			m_CurrLevelData = setting.GetLevelData((EGameStageLevel)(data.Level-1));
		}
		if (m_CurrLevelData != null)
		{
			currSec = m_CurrLevelData.time;
			// GetWidth and GetHeight clamp the grid to at most 7 by 5 cells.
			m_RowCount = this.GetWidth();
			m_ColumnCount = this.GetHeight();

			setting.NegativeSwitch = m_CurrLevelData.NegativeSwitch;
		}

		if (uiManager != null)
		{
			// Falls back to the current time when no level data was resolved above.
			uiManager.SetCurrSec(currSec, m_CurrLevelData != null ? m_CurrLevelData.time : currSec);
		}

		if (data != null)
		{			
			m_CurrAtlas = ResourceManager.Instance.GetUI(data.BallAtlas);
		}

		// The board is built before the countdown starts, and currNumber goes back to 1 so the
		// first valid click is ball 1.
		Ready();
        currNumber = 1;

        if (uiManager != null)
        {
            // Play is the countdown callback; until it sets isPlaying, OnClickBall and Update do
            // nothing.
            uiManager.ReadyCountdown(Play, isFirst);
        }        
	}

    public override Transform GetFixedTranParent() 
	{
		return null;
	}

    public override Transform GetCamPathParent() 
	{
		return null;
	}

    public override void OnUseItem(int itemIndex) 
	{

	}

    public override void OnQuit()
	{

	}

	// 開始遊戲
    private void Play()
    {
        isPlaying = true;
        if (uiManager != null)
        {
            uiManager.SetAvatarActive(actName);
        }
        
    }

	//*@brief 準備
    private void Ready()
    {
        // Without the setting or the UI manager no board can be built, so the stage reports Quit
        // with the current score and returns.
        if (setting == null)
        {
            SWDApplication.UniWarningDebug("未設置參照:小遊戲設定腳本");

            if (onFinished != null)
            {
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            }
            return;
        }
        if (uiManager == null)
        {
            SWDApplication.UniWarningDebug("未設置參照:介面管理實例");
            if (onFinished != null)
            {
                onFinished(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, currScore, false, null);
            }
            return;
        }
        // Counts every board built, including each refill after a board is cleared.
        currRound++;

		int colorBallCount = m_CurrLevelData.colorBallCount;

        // 取得球球 - 隨機的球
        List<int> indices = new List<int>();
        // indices holds every free grid cell; each placed ball removes its cell, so no two balls
        // share a position.
        for (int i = 0; i < m_RowCount * m_ColumnCount; i++)
        {
            indices.Add(i);
        }

        allBalls = new List<BubbleNumberBall>();

        Transform trColumParent = uiManager.GetColumnParent();

        Transform trBallsParent = (new GameObject("BallParent")).transform;
        trBallsParent.parent = trColumParent;
        trBallsParent.localScale = Vector3.one;
        trBallsParent.localPosition = Vector3.zero;

		float space_X = 107f;
		float space_Y = -107f;
        // These offsets center the grid on its parent. With 5 columns and spacing 107, xStart =
        // -267.5 + 53.5 = -214, so the columns sit at x = -214, -107, 0, 107 and 214.
        float xStart = -((m_RowCount * 0.5f) * space_X) + (0.5f * space_X);
        // space_Y is negative, so rows run downward. With 5 rows, yStart = 267.5 - 53.5 = 214, and
        // the last row sits at -214.
        float yStart = -((float)(m_ColumnCount) * 0.5f) * space_Y + (0.5f * space_Y);

        // Color球體
        for (int i = 1; i <= m_RowCount * m_ColumnCount; i++)
        {
            if (i > colorBallCount)
            {
                continue;
            }
            BubbleNumberBall ball = setting.GetBallRandom(EBubbleCrushKind.ColorBall, m_CurrAtlas);
            if (ball == null)
            {
                continue;
            }

            int index = indices[UnityEngine.Random.Range(0, indices.Count)];
            indices.Remove(index);

            ball.SetNumber(i);

            ball.transform.parent = trBallsParent;
            ball.transform.localScale = Vector3.one;
            // A cell index maps to column index % m_RowCount and row index / m_RowCount. With 5
            // columns, index 7 is column 2, row 1, at (0, 107).
            ball.transform.localPosition = new Vector3(space_X * (index % m_RowCount) + xStart, space_Y * (index / m_RowCount) + yStart, 0);
            ball.onClick = OnClickBall;

            allBalls.Add(ball);
        }

        // Negative球體
        int negativeCount = m_CurrLevelData.negativeCount;
        for (int i = 0; i < negativeCount; i++)
        {
            BubbleNumberBall ball = setting.GetBallRandom(EBubbleCrushKind.N_EffectVall, m_CurrAtlas);
            if (ball == null)
            {
                continue;
            }

            int index = indices[UnityEngine.Random.Range(0, indices.Count)];
            indices.Remove(index);

            // Takes the number of a randomly chosen ball already placed, so this ball shows a
            // number that is also elsewhere on the board.
            ball.SetNumber(allBalls[UnityEngine.Random.Range(0, allBalls.Count)].number);

            ball.transform.parent = trBallsParent;
            ball.transform.localScale = Vector3.one;
            ball.transform.localPosition = new Vector3(space_X * (index % m_RowCount) + xStart, space_Y * (index / m_RowCount) + yStart, 0);
            ball.onClick = OnClickBall;

            allBalls.Add(ball);
        }

        // 乱數設置
        int confusionCount = m_CurrLevelData.equationCount;
        // Marks equationCount distinct balls with Confusion(). Each pick retries random samples
        // and gives up after 501 tries, so the loop ends even when every ball is already marked.
        for (int i = 0; i < confusionCount; i++)
        {
            int happenLimit = 0;
            while (true)
            {
                happenLimit++;

                var sampleBall = allBalls[UnityEngine.Random.Range(0, allBalls.Count)];
                if (!sampleBall.isConfusion)
                {
                    sampleBall.Confusion();
                    break;
                }

                if (happenLimit > 500)
                {
                    break;
                }
            }
        }
    }

	//*@brief 點擊球
    private void OnClickBall(BubbleNumberBall ball)
    {
        if (!isPlaying)
        {
            return;
        }

        if (isPause)
        {
            return;
        }

        if (ball == null)
        {
            return;
        }

        switch (ball.ballType)
        {
            case EDreamBubbleBallType.Score:
                // A wrong number only shows a tip naming the expected number; it costs no score
                // and no time.
                if (ball.number != currNumber)
                {
                    if (uiManager != null)
                    {
                        uiManager.ShowTipMessage(string.Format(SentenceManager.GetSystemSentence(9050), currNumber));
                    }
                    return;
                }


                int score = GetScore();
                // The scaled score is truncated toward zero: a 150-point ball under a 0.5
                // multiplier gives 75.
                score = (int)(score * m_CurrMultiple);
                

                currScore += score;
                // The score never goes below zero.
                currScore = Mathf.Max(0, currScore);

                if (uiManager != null)
                {
                    uiManager.CreateScoreEffect(ball.transform.position, score, 1, false);
                }

                if (uiManager != null)
                {
                    uiManager.PlaySound(GameStageUIManager.ESoundType.Break);
                    uiManager.CreateBreakEffect(ball.transform.position);

                    // The destroyed ball stays in allBalls. ClearAllBall skips it because a
                    // destroyed Unity object compares equal to null.
                    Destroy(ball.gameObject);
                }

                currNumber++;

				// The board's last number is colorBallCount capped at width * height, which
				// matches the numbers Ready handed out. Going past it clears the balls and starts
				// a new board.
				int nextNumber = m_CurrLevelData.colorBallCount;
				nextNumber = Mathf.Min(nextNumber, GetWidth()*GetHeight());	//最大 = 長*寬
                if (currNumber > nextNumber)
                {
                    ClearAllBall();
                    currNumber = 1;
                    Ready();
                }
                
                break;
            case EDreamBubbleBallType.Props:

                switch (ball.effectType)
                {
                    case EGameEffectType.Negative_1_LessSec:
                        currSec -= m_CurrLevelData.effectAddLessTime;
                        break;
                    case EGameEffectType.Negative_2_LessScore:
                        // The penalty grows with the base score and the current multiplier:
                        // effectAddLessScore 50 plus baseScore 100 at multiplier 1 subtracts 150.
                        int addscore = -(int)((m_CurrLevelData.effectAddLessScore + baseScore) * m_CurrMultiple);
                        currScore += addscore;
                        currScore = Mathf.Max(0, currScore);
                        if (uiManager != null)
                        {
                            uiManager.CreateScoreEffect(ball.transform.position, addscore, 1, false);
                        }
                        break;
                    case EGameEffectType.Negative_3_ScoreHalf:
                        // effectMultiple 2 gives a factor of 1 / 2 = 0.5 on later gains for
                        // effectMultipleTime seconds. A second hit resets the timer rather than
                        // stacking.
                        m_CurrMultiple = 1f / m_CurrLevelData.effectMultiple;
                        m_CurrMultipleTime = m_CurrLevelData.effectMultipleTime;
                        if (uiManager != null)
                        {
                            uiManager.CreateEffectBallMove(EGameEffectType.Negative_3_ScoreHalf, ball.transform.position, m_CurrLevelData.effectMultipleTime);
                        }
                        break;
                    // Has no game effect here; the ball still breaks below like the other props.
                    case EGameEffectType.Negative_4_Clear:
                        break;
                }

                 if(uiManager != null)
                {
                    uiManager.PlaySound(GameStageUIManager.ESoundType.Break);
                    uiManager.CreateBreakEffect(ball.transform.position);
                    Destroy(ball.gameObject);
                }              
                break;
        }
    }

	//! 清除所有的球
    private void ClearAllBall()
    {
        if (allBalls == null || allBalls.Count == 0)
        {
            return;
        }
        for (int i = 0; i < allBalls.Count; i++)
        {
            if (allBalls[i] == null)
            {
                continue;
            }
            Destroy(allBalls[i].gameObject);
        }
        allBalls.Clear();
    }

	//*@brief 取得分數
    private int GetScore()
    {
        // Activity stages score a flat 100 per ball; other stages score baseScore times the
        // setting's Floating, rounded up.
        if (GameStageSystem.isActivityStage)
        {
            return Mathf.CeilToInt(100f);
        }
        return Mathf.CeilToInt(baseScore * setting.Floating);
    }

    protected override void Update()
    {
        base.Update();
        if (!isPlaying)
        {
            return;
        }

        if (isPause)
        {
            return;
        }

        // The zero check runs before the decrement. TimeOut is called starting the frame after
        // currSec reaches zero or below, and again each frame while play continues.
        if (currSec <= 0)
        {
            TimeOut();
        }

        if (currSec > 0)
        {
            currSec -= Time.deltaTime;
        }

        if (uiManager != null)
        {
            uiManager.SetCurrSec(currSec, 0f);
        }
        else
        {
            SWDApplication.UniWarningDebug("未設置介面管理參照實例!");
        }

        // Counts down how long the multiplier lasts and sets the factor back to 1 when it ends.
        if (m_CurrMultipleTime > 0f)
        {
            m_CurrMultipleTime -= Time.deltaTime;
            if (m_CurrMultipleTime <= 0f)
            {
                m_CurrMultiple = 1f;
            }
        }
    }


	public int GetWidth()
	{
		if (m_CurrLevelData!=null)
		{
			// Without level data this returns 7, the largest allowed width.
			return Mathf.Clamp(m_CurrLevelData.rangeWidth, 1, 7);	//防止誤設(不要大於可容納範圍)
		}
		return 7;
	}


	public int GetHeight()
	{
		if (m_CurrLevelData!=null)
		{
			// Height is clamped to 1..5 rows; without level data this returns 5.
			return Mathf.Clamp(m_CurrLevelData.rangeHeight, 1, 5);	//防止誤設(不要大於可容納範圍)
		}
		return 5;
	}

    // 教學
    void Teaching()
    {
        
    }

}
