/*
 * Backs the reply panel: message text, stamina cost, reward icon and count, and a public face for
 * the sender. Callers must set msgID before a reply click, because OnClickReply passes it to
 * incidentMager.OnClickReplyFriend.
 */
using UnityEngine;

public class Incident_ReplyTable : MonoBehaviour {

    public int msgID { get; set; }

    [SerializeField]
    UILabel uiLabContent;

    /// <summary>
    /// Public so callers can set the face parts directly.
    /// </summary>
    public Incident_Face iFace;

    [SerializeField] UILabel uiLabStamina;
    [SerializeField] UILabel uiLabRewardCount;
    [SerializeField] UISprite uiSprRewardIcon;

    public void SetContent(string content)
    {
        if (uiLabContent != null)
        {
            uiLabContent.text = content;
        }
    }

    public void UISwitch(bool sw)
    {
        gameObject.SetActive(sw);
    }

    public void OnClickReply()
    {
        SWDApplication.instance.incidentSystem.incidentMager.OnClickReplyFriend(msgID);
    }

    /// <summary>
    /// A cost of 0 or less hides the stamina label, but its text is still updated.
    /// </summary>
    public void SetSpendStamina(int stam)
    {
        if (uiLabStamina != null)
        {
            if (stam > 0)
                uiLabStamina.gameObject.SetActive(true);
            else
                uiLabStamina.gameObject.SetActive(false);

            uiLabStamina.text = stam.ToString();
        }
    }

    /// <summary>
    /// An empty sprite name keeps the previous icon. A count of 0 or less hides the count label
    /// while still writing its text.
    /// </summary>
    public void SetReward(string sprName, int count)
    {
        if (uiSprRewardIcon != null && string.IsNullOrEmpty(sprName) == false)
        {
            uiSprRewardIcon.spriteName = sprName;
        }

        if (uiLabRewardCount != null)
        {
            if (count > 0)
                uiLabRewardCount.gameObject.SetActive(true);
            else
                uiLabRewardCount.gameObject.SetActive(false);

            uiLabRewardCount.text = count.ToString();
        }
    }
}
