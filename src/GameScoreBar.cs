/*
 * Score bar that places star markers along a progress bar at their threshold scores and animates
 * the bar toward the player's current score. SetScore must run first: it takes the last threshold
 * as the maximum, positions and labels the stars, hides them and empties the bar. SetValue then
 * sets a new target fraction and shows each star whose threshold is reached. Update moves the bar
 * toward that target at a constant rate.
 */
using UnityEngine;

public class GameScoreBar : MonoBehaviour
{
    /// <summary>
    /// 分數條
    /// </summary>
    [SerializeField]
    private UIProgressBar m_UIProg;

    /// <summary>
    /// 分數星星
    /// </summary>
    [SerializeField]
    private GameScore_Star[] m_AllStars;
    
    /// <summary>
    /// 總時間
    /// </summary>
    [Range(0.01f, 10.0f)]
    [SerializeField]
    private float m_Duration = 0.4f;
    private float para;

    /// <summary>
    /// 最大分數
    /// </summary>
    private int m_MaxScore;
    /// <summary>
    /// 當前值
    /// </summary>
    private float m_CurrValue;
    /// <summary>
    /// 目標值
    /// </summary>
    private float m_TargetValue;

    void Awake()
    {
        // Rate in bar fraction per second, so covering the whole bar takes m_Duration seconds; the
        // default 0.4 gives 2.5 per second.
        para = 1.0f / m_Duration;
    }

    /// <summary>
    /// 設定分數用
    /// </summary>
    /// <param name="scores"></param>
    public void SetScore(int[] scores)
    {
        if (m_UIProg == null)
            return;

        if (m_AllStars == null ||
            m_AllStars.Length == 0)
            return;

        if (scores == null ||
            scores.Length == 0)
            return;

        // The last entry becomes the maximum and maps to the right end of the bar. Thresholds
        // beyond the number of stars are ignored by the loop below.
        m_MaxScore = scores[scores.Length - 1];

        //ERROR CHECK
        if (m_MaxScore == 0)
        {
            SWDApplication.UniWarningDebug("ERROR:未提供分數訊息!");
            return;
        }

        for (int i = 0; i < scores.Length; i++)
        {
            if (i >= m_AllStars.Length)
                break;

            m_AllStars[i].SetScore(scores[i]);

            Vector3 center = -new Vector3(m_UIProg.foregroundWidget.width * 0.5f, 0.0f, 0.0f);
            // Positions are measured from the bar's centre. With a 400-wide bar and maximum 100, a
            // threshold of 50 gives -200 + 200 = 0 (the middle), and 100 gives 200 (the right
            // end).
            Vector3 chagnedVec = center + new Vector3(m_UIProg.foregroundWidget.width * ((float)scores[i] / (float)m_MaxScore), 0.0f, 0.0f);
            m_AllStars[i].transform.localPosition = chagnedVec;
        }
        StarInit();

        if (m_UIProg != null)
            m_UIProg.value = 0.0f;
    }

    void StarInit()
    {
        if (m_AllStars == null)
            return;

        for (int i = 0; i < m_AllStars.Length; i++)
            m_AllStars[i].StarSwitch(false);
    }

    /// <summary>
    /// 設定變化值
    /// </summary>
    /// <param name="score"></param>
    public void SetValue(int score)
    {
        // Example: a score of 30 with a maximum of 120 gives a target of 0.25.
        float value = (float)score / (float)m_MaxScore;
        m_TargetValue = value;

        //星星顯示
        for (int i = 0; i < m_AllStars.Length; i++)
            m_AllStars[i].CheckStarShow(score);
    }

    void Update()
    {
        //finish
        if (Mathf.Approximately(m_CurrValue, m_TargetValue))
            return;

        //target比較大
        if (m_CurrValue < m_TargetValue)
        {
            // Overshoot is clamped to the target, so the Approximately check at the top stops
            // further movement.
            m_CurrValue += Time.deltaTime * para;
            if (m_CurrValue > m_TargetValue)
                m_CurrValue = m_TargetValue;
        }
        else//target比較小
        {
            m_CurrValue -= Time.deltaTime * para;
            if (m_CurrValue < m_TargetValue)
                m_CurrValue = m_TargetValue;
        }
        
        if (m_UIProg != null)
            m_UIProg.value = m_CurrValue;
    }
}
