/*
 * Abstract base for one tab of the rank screen: subclasses supply opening, focus switching and
 * click handling, and share the tab-button visuals through ChangeBtnIcon. The manager is handed in
 * through SetUIManaget, and the private OnClick simply forwards to OnClickBtn.
 */
using UnityEngine;

public abstract class StarAgencyRankPage : MonoBehaviour
{
    [SerializeField]
    protected Page_Type e_Type = Page_Type.LastWeek;

    [SerializeField]
    protected UISprite m_ButtonIcon;
    [SerializeField]
    protected string[] m_BtnSpriteName;
    [SerializeField]
    protected GameObject[] m_BtnFocuceLabels;

    protected StarAgencyRankUIManage m_UIManage;

    protected Callback<object> m_OpenCallback;

    /// <summary>
    /// Index 1 of the sprite names and label pair gives the focused look and index 0 the unfocused
    /// one. Nothing changes unless the icon is set and both arrays hold at least two entries.
    /// </summary>
    protected void ChangeBtnIcon(bool iIsFocuce)
    {
        if ((m_ButtonIcon != null) && (m_BtnSpriteName != null) && (m_BtnSpriteName.Length > 1) && (m_BtnFocuceLabels != null) && (m_BtnFocuceLabels.Length > 1))
        {
            if (iIsFocuce)
            {
                m_ButtonIcon.spriteName = m_BtnSpriteName[1];
                m_BtnFocuceLabels[0].SetActive(false);
                m_BtnFocuceLabels[1].SetActive(true);
            }
            else
            {
                m_ButtonIcon.spriteName = m_BtnSpriteName[0];
                m_BtnFocuceLabels[0].SetActive(true);
                m_BtnFocuceLabels[1].SetActive(false);
            }
        }
    }

    public void SetUIManaget(StarAgencyRankUIManage iUIManage)
    {
        m_UIManage = iUIManage;
    }

    public abstract void OpenPage();
    public abstract void FocuceSwitch(bool iIsFocuce, Callback<object> iCallback);

    protected virtual void SetInfo()
    {
    }

    public virtual void GetInformation()
    {

    }

    private void OnClick()
    {
        OnClickBtn();
    }

    public abstract void OnClickBtn();

    /// <summary>
    /// The tabs use values 0 to 2, and Max follows the last one with the value 3.
    /// </summary>
    public enum Page_Type : int
    {
        LastWeek = 0,
        ThisWeek = 1,
        Reward = 2,
        Max = 3,
    }
}
