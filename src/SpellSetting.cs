/*
 * Serves per-level game tuning set in the Inspector: it picks a random question for a level and
 * round, returns a random speed for an elapsed time, and turns attempt counts and elapsed seconds
 * into scores through lookup tables. Level and round arguments are one-based and index m_Levels
 * and each level's questCount ranges. The time tables are scanned in array order for the first
 * threshold above the given time. Question choice reads the NoticeGame1 table through GameDataDB.
 * A configuration gap returns 0 or null, in most cases after a message is passed to
 * SWDApplication.UniWarningDebug.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class SpellSetting : MonoBehaviour
{
    /// <summary>
    /// Holds one entry per level, so element 0 is level 1.
    /// </summary>
    [SerializeField]
    private Level[] m_Levels;
    /// <summary>
    /// Indexed by attempt count minus one, and counts past the end reuse the last entry.
    /// </summary>
    [SerializeField]
    private int[] m_ScoreForTimesPer;
    /// <summary>
    /// The first-match scans below treat these entries as time bands in array order, so ascending
    /// sec values give contiguous bands.
    /// </summary>
    [SerializeField]
    private TimeWithScore[] m_ScoreForSecPer;
    [SerializeField]
    private TimeWithScore[] m_ScoreForSecSubject;
    [SerializeField]
    private TimeWithScore[] m_ScoreForSecLevel;
    [SerializeField]
    private TimeWithSpeed[] m_SpeedForSec;

    public Level[] levels { get { return m_Levels; } }
    public int[] scoreForTimesPer { get { return m_ScoreForTimesPer; } }
    public TimeWithScore[] scoreForSecPer { get { return m_ScoreForSecPer; } }
    public TimeWithScore[] scoreForSecSubject { get { return m_ScoreForSecSubject; } }
    public TimeWithScore[] scoreForSecLevel { get { return m_ScoreForSecLevel; } }
    public TimeWithSpeed[] speedForSec { get { return m_SpeedForSec; } }

    /// <summary>
    /// Returns a random question key from the round's range, keeping only integers whose string
    /// form is a key in the NoticeGame1 dictionary; 0 means no level, no range or no match. With
    /// range 10 to 13 and only keys "10" and "12" present, it picks 10 or 12 with equal chance.
    /// </summary>
    public int GetSubjectGUID(int level, int round)
    {
        if (m_Levels == null) return 0;
        // Only the upper bound is checked, so level must be at least 1 because it is used as level
        // - 1.
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        if (theLevel.questCount == null) return 0;

        if (round > theLevel.questCount.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置第 " + round + " 題樣板範圍");
            return 0;
        }

        var range = theLevel.questCount[round - 1];
        List<int> guids = new List<int>();
        var theDictionary = GameDataDB.NoticeGame1DatabaseDB.GetDataDictionary();
        // Both bounds are inclusive.
        for (int i = range.questFloor; i <= range.questCell; i++)
        {
            if (theDictionary.ContainsKey(i.ToString()))
            {
                guids.Add(i);
            }
        }
        if (guids.Count == 0)
        {
            SWDApplication.UniWarningDebug("ERROR:" + range.questFloor + "到 " + range.questCell + " 範圍內沒有樣板可用!");
            return 0;
        }
        // The integer Random.Range excludes its upper bound, so every index from 0 to Count - 1
        // can be chosen.
        return guids[UnityEngine.Random.Range(0, guids.Count)];
    }

    /// <summary>
    /// Unlike GetSubjectGUID, the range here filters each record's GameLevel instead of its key,
    /// and the whole table is read row by row.
    /// </summary>
    public S_NoticeGame1Database_Tmp GetSubject(int level, int round)
    {
        if (m_Levels == null) return null;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return null;
        }

        Level theLevel = m_Levels[level - 1];
        if (theLevel.questCount == null) return null;

        if (round > theLevel.questCount.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置第 " + round + " 題樣板範圍");
            return null;
        }

        var range = theLevel.questCount[round - 1];
        List<S_NoticeGame1Database_Tmp> guids = new List<S_NoticeGame1Database_Tmp>();
        // ResetByOrder is called before the GetDataByOrder loop, which pulls one row per iteration
        // for GetDataSize iterations.
        GameDataDB.NoticeGame1DatabaseDB.ResetByOrder();
        int count = GameDataDB.NoticeGame1DatabaseDB.GetDataSize();
        for (int i = 0; i < count; i++)
        {
            S_NoticeGame1Database_Tmp tmp = GameDataDB.NoticeGame1DatabaseDB.GetDataByOrder();
            // Keeps rows whose GameLevel lies between questFloor and questCell, inclusive at both
            // ends.
            if (tmp.GameLevel > range.questCell || tmp.GameLevel < range.questFloor)
            {
                continue;
            }
            guids.Add(tmp);
        }
        return guids.Count > 0 ? guids[UnityEngine.Random.Range(0, guids.Count)] : null;
    }

    public int GetAnswerCount(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        return theLevel.answerCount;
    }

    /// <summary>
    /// Finds the first band whose sec is greater than the elapsed time and returns a random float
    /// between its speedFloor and speedCell. With bands at 10 and 20, sec 15 uses the second band,
    /// and sec 25 falls past every band and returns 0.
    /// </summary>
    public float GetSpeed(float sec)
    {
        if (m_SpeedForSec == null) return 0;
        for (int i = 0; i < m_SpeedForSec.Length; i++)
        {
            if (sec < m_SpeedForSec[i].sec)
            {
                return UnityEngine.Random.Range(m_SpeedForSec[i].speedFloor, m_SpeedForSec[i].speedCell);
            }
        }
        return 0;
    }

    /// <summary>
    /// True once sec reaches the threshold of the second-to-last band, which is where GetSpeed
    /// starts picking the last band. With thresholds 10, 20 and 30 this begins at sec 20. A single
    /// band always reports false.
    /// </summary>
    public bool IsLastSpeed(float sec)
    {
        if (m_SpeedForSec == null) return false;
        if (m_SpeedForSec.Length == 1) return false;

        return sec >= m_SpeedForSec[m_SpeedForSec.Length - 2].sec;
    }

    public int GetMaxRound(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        // The round count equals the number of question ranges, matching the round values that
        // GetSubject and GetSubjectGUID accept.
        return theLevel.questCount.Length;
    }

    public int GetAnswerTimes(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        return theLevel.answerTimes;
    }

    public int GetScore_One(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        return theLevel.score_One;
    }

    public int GetScore_Two(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        return theLevel.score_Two;
    }

    public int GetScore_Three(int level)
    {
        if (m_Levels == null) return 0;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return 0;
        }

        Level theLevel = m_Levels[level - 1];
        return theLevel.score_Three;
    }

    /// <summary>
    /// Builds a new three-element array on each call, in the order score_One, score_Two,
    /// score_Three.
    /// </summary>
    public int[] GetScores(int level)
    {
        if (m_Levels == null) return null;
        if (level > m_Levels.Length)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置 " + level + " 關卡難度等級資料");
            return null;
        }

        Level theLevel = m_Levels[level - 1];
        return new int[3] { theLevel.score_One, theLevel.score_Two, theLevel.score_Three };
    }

    /// <summary>
    /// Maps a one-based attempt count to a score and clamps high counts to the last entry; with [5,
    /// 3, 1], times 2 gives 3 and times 7 gives 1.
    /// </summary>
    public int GetScoreForCheckTimes(int times)
    {
        if (m_ScoreForTimesPer == null || m_ScoreForTimesPer.Length == 0) return 0;

        if (times > m_ScoreForTimesPer.Length)
        {
            return m_ScoreForTimesPer[m_ScoreForTimesPer.Length - 1];
        }
        else
        {
            return m_ScoreForTimesPer[times - 1];
        }
    }

    /// <summary>
    /// Returns the score of the first entry whose sec is strictly greater than the elapsed time, or
    /// 0 past the last entry. With bands of 5 seconds for 100 and 10 seconds for 50, sec 4 gives
    /// 100, sec 5 gives 50 and sec 12 gives 0.
    /// </summary>
    public int GetScoreForCheckSec(float sec)
    {
        if (m_ScoreForSecPer == null) return 0;
        for (int i = 0; i < m_ScoreForSecPer.Length; i++)
        {
            if (sec < m_ScoreForSecPer[i].sec)
            {
                return m_ScoreForSecPer[i].score;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same first-match lookup as GetScoreForCheckSec, over the per-round table.
    /// </summary>
    public int GetScoreForRound(float sec)
    {
        if (m_ScoreForSecSubject == null) return 0;
        for (int i = 0; i < m_ScoreForSecSubject.Length; i++)
        {
            if (sec < m_ScoreForSecSubject[i].sec)
            {
                return m_ScoreForSecSubject[i].score;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same first-match lookup, over the per-level table.
    /// </summary>
    public int GetScoreForLevel(float sec)
    {
        if (m_ScoreForSecLevel == null) return 0;
        for (int i = 0; i < m_ScoreForSecLevel.Length; i++)
        {
            if (sec < m_ScoreForSecLevel[i].sec)
            {
                return m_ScoreForSecLevel[i].score;
            }
        }
        return 0;
    }
}
