/*
 * Declares the serializable records that SpellSetting's Inspector arrays hold: question ranges,
 * per-level settings, and time bands paired with either a score or a speed range. Each record
 * keeps its data in private serialized fields and exposes it only through read-only properties.
 */
using UnityEngine;

public partial class SpellSetting 
{
    /// <summary>
    /// Inclusive bounds that GetSubjectGUID uses as a key range and GetSubject uses as a GameLevel
    /// range.
    /// </summary>
    [System.Serializable]
    public class GUIDRange
    {
        [SerializeField]
        private int m_QuestFloor;
        [SerializeField]
        private int m_QuestCell;

        public int questFloor { get { return m_QuestFloor; } }
        public int questCell { get { return m_QuestCell; } }
    }

    [System.Serializable]
    public class Level
    {
        [SerializeField]
        private int m_Score_One;
        [SerializeField]
        private int m_Score_Two;
        [SerializeField]
        private int m_Score_Three;
        [SerializeField]
        private int m_AnswerTimes;
        /// <summary>
        /// One range per round, so its length is the level's round count.
        /// </summary>
        [SerializeField]
        private GUIDRange[] m_QuestCount;
        [SerializeField]
        private int m_AnswerCount;

        public int score_One { get { return m_Score_One; } }
        public int score_Two { get { return m_Score_Two; } }
        public int score_Three { get { return m_Score_Three; } }
        public int answerTimes { get { return m_AnswerTimes; } }
        public GUIDRange[] questCount { get { return m_QuestCount; } }
        public int answerCount { get { return m_AnswerCount; } }
    }

    [System.Serializable]
    public class TimeWithScore
    {
        /// <summary>
        /// Upper time bound of the band; lookups select the first band whose sec exceeds the
        /// elapsed time.
        /// </summary>
        [SerializeField]
        private float m_Sec;
        [SerializeField]
        private int m_Score;

        public float sec { get { return m_Sec; } }
        public int score { get { return m_Score; } }
    }

    [System.Serializable]
    public class TimeWithSpeed
    {
        [SerializeField]
        private float m_Sec;
        /// <summary>
        /// Bounds for the float Random.Range in GetSpeed, which can return either end.
        /// </summary>
        [SerializeField]
        private float m_SpeedFloor;
        [SerializeField]
        private float m_SpeedCell;

        public float sec { get { return m_Sec; } }
        public float speedFloor { get { return m_SpeedFloor; } }
        public float speedCell { get { return m_SpeedCell; } }
    }
}
