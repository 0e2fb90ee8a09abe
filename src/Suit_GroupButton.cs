/*
 * Drives one suit-group tab button. A click is forwarded through the onClick delegate with the
 * button itself as the argument, so a listener can read its group and then call SetButtonState to
 * swap the two background objects. SetButtonText fills the label. CheckTip runs once in Start and
 * can be called again later; it shows the tip object while the suit system reports more than zero
 * inactive suits for this group.
 */
using UnityEngine;

public class Suit_GroupButton : MonoBehaviour
{
    #region Parameter        
    //---------------------------------------------------------------------
    /// <summary>
    /// 套裝群組
    /// </summary>
    [SerializeField]
    private ENUM_SuitGroup m_Group;
    //---------------------------------------------------------------------
    /// <summary>
    /// 背景物件群
    /// 0.未選中
    /// 1.已選中
    /// </summary>
    [SerializeField]
    private GameObject[] m_BGGOs;
    //---------------------------------------------------------------------
    /// <summary>
    /// 按鈕文字
    /// </summary>
    [SerializeField]
    private UILabel m_UILabText;
    //---------------------------------------------------------------------
    /// <summary>
    /// 未解鎖之套裝提示
    /// </summary>
    [SerializeField]
    private GameObject m_InactiveTip;
    #endregion

    #region Property
    public ENUM_SuitGroup group
    {
        get { return m_Group; }
    }
    #endregion

    #region Event
    //-----------------------------------------------------
    /// <summary>
    /// 按鈕按下事件傳遞定義
    /// </summary>
    public delegate void OnClickHandler(Suit_GroupButton group);
    //-----------------------------------------------------
    /// <summary>
    /// 按鈕按下事件(OnClick)
    /// </summary>
    public OnClickHandler onClick { get; set; }
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Start()
    {
        CheckTip();
    }
    #endregion

    #region Method
    //---------------------------------------------------------
    /// <summary>
    /// UnityGUI事件 - 按鈕按下
    /// </summary>
    void OnClick()
    {
        // With no listener assigned, the click is simply ignored.
        if (onClick != null)
        {
            onClick(this);
        }
    }
    //---------------------------------------------------------
    /// <summary>
    /// 設置背景物件樣態(0.未選擇 1.已選擇)
    /// </summary>
    /// <param name="isFocus">是否為選中狀態</param>
    public void SetButtonState(bool isFocus)
    {
        // Needs at least two background objects. Index 0 is shown when unfocused and index 1 when
        // focused, so exactly one of the pair is active after the call; with fewer than two,
        // nothing changes.
        if (m_BGGOs == null || m_BGGOs.Length < 2) return;
        m_BGGOs[0].SetActive(!isFocus);
        m_BGGOs[1].SetActive(isFocus);
    }
    //---------------------------------------------------------
    /// <summary>
    /// 設置按鈕文字
    /// </summary>
    /// <param name="text">按鈕文字</param>
    public void SetButtonText(string text)
    {
        if (m_UILabText != null)
        {
            m_UILabText.text = text;
        }
    }
    //---------------------------------------------------------
    /// <summary>
    /// 檢查未解鎖套裝提示
    /// </summary>
    public void CheckTip()
    {
        if (m_InactiveTip != null)
        {
            // The count is queried again on each call, so calling CheckTip after a suit unlocks
            // hides the tip once the count reaches zero.
            m_InactiveTip.SetActive(SWDApplication.instance.suitSystem.CheckInactiveCount(m_Group) > 0);
        }
    }
    #endregion
}
