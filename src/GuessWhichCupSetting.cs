/*
 * Configures and runs the cup-shuffling rounds: it holds the level table, scores and ball pool,
 * decides which cups hide which balls, and builds and plays the swap paths for each cup. Initial
 * must run first; it sorts the ball pool and points the level cursor at the first level. For each
 * round, GetSubjectDatas places the balls and ChoosePosByThisTimes advances the level counters and
 * returns the swaps. Each swap is then passed to SettingPath, started with PathPlay and closed
 * with PathMoveFinish. The chosen balls, the swap list and the current swap live in fields that
 * these calls share and overwrite each round.
 */
using UnityEngine;
using system = System;
using System.Collections.Generic;
public class GuessWhichCupSetting : MonoBehaviour
{
    [system.Serializable]
    public class LevelData
    {
        /// <summary>
        /// 速度
        /// </summary>
        public float m_MoveTime;

        /// <summary>
        /// 交換次數
        /// </summary>
        public int m_Times;

        /// <summary>
        /// 回合數
        /// </summary>
        public int m_QuestionsNum;
    }

    /// <summary>
    /// One swap: m_MoveTarge holds the two cup indices that trade places (SettingPath acts only
    /// when it has exactly two), and m_Time is the path duration.
    /// </summary>
    public class MoveData
    {
        public List<int> m_MoveTarge;
        public float m_Time;
        public MoveData()
        {
            m_MoveTarge = new List<int>();
        }
    }

    [system.Serializable]
    public class ScoreData
    {
        /// <summary>
        /// 扣分
        /// </summary>
        public int m_DeductScore;
        /// <summary>
        /// 得分
        /// </summary>
        public int m_AddScore;
        /// <summary>
        /// 連擊加成
        /// </summary>
        public float m_ComboPercent;
    }

    /// <summary>
    /// Ball pool entry: m_Weights is its share in the weighted draw of GetSubjectDatas; entries
    /// with m_IsNecessityShow set skip the draw and are placed every round.
    /// </summary>
    [system.Serializable]
    public class BallData
    {
        [SerializeField]
        private int m_Weights;
        [SerializeField]
        private string m_SpriteName;
        [SerializeField]
        private bool m_IsNecessityShow;
        public int weights { get { return m_Weights; } }
        public string SpriteName { get { return m_SpriteName; } }
        public bool IsNecessityShow { get { return m_IsNecessityShow; } }
    }

    /// <summary>
    /// A ball chosen for the round and the index of the cup, in m_PathAnimations, that it sits
    /// under.
    /// </summary>
    public class SubjectBallData
    {
        public BallData m_BallData;
        public int m_CupIndex;
    }

    /// <summary>
    /// One animator per cup; a cup's index in this array is how it is referred to everywhere else,
    /// including MoveData and SubjectBallData.
    /// </summary>
    [SerializeField]
    private CameraPathBezierAnimator[] m_PathAnimations;
    // 控制點 - 高度
    [SerializeField]
    private float m_ControlPoint_Height = 0.55f;
    [SerializeField]
    private BallData[] m_BallDatas;
    // 顯示泡泡時間
    [SerializeField]
    private float m_ShowBallTime = 5f;
    [SerializeField]
    private int m_BallCount = 2;
    [SerializeField]
    private LevelData[] m_LevelDatas;
    [SerializeField]
    private ScoreData m_ScoreData;

    /// <summary>
    /// Total weight of the non-necessity balls, summed in Initial; the exclusive upper bound of the
    /// weighted roll.
    /// </summary>
    private int m_BallWeights;

    // 必定顯示的泡泡
    private List<BallData> m_NecessityBalls = new List<BallData>();
    private List<BallData> m_Balls = new List<BallData>();
    private List<SubjectBallData> m_SubjectDatas = new List<SubjectBallData>();
    private List<MoveData> m_MoveDatas = new List<MoveData>();

    private LevelData m_CurrLevelData;

    /// <summary>
    /// m_LevelIndex and m_QuestionsNum are the level cursor and the count within that level, both
    /// advanced by GetLevel; m_QuestionsAdditive counts every question issued across levels and is
    /// compared with m_MaxQuestionsCount, the sum of all levels' counts.
    /// </summary>
    private int m_LevelIndex;
    // 題目數量
    private int m_QuestionsNum;
    private int m_QuestionsAdditive;
    private int m_MaxQuestionsCount;
    private bool m_IsGameComplete;

