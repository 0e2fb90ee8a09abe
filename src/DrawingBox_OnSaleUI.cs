using UnityEngine;

/// <summary>
/// 柙籠活動UI
/// </summary>
public class DrawingBox_OnSaleUI : MonoBehaviour
{
    /// <summary>
    /// 活動標題
    /// </summary>
    [SerializeField]
    private UILabel m_Label_OnSaleTitl;

    /// <summary>
    /// 活動內容敘述
    /// </summary>
    [SerializeField]
    private UILabel m_Label_OnSaleSentence;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="iTitle"></param>
    /// <param name="iSentence"></param>
    public void Initial(string iTitle, string iSentence)
    {
        if (m_Label_OnSaleTitl != null)
        {
            m_Label_OnSaleTitl.text = iTitle;
        }

        if (m_Label_OnSaleSentence != null)
        {
            m_Label_OnSaleSentence.text = iSentence;
        }

        // The panel shows only after both labels are filled, and a missing label is skipped.
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 關閉該UI
    /// </summary>
    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }
}
