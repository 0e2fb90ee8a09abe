/*
 * Runs a fill-in-the-characters game over a grid of box rows, with balls carrying characters that
 * the player drags onto boxes. Initialize reads the difficulty, builds one round marker per round,
 * locks dragging until Play and builds the first question. SetQuestion wraps the round's text into
 * rows, marks the answer characters, and fills the balls with answer, trap and random pool
 * characters before sending them along routes. OnPressBall handles each press and release: it
 * scores a drop, spends one answer, passes any word a box returns to an idle ball, and ends the
 * round or level when no box is left in Quest or Error. The dragged ball, both timers, the current
 * round and the remaining answers are shared by these paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏UI管理器
/// </summary>
public class SpellUIManager : IGameUI
{
	#region 成员变量
    // 游戏配置
    [SerializeField]
    private SpellSetting m_Setting;
    // 游戏格子，每行字数相同
    [SerializeField]
    private WordBoxRow[] m_BoxRows;
    // 使用的提示消息ID
    private int m_NoticeGUID;
    // 游戏格子，最大列数
    private int m_RowMaxCount;
    // 游戏本关的总轮次数
    private int m_MaxRound;
    // 游戏轨道
    [SerializeField]
    private CameraPathBezierAnimator[] m_AllRoutes;
    // 游戏小球
    [SerializeField]
    private Spell_WordBall[] m_AllBalls;
    // 小球节点
    [SerializeField]
    private Transform m_BallRoot;
    // 关卡计时器
    private float m_Timer_Level;
    // 轮次计时器
    private float m_Timer_Round;
    // 答案Layer
    [SerializeField]
    private Transform m_DragAnswerTrans;
    // 轮次提示预设
    [SerializeField]
    private Helper_Point m_PointPrefab;
    // 轮次提示直接父节点
    [SerializeField]
    private UIGrid m_GridPoint;
    // 轮次数组
    private List<Helper_Point> m_AllPoints;
    // 当前轮次
    private int m_CurrRound = 1;
    // 剩余答题次数
    private int m_AnswerTimes;
    // 剩余答题次数UI
    [SerializeField]
    private UILabel m_UILabAnswerTimes;
    // 计分条
    [SerializeField]
    private GameScoreBar m_ScoreBar;
    // 当前拖住的小球
    private Spell_WordBall m_CurrDragBall;
    // 加分UI预设
    [SerializeField]
    private UILabel m_UILabAddScore;
    // 切换轮次的切换时间
    [SerializeField]
    private float m_ChangeRoundDuration = 0.2f;
	#endregion
    /// <summary>
    /// 为小球添加碰撞盒
    /// </summary>
	[ContextMenu("Execute")]
	private void Test()
	{
		// Editor-only helper: gives every child ball a 66 by 66 trigger collider with no depth.
		Spell_WordBall[] ball_ = GetComponentsInChildren<Spell_WordBall>();
		for (int i = 0; i < ball_.Length; i++)
		{
			BoxCollider _col = ball_[i].gameObject.AddComponent<BoxCollider>();
			_col.isTrigger = true;
			_col.size = new Vector3(66, 66, 0);
		}
	}
    /// <summary>
    /// 获取空闲的小球
    /// </summary>
    private Spell_WordBall GetIdleBall()
    {
        // A ball counts as idle while its word is null; BallReset and a finished drop both clear
        // it. Returns the first such ball, or null when all hold words.
        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            if (m_AllBalls[i].word == null)
            {
                return m_AllBalls[i];
            }
        }

        return null;
    }

    /// <summary>
    ///  代理初始化函数
    /// </summary>
    void Awake()
    {
        // 初始化格子上限
        if (m_BoxRows != null && m_BoxRows.Length > 0)
        {
            // Only the first row's width is read, so every row is wrapped to that many characters.
            m_RowMaxCount = m_BoxRows[0].m_Boxs.Length;
        }
        // 初始化游戏小球的回调事件
        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            // Every ball reports both press and release to OnPressBall, passing itself.
            m_AllBalls[i].SetIndex(i);
            m_AllBalls[i].SetCallback(OnPressBall);
        }
    }

	/// <summary>
	/// 初始化
	/// </summary>
	public override void Initialize(int noticeGUID)
	{
		ruleGUID = 5004;
		this.m_NoticeGUID = noticeGUID;

        // 获取游戏轮次上限
        S_Notice_Tmp _notice_tmp = GameDataDB.NoticeDB.GetData(m_NoticeGUID);
        // m_MaxRound must be set before CreatePoints, which makes one marker per round.
        m_MaxRound = m_Setting.GetMaxRound(_notice_tmp.Difficulty);

        // 创建关卡提示点
        CreatePoints();
        // 设置关卡点显示
        SetPointFocus(m_CurrRound);

        // 获取答题次数
        m_AnswerTimes = m_Setting.GetAnswerTimes(_notice_tmp.Difficulty);
        // The same per-difficulty count is spent one per checked box in OnPressBall and ends the
        // game at zero.
        SetAnswerTimesUI(m_AnswerTimes);

        // Balls stay locked until Play turns dragging on.
        AllBallDragSwitch(false);

        // 设置计分条上限值
        m_ScoreBar.SetScore(m_Setting.GetScores(_notice_tmp.Difficulty));

        // Runs last, after the round, marker and answer state above are ready.
        SetQuestion();
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public override void CloseUI(Callback callback)
    {
        //转场
        SWDApplication.instance.StartCoroutine(YieldClose(callback));
    }

    /// <summary>
    /// Waits 4 seconds, shrinks balls and boxes, then fades the four edge panels. The coroutine
    /// runs on the application object, so its lifetime is tied to that object and not to this one.
    /// </summary>
    IEnumerator YieldClose(Callback callback)
    {
        yield return new WaitForSeconds(4f);
        // 球和答案变小
        BallWithBoxScaleHideSwitch(false, m_ChangeRoundDuration);

        // The close callback is handed to the fade call and comes back as the object argument of
        // OnCloseFinished.
        UIFade.FadeOutFadeIn(new GameObject[]{ m_UIManagerTop, m_UIManagerBottom , m_UIManagerRight , m_UIManagerLeft }, null, OnCloseFinished, callback);
    }

    private void OnCloseFinished(object obj)
    {
        Callback callback = (Callback)obj;
        if (callback != null)
            callback();
    }

    /// <summary>
    /// 创建关卡提示点
    /// </summary>
    private void CreatePoints()
    {
        // The list is created before the prefab check, so SetPointFocus always finds a list, even
        // an empty one.
        m_AllPoints = new List<Helper_Point>();

        if (this.m_PointPrefab == null)
            return;

        for (int i = 0; i < m_MaxRound; i++)
        {
            //初始化
            Helper_Point _point = Instantiate(m_PointPrefab) as Helper_Point;
            _point.gameObject.SetActive(true);
            // Clones go under the template's own parent, and the grid is then asked to lay them
            // out.
            _point.transform.parent = m_PointPrefab.transform.parent;
            _point.transform.localScale = Vector3.one;
            _point.transform.localPosition = Vector3.zero;
            m_AllPoints.Add(_point);
        }

        if (this.m_GridPoint != null)
        {
            this.m_GridPoint.Reposition();
        }

    }

    /// <summary>
    /// 设置关卡提示点焦点
    /// </summary>
    /// <param name="round"></param>
    private void SetPointFocus(int round)
    {
        if (m_AllPoints == null)
            return;

        for (int i = 0; i < m_AllPoints.Count; i++)
        {
            // Rounds are 1-based: round 1 focuses index 0, and a round past the marker count
            // focuses none.
            m_AllPoints[i].SetFocus(i == round - 1);
        }
    }

    /// <summary>
    /// 设置剩余次数
    /// </summary>
    /// <param name="count"></param>
    private void SetAnswerTimesUI(int count)
    {
        if (m_UILabAnswerTimes != null)
        {
            m_UILabAnswerTimes.text = count.ToString();
        }
    }

    /// <summary>
    /// 游戏逻辑运行入口
    /// </summary>
    public override void Play()
    {
        AllBallDragSwitch(true);
    }

    /// <summary>
    /// 设置所有的小球可拖动开关
    /// </summary>
    /// <param name="sw"></param>
    private void AllBallDragSwitch(bool sw)
    {
        if (m_AllBalls == null)
            return;

        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            m_AllBalls[i].DragSwitch(sw);
        }
    }

    public override void Pause()
    {
        base.Pause();

        AllBallDragSwitch(false);
    }

    public override void Resume()
    {
        base.Resume();

        // Dragging comes back only if the game system reports it is in its operating state, so a
        // resume after the game has ended keeps balls locked.
        if (m_GameSystem.IsOperating())
        {
            AllBallDragSwitch(true);
        }
    }

    public override void SystemUpdate()
    {
        base.SystemUpdate();

        // The level timer runs for the whole level; the round timer is zeroed in DelayRestart and
        // drives route speed and time-based scoring.
        m_Timer_Level += Time.deltaTime;
        m_Timer_Round += Time.deltaTime;

        // 格子系统更新，闪框
        for (int i = 0; i < m_BoxRows.Length; i++)
        {
            for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
			{
                m_BoxRows[i].m_Boxs[j].SystemUpdate();
			}
        }
        // 小球系统更新，小手
        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            m_AllBalls[i].SystemUpdate();
        }

        // 检查当前的速度
        SetRouteSpeed(m_Timer_Round);

        // 检查当前高亮
        if (m_CurrDragBall != null)
        {
            // 检查当前可拖拽的位置，距离范围内高亮
            for (int i = 0; i < m_BoxRows.Length; i++)
            {
                for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
                {
                    // Only boxes still waiting for an answer, in Quest or Error, can be
                    // highlighted or receive a ball.
                    if (m_BoxRows[i].m_Boxs[j].state != Spell_WordBox.EState.Quest && m_BoxRows[i].m_Boxs[j].state != Spell_WordBox.EState.Error)
                        continue;

                    Vector2 _pos1 = new Vector2(m_BoxRows[i].m_Boxs[j].transform.localPosition.x, m_BoxRows[i].m_Boxs[j].transform.localPosition.y);
                    Vector2 _pos2 = new Vector2(m_CurrDragBall.transform.localPosition.x, m_CurrDragBall.transform.localPosition.y);
                    // Distance uses only the x and y of each local position, so z is ignored;
                    // within 30 units the box is highlighted, otherwise the highlight is cleared.
                    if ((_pos1 - _pos2).magnitude < 30f)
                        m_BoxRows[i].m_Boxs[j].SelectSwitch(true);
                    else
                        m_BoxRows[i].m_Boxs[j].SelectSwitch(false);
                }
            }
        }
    }

    /// <summary>
    /// 设置轨道速度
    /// </summary>
    private void SetRouteSpeed(float t)
    {
        for (int i = 0; i < m_AllRoutes.Length; i++)
        {
            // Every route gets the same speed, looked up from the setting by seconds into the
            // round.
            m_AllRoutes[i].pathSpeed = m_Setting.GetSpeed(t);
        }
        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            // Each ball is told whether the setting reports the last speed stage; TipSwitch then
            // plays its hint only for correct words.
            m_AllBalls[i].TipSwitch(m_Setting.IsLastSpeed(t));
        }
    }

    /// <summary>
    /// 设置题目
    /// </summary>
    private void SetQuestion()
    {
        // 重置状态
        BoxReset();
        // Reset runs before any lookup can return early, so a missing notice or subject leaves the
        // grid cleared and every ball hidden.
        BallReset();
        
        S_Notice_Tmp _notice_tmp = GameDataDB.NoticeDB.GetData(m_NoticeGUID);
        // 设置题目字，正确字和干扰字
        if (_notice_tmp == null)
        {
            return;
        }
        // 检索题库
        S_NoticeGame1Database_Tmp _subject = m_Setting.GetSubject(_notice_tmp.Difficulty, m_CurrRound);     
        if (_subject == null)
        {
            return;
        }
        // 题目文本
        if (string.IsNullOrEmpty(_subject.Name))
            return;
        string _nameStr = _subject.Name;
        // 添加换行符
        string _addEnterStr = string.Empty;
        // 答案字所在的位置，遇到原文换行符时向前修正
        List<int> _needAddEnterIndex = new List<int>();
        // Positions are 1-based character indices into the text; zero means that slot has no
        // answer.
        if (_subject.CharNum_1 != 0)
            _needAddEnterIndex.Add(_subject.CharNum_1);
        if (_subject.CharNum_2 != 0)
            _needAddEnterIndex.Add(_subject.CharNum_2);
        if (_subject.CharNum_3 != 0)
            _needAddEnterIndex.Add(_subject.CharNum_3);
        if (_subject.CharNum_4 != 0)
            _needAddEnterIndex.Add(_subject.CharNum_4);
        if (_subject.CharNum_5 != 0)
            _needAddEnterIndex.Add(_subject.CharNum_5);
        // 分行
        int _indexCount = 0;
        int _strCount = 0;
        // First pass: the text is copied and a line feed is added once a row goes past
        // m_RowMaxCount characters. Each original line feed in the text moves the answer positions
        // after it down by one and is then taken off the count, so the count and the positions
        // both go by visible characters, 1-based.
        for (int i = 0; i < _nameStr.Length; i++)
        {
            _strCount++;
            _addEnterStr = _addEnterStr.Insert(_addEnterStr.Length, _nameStr[i].ToString());
            // Example: text "ab\ncd" with CharNum 4, which is 'c'. The line feed is at count 3 and
            // 4 > 3, so the position becomes 3 and the count 2. That matches 'c' being the third
            // visible character.
            if (Convert.ToInt32(_nameStr[i]) == 10)
            {
                for (int j = 0; j < _needAddEnterIndex.Count; j++)
                {
                    if (_needAddEnterIndex[j] > _strCount)
                        _needAddEnterIndex[j]--;
                }
                _strCount--;
                _indexCount = 0;
            }
            else
            {
                _indexCount ++;
                // Wrap example: with a row width of 4, "abcdef" reaches count 5 at 'e', so a line
                // feed goes in just before it, giving "abcd\nef", and the count restarts at 1 for
                // 'e'.
                if (_indexCount > m_RowMaxCount)
                {
                    _addEnterStr = _addEnterStr.Insert(_addEnterStr.Length - 1, Convert.ToChar(10).ToString());
                    _indexCount = 1;
                }
            }
        }
        // 存储每个格子上的答案
        List<List<string>> _qWords = new List<List<string>>();
        int _enterNum = 0;
        int _rowCount = 0;
        // Second pass: each line, empty ones included, becomes one list of single characters. A
        // line feed seen while the row count is still 0 adds an empty row, so "ab\n\ncd" gives
        // rows "ab", empty and "cd".
        for (int i = 0; i < _addEnterStr.Length; i++)
        {
            if (Convert.ToInt32(_addEnterStr[i]) == 10)
            {
                if (_rowCount == 0)
                    _qWords.Add(new List<string>());
                _rowCount = 0;
                _enterNum++;
            }
            else
            {
                _rowCount++;
                if (_enterNum >= _qWords.Count)
                    _qWords.Add(new List<string>());
                _qWords[_enterNum].Add(_addEnterStr[i].ToString());
            }
        }
        // 当前字的序号
        int currAnswerWordCount = 0;
        // 正确的答案
        List<AnswerWord> _answerWords = new List<AnswerWord>();
        // Rows past the last box row are dropped, and a row that outruns its boxes stops at the
        // first character that does not fit.
        for (int i = 0; i < _qWords.Count; i++)
        {
            if (i >= m_BoxRows.Length)
                break;

            for (int j = 0; j < _qWords[i].Count; j++)
            {
                // Counts characters in reading order across all rows, 1-based, to match the
                // positions adjusted in the first pass.
                currAnswerWordCount++;
                if (j >= m_BoxRows[i].m_Boxs.Length)
                    break;
                // 检查是否为答案字
                bool _isAnswer = false;
                for (int k = 0; k < _needAddEnterIndex.Count; k++)
                {
                    if (_needAddEnterIndex[k] == currAnswerWordCount)
                    {
                        _isAnswer = true;
                        break;
                    }
                }
                // 设置格子状态
                if (_isAnswer)
                {
                    // Correct answers enter the list in text order, ahead of every trap and pool
                    // word.
                    AnswerWord _answerWord = new AnswerWord(_qWords[i][j], true);
                    _answerWords.Add(_answerWord);
                }
                m_BoxRows[i].m_Boxs[j].SetAnswerWord(_isAnswer, _qWords[i][j]);
            }
        }
        // 答案包含的总字数
        int _answerCount = m_Setting.GetAnswerCount(_notice_tmp.Difficulty);
        // 设定干扰字
        if (!string.IsNullOrEmpty(_subject.TrapChar_1))
        {
            // Trap characters are added without the duplicate check that pool words get.
            AnswerWord _answerWord = new AnswerWord(_subject.TrapChar_1, false);
            _answerWords.Add(_answerWord);
        }
        if (!string.IsNullOrEmpty(_subject.TrapChar_2))
        {
            AnswerWord _answerWord = new AnswerWord(_subject.TrapChar_2, false);
            _answerWords.Add(_answerWord);
        }
        if (!string.IsNullOrEmpty(_subject.TrapChar_3))
        {
            AnswerWord _answerWord = new AnswerWord(_subject.TrapChar_3, false);
            _answerWords.Add(_answerWord);
        }
        if (!string.IsNullOrEmpty(_subject.TrapChar_4))
        {
            AnswerWord _answerWord = new AnswerWord(_subject.TrapChar_4, false);
            _answerWords.Add(_answerWord);
        }
        if (!string.IsNullOrEmpty(_subject.TrapChar_5))
        {
            AnswerWord _answerWord = new AnswerWord(_subject.TrapChar_5, false);
            _answerWords.Add(_answerWord);
        }
        // 从字库中随机获取字，补充
        int dataCount = GameDataDB.NoticeGame1WordPoolDB.GetDataSize();
        // 防止死循环
        int _addWordCount = 0;
        while (true)
        {
            _addWordCount++;
            if (_addWordCount > 1000)
                break;
            // 当答案字数够的时候结束
            if (_answerWords.Count >= _answerCount)
                break;
            // 随机获取字库中的字
            S_NoticeGame1WordPool_Tmp _tmp = GameDataDB.NoticeGame1WordPoolDB.GetData(UnityEngine.Random.Range(1, dataCount + 10));
            if (_tmp == null)
                continue;
            // 防止重复
            if (WordContains(_answerWords, _tmp.Word))
                continue;
            AnswerWord _answerWord = new AnswerWord(_tmp.Word, false);
            _answerWords.Add(_answerWord);
        }
        // 设定球
        for (int i = 0; i < _answerWords.Count; i++)
        {
            // Words beyond the ball count get no ball; ball i takes word i, so the correct answers
            // land on the first balls.
            if (i >= m_AllBalls.Length)
                break;

            m_AllBalls[i].SetWord(_answerWords[i]);
            // SetRoute parents the ball under the route target at once, so later picks in this
            // loop see that route as taken.
            m_AllBalls[i].SetRoute(GetRandomRoute());
            m_AllBalls[i].HideSwitch(false);
        }
        // 开启轨道动画
        for (int i = 0; i < m_AllRoutes.Length; i++)
        {
            // Routes are restarted for every question.
            m_AllRoutes[i].Play();
        }
        // Applies the speed for the current round time at once, without waiting for the next
        // SystemUpdate.
        SetRouteSpeed(m_Timer_Round);

        // 球与格子变大
        BallWithBoxScaleHideSwitch(true, m_ChangeRoundDuration);
    }

    /// <summary>
    /// 包含检查
    /// </summary>
    /// <param name="answerWords"></param>
    /// <param name="word"></param>
    /// <returns></returns>
    private bool WordContains(List<AnswerWord> answerWords, string word)
    {
        if (answerWords == null)
            return false;
        if (string.IsNullOrEmpty(word))
            return false;
        for (int i = 0; i < answerWords.Count; i++)
        {
            // Plain string equality on the stored word; a null list or an empty word counts as not
            // found.
            if (answerWords[i].word == word)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 在可用轨道中随机获取一路
    /// </summary>
    private CameraPathBezierAnimator GetRandomRoute()
    {
        if (m_AllRoutes == null || m_AllRoutes.Length == 0)
            return null;
        
        CameraPathBezierAnimator _route = null;

        // 在可用轨道中随机一个出来，防止选中的有球
        int _count = 0;
        // The loop does not stop on a hit: it runs its 1000 draws and keeps the last drawn route
        // whose target has no ball below it. It returns null when every draw lands on an occupied
        // or null route.
        while (true)
        {
            _count ++;
            if (_count > 1000)
                break;

            CameraPathBezierAnimator _idleRoute = m_AllRoutes[UnityEngine.Random.Range(0, m_AllRoutes.Length)];
            if (_idleRoute == null)
                continue;

            // Occupancy is judged by a Spell_WordBall found anywhere under the route's animation
            // target.
            Spell_WordBall _wordBall = _idleRoute.animationTarget.GetComponentInChildren<Spell_WordBall>();
            // 防止选中的轨道已有小球
            if (_wordBall != null)
            {
                continue;
            }

            _route = _idleRoute;
        }

        return _route;
    }

    private void BoxReset()
    {
        for (int i = 0; i < m_BoxRows.Length; i++)
        {
            for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
            {
                m_BoxRows[i].m_Boxs[j].Reset();
            }
        }
    }

    /// <summary>
    /// Clears every ball's word so GetIdleBall sees it as free, and hides it. It is moved back
    /// under the ball root because SetRoute(null) does no re-parenting, and otherwise the routes
    /// would still look occupied to GetRandomRoute.
    /// </summary>
    private void BallReset()
    {
        for (int i = 0; i < m_AllBalls.Length; i++)
        {
            m_AllBalls[i].SetWord(null);
            m_AllBalls[i].SetRoute(null);
            m_AllBalls[i].HideSwitch(true);
            // 调整小球为小球节点的子物体
            m_AllBalls[i].transform.parent = m_BallRoot;
        }
    }

    /// <summary>
    /// 查看总体评价
    /// </summary>
    /// <returns></returns>
    public override ENUM_GameEvaluation GetEvaluation()
    {
        S_Notice_Tmp _notice_tmp = GameDataDB.NoticeDB.GetData(m_NoticeGUID);

        // Thresholds are tested from highest to lowest, so the first one the score reaches wins; a
        // score below the one-star threshold gets the zero rating.
        if (m_GameSystem.playerScore >= m_Setting.GetScore_Three(_notice_tmp.Difficulty))
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_3;
        }
        else if (m_GameSystem.playerScore >= m_Setting.GetScore_Two(_notice_tmp.Difficulty))
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_2;
        }
        else if (m_GameSystem.playerScore >= m_Setting.GetScore_One(_notice_tmp.Difficulty))
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_1;
        }
        else
        {
            return ENUM_GameEvaluation.ENUM_GameEvaluation_0;
        }
    }

    /// <summary>
    /// 返回分数等级
    /// </summary>
    /// <returns></returns>
    public override int[] GetLevelData()
    {
        S_Notice_Tmp _notice_tmp = GameDataDB.NoticeDB.GetData(m_NoticeGUID);
        if (_notice_tmp == null)
        {
            return null;
        }
        else
        {
            if (m_Setting != null)
            {
                // Thresholds in one-, two-, three-star order; null if the notice or the setting is
                // missing.
                return new int[]{
                m_Setting.GetScore_One(_notice_tmp.Difficulty),
                m_Setting.GetScore_Two(_notice_tmp.Difficulty),
                m_Setting.GetScore_Three(_notice_tmp.Difficulty)
            };
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Called for both press and release. The round-end check at the bottom also runs after a
    /// press-down, not only after a drop.
    /// </summary>
    private void OnPressBall(Spell_WordBall ball, bool isDown)
    {
        // 不是操作状态的话，无视拖拽
        if (!m_GameSystem.IsOperating())
            return;

        if (isDown)
        {
            // 不能重复拖动
            if (m_CurrDragBall != null)
                return;

            // 拿起小球
            m_CurrDragBall = ball;
            // Only one ball can be held. The held ball moves under the answer layer, and ResetShow
            // toggles it off and on.
            m_CurrDragBall.transform.parent = m_DragAnswerTrans;

            m_CurrDragBall.ResetShow();
        }
        else
        {
            // 没有拿起小球，松手无视
            if (m_CurrDragBall == null)
                return;
            // 松手的目标有小球
            if (ball != null)
            {
                // 检查所有格子，看小球是不是在范围内
                bool _isSetFinish = false;
                // The loop does not stop at the first hit. Every open box within 30 units is
                // checked with the same word and each costs one answer. Every highlight is cleared
                // first.
                for (int i = 0; i < m_BoxRows.Length; i++)
                {
                    for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
                    {
                        // 全都去关高亮
                        m_BoxRows[i].m_Boxs[j].SelectSwitch(false);

                        if (m_BoxRows[i].m_Boxs[j].state != Spell_WordBox.EState.Quest && m_BoxRows[i].m_Boxs[j].state != Spell_WordBox.EState.Error)
                            continue;

                        Vector2 _pos1 = new Vector2(m_BoxRows[i].m_Boxs[j].transform.localPosition.x, m_BoxRows[i].m_Boxs[j].transform.localPosition.y);
                        Vector2 _pos2 = new Vector2(m_CurrDragBall.transform.localPosition.x, m_CurrDragBall.transform.localPosition.y);
                        if ((_pos1 - _pos2).magnitude < 30f)
                        {
                            // 检查答案
                            bool _isCollect = m_BoxRows[i].m_Boxs[j].CheckAnswer(ball.word);
                            if (_isCollect)
                            {
                                // 根据方格的答题次数和本轮用时，计算得分
                                int _score = 0;
                                // Score is the sum of a part looked up by how many times this box
                                // has been checked and a part looked up by seconds into the round.
                                _score += m_Setting.GetScoreForCheckTimes(m_BoxRows[i].m_Boxs[j].checkTimes);
                                _score += m_Setting.GetScoreForCheckSec(m_Timer_Round);
                                // 加分
                                m_GameSystem.AddScore(_score);
                                m_ScoreBar.SetValue(m_GameSystem.playerScore);
                                CreateAddScoreUI(_score, m_BoxRows[i].m_Boxs[j].transform.position);
                                SetTotalScore(m_GameSystem.playerScore);
                            }
                            else
                                CreateErrorUI(m_BoxRows[i].m_Boxs[j].transform.position);

                            // 减少答题次数
                            m_AnswerTimes--;
                            SetAnswerTimesUI(m_AnswerTimes);

                            // 交换小球
                            AnswerWord _returnWord = m_BoxRows[i].m_Boxs[j].returnWord;
                            // A box may hand back an answer word; it goes to the first idle ball,
                            // placed at the box and sent to a route. The dropped ball still holds
                            // its word at this point, so GetIdleBall cannot pick it.
                            if (_returnWord != null)
                            {
                                // 检查是否有空闲小球
                                Spell_WordBall _idleBall = GetIdleBall();
                                if (_idleBall != null)
                                {
                                    _idleBall.transform.position = m_BoxRows[i].m_Boxs[j].transform.position;
                                    _idleBall.SetWord(_returnWord);
                                    _idleBall.SetRoute(GetRandomRoute());
                                    _idleBall.HideSwitch(false);
                                }
                            }

                            _isSetFinish = true;
                        }
                    }
                }

                // A ball that landed is emptied, re-parented to the ball root and hidden. A missed
                // drop sends it back to the centre of its route target.
                if (_isSetFinish)
                {
                    // 放置后回收小球
                    ball.SetWord(null);
                    ball.transform.parent = m_BallRoot;
                    ball.SetRoute(null);
                    ball.HideSwitch(true);
                }
                else
                {
                    // 复位
                    ball.ResetPosition();
                }

                ball.ResetShow();
            }

            m_CurrDragBall = null;
        }

        // 检查回合结束
        if (CheckRoundEnd())
        {
            // 结算加分
            int _score = m_Setting.GetScoreForRound(m_Timer_Round);
            m_GameSystem.AddScore(_score);
            m_ScoreBar.SetValue(m_GameSystem.playerScore);
            CreateAddScoreUI(_score, Vector3.zero);
            SetTotalScore(m_GameSystem.playerScore);
            // 检查是不是关卡结束
            if (CheckLevelComplete())
            {
                // The level bonus is added one second later by LevelScore, while
                // GameFinished(true) is reported at once.
                SWDApplication.instance.StartCoroutine(LevelScore());

                m_GameSystem.GameFinished(true);
            }
            else if (m_AnswerTimes <= 0)
            {
                m_GameSystem.GameFinished(false);
            }
            else
            {
                // 球与格子变小
                BallWithBoxScaleHideSwitch(false, m_ChangeRoundDuration);

                // 进入下一轮次
                Invoke("DelayRestart", m_ChangeRoundDuration);   
            }
        }
        else
        {
            // 检查有没有输
            if (m_AnswerTimes <= 0)
            {
                m_GameSystem.GameFinished(false);
            }
        }

    }

    /// <summary>
    /// Moves to the next round, zeroes the round timer so speed and time scores restart, refocuses
    /// the markers and builds the next question.
    /// </summary>
    private void DelayRestart()
    {
        m_CurrRound++;

        m_Timer_Round = 0;

        SetPointFocus(m_CurrRound);

        SetQuestion();
    }

    IEnumerator LevelScore()
    {
        yield return new WaitForSeconds(1f);
        // 结算加分
        int _score = 0;
        _score += m_Setting.GetScoreForLevel(m_Timer_Level);
        m_GameSystem.AddScore(_score);
        m_ScoreBar.SetValue(m_GameSystem.playerScore);
        CreateAddScoreUI(_score, Vector3.zero);
        SetTotalScore(m_GameSystem.playerScore);
    }

    /// <summary>
    /// 检查轮次结束
    /// </summary>
    /// <returns></returns>
    private bool CheckRoundEnd()
    {
        for (int i = 0; i < m_BoxRows.Length; i++)
        {
            for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
            {
                // The round is over once no box is in Quest or Error; a grid with no boxes ends it
                // at once.
                if (m_BoxRows[i].m_Boxs[j].state == Spell_WordBox.EState.Quest || m_BoxRows[i].m_Boxs[j].state == Spell_WordBox.EState.Error)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 检查关卡结束
    /// </summary>
    /// <returns></returns>
    private bool CheckLevelComplete()
    {
        // With three rounds, the end of round 3 completes the level; with zero rounds, the first
        // round end does.
        return m_CurrRound >= m_MaxRound;
    }

    /// <summary>
    /// 答案数据结构
    /// </summary>
    public class AnswerWord
    {
        /// <summary>
        /// Word and flag are fixed at construction. isCorrect marks characters taken from the text
        /// rather than traps or pool fill, and it gates the hint animation.
        /// </summary>
        public AnswerWord(string word, bool isCorrect)
        {
            this.word = word;
            this.isCorrect = isCorrect;
        }

        public string word
        {
            get;
            private set;
        }

        public bool isCorrect
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// 格子行数据结构
    /// </summary>
    [System.Serializable]
    public class WordBoxRow
    {
        /// <summary>
        /// Serializable so rows can be set up in the inspector. Awake takes every row's width from
        /// the first row.
        /// </summary>
        public Spell_WordBox[] m_Boxs;
    }


    /// <summary>
    /// 生成加分UI
    /// </summary>
    private void CreateAddScoreUI(int score, Vector3 pos)
    {
        if (m_UILabAddScore == null)
            return;

        // Clones the label template under the same parent at world position pos; round and level
        // bonuses pass Vector3.zero. The tween then rises 200 units from where the clone lands.
        UILabel _addScoreUI = Instantiate(m_UILabAddScore) as UILabel;
        _addScoreUI.gameObject.SetActive(true);
        _addScoreUI.transform.parent = m_UILabAddScore.transform.parent;
        _addScoreUI.transform.localScale = Vector3.one;
        _addScoreUI.transform.position = pos;

        _addScoreUI.text = score.ToString();

        TweenPosition _tweenPos = _addScoreUI.GetComponent<TweenPosition>();
        if (_tweenPos != null)
        {
            _tweenPos.from = _addScoreUI.transform.localPosition;
            _tweenPos.to = _addScoreUI.transform.localPosition + new Vector3(0, 200, 0);
        }
    }
    /// <summary>
    /// 错误UI预设
    /// </summary>
    [SerializeField]
    private UILabel m_UILabError;
    private void CreateErrorUI(Vector3 pos)
    {
        if (m_UILabError == null)
            return;

        // Same clone-and-rise pattern as the score label, but with no text set.
        UILabel _errorUI = Instantiate(m_UILabError) as UILabel;
        _errorUI.gameObject.SetActive(true);
        _errorUI.transform.parent = m_UILabError.transform.parent;
        _errorUI.transform.localScale = Vector3.one;
        _errorUI.transform.position = pos;

        TweenPosition _tweenPos = _errorUI.GetComponent<TweenPosition>();
        if (_tweenPos != null)
        {
            _tweenPos.from = _errorUI.transform.localPosition;
            _tweenPos.to = _errorUI.transform.localPosition + new Vector3(0, 200, 0);
        }
    }

    /// <summary>
    /// 设置总体分数
    /// </summary>
    /// <param name="score"></param>
    [SerializeField]
    private UILabel m_UILabTotalScoreUI;
    private void SetTotalScore(int score)
    {
        if (m_UILabTotalScoreUI != null)
        {
            m_UILabTotalScoreUI.text = score.ToString();
        }
    }

    /// <summary>
    /// True scales the scale node up to full size and false shrinks it to zero, over the given
    /// duration. This is separate from the instant HideSwitch.
    /// </summary>
    private void BallWithBoxScaleHideSwitch(bool sw, float duration)
    {
        if (m_AllBalls != null)
        {
            for (int i = 0; i < m_AllBalls.Length; i++)
            {
                m_AllBalls[i].ScaleHideSwitch(sw, duration);
            }
        }
        if (m_BoxRows != null)
        {
            for (int i = 0; i < m_BoxRows.Length; i++)
            {
                for (int j = 0; j < m_BoxRows[i].m_Boxs.Length; j++)
                {
                    m_BoxRows[i].m_Boxs[j].ScaleHideSwitch(sw, duration);
                }
            }

        }
    }
}