    /// <summary>
    /// The swap set by the latest SettingPath; play, pause and the playing check act only on its
    /// two cups.
    /// </summary>
    private MoveData m_CurrMoveData;

    // 是否在移動中的是
    private bool m_IsPlayingPath;

    public ScoreData ScoreDatas
    {
        get { return m_ScoreData; }
    }

    public float ShowBallTime
    {
        get { return m_ShowBallTime; }
    }

    public int QuestionsAdditive
    {
        get { return m_QuestionsAdditive; }
    }

    public CameraPathBezierAnimator[] PathAnimations
    {
        get { return m_PathAnimations; }
    }

    public int BallCount
    {
        get { return m_BallCount; }
    }

    public int MaxQuestionsCount
    {
        get { return m_MaxQuestionsCount; }
    }

    /// <summary>
    /// Call once before play. Null pool entries are skipped, necessity balls go to their own list
    /// without adding weight, and the rest join the weighted pool. LevelInit then totals the
    /// question counts, and m_CurrLevelData is set to level 0, which GetLevel needs to be non-null.
    /// </summary>
    public void Initial()
    {
        m_LevelIndex = 0;
        m_QuestionsNum = 0;
        m_IsGameComplete = false;

        for (int i = 0; i < m_BallDatas.Length; i++)
        {
            if (m_BallDatas[i] == null)
                continue;

            if (m_BallDatas[i].IsNecessityShow)
            {
                m_NecessityBalls.Add(m_BallDatas[i]);
            }
            else
            {
                m_Balls.Add(m_BallDatas[i]);
                m_BallWeights += m_BallDatas[i].weights;
            }
        }

        LevelInit();
        m_CurrLevelData = m_LevelDatas[m_LevelIndex];
    }

    /// <summary>
    /// Gives each cup its array index and the answer callback; animators whose target has no cup
    /// component are skipped.
    /// </summary>
    public void CupInit(GuessWhichCup_Cup.OnAnswer iOnAnswer)
    {
        for (int i = 0; i < m_PathAnimations.Length; i++)
        {
            GuessWhichCup_Cup _Cup = m_PathAnimations[i].animationTarget.GetComponent<GuessWhichCup_Cup>();
            if (_Cup == null)
                continue;

            _Cup.Initial(i);
            _Cup.SetDeleget(iOnAnswer);
        }
    }
    /// <summary>
    /// 杯子的座標位置
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="iIsWorldPos"></param>
    /// <returns></returns>
    public Vector3 GetCupPosition(int iIndex, bool iIsWorldPos = false)
    {
        // Indices past the last cup yield Vector3.zero.
        if (iIndex > m_PathAnimations.Length - 1)
            return Vector3.zero;

        return iIsWorldPos ? m_PathAnimations[iIndex].animationTarget.transform.position : m_PathAnimations[iIndex].animationTarget.transform.localPosition;
    }

    /// <summary>
    /// Every cup is opened or closed, but the end handler and its argument are passed only to the
    /// last cup.
    /// </summary>
    public void CupAllOpenOrClose(bool iIsOpen, UIFade.OnFadeEndHandler iOnFadeEndHandler = null, object iObj = null)
    {
        if (m_PathAnimations == null)
            return;

        for (int i = 0; i < m_PathAnimations.Length; i++)
        {
            GuessWhichCup_Cup _Cup = m_PathAnimations[i].animationTarget.GetComponent<GuessWhichCup_Cup>();

            if (i == m_PathAnimations.Length - 1)
            {
                _Cup.CupOpenOrClose(iIsOpen, iOnFadeEndHandler, iObj);
                break;
            }

            _Cup.CupOpenOrClose(iIsOpen);
        }
    }

    /// <summary>
    /// Same pattern as CupAllOpenOrClose: only the last cup's shake gets the handler.
    /// </summary>
    public void CupAllShake(UIFade.OnFadeEndHandler iOnFadeEndHandler = null, object iObj = null)
    {
        if (m_PathAnimations == null)
            return;

        for (int i = 0; i < m_PathAnimations.Length; i++)
        {
            GuessWhichCup_Cup _Cup = m_PathAnimations[i].animationTarget.GetComponent<GuessWhichCup_Cup>();

            if (i == m_PathAnimations.Length - 1)
            {
                _Cup.ShakeCupChangeSubject(iOnFadeEndHandler, iObj);
                break;
            }

            _Cup.ShakeCupChangeSubject();
        }
    }

