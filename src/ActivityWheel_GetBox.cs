/*
 * Drives one reward slot that shows an icon, a name, a count and a tier label. The caller first
 * calls ResetStats, which empties and hides the labels and rewinds the icon. It then fills the
 * slot through the setters and starts the reveal with ShowICON, which fades the icon in through
 * UIFade after a delay. When the fade ends, OnShowFinished shows the name, shows the count and
 * tier only when their text qualifies, and then calls the stored callback with the stored object.
 */
using UnityEngine;

public class ActivityWheel_GetBox : MonoBehaviour
{
    #region - Serielize Value -

    [SerializeField]
    private UILabel m_UILabItemName;

    [SerializeField]
    private UILabel m_UILabItemCount;

    [SerializeField]
    private UILabel m_UILabItemLevel;

    [SerializeField]
    private UISprite m_UISprICON;

    [SerializeField]
    private TweenPosition m_TweenPosition;

    #endregion

    /// <summary>
    /// ShowICON stores this callback and m_OnFinishedObj, and OnShowFinished passes the stored
    /// object to the callback. A second ShowICON call before the fade ends overwrites both.
    /// </summary>
    private UIFade.OnFadeEndHandler m_OnFinished = null;
    private System.Object m_OnFinishedObj = null;

    public void SetItemName(string name)
    {
        if (m_UILabItemName != null)
        {
            m_UILabItemName.text = name;
        }
    }

    public void SetItemCount(int count)
    {
        if (m_UILabItemCount != null)
        {
            m_UILabItemCount.text = count.ToString();
        }
    }

    /// <summary>
    /// The atlas changes only when one is passed; otherwise the sprite name is looked up in the
    /// atlas the sprite already has. The icon is forced square at size, which is 56 unless the
    /// caller gives another value.
    /// </summary>
    public void SetItemICON(string sprName, UIAtlas uiAt = null, int size = 56)
    {
        if (m_UISprICON != null)
        {
            if (uiAt != null)
            {
                m_UISprICON.atlas = uiAt;
            }
            m_UISprICON.spriteName = sprName;
            m_UISprICON.width = size;
            m_UISprICON.height = size;
        }
    }

    /// <summary>
    /// Type 1 and any unlisted type write an empty string, so OnShowFinished keeps the tier label
    /// hidden. Types 2 and 3 write localized sentences.
    /// </summary>
    public void SetRewardType(ENUM_LotteryRewardType type)
    {
        string text = string.Empty;

        switch (type)
        {
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:
                text = SentenceManager.GetSystemSentence(15204);
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:
                text = SentenceManager.GetSystemSentence(15205);
                break;
            default:
                break;
        }
        SetItemLevel(text);
    }

    private void SetItemLevel(string levelStr)
    {
        if (m_UILabItemLevel != null)
        {
            m_UILabItemLevel.text = levelStr;
        }
    }

    private void ItemNameSwitch(bool sw)
    {
        if (m_UILabItemName != null)
        {
            m_UILabItemName.gameObject.SetActive(sw);
        }
    }

    private void ItemCountSwitch(bool sw)
    {
        if (m_UILabItemCount != null)
        {
            m_UILabItemCount.gameObject.SetActive(sw);
        }
    }

    private void ItemLevelSwitch(bool sw)
    {
        if (m_UILabItemLevel != null)
        {
            m_UILabItemLevel.gameObject.SetActive(sw);
        }
    }

    /// <summary>
    /// The count is set to 0, so its text is "0" and not empty. OnShowFinished still keeps it
    /// hidden, because 0 is not above 1.
    /// </summary>
    public void ResetStats()
    {
        SetItemName(string.Empty);
        ItemNameSwitch(false);
        SetItemCount(0);
        ItemCountSwitch(false);
        SetItemLevel(string.Empty);
        ItemLevelSwitch(false);

        ResetICONPosition();
    }

    public void ShowICON(float delay, UIFade.OnFadeEndHandler onFinished = null, System.Object obj = null)
    {
        m_OnFinished = onFinished;
        m_OnFinishedObj = obj;

        // The icon object and the delay go to UIFade, with OnShowFinished as the callback that
        // runs when the fade ends.
        UIFade.FadeOutFadeIn(null, m_UISprICON.gameObject, OnShowFinished, null, delay, true);
    }

    /// <summary>
    /// The argument UIFade passes is ignored; the object saved by ShowICON is forwarded instead.
    /// The count shows only when its parsed value is above 1: "3" is shown, while "1" and "0" stay
    /// hidden.
    /// </summary>
    private void OnShowFinished(System.Object obj)
    {
        ItemNameSwitch(true);
        if (!string.IsNullOrEmpty(m_UILabItemCount.text))
        {
            if (int.Parse(m_UILabItemCount.text) > 1)
            {
                ItemCountSwitch(true);
            }
        }
        if (!string.IsNullOrEmpty(m_UILabItemLevel.text))
        {
            ItemLevelSwitch(true);
        }

        if (m_OnFinished != null)
        {
            m_OnFinished(m_OnFinishedObj);
        }
    }

    /// <summary>
    /// Puts the icon at the tween's from position and rewinds the tween, so the next play starts
    /// from the start. Nothing happens if either reference is missing.
    /// </summary>
    private void ResetICONPosition()
    {
        if (m_TweenPosition == null)
        {
            return;
        }

        if (m_UISprICON == null)
        {
            return;
        }

        m_UISprICON.transform.localPosition = m_TweenPosition.from;
        m_TweenPosition.ResetToBeginning();
    }
}
