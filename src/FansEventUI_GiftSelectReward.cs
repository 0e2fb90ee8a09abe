using UnityEngine;

/// <summary>
/// One reward slot; GUID and got are public state read by FansEventUI_GiftSelect.SetGot.
/// </summary>
public class FansEventUI_GiftSelectReward : MonoBehaviour
{
    [SerializeField]
    private UISprite m_UISprICON;
    [SerializeField]
    private UILabel m_UILabCount;
    [SerializeField]
    private GameObject m_GetGO;

    /// <summary>
    /// 道具編號
    /// </summary>
    public int GUID
    {
        get;
        set;
    }

    /// <summary>
    /// 是否已得
    /// </summary>
    public bool got
    {
        get;
        set;
    }

    /// <summary>
    /// 設置圖標
    /// </summary>
    /// <param name="sprName"></param>
    /// <param name="atlas"></param>
    public void SetIcon(string sprName, UIAtlas atlas = null)
    {
        if (m_UISprICON == null)
        {
            return;
        }

        if (atlas != null)
        {
            m_UISprICON.atlas = atlas;
        }

        m_UISprICON.spriteName = sprName;
    }

    /// <summary>
    /// 設置數量
    /// </summary>
    /// <param name="count"></param>
    public void SetCount(int count)
    {
        if (m_UILabCount == null)
        {
            return;
        }

        m_UILabCount.text = count.ToString();

        // A zero count hides the label; a non-zero count shows it.
        if (count == 0)
        {
            m_UILabCount.gameObject.SetActive(false);
        }
        else
        {
            m_UILabCount.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 設置已得開關
    /// </summary>
    /// <param name="sw"></param>
    public void SetGotSwitch(bool sw)
    {
        if (m_GetGO != null)
        {
            m_GetGO.SetActive(sw);
        }
    }
}
