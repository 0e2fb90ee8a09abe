/*
 * Shows a loading bar for a known number of items. SetInitData sets the total and zeroes both
 * progress values. Each AddCount raises the target fraction to created/total, and Update moves the
 * displayed fraction toward it at 0.5 per second, writing the bar fill and a rounded-up percentage
 * label.
 */
using UnityEngine;

public class Suit_Loading : MonoBehaviour
{
    #region Parameter
    /// <summary>
    /// 總生成數量
    /// </summary>
    private int m_TotalCount;
    //--------------
    /// <summary>
    /// 目前生成數量
    /// </summary>
    private int m_CurrCount;
    //--------------
    /// <summary>
    /// 目標百分比
    /// </summary>
    private float m_TargetProp;
    //--------------
    /// <summary>
    /// 目前百分比
    /// </summary>
    private float m_CurrProp;
    //--------------
    /// <summary>
    /// 百分比橫桿實例參照
    /// </summary>
    [SerializeField]
    private UISprite m_UISprBar;
    //--------------
    /// <summary>
    /// 百分比文字實例參照
    /// </summary>
    [SerializeField]
    private UILabel m_UILabProp;
    #endregion

    #region Method
    //--------------
    /// <summary>
    /// 初始化資料
    /// </summary>
    public void SetInitData(int totalCount)
    {
        m_TotalCount = totalCount;
        m_CurrCount = 0;
        m_TargetProp = 0;
        m_CurrProp = 0;
    }
    //--------------
    /// <summary>
    /// 增加並計算百分比
    /// </summary>
    public void AddCount()
    {
        m_CurrCount += 1;
        m_TargetProp = Mathf.Clamp01(m_TargetProp);
        // The target is the plain ratio; 3 of 4 gives 0.75, which the display needs 1.5 s to reach
        // from 0.
        m_TargetProp = (float)m_CurrCount / (float)m_TotalCount;
    }
    //--------------
    /// <summary>
    /// 漸變數值
    /// </summary>
    void Update()
    {
        if (Mathf.Approximately(m_TargetProp, m_CurrProp))
        {
            return;
        }
        if (m_CurrProp < m_TargetProp)
        {
            // Overshoot is clamped to the target, so the Approximately check stops updates once
            // the target is reached.
            m_CurrProp += Time.deltaTime * 0.5f;
            if (m_CurrProp > m_TargetProp)
            {
                m_CurrProp = m_TargetProp;
            }
        }
        else
        {
            m_CurrProp -= Time.deltaTime * 0.5f;
            if (m_CurrProp < m_TargetProp)
            {
                m_CurrProp = m_TargetProp;
            }
        }
        SetProp(m_CurrProp);
    }
    //--------------
    /// <summary>
    /// 設置百分比與文字值
    /// </summary>
    /// <param name="prop">百分比數值</param>
    void SetProp(float prop)
    {
        if (m_UISprBar != null)
        {
            m_UISprBar.fillAmount = prop;
        }
        //---------
        if (m_UILabProp != null)
        {
            // Rounded up, so a fill of 0.321 shows 33 and only a fill of exactly 0 shows 0.
            m_UILabProp.text = Mathf.CeilToInt(prop * 100).ToString();
        }
    }
    #endregion
}
