/*
 * A selectable friend row that shows a head, a name and a tick. On click it reports itself and its
 * current tick state through onClickFriend, and the table decides whether the tick changes.
 */
using UnityEngine;

public class Incident_FriendBox : MonoBehaviour
{
    [SerializeField]
    private GameObject tickGO;
    [SerializeField]
    private UISprite uiSprHead;
    [SerializeField]
    private UILabel uiLabTitle;
    [SerializeField]
    private UILabel uiLabRemark;
    /// <summary>
    /// index is the row's position in the owning table's list, and guid is the friend's role ID.
    /// </summary>
    public int index { get; set; }
    public int guid { get; set; }

    public Incident_Face iFace;

    public delegate void OnClickEventHandler(Incident_FriendBox box, bool isChoosed);
    public event OnClickEventHandler onClickFriend;

    public void TickSwitch(bool sw)
    {
        if (tickGO != null)
            tickGO.SetActive(sw);
    }

    public void SetHeadUI(string sprName)
    {
        if (uiSprHead != null)
            uiSprHead.spriteName = sprName;
    }

    public void SetContent(string title, string remark)
    {
        this.SetTitle(title);
        this.SetRemark(remark);
    }

    public void SetTitle(string title)
    {
        if (uiLabTitle != null)
            uiLabTitle.text = title;
    }

    public void SetRemark(string friendName)
    {
        if (uiLabRemark != null)
        {
            // Sentence 5008 takes the friend name as its {0} argument.
            uiLabRemark.text = string.Format(SentenceManager.GetSystemSentence(5008), friendName);
        }
    }

    void OnClick()
    {
        // Clicks are ignored when there is no tick object or no listener.
        if (tickGO == null)
            return;
        if (this.onClickFriend == null)
            return;
        this.onClickFriend(this, tickGO.activeSelf);
    }
}
