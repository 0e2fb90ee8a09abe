/*
 * Builds a scrolling list of friend rows from the player's friend data and tracks up to five
 * chosen friend IDs. Each row reports clicks to OnClickFriend, which adds or removes the friend,
 * updates its tick and refreshes the count label. OnClickConfirm then passes the chosen IDs to the
 * incident system. ResetList must run before any click, because it creates the lists the handler
 * uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Incident_FriendTable : MonoBehaviour
{
    private const int MAX_CHOOSE = 5;
    [SerializeField]
    private UILabel uiLabCount;
    private int choosedCount;
    private List<Incident_FriendBox> friendBoxs;
    [SerializeField]
    private GameObject boxPrefab;
    [SerializeField]
    private UIScrollView uiScrVi;
    [SerializeField]
    private UIGrid uiGrid;
    /// <summary>
    /// Chosen friend role IDs; choosedCount is set to this list's Count after each click.
    /// </summary>
    private List<int> choosedFriends;

    public void ResetList()
    {
        this.CreateFriendsBox();
    }

    private void CreateFriendsBox()
    {
        // Old rows are destroyed before new ones are built, so repeated resets do not stack rows.
        if (friendBoxs != null && friendBoxs.Count > 0)
        {
            for (int i = 0; i < friendBoxs.Count; i++)
            {
                Destroy(friendBoxs[i].gameObject);
            }
        }
        if (boxPrefab == null)
            return;
        choosedFriends = new List<int>();
        this.choosedCount = 0;  this.SetChoosedCount();
        friendBoxs = new List<Incident_FriendBox>();
        Dictionary<int, S_SocialData> friends = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData;
        int index = 0;
        // index advances only for rows that are actually added, so it matches each box's position
        // in friendBoxs even when an entry is skipped.
        foreach (S_SocialData data in friends.Values)
        {
            if (data == null)
                continue;
            GameObject tempGO = (GameObject)Instantiate(boxPrefab);
            tempGO.SetActive(true);
            tempGO.transform.parent = this.uiGrid.transform;
            tempGO.transform.localScale = Vector3.one;
            Incident_FriendBox tempBox = tempGO.GetComponent<Incident_FriendBox>();
            if (tempBox == null)
                continue;
            tempBox.onClickFriend += this.OnClickFriend;
            tempBox.index = index;
            index++;
            tempBox.guid = data.iTargetRoleID;
            tempBox.SetRemark(data.strRoleName);
            // choosedFriends was just recreated empty, so every row built here starts unticked.
            if (choosedFriends.Contains(data.iTargetRoleID))
            {
                tempBox.TickSwitch(true);
            }
            else
            {
                tempBox.TickSwitch(false);
            }
            // sSalonID holds the face parts by index: hair 0, eyes 1, mouth 2, blush 3, head 4.
            tempBox.iFace.SetHairPartTexture(data.sSalonID[0], data.iHairColor);
            tempBox.iFace.SetHeadPartTexture(data.sSalonID[4]);
            tempBox.iFace.SetEyesPartTexture(data.sSalonID[1]);
            tempBox.iFace.SetBlushPartTexture(data.sSalonID[3]);
            tempBox.iFace.SetMouthPartTexture(data.sSalonID[2]);
            friendBoxs.Add(tempBox);
        }
    }

    void OnEnable()
    {
        SWDApplication.instance.StartCoroutine(this.ResetPosition());
    }

    IEnumerator ResetPosition()
    {
        // Waiting one frame lets the new rows exist before the grid is laid out and the scroll
        // view is reset; the coroutine runs on the application object rather than on this one.
        yield return 0;
        this.uiGrid.Reposition();
        this.uiScrVi.ResetPosition();
    }

    public void SetChoosedCount()
    {
        // The count is clamped to 0..5 before display, e.g. three chosen friends show sentence 11
        // followed by 3/5.
        this.choosedCount = Mathf.Clamp(this.choosedCount, 0, MAX_CHOOSE);
        if (this.uiLabCount != null)
        {
            uiLabCount.text = SentenceManager.GetSystemSentence(11) + this.choosedCount + "/" + MAX_CHOOSE;
        }
    }

    private void OnClickFriend(Incident_FriendBox box, bool isChoosed)
    {
        // isChoosed is the tick's state before the click: a ticked row is removed (SUB) and an
        // unticked row is added (ADD).
        const bool SUB = true;
        const bool ADD = false;
        bool choice = isChoosed;

        switch (choice)
        {
            case ADD:
                {
                    // With five friends already chosen, an add is refused and the row stays
                    // unticked.
                    if (this.choosedCount >= MAX_CHOOSE)
                    {
                        SWDApplication.UniWarningDebug("已經選擇三個了！");
                        break;
                    }
                    if (this.choosedFriends.Contains(box.guid) == false)
                    {
                        this.choosedFriends.Add(box.guid);
                    }
                    this.friendBoxs[box.index].TickSwitch(true);
                    this.choosedCount = this.choosedFriends.Count;
                    this.SetChoosedCount();
                    break;
                }
            case SUB:
                {
                    if (this.choosedFriends.Contains(box.guid))
                    {
                        this.choosedFriends.Remove(box.guid);
                    }
                    this.friendBoxs[box.index].TickSwitch(false);
                    this.choosedCount = this.choosedFriends.Count;
                    this.SetChoosedCount();
                    break;
                }
        }
    }

    public void OnClickConfirm()
    {
        if (this.choosedCount > 0)
        {
            SWDApplication.instance.incidentSystem.OnClickFriendsHelp(choosedFriends.ToArray());
        }
    }

    public void OnClickReturn()
    {
    }
}
