/*
 * Drives one row of the incident list: it shows title, remark, status marker and either a reporter
 * or a friend head, and counts down to its deadline. Update compares the deadline with
 * S_Tools.GetServerDateTime each frame and writes hours:minutes, or red 00:00 once the deadline is
 * reached. That state then stays latched until ResetStatus clears it. A click on a timed-out Other
 * row shows a confirm window and fades the list table. Any other click is passed to whoever
 * subscribed to OnClickBox, which the list table does when it builds the row.
 */
using System;
using UnityEngine;

public class Incident_ListBox : MonoBehaviour
{
    public delegate void OnClickEventHandler(Incident_ListBox listBox);

    [SerializeField] GameObject symbolUnread;
    [SerializeField] GameObject symbolReplied;

    [SerializeField] GameObject uiHead_Reporter;
    [SerializeField] GameObject uiHead_Friend;

    [SerializeField] UILabel uiLabTitle;
    [SerializeField] UILabel uiLabRemark;
    [SerializeField] UILabel uiLabTime;

    /// <summary>
    /// Latched true once the deadline is reached, so Update stops rewriting the label. OnClick also
    /// reads it to block expired Other rows. Only ResetStatus sets it back to false.
    /// </summary>
    bool isTimeOut = false;

    /// <summary>
    /// Raised with this row as argument for every click except one on a timed-out Other row.
    /// </summary>
    public OnClickEventHandler OnClickBox;

    public int boxID { get; set; }
    public EIncidentType type { get; set; }
    public int iId { get; set; }
    public DateTime deadline { get; set; }
    /// <summary>
    /// Written only through SetSymbol; the list table reads it when collecting read message IDs to
    /// save.
    /// </summary>
    public EIncidentStatus status { get; private set; }

    // Update is called once per frame
    void Update()
    {
        // After the timeout latches, nothing rewrites the label, so it keeps showing red 00:00
        // even if deadline is later moved, until ResetStatus runs.
        if (isTimeOut == false)
        {
            DateTime nowTime = S_Tools.GetServerDateTime();
            if (deadline <= nowTime)
            {
                isTimeOut = true;
                // The bracketed hex tag and [-] are label colour markup, so 00:00 shows in red.
                SetRemainTime("[ff0000]00:00[-]");
            }
            else
            {
                // Remain time
                TimeSpan dtRemain = deadline - nowTime;
                // Hour and Minute are not zero-padded, so 1h5m left shows as "1:5"; a span of a
                // day or more shows its total hours.
                SetRemainTime((int)dtRemain.TotalHours + ":" + dtRemain.Minutes);
            }
        }
    }

    public void ResetStatus()
    {
        isTimeOut = false;
    }

    /// <summary>
    /// Stores the status first, so it is recorded even when both marker objects are unassigned.
    /// Unread shows only the unread marker, Replied only the replied marker, and Read hides both.
    /// Any other enum value leaves both markers as they were.
    /// </summary>
    public void SetSymbol(EIncidentStatus status)
    {
        this.status = status;

        switch (status)
        {
            case EIncidentStatus.Unread:
                if (symbolUnread != null)
                    symbolUnread.SetActive(true);
                if (symbolReplied != null)
                    symbolReplied.SetActive(false);
                break;
            case EIncidentStatus.Read:
                if (symbolUnread != null)
                    symbolUnread.SetActive(false);
                if (symbolReplied != null)
                    symbolReplied.SetActive(false);
                break;
            case EIncidentStatus.Replied:
                if (symbolUnread != null)
                    symbolUnread.SetActive(false);
                if (symbolReplied != null)
                    symbolReplied.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Switches the row to the reporter head. An empty or null sprite name keeps whatever sprite
    /// the reporter head already shows.
    /// </summary>
    public void SetHead(string sprName)
    {
        if (uiHead_Friend != null)
            uiHead_Friend.SetActive(false);
        if (uiHead_Reporter != null)
            uiHead_Reporter.SetActive(true);

        if (string.IsNullOrEmpty(sprName) == false)
            uiHead_Reporter.GetComponentInChildren<UISprite>().spriteName = sprName;
    }
    /// <summary>
    /// Set friend icon.
    /// </summary>
    /// <returns>For friend icon define.</returns>
    public Incident_Face SetHead()
    {
        // Shows the friend head and hides the reporter head, the reverse of the string overload.
        if (uiHead_Friend != null)
            uiHead_Friend.SetActive(true);
        if (uiHead_Reporter != null)
            uiHead_Reporter.SetActive(false);

        // The caller gets the Incident_Face under the friend head and must set the face parts
        // itself.
        return uiHead_Friend.GetComponentInChildren<Incident_Face>();
    }

    public void SetContent(string title, string remark)
    {
        SetTitle(title);
        SetRemark(remark);
    }

    public void SetTitle(string title)
    {
        if (uiLabTitle != null)
        {
            uiLabTitle.text = title;
        }
    }

    public void SetRemark(string remark)
    {
        if (uiLabRemark != null)
        {
            uiLabRemark.text = remark;
        }
    }

    void SetRemainTime(string timeStr)
    {
        if (uiLabTime == null)
            return;

        uiLabTime.text = timeStr;
    }

    /// <summary>
    /// A timed-out Other row never reaches OnClickBox, so the list table does not mark it read or
    /// forward it.
    /// </summary>
    void OnClick()
    {
        if (type == EIncidentType.Other && isTimeOut)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Incident_OfflineMsgOverTime);
            // The same list table object is passed as both fade arguments.
            UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject, SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject);
        }
        else
        {
            if (OnClickBox != null)
                OnClickBox(this);
        }
    }
}