    /// <summary>
    /// 指定交換次數
    /// </summary>
    public List<MoveData> ChoosePosByThisTimes()
    {
        // Advances the level counters; null here means every level is used up, and m_CurrLevelData
        // then stays null, so later calls return null as well.
        m_CurrLevelData = GetLevel();
        if (m_CurrLevelData == null)
            return null;

        m_MoveDatas.Clear();

        int _Times = m_CurrLevelData.m_Times;
        // Each ball placed by the last GetSubjectDatas call gets one swap that moves its cup, and
        // each uses up one of the level's swap count. Example: m_Times 5 with 2 balls gives 2
        // forced swaps plus 3 random ones; with m_Times 1 and 2 balls, _Times drops to -1 and only
        // the 2 forced swaps are returned.
        if (m_SubjectDatas != null)
        {
            for (int i = 0; i < m_SubjectDatas.Count; i++)
            {
                m_MoveDatas.Add(SecurityMoveData(m_SubjectDatas[i].m_CupIndex));
                _Times--;
            }
        }

        for (int i = 0; i < _Times; i++)
        {
            m_MoveDatas.Add(GetMoveData());
        }

        // Empty only when no balls are placed and the level's swap count is zero or less. The
        // returned list is the shared field, cleared and refilled on the next call.
        if (m_MoveDatas.Count == 0)
            return null;

        return m_MoveDatas;
    }
    // 確保不會有閒置的杯子
    private MoveData SecurityMoveData(int iIndex)
    {
        // Picks a partner cup other than iIndex, retrying up to 500 times; with a single cup the
        // loop gives up and the swap pairs the cup with itself.
        int _Index = Random.Range(0, m_PathAnimations.Length);
        for (int i = 0; iIndex.Equals(_Index) && i < 500; i++)
        {
            _Index = Random.Range(0, m_PathAnimations.Length);
        }

        // The ball's cup is the start, so SettingPath gives it the -1 curve; 0.75 is the duration
        // used when no level is set.
        return new MoveData() { m_MoveTarge = { iIndex, _Index }, m_Time = m_CurrLevelData == null ? 0.75f : m_CurrLevelData.m_MoveTime };
    }
    /// <summary>
    /// Builds one random swap of two distinct cups with the same 500-try rule as SecurityMoveData;
    /// returns null when there are no cups, and that null still goes into the swap list.
    /// </summary>
    private MoveData GetMoveData()
    {
        if (m_PathAnimations == null || m_PathAnimations.Length == 0)
            return null;

        MoveData _Data = new MoveData();

        int _AIndex = Random.Range(0, m_PathAnimations.Length);
        _Data.m_MoveTarge.Add(_AIndex);

        int i = 0;

        int _BIndex = Random.Range(0, m_PathAnimations.Length);
        for (; _BIndex.Equals(_AIndex) && i < 500; i++)
        {
            _BIndex = Random.Range(0, m_PathAnimations.Length);
        }
        _Data.m_MoveTarge.Add(_BIndex);

        _Data.m_Time = m_CurrLevelData == null ? 0.75f : m_CurrLevelData.m_MoveTime;
        return _Data;
    }

    /// <summary>
    /// The swap is stored even when invalid, so a null or malformed swap clears what PathPlay and
    /// IsPathPlaying act on. Two paths are then set: first cup to second with direction -1 and
    /// second back to first with +1, so the cups arc on opposite sides and draw at different
    /// depths.
    /// </summary>
    public void SettingPath(MoveData iData)
    {
        m_CurrMoveData = iData;

        if (iData == null || iData.m_MoveTarge == null || iData.m_MoveTarge.Count != 2)
            return;

        int _StartIndex = iData.m_MoveTarge[0];
        int _EndIndex = iData.m_MoveTarge[1];

        SetPath(_StartIndex, _EndIndex, iData.m_Time, -1);
        SetPath(_EndIndex, _StartIndex, iData.m_Time, 1);
    }

