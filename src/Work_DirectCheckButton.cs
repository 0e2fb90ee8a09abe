/*
 * Base for a popup button that runs a notice. A subclass's SetData sets times and onClick, and may
 * override GetShortageString; OnClick then forwards times to the callback.
 */
using UnityEngine;

public abstract class Work_DirectCheckButton : MonoBehaviour
{
    public enum ButtonType
    {
        DirectOnce,
        DirectAll,
        QuickOnce,
        QuickAll,
        DirectFive,
        DirectTen,
    }

    public ButtonType buttonType;

    [SerializeField]
    private UILabel m_UILabCostDiamond;
    [SerializeField]
    private UILabel m_UILabTimes;

    protected Callback<int> onClick;
    private GameObject m_RootGO;

    public int times { get; protected set; }

    public abstract void SetData(int noticeGUID, Callback<int> callback);

    /// <summary>
    /// An empty result means nothing is short, so Work_DirectCheck skips this button.
    /// </summary>
    public virtual string GetShortageString()
    {
        return string.Empty;
    }

    protected void SetCostValue(string str)
    {
        if (m_UILabCostDiamond != null)
        {
            m_UILabCostDiamond.text = str;
        }
    }

    protected void SetTimes(string str)
    {
        if (m_UILabTimes != null)
        {
            m_UILabTimes.text = str;
        }
    }

    public void OnClick()
    {
        if (onClick != null) { onClick(times); }
    }
}
