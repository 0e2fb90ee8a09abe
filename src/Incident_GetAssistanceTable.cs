/*
 * Shows a help reply: a text, up to two reward icons and, optionally, the helping friend's face.
 * On confirm, isPost decides what happens: the offline message is marked as browsed, or the view
 * fades back from the reply table to the incident list.
 */
using UnityEngine;
using System.Collections;

public class Incident_GetAssistanceTable : MonoBehaviour
{
    public int offlineMsgID { get; set; }
    public bool isPost { get; set; }
    [SerializeField]
    private GameObject uiGO;
    [SerializeField]
    private UILabel uiLabContent;
    [SerializeField]
    private UIScrollView uiScrVi;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private Incident_GetAssistanceBox[] getItems;
    [SerializeField]
    private GameObject firendBox;
    [SerializeField]
    private Incident_Face iFace;

    public void UISwitch(bool sw)
    {
        if (uiGO != null)
            uiGO.SetActive(sw);
    }

    public void SetContent(string remark)
    {
        if (uiLabContent != null)
            uiLabContent.text = remark;
    }

    IEnumerator ResetPosition()
    {
        yield return 0;
        this.uiGrid.Reposition();
        this.uiScrVi.ResetPosition();
    }

    public void SetAcquisition(string sprName_M = "", int count_M = 0, string sprName_R = "", int count_R = 0)
    {
        // getItems must hold at least two boxes: the first gets the _M pair and the second the _R
        // pair, and an empty name hides that box.
        if (getItems == null)
            return;
        if (getItems.Length == 0)
            return;
        getItems[0].SetICON(sprName_M, count_M);
        getItems[1].SetICON(sprName_R, count_R);
    }

    public void SetFriendHead(bool sw, int friendGuid = 0)
    {
        if (firendBox != null)
            firendBox.SetActive(sw);
        // Visibility and face are handled separately: sw always toggles the box, but the face only
        // updates for a non-zero ID, and it shows the lock when that ID is not among the player's
        // friends.
        if (friendGuid != 0 && iFace != null)
        {
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(friendGuid))
            {
                iFace.SetLockStatus(false);
                S_SocialData data = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[friendGuid];
                // Uses the same part order as the friend list: indices 0 to 4 are hair, eyes,
                // mouth, blush, head.
                iFace.SetHairPartTexture(data.sSalonID[0], data.iHairColor);
                iFace.SetHeadPartTexture(data.sSalonID[4]);
                iFace.SetEyesPartTexture(data.sSalonID[1]);
                iFace.SetBlushPartTexture(data.sSalonID[3]);
                iFace.SetMouthPartTexture(data.sSalonID[2]);
            }
            else
            {
                iFace.SetLockStatus(true);
            }
        }
    }

    void OnEnable()
    {
        // The layout is reset one frame after each enable, with the coroutine running on the
        // application object.
        SWDApplication.instance.StartCoroutine(this.ResetPosition());
    }

    public void OnClickConfirm()
    {
        if (this.isPost)
        {
            SWDApplication.instance.incidentSystem.incidentMager.OnReplyBrowsed(offlineMsgID);
        }
        else
        {
            UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.replyTable.gameObject,
                SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject,
                null);
        }
    }
}
