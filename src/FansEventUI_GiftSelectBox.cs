/*
 * One selectable gift box that swaps between closed and opened backgrounds and shows a diamond
 * price. SetInfor stores its index and click callback and resets it to closed. OnClick forwards
 * the index only while the box is closed. OpenBox marks the box opened and immediately calls its
 * finished callback with the same index.
 */
using UnityEngine;

public class FansEventUI_GiftSelectBox : MonoBehaviour
{
    [SerializeField]
    private UISprite m_UISprBG_Yet;
    [SerializeField]
    private UISprite m_UISprBG_Already;
    [SerializeField]
    private UILabel m_UILabSpend;
    OnClickHandler m_OnClick;//點擊回調
    OnClickHandler m_OnFinished;//開箱結束回調


    /// <summary>
    /// 編號
    /// </summary>
    public int index
    {
        get;
        private set;
    }

    /// <summary>
    /// 已開過
    /// </summary>
    public bool opened
    {
        get;
        private set;
    }

    /// <summary>
    /// 點擊
    /// </summary>
    void OnClick()
    {
        // Once the box is opened, further clicks are ignored.
        if (opened)
        { return; }

        //通知點擊
        if (m_OnClick != null)
        {
            m_OnClick(index);
        }
    }

    /// <summary>
    /// 設置基本資訊
    /// </summary>
    public void SetInfor(int index,int diamond, OnClickHandler onClick)
    {
        this.index = index;
        this.m_OnClick = onClick;
        this.opened = false;
        // The box is reset to closed even if it was opened before, so SetInfor also works as a
        // reset.
        SetStatus(this.opened);
        SetSpend(diamond);
    }

    /// <summary>
    /// 設置狀態
    /// </summary>
    public void SetStatus(bool opened)
    {
        if (m_UISprBG_Yet != null)
        {
            m_UISprBG_Yet.gameObject.SetActive(!opened);
        }

        if (m_UISprBG_Already != null)
        {
            m_UISprBG_Already.gameObject.SetActive(opened);
        }
    }

    /// <summary>
    /// 設置消耗鑽石
    /// </summary>
    private void SetSpend(int diamond)
    {
        if (m_UILabSpend != null)
        {
            m_UILabSpend.text = diamond.ToString();
        }
    }

    /// <summary>
    /// 消耗數目開關
    /// </summary>
    public void SpendSwitch()
    {
        // Shows the price while the box is closed and hides it once it is opened.
        SpendSwitch(!opened);
    }

    /// <summary>
    /// 消耗數目開關
    /// </summary>
    private void SpendSwitch(bool sw)
    {
        if (m_UILabSpend != null)
        {
            m_UILabSpend.gameObject.SetActive(sw);
        }
    }

	/// <summary>
	/// 開箱
	/// </summary>
	public void OpenBox(int GUID, OnClickHandler onFinished)
	{
        this.m_OnFinished = onFinished;
        this.opened = true;
        SetStatus(this.opened);
        // The finished callback is invoked synchronously inside OpenBox, not after any animation.
        OnFinished();
	}

    private void OnFinished()
    {
        if (m_OnFinished != null)
        {
            m_OnFinished(index);
        }
    }

    /// <summary>
    /// 點擊回調
    /// </summary>
    /// <param name="index"></param>
    public delegate void OnClickHandler(int index);
}
