/*
 * A yes/no prompt: OpenAsk sets the text, stores a single callback that replaces any earlier one,
 * and shows the box; each button calls it with true or false, then hides the box.
 */
using UnityEngine;

public class FansEventUI_AskBox : MonoBehaviour
{
    public delegate void OnClickHandler(bool execute);
	
    [SerializeField] private UILabel m_UILabContent;
    private OnClickHandler m_OnClick;

    public void OpenAsk(string content, OnClickHandler onClick)
    {
        SetContent(content);
        m_OnClick = onClick;

        gameObject.SetActive(true);
    }

    void SetContent(string content)
    {
        if (m_UILabContent != null)
        {
            m_UILabContent.text = content;
        }
    }

    /// <summary>
    /// The callback runs before hiding, so the box ends hidden even if the callback reopened it.
    /// </summary>
    public void OnClickYes()
    {
        if (m_OnClick != null)
        {
            m_OnClick(true);
        }
		
        gameObject.SetActive(false);
    }

    public void OnClickNo()
    {
        if (m_OnClick != null)
        {
            m_OnClick(false);
        }
		
        gameObject.SetActive(false);
    }
	
}
