using UnityEngine;

/// <summary>
/// 取代框
/// </summary>
public class DrawingBox_ObtainReplaceBox : MonoBehaviour
{
    /// <summary>
    /// 稀有物品
    /// </summary>
    [SerializeField]
    private UILabel m_UILabMost;

    /// <summary>
    /// 替代品
    /// </summary>
    [SerializeField]
    private UILabel m_UILabReplace;

    /// <summary>
    /// 設置畫面
    /// </summary>
    /// <param name="most"></param>
    /// <param name="replace"></param>
    /// <param name="count"></param>
    public void SetItemName( string most ,string replace ,int count )
    {
        if (m_UILabMost != null)
            m_UILabMost.text = most;

        if (m_UILabReplace != null)
        {
            // A count of 1 or less shows the bare name; a larger count is shown as "name" + "x" +
            // count.
            if (count > 1)
                m_UILabReplace.text = replace + "x" + count;
            else
                m_UILabReplace.text = replace;
        }
    }
}