    /// <summary>
    /// Points this cup's bezier from its own local position to the other cup's, sets the duration,
    /// and sets the curve handle on the second control point: x is (start.x - end.x) / 1000 * -2
    /// and y is m_ControlPoint_Height times the direction. Example: start.x 200, end.x -200,
    /// direction -1 gives (-0.8, -0.55, 0). The direction also goes to the cup as a depth offset,
    /// and the animator is stopped so it waits for PathPlay.
    /// </summary>
    private void SetPath(int iStartIndex, int iEndIndex, float iTime, int iCurveDirection)
    {
        // 設定移動目標點
        Vector3 _StartPos = m_PathAnimations[iStartIndex].animationTarget.transform.localPosition;
        Vector3 _EndPos = m_PathAnimations[iEndIndex].animationTarget.transform.localPosition;

        m_PathAnimations[iStartIndex].bezier.controlPoints[0].transform.localPosition = _StartPos;
        m_PathAnimations[iStartIndex].bezier.controlPoints[1].transform.localPosition = _EndPos;
        m_PathAnimations[iStartIndex].pathTime = iTime;

        GuessWhichCup_Cup _Cup = m_PathAnimations[iStartIndex].animationTarget.gameObject.GetComponent<GuessWhichCup_Cup>();
        Vector3 _ControlPointPos = new Vector3(((_StartPos.x - _EndPos.x) / 1000f * -2f), m_ControlPoint_Height * iCurveDirection, 0);
        m_PathAnimations[iStartIndex].bezier.controlPoints[1].controlPoint = _ControlPointPos;

        if (_Cup != null)
        {
            _Cup.SetMoveData(_EndPos, iCurveDirection);
        }

        m_IsPlayingPath = true;

        m_PathAnimations[iStartIndex].Stop();
    }

