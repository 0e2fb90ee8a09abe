using UnityEngine;

/// <summary>
/// One star marker: holds its required score and lights when a score reaches it.
/// </summary>
public class GameScore_Star : MonoBehaviour
{
    /// <summary>
    /// 星星
    /// </summary>
    [SerializeField]
    private UISprite m_UISprStar;

    /// <summary>
    /// 分數
    /// </summary>
    [SerializeField]
    private UILabel m_UILabScore;
    
    /// <summary>
    /// 必需分數
    /// </summary>
    private int m_Score;


    public void StarSwitch(bool sw)
    {
        if (m_UISprStar != null)
            m_UISprStar.gameObject.SetActive(sw);
    }

    /// <summary>
    /// 檢查並顯示星星
    /// </summary>
    /// <param name="score"></param>
    public void CheckStarShow(int score)
    {
        // Lights at exactly the threshold, not only above it.
        StarSwitch(score >= m_Score);
    }

    /// <summary>
    /// 設定分數
    /// </summary>
    /// <param name="score"></param>
    public void SetScore(int score)
    {
        m_Score = score;
        if (m_UILabScore != null)
            m_UILabScore.text = score.ToString();
    }
}
