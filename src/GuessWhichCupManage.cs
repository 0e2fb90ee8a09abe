/*
 * Runs a cup-guessing round as a state machine held in e_CupType. Play builds a subject of balls
 * under cups. The cups shake, open and show the balls for ShowBallTime, then close and play each
 * move in turn. After the last move the player opens cups until BallCount answers are used, all
 * cups open for ShowBallTime, and the next subject starts. Callbacks from m_Setting advance most
 * steps, while FixedUpdate polls the timed states and path completion, animates the displayed
 * score toward currScore_Player and fades the prompt labels. The game ends through TimeOut when
 * subjects, subject data or moves run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuessWhichCupManage : GameSpecialUIManager
{
    private float m_MaxSec;
    private const int SEC_COLOR = 5;
    [SerializeField]
    private Color m_SecNormalColor = Color.white;
    [SerializeField]
    private Color m_SecUrgentColor = Color.red;

    private int m_CurrShowSec;
 
    /// <summary>
    /// ShowBallTween marks a cup animation in progress, during which FixedUpdate waits for a
    /// callback; Already is the short gap between closing and the first move.
    /// </summary>
    public enum CupType
    {
        Already = 0,
        Move,
        MoveChangeData,
        ShowBallTween,
        ShowBallCount,
        GuessAnswer,
        ShowAnswer,
        Restart,
        Max,
    }

    [SerializeField]
    private GuessWhichCupSetting m_Setting;
    [SerializeField]
    private GameObject m_BallSource;

    /// <summary>
    /// Question number shown to the player, starting at 1 and raised after each subject is built.
    /// </summary>
    private int m_QuestionNumber;
    private float m_CupShowTime;

    private CupType e_CupType;
    /// <summary>
    /// Moves of the current subject, consumed in order through m_MoveIndex.
    /// </summary>
    private List<GuessWhichCupSetting.MoveData> m_MoveData;
    private int m_MoveIndex;
 
    [SerializeField]
    private UIWidget m_StartAnswerObj;
    [SerializeField]
    private UIWidget m_RestartAnswerObj;
    [SerializeField]
    private UILabel m_QuestionsNumber;//拆幾題
    [SerializeField]
    private UILabel m_AnwserNumber;//還剩幾球

    private int m_AnswerTimes;
    private int m_CorrectTimes;

    [SerializeField]
    private UILabel m_UILabCombo_Player;
    private int m_Combo_Player;
    private float m_AnswerLockTime;
    private float m_MaxLockTime;
    /// <summary>
    /// While set, further cup clicks are ignored; FixedUpdate releases it once m_AnswerLockTime
    /// reaches m_MaxLockTime.
    /// </summary>
    private bool m_IsAnswerLock;

    void Awake()
    {
        m_BreakEffect = ResourceManager.Instance.GetEffect(BREAK_EFFECT_NAME);
        m_AddClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_LessClip = ResourceManager.Instance.GetSound("Game_BubbleBreak");
        m_TipClip = ResourceManager.Instance.GetSound("Game_BubbleMove");

        if (m_BreakEffect != null)
        {
            //生成物件池
            GameObject newGo = Instantiate(m_BreakEffect) as GameObject;
            newGo.transform.position = new Vector3(500f, 500f, 0f);
            SM_destroyThisTimed destroyTime = newGo.GetComponent<SM_destroyThisTimed>();
            if (destroyTime != null) { Destroy(destroyTime); }
            RenderQueueModifier renderQueueModifier = newGo.GetComponentInChildren<RenderQueueModifier>();
            UIWidget widget = m_EffectBaseTrans.GetComponent<UIWidget>();
            renderQueueModifier.m_target = widget;
            newGo.AddComponent<ObjPoolRecycle_Partical>();
            ObjectPool.NewObjectPool(BREAK_EFFECT_NAME, newGo, 8, 20);
        }
    }

    void Start()
    {
        Initial();
    }

    public override void OpenUI(GameStageSystem.OnStageFinished onFinished, int stageGuid)
    {
        UIAtlas atlas = AtlasHandler(stageGuid);
        S_Stage_Tmp stageInfo = GameDataDB.StageDB.GetData(stageGuid);

        m_OnFinished = onFinished;
        if (stageInfo != null)
        {
            SWDApplication.instance.soundSetting.SetSoundAndPlay(stageInfo.Music);
        }
 
        if (stageInfo != null)
        {
            // The pass score falls back to 100 without stage data; it drives GetEvaluation and the
            // progress bar, which fills at three times this value.
            m_PassScore = stageInfo.Score;
        }
        else
        {
            m_PassScore = 100;
        }
        SetPassScoreUI(m_PassScore);

        UIFade.FadeInFadeOut(new[] { m_UIManagerTop, m_UIManagerBottom, m_UIManagerRight, m_UIManagerLeft },
            null, OnUIFadeFinished, true);
    }

    private void Initial()
    {
        if (m_Setting != null)
        {
            m_Setting.Initial();
            // Registers OnAnswer as the handler for a cup click.
            m_Setting.CupInit(OnAnswer);
            m_QuestionNumber = 1;
            SetSubjectNumber();
        }
    }

    private void SetSubject(Callback iCallback)
    {
        if (m_Setting == null)
        {
            return;
        }

        // The lists m_BallBalls and m_HaveBallCupIndexs are filled in step, so ball i always
        // belongs to cup index m_HaveBallCupIndexs[i].
        List<GuessWhichCupSetting.SubjectBallData> datas = m_Setting.GetSubjectDatas();
        ClearSubject();
        if (datas != null)
        {
            // The source is switched on only while cloning, so the clones start active while the
            // template stays hidden.
            m_BallSource.SetActive(true);
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject ballGo = Instantiate(m_BallSource) as GameObject;
                if (ballGo != null)
                {
                    ballGo.transform.parent = m_BallSource.transform.parent;
                    ballGo.transform.localScale = Vector3.one;
                    GuessWhichCup_Ball ball = ballGo.GetComponent<GuessWhichCup_Ball>();
                    if (ball != null)
                    {
                        Vector3 showPos = m_Setting.GetCupPosition(datas[i].m_CupIndex);
                        // X comes from the cup, Y from the template, so every ball sits at the
                        // same height.
                        ball.transform.localPosition = new Vector3(showPos.x, m_BallSource.transform.localPosition.y, 0f);
                        ball.Initial(datas[i].m_BallData.SpriteName);
                        m_BallBalls.Add(ball);
                        m_HaveBallCupIndexs.Add(datas[i].m_CupIndex);
                    }
                }
            }
            m_BallSource.SetActive(false);

            SetMove();

            if (iCallback != null)
            {
                iCallback();
            }
        }
        else
        {
            // Missing subject data ends the game.
            TimeOut();
        }

        // The label is written before the increment, so the first subject shows 1 and the counter
        // then moves to 2.
        SetSubjectNumber();
        m_QuestionNumber++;
    }

    private List<GuessWhichCup_Ball> m_BallBalls = new List<GuessWhichCup_Ball>();
    private List<int> m_HaveBallCupIndexs = new List<int>();
    [SerializeField]
    float m_MoveHeight = 60f;
    private void ClearSubject()
    {
        if (m_BallBalls != null)
        {
            for (int i = 0; i < m_BallBalls.Count; i++)
            {
                Destroy(m_BallBalls[i].gameObject);
            }
        }
        m_BallBalls.Clear();
        m_HaveBallCupIndexs.Clear();
    }

    private void SetSubjectNumber()
    {
        if (m_QuestionsNumber != null)
        {
            m_QuestionsNumber.cachedGameObject.SetActive(true);
            m_QuestionsNumber.text = m_QuestionNumber.ToString() + "/" + m_Setting.MaxQuestionsCount.ToString();
        }
    }

    private void ShakeAllCup()
    {
        e_CupType = CupType.ShowBallTween;
        m_Setting.CupAllShake(OpenAllCup);
    }

    /// <summary>
    /// The optional parameter lets this method also serve as the shake callback.
    /// </summary>
    private void OpenAllCup(object iObj = null)
    {
        m_Setting.CupAllOpenOrClose(true, OpenFinishCallback);
    }

    private void OpenFinishCallback(object iObj)
    {
        e_CupType = CupType.ShowBallCount;
        // Restarts the show timer that FixedUpdate uses to close the cups after ShowBallTime.
        m_CupShowTime = 0f;
    }

    private void CloseAllCupAlreadyMove()
    {
        e_CupType = CupType.ShowBallTween;
        m_Setting.CupAllOpenOrClose(false, CloseFinishCallback);
    }

    private void CloseFinishCallback(object iObj)
    {
        e_CupType = CupType.Already;
        MoveCups();
    }

    private void SetMove()
    {
        if (m_MoveData != null)
        {
            m_MoveData.Clear();
        }
        // An empty move list ends the game; the callback passed to SetSubject still runs
        // afterwards.
        m_MoveData = m_Setting.ChoosePosByThisTimes();
        if (m_MoveData == null || m_MoveData.Count == 0)
        {
            TimeOut();
            return;
        }
        m_MoveIndex = 0;
    }

    private void MoveCups()
    {
        if (m_MoveData == null || m_MoveData.Count == 0 || m_MoveIndex > m_MoveData.Count - 1)
        {
            TimeOut();
            return;
        }

        //hide all balls
        for (int i = 0; i < m_BallBalls.Count; i++)
        {
            m_BallBalls[i].gameObject.SetActive(false);
        }

        GuessWhichCupSetting.MoveData data = m_MoveData[m_MoveIndex];
        if (data == null)
        {
            TimeOut();
            return;
        }

        m_Setting.SettingPath(data);
        m_Setting.PathPlay();
        // FixedUpdate polls IsPathPlaying in this state and calls Movefinish when the path stops.
        e_CupType = CupType.Move;
    }

    private void Movefinish()
    {
        e_CupType = CupType.MoveChangeData;
        m_Setting.PathMoveFinish();

        // With 3 moves, indices 0 to 2 play; after the third the index becomes 3, exceeds 2, and
        // guessing starts.
        m_MoveIndex++;

        if (m_MoveIndex > m_MoveData.Count - 1)
        {
            e_CupType = CupType.GuessAnswer;
            //ball set position by cupchangeindex
            OpenStartAnswerObj();
            // Each ball is placed at the current position of its cup index, as updated by
            // PathMoveFinish.
            for (int i = 0; i < m_HaveBallCupIndexs.Count; i++)
            {
                Vector3 pos = m_Setting.GetCupPosition(m_HaveBallCupIndexs[i]);
                m_BallBalls[i].transform.localPosition = new Vector3(pos.x, m_BallBalls[i].transform.localPosition.y, 0f);
                m_BallBalls[i].gameObject.SetActive(true);
            }
        }
        else
        {
            MoveCups();
        }
    }

    private void OpenStartAnswerObj()
    {
        m_AnswerTimes = 0;
        m_CorrectTimes = 0;
        EnableHaveAnswerTimesObj(true);
        if (m_StartAnswerObj == null)
        {
            return;
        }
        // The prompt then fades in FixedUpdate at 1 per second, so it is gone after about 0.85 s.
        m_StartAnswerObj.alpha = 0.85f;
    }

    private void EnableHaveAnswerTimesObj(bool iIsOpen)
    {
        if (m_AnwserNumber != null)
        {
            // Shows the answers left, e.g. 3 balls with one answer used gives "2/3".
            m_AnwserNumber.text = (m_Setting.BallCount - m_AnswerTimes).ToString() + "/" + m_Setting.BallCount.ToString();
            m_AnwserNumber.cachedGameObject.SetActive(iIsOpen);
        }
    }

    private void OnAnswerFinishOpenAllCup()
    {
        e_CupType = CupType.ShowBallTween;
        m_Setting.CupAllOpenOrClose(true, OnAnswerFinishOpenAllCupCallback);
    }

    private void OnAnswerFinishOpenAllCupCallback(object iObj)
    {
        EnableHaveAnswerTimesObj(false);
        e_CupType = CupType.ShowAnswer;
        m_CupShowTime = 0f;
    }

    private void OnRestart()
    {
        e_CupType = CupType.Restart;
        // With no next subject the game ends; otherwise the cups close and RestartSubject builds
        // the next subject and shakes again.
        if (!m_Setting.IsHaveNextSubject())
        {
            TimeOut();
            return;
        }

        e_CupType = CupType.ShowBallTween;
        m_Setting.CupAllOpenOrClose(false, RestartSubject);
        OpenRestartObj();
    }

    private void OpenRestartObj()
    {
        if (m_RestartAnswerObj == null)
        {
            return;
        }
        m_RestartAnswerObj.alpha = 0.85f;
    }

    private void RestartSubject(object iObj)
    {
        SetSubject(ShakeAllCup);
    }

    private void OnAnswer(GuessWhichCup_Cup iCup)
    {
        // A click counts only while guessing, when not locked, with balls present, with answers
        // left and with a single touch.
        if (e_CupType != CupType.GuessAnswer)
        {
            return;
        }
        if (m_IsAnswerLock)
        {
            return;
        }
        if (iCup == null)
        {
            return;
        }
        if (m_HaveBallCupIndexs.Count == 0)
        {
            return;
        }
        if (m_AnswerTimes > m_Setting.BallCount - 1)
        {
            return;
        }
        if (Input.touchCount > 1)
        {
            return;
        }

        m_IsAnswerLock = true;
        m_AnswerLockTime = 0f;
        // The answer is counted before the cup opens; SetScore runs as the open callback and gets
        // the cup index as a boxed int.
        m_AnswerTimes++;

        iCup.CupOpenOrClose(true, SetScore, iCup.Index);
    }

    void FixedUpdate()
    {
        #region === Combo alpha ===
        // Fading and score animation run even while paused or outside the Playing stage; only the
        // cup logic below stops.
        if (m_UILabCombo_Player != null)
        {
            m_UILabCombo_Player.alpha -= Time.deltaTime;
            if (m_UILabCombo_Player.alpha < 0f)
            {
                m_UILabCombo_Player.alpha = 0f;
            }
        }
        if (m_ComboObj != null)
        {
            m_ComboObj.alpha -= Time.deltaTime;
            if (m_ComboObj.alpha < 0f)
            {
                m_ComboObj.alpha = 0f;
            }
        }
        if (m_StartAnswerObj != null)
        {
            m_StartAnswerObj.alpha -= Time.deltaTime;
            if (m_StartAnswerObj.alpha < 0f)
            {
                m_StartAnswerObj.alpha = 0f;
            }
        }
        if (m_RestartAnswerObj != null)
        {
            m_RestartAnswerObj.alpha -= Time.deltaTime;
            if (m_RestartAnswerObj.alpha < 0f)
            {
                m_RestartAnswerObj.alpha = 0f;
            }
        }
        #endregion

        #region === Score Logic alpha ===
        if (m_CurrShowScore_Player != currScore_Player)
        {
            // The timer drops by 30 per second, so the displayed score takes about one step each
            // 1/30 s.
            m_StepScoreTimer_Player -= Time.deltaTime * 30f;
            if (m_StepScoreTimer_Player <= 0f)
            {
                m_StepScoreTimer_Player = 1f;
                int moveValue = 0;
                int pointValue = Mathf.Abs(m_CurrShowScore_Player - currScore_Player);
                // Step size shrinks with the gap, e.g. a gap of 500 moves 111 per step and a gap
                // of 5 moves 2.
                if (pointValue > 1000)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 333 : -333;
                else if (pointValue > 333)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 111 : -111;
                else if (pointValue > 111)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 37 : -37;
                else if (pointValue > 37)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 12 : -12;
                else if (pointValue > 12)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 4 : -4;
                else if (pointValue > 4)
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 2 : -2;
                else
                    moveValue = m_CurrShowScore_Player < currScore_Player ? 1 : -1;

                m_CurrShowScore_Player += moveValue;
                SetCurrScore_Player(m_CurrShowScore_Player);
                // The bar is relative to three times the pass score, so a score of 150 with pass
                // 100 fills half.
                SetCurrScorePercent((float)m_CurrShowScore_Player / (float)(m_PassScore * 3));
            }
        }
        #endregion

        if (m_CurrStage != EStage.Playing)
        {
            return;
        }
        if (m_IsPause)
        {
            return;
        }
        
        if (e_CupType == CupType.ShowBallCount)
        {
            m_CupShowTime += Time.deltaTime;
            if (m_CupShowTime >= m_Setting.ShowBallTime)
            {
                CloseAllCupAlreadyMove();
            }
        }
        else if (e_CupType == CupType.Move)
        {
            if (!m_Setting.IsPathPlaying())
            {
                Movefinish();
            }
        }
        else if (e_CupType == CupType.ShowAnswer)
        {
            m_CupShowTime += Time.deltaTime;
            if (m_CupShowTime >= m_Setting.ShowBallTime)
            {
                OnRestart();
            }
        }

        if (m_IsAnswerLock)
        {
            m_AnswerLockTime += Time.deltaTime;
            if (m_AnswerLockTime >= m_MaxLockTime)
            {
                m_IsAnswerLock = false;
            }
        }
    }


    private void SetScore(object iIndex)
    {
        // Finds the first ball under the opened cup; if there is none, the answer is wrong.
        int index = (int)iIndex;
        int ballIndex = 0;
        bool hasBallUnder = false;
        for (int i = 0; i < m_HaveBallCupIndexs.Count; i++)
        {
            if (m_HaveBallCupIndexs[i].Equals(index))
            {
                ballIndex = i;
                hasBallUnder = true;
                break;
            }
        }

        int score = 0;
        if (hasBallUnder)
        {
            m_Combo_Player++;
            // The combo label appears only from the second correct answer in a row, which also
            // selects the combo value of CorrectScore.
            if (m_Combo_Player > 1)
            {
                SetCombo_Player(m_Combo_Player);
            }

            if (m_Setting != null)
            {
                bool yes = m_Combo_Player > 1 ? true : false;
                score = Mathf.CeilToInt(m_Setting.CorrectScore(yes));
            }
            m_BallBalls[ballIndex].JumpBall();
            currScore_Player += score;
            // The total is kept at zero or above after either a gain or a loss.
            currScore_Player = Mathf.Max(0, currScore_Player);
            PlaySound(ESoundType.AddScore);
            m_CorrectTimes++;
        }
        else
        {
            score = m_Setting.WrongScore();
            // A wrong answer resets the combo.
            OnInvalid();
            currScore_Player += score;
            currScore_Player = Mathf.Max(0, currScore_Player);
            PlaySound(ESoundType.LessScore);
        }

        CreateGetScoreEffect(m_Setting.GetCupPosition(index, true), score);

        EnableHaveAnswerTimesObj(true);
        // Once every answer is used, all cups open to show where the balls are.
        if(m_AnswerTimes >= m_Setting.BallCount)
        {
            OnAnswerFinishOpenAllCup();
        }
    }

    private void CreateGetScoreEffect(Vector3 pos, int score)
    {
        GameObject scoreCloneObj = null;
        if (score > 0)
        {
            scoreCloneObj = m_AddSocrePrefab_Player;
        }
        else if (score < 0)
        {
            scoreCloneObj = m_LessSocrePrefab_Player;
        }
        else
        {
            // A zero score gets no effect; the sign picks the add or lose prefab.
            return;
        }
        CreateGetScoreEffect(pos, score, scoreCloneObj);
    }

    private void SetCombo_Player(int combo)
    {
        if (m_ComboObj != null)
        {
            m_ComboObj.alpha = 0.85f;
        }
        if (m_UILabCombo_Player != null)
        {
            m_UILabCombo_Player.text = combo.ToString();
            m_UILabCombo_Player.alpha = 0.85f;
        }
    }

    public void OnInvalid()
    {
        m_Combo_Player = 0;
    }

    public override void Pause()
    {
        m_IsPause = true;
        if (m_CountdownGO != null)
        {
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = false;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = false;
        }
        // Also halts the cup path and the countdown tweens so a move resumes where it stopped.
        m_Setting.PathPause();
    }

    public override void Resume()
    {
        m_IsPause = false;
        if (m_CountdownGO != null)
        {
            m_CountdownGO.GetComponentInChildren<TweenAlpha>().enabled = true;
            m_CountdownGO.GetComponentInChildren<TweenScale>().enabled = true;
        }
        m_Setting.Resume();
    }

    private void TimeOut()
    {
        // Leaving Playing stops the cup logic in FixedUpdate; CloseUI is called by name 2 s later.
        m_CurrStage = EStage.Timeout;

        if (m_Complete != null)
        {
            m_Complete.SetActive(true);
        }

        Invoke("CloseUI", 2f);
    }

    protected override void Play()
    {
        m_CurrStage = EStage.Playing;
        SetSubject(ShakeAllCup);
    }

    protected override ENUM_GameEvaluation GetEvaluation()
    {
        // Integer division gives whole multiples of the pass score, e.g. 250 with pass 100 gives
        // 2, kept within 0 to 3.
        int result = currScore_Player / m_PassScore;
        result = Mathf.Clamp(result, 0, 3);
        return (ENUM_GameEvaluation)result;
    }
}