    /// <summary>
    /// Plays the animators of the current swap's two cups; does nothing before SettingPath or after
    /// PathMoveFinish.
    /// </summary>
    public void PathPlay()
    {
        if (m_CurrMoveData != null && m_CurrMoveData.m_MoveTarge != null)
        {
            for (int i = 0; i < m_CurrMoveData.m_MoveTarge.Count; i++)
            {
                if (m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]] == null)
                    continue;

                m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]].Play();
            }
        }
    }

    /// <summary>
    /// Pauses only while a path is set up, that is between SetPath and PathMoveFinish.
    /// </summary>
    public void PathPause()
    {
        if (!m_IsPlayingPath)
            return;

        if (m_CurrMoveData != null && m_CurrMoveData.m_MoveTarge != null)
        {
            for (int i = 0; i < m_CurrMoveData.m_MoveTarge.Count; i++)
            {
                if (m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]] == null)
                    continue;

                m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]].Pause();
            }
        }
    }

    /// <summary>
    /// Restarts the current pair through PathPlay, under the same guard as PathPause.
    /// </summary>
    public void Resume()
    {
        if (!m_IsPlayingPath)
            return;

        PathPlay();
    }

    /// <summary>
    /// 是否正在移動中
    /// </summary>
    /// <returns></returns>
    public bool IsPathPlaying()
    {
        // True while either cup of the current swap is still animating; false when no swap is set.
        if (m_CurrMoveData != null && m_CurrMoveData.m_MoveTarge != null)
        {
            for (int i = 0; i < m_CurrMoveData.m_MoveTarge.Count; i++)
            {
                if (m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]] == null)
                    continue;

                if (m_PathAnimations[m_CurrMoveData.m_MoveTarge[i]].isPlaying)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Runs after each swap: clears the current swap and the flag, and every cup restores its base
    /// depth and shows its shadow again.
    /// </summary>
    public void PathMoveFinish()
    {
        m_CurrMoveData = null;
        m_IsPlayingPath = false;

        for (int i = 0; i < m_PathAnimations.Length; i++)
        {
            GuessWhichCup_Cup _Cup = m_PathAnimations[i].animationTarget.GetComponent<GuessWhichCup_Cup>();
            if (_Cup == null)
                continue;

            _Cup.Movefinish();
        }
    }

    /// <summary>
    /// 設定開啟杯子時顯示那個泡泡
    /// </summary>
    /// <returns></returns>
    public List<SubjectBallData> GetSubjectDatas()
    {
        // Rebuilds the round's ball placements in the shared list that ChoosePosByThisTimes reads
        // next. Every necessity ball is placed first, even beyond m_BallCount.
        if (m_SubjectDatas == null)
            return null;

        m_SubjectDatas.Clear();

        // 必須顯示的泡泡
        for (int i = 0; i < m_NecessityBalls.Count; i++)
        {
            SubjectBallData _Data = GetSubjectData(m_NecessityBalls[i]);
            if (_Data == null)
                continue;

            m_SubjectDatas.Add(_Data);
        }

        // 算隨機
        if (m_SubjectDatas.Count < m_BallCount)
        {
            int _ChoseIndex = Random.Range(0, m_BallWeights);

            for (int i = 0; i < m_Balls.Count; i++)
            {
                if (m_SubjectDatas.Count >= m_BallCount)
                    break;

                if (m_Balls[i] == null)
                    continue;

                if (_ChoseIndex < m_Balls[i].weights)
                {
                    SubjectBallData _Data = GetSubjectData(m_Balls[i]);
                    if (_Data == null)
                        continue;

                    m_SubjectDatas.Add(_Data);
                }

                _ChoseIndex -= m_Balls[i].weights;
            }
        }

        return m_SubjectDatas;
    }

    /// <summary>
    /// Whether any ball already placed this round sits under the given cup.
    /// </summary>
    private bool IsHaveBall(int iIndex)
    {
        for (int i = 0; i < m_SubjectDatas.Count; i++)
        {
            if (m_SubjectDatas[i].m_CupIndex.Equals(iIndex))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Puts a ball under a random cup without one, retrying up to 500 times; if every cup is taken
    /// the last roll is kept and two balls share a cup. Returns null when there are no cups.
    /// </summary>
    private SubjectBallData GetSubjectData(BallData iBallData)
    {
        if (m_PathAnimations == null || m_PathAnimations.Length == 0)
            return null;

        SubjectBallData _Data = new SubjectBallData();

        // 沒泡泡的杯子
        int _Index = Random.Range(0, m_PathAnimations.Length);

        for (int i = 0; IsHaveBall(_Index) && i < 500; i++)
        {
            _Index = Random.Range(0, m_PathAnimations.Length);
        }

        _Data.m_BallData = iBallData;
        _Data.m_CupIndex = _Index;

        return _Data;
    }

    /// <summary>
    /// Total questions over all levels; IsHaveNextSubject compares the running count against it.
    /// </summary>
    private void LevelInit()
    {
        m_MaxQuestionsCount = 0;
        for (int i = 0; i < m_LevelDatas.Length; i++)
        {
            m_MaxQuestionsCount += m_LevelDatas[i].m_QuestionsNum;
        }
    }

    /// <summary>
    /// Compares against m_CurrLevelData, which ChoosePosByThisTimes updates from each return.
    /// Example with levels of 3 and 2 questions: calls 1 to 3 return level 0, call 4 moves to level
    /// 1 with the count reset to 1, call 5 makes it 2, and call 6 runs past the last level and
    /// returns null. Both counters rise only when a level is returned.
    /// </summary>
    private LevelData GetLevel()
    {
        if (m_LevelDatas == null)
            return null;

        if (m_CurrLevelData == null)
            return null;

        // Once the current level's count is reached, the counter resets and the next level starts. Returns
        // null after the last level, and ChoosePosByThisTimes passes that on.
        if (m_QuestionsNum >= m_CurrLevelData.m_QuestionsNum)
        {
            m_QuestionsNum = 0;
            m_LevelIndex++;

            if (m_LevelIndex > m_LevelDatas.Length - 1)
                return null;
        }

        m_QuestionsNum++;
        m_QuestionsAdditive++;

        return m_LevelDatas[m_LevelIndex];
    }

    /// <summary>
    /// 是否擁有下一題
    /// </summary>
    /// <returns></returns>
    public bool IsHaveNextSubject()
    {
        // True while fewer questions have been issued than the total; with a total of 5 it turns
        // false once the fifth has been issued.
        if (m_QuestionsAdditive > m_MaxQuestionsCount - 1)
            return false;
        
        return true;
    }

    /// <summary>
    /// 加分計算
    /// </summary>
    /// <param name="iIsCombo">是否連擊</param>
    /// <returns></returns>
    public float CorrectScore(bool iIsCombo)
    {
        // With a combo the base score is scaled, e.g. 100 with 1.5 gives 150.
        if (iIsCombo)
            return m_ScoreData.m_AddScore * m_ScoreData.m_ComboPercent;

        return m_ScoreData.m_AddScore;
    }
    /// <summary>
    /// 扣分計算
    /// </summary>
    /// <returns></returns>
    public int WrongScore()
    {
        return m_ScoreData.m_DeductScore;
    }

    /// <summary>
    /// Serializable pair of a cup transform and a chosen flag, read through its properties.
    /// </summary>
    [system.Serializable]
    public class PosData
    {
        [SerializeField]
        private Transform m_Transform;

        private bool m_IsChose;

        public Transform CupPosition
        {
            get { return m_Transform; }
        }

        public bool IsChose
        {
            get { return m_IsChose; }
        }
    }
}
