/*
 * Runs the incident content panel. Setters fill the head, title, remark, cost and friend slots,
 * and SetAskStatus switches the panel into a waiting state in which Update counts down to the
 * deadline every frame. From here the player either asks friends or pays diamonds. Asking rebuilds
 * the friend list and fades over to the friend table. Paying first opens a confirmation box, then
 * reports the cost condition to the incident manager.
 */
using UnityEngine;
using System;

public class Incident_ContentTable : MonoBehaviour
{
    [SerializeField]
    private UISprite uiSprMainHead;
    [SerializeField]
    private UILabel uiLabTitle;
    [SerializeField]
    private UILabel uiLabRemark;
    [SerializeField]
    private UILabel uiLabDiamond;
    /// <summary>
    /// Server-time deadline for the countdown; Update compares it with S_Tools.GetServerDateTime,
    /// not the local clock.
    /// </summary>
    public DateTime deadline { get; set; }
    public Incident_ContentBox[] friends;
    [SerializeField]
    private GameObject checkBoxGO;
    [SerializeField]
    private UILabel uiLabUnlock;
    [SerializeField]
    private UILabel uiLabTime;
    private bool isAsked;
    [SerializeField]
    private UITweener[] uiTwClr;
    [SerializeField]
    private UILabel uiLabEffectContent;

    /// <summary>
    /// Nothing is drawn until SetAskStatus(true) turns asking on; after that the label is rewritten
    /// every frame.
    /// </summary>
    void Update()
    {
        if (isAsked)
        {
            DateTime timeNow = S_Tools.GetServerDateTime();

            if (deadline > timeNow)
            {
                // Hours and minutes are read from the TimeSpan; a span of 1:05:00 shows "1:5"
                // because there is no zero padding. A span of a day or more shows its total hours.
                TimeSpan remain = deadline - timeNow;
                SetRemainTime((int)remain.TotalHours + ":" + remain.Minutes);
            }
            else
            {
                // Once the deadline is reached, the label stays pinned at 00:00.
                SetRemainTime("00:00");
            }
        }
    }

    public void SetEffectContent(string content)
    {
        if (uiLabEffectContent != null)
        {
            uiLabEffectContent.text = content;
        }
    }

    private void SetRemainTime(string timeStr)
    {
        if (uiLabTime == null)
            return;

        uiLabTime.text = timeStr;
    }

    public void SetDiamondCount(int count)
    {
        // Sentence 5006 is used as a prefix, e.g. count 30 gives that text followed by 30, while
        // sentence 5007 takes the count as its {0} argument.
        if (uiLabDiamond != null)
            uiLabDiamond.text = SentenceManager.GetSystemSentence(5006) + count.ToString();

        if (uiLabUnlock != null)
            uiLabUnlock.text = string.Format(SentenceManager.GetSystemSentence(5007), count);
    }

    public void SetMainHead(string sprName)
    {
        if (uiSprMainHead != null)
            uiSprMainHead.spriteName = sprName;
    }

    public void SetFriends(string[] speNames)
    {
        // speNames must have at least as many entries as friends, since it is indexed by each
        // friend slot's position.
        if (friends == null)
            return;
        if (friends.Length == 0)
            return;
        for (int i = 0; i < friends.Length; i++)
        {
            friends[i].SetHead(speNames[i]);//SPE(Sprite & Atlas)名字在CSV讀進來直接可指定
        }
    }

    public void SetTitle(string title)
    {
        if (uiLabTitle != null)
            uiLabTitle.text = title;
    }

    public void SetRemark(string remark)
    {
        if (uiLabRemark != null)
            uiLabRemark.text = remark;
    }

    public void UISwitch(bool sw)
    {
        gameObject.SetActive(sw);
    }

    public void SetAskStatus(bool asked)
    {
        isAsked = asked;

        if (uiLabTime != null)
            uiLabTime.gameObject.SetActive(isAsked);

        // Turning asking on plays every color tween forward and turning it off plays them in
        // reverse, which keeps the tint in step with the flag.
        if (uiTwClr != null)
        {
            for (int i = 0; i < uiTwClr.Length; i++)
            {
                if (isAsked)
                    uiTwClr[i].PlayForward();
                else
                    uiTwClr[i].PlayReverse();
            }
        }
    }

    public void OnClickAsk()
    {
        // Once asked, the ask button does nothing until SetAskStatus(false) is called.
        if (isAsked)
            return;

        SWDApplication.instance.incidentSystem.incidentMager.friendTable.ResetList();

        UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.contentTable.gameObject,
            SWDApplication.instance.incidentSystem.incidentMager.friendTable.gameObject,
            null);
    }

    public void OnClickDiamond()
    {
        if (checkBoxGO == null)
            return;
        checkBoxGO.SetActive(true);
    }

    public void OnClickReturnAtCheck()
    {
        checkBoxGO.SetActive(false);
    }

    /// <summary>
    /// The confirmation box closes before the diamond cost is reported, so it is hidden whatever
    /// the manager does next.
    /// </summary>
    public void OnClickOKAtCheck()
    {
        checkBoxGO.SetActive(false);
        SWDApplication.instance.incidentSystem.incidentMager.OnConditionReach(ENUM_CloseSupportType.ENUM_CloseSupportType_CostDiamond);
    }

    public void OnClickReturn()
    {
        gameObject.SetActive(false);
        SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject.SetActive(true);
    }
}
