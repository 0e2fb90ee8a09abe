/*
 * Each frame, stacks the enabled work buttons upward from this object's starting local position,
 * m_Width apart. Null and disabled entries are skipped, so the rest close up with no gaps.
 */
using UnityEngine;

/// <summary>
/// 打工按鈕排列
/// </summary>
public class Work_ButtonArray : MonoBehaviour 
{
    /// <summary>
    /// 打工按鈕排列
    /// </summary>
    [SerializeField] Work_ExcuteWorkOnClick[] m_WorkButtons;

    /// <summary>
    /// 兩個按鈕間的間距
    /// </summary>
    [SerializeField] int m_Width;

    /// <summary>
    /// 定錨於該座標，並將按鈕排開
    /// </summary>
    Vector3 m_Anchor;

	void Awake () 
    {
        // The anchor is captured once, so later moves of this transform do not shift the button
        // column.
        m_Anchor = transform.localPosition;
	}
	
	void Update () 
    {
        Array();
	}

    void Array()
    {
        if (m_WorkButtons == null)
            return;

        int activeCount = 0;

        for (int i = 0;i < m_WorkButtons.Length;i++)
        {
            if (m_WorkButtons[i] == null)
                continue;

            if (!m_WorkButtons[i].isEnable)
                continue;

            Vector3 temp = Vector3.zero;

            //y = 初始位置 + 高度/2 + 偏移的次數 * 高度
            temp = m_Anchor + new Vector3(0, m_Width * 0.5f + m_Width * activeCount, 0);

            m_WorkButtons[i].transform.localPosition = temp;

            activeCount++;
        }
    }
}
