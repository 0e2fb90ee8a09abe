/*
 * Builds the scrollable incident list from the player's role data: offline messages, the clearance
 * and support events, the love-date state and short messages. Each row is a copy of one prefab,
 * parented to the grid and kept in boxList. Every time the panel is enabled, the old rows are
 * destroyed and the list is rebuilt. Row clicks come back through OnClickIncidentBox. That method
 * marks Other rows read, saves the IDs of all read Other rows through incidentSystem and forwards
 * the row to incidentMager. Grid layout is refreshed one frame after each rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Incident_ListTable : MonoBehaviour
{
    [SerializeField]
    UILabel uiLabCount;
    [SerializeField]
    UIScrollView uiScrVi;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    GameObject uiBoxPrefab;

    /// <summary>
    /// Holds every row made by the last rebuild, including rows whose Incident_ListBox component
    /// was disabled. The next rebuild destroys them all.
    /// </summary>
    List<Incident_ListBox> boxList;

    /// <summary>
    /// Counts the prefab copies made during the current rebuild and is reset to 0 at its start.
    /// </summary>
    int creatCount = 0;

    /// <summary>
    /// Rebuilding on each enable means the list reflects the role data at the moment the panel is
    /// shown, including after the short-message panel re-enables it.
    /// </summary>
    void OnEnable()
    {
        ResetList();
        CheckPosition ();
    }

    private void CheckPosition()
    {
        // UI position error check.
        TweenPosition T = GetComponent<TweenPosition>();

        if (T != null)
        {
            // If the panel is not yet at its tween's target position, it is faded in and out. When
            // it already sits at the target, both positions are only logged.
            if (transform.localPosition != T.to)
            {
                UIFade.FadeInFadeOut(gameObject);
            }
            else
            {
                SWDApplication.UniWarningDebug("1:" + transform.localPosition + ", 2:" + T.to);
            }
        }
        else
        {
            SWDApplication.UniWarningDebug("TweenPosition not find!");
        }
    }

    public void ResetList()
    {
        CreateList();
    }

    private void CreateList()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old rows stay under the
        // grid until then. ResetPosition waits a frame before repositioning.
        if (boxList != null)
        {
            for (int i = 0; i < boxList.Count; i++)
            {
                Destroy(boxList[i].gameObject);
            }
        }
        creatCount = 0;
        boxList = new List<Incident_ListBox>();
        Dictionary<int, S_OfflineMessage> s_offs = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage;
        List<S_OfflineMessage> s_offs_list = new List<S_OfflineMessage>(s_offs.Values);
        // Sorting ascending by end time and then reversing puts the latest deadline first. For
        // example, end times 10:00, 12:00 and 11:00 become 12:00, 11:00, 10:00.
        s_offs_list.Sort((x, y) => x.sEndTime.CompareTo(y.sEndTime));
        s_offs_list.Reverse();

        // Without a prefab the method returns with the old rows destroyed and boxList empty, and
        // the count label is not updated.
        if (uiBoxPrefab == null)
            return;
        
        // Each flag is set the first time its row is attempted, so at most one clearance row and
        // one support row are created per rebuild. The flag is set even when the Create call
        // returns early without making a row.
        bool isInsertClearance = false;
        bool isInsertSupport = false;

        for (int i = 0; i < s_offs_list.Count; i++)
        {
            // Inster clearance message.
            if (isInsertClearance == false && HasClearanceMsg(s_offs) == false && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent != null)
            {
                // An event that has already ended is placed ahead of the first message. A running
                // event is placed just before the first message that ends sooner. For example,
                // with an event ending 11:00 and messages ending 12:00 and 10:00, the clearance
                // row lands between them, keeping the list in descending order.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sEndTime < S_Tools.GetServerDateTime())
                {
                    CreateClearance(false);
                    isInsertClearance = true;
                }
                else
                {
                    // This is reached only when the clearance event is still running and no
                    // unexpired ReturnClearance message exists. It places the event row where its
                    // end time first exceeds a message's end time.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sEndTime > s_offs_list[i].sEndTime)
                    {
                        CreateClearance(false);
                        isInsertClearance = true;
                    }
                }
            }

            // Inster support message.
            if (isInsertSupport == false && HasSupportMsg(s_offs) == false && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sEndTime > s_offs_list[i].sEndTime)
            {
                CreateSupport(false);
                isInsertSupport = true;
            }

            switch (s_offs_list[i].emType)
            {
                // A ReturnClearance message produces the clearance row marked unread, unless the
                // event row was already inserted above as read.
                case ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnClearance:
                    if (isInsertClearance == false)
                    {
                        CreateClearance(true);
                        isInsertClearance = true;
                    }
                    break;

                case ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnSupport:
                    if (isInsertSupport == false)
                    {
                        CreateSupport(true);
                        isInsertSupport = true;
                    }
                    break;

                // Request messages become Other rows. CreateOther silently drops those whose end
                // time has passed.
                case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestClearance:
                    CreateOther(s_offs_list[i]);
                    break;

                case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport:
                    CreateOther(s_offs_list[i]);
                    break;
            }
        }

        // Covers the cases where the loop never inserted the event rows, such as having no offline
        // messages or every message ending later. They are then appended at the bottom as read.
        if (isInsertClearance == false)
            CreateClearance(false);
        if (isInsertSupport == false)
            CreateSupport(false);

        //=====Loveday=====
        if((int)SWDApplication.instance.loveDateSystem.m_DateData.emState == (int)ENUM_DateStateType.ENUM_DateStateType_Wait)
        {
            // The invite row appears only in the Wait state and only for a positive invite count.
            // The Miss state adds a separate failure row.
            int inviteCount = SWDApplication.instance.loveDateSystem.GetNpcInviteCount();
            if( inviteCount > 0)
            {
                CreateLoveDateMessage(inviteCount);
            }
        }
        if(SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Miss)
        {
            CreateLoveDateFailMessage();
        }

        //=====CloseUp=====
        Dictionary<int, S_CloseUpData> closeups = SWDApplication.instance.roleSystem.m_PlayerRoleData.sCloseUpData;

        foreach(KeyValuePair<int, S_CloseUpData> closeup in closeups)
        {
        }

        Debug.LogWarning("CloseUp Count : " + closeups.Count);
        //=====ShortMessage=====
        Dictionary<int, S_ShortMessage> messages = SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage;
        // Short messages are added in dictionary enumeration order, after all other rows.
        // CloseUp-type messages use the close-up layout and all other types use the static message
        // layout.
        foreach(KeyValuePair<int, S_ShortMessage> message in messages)
        {
            if( message.Value.emType == ENUM_ShortMessageType.ENUM_ShortMessageType_CloseUp)
            {
                CreateCloseUp(message.Value.iSMID, message.Value.iDBFID);
            }
            else
            {
                CreateMessage(message.Value.iSMID, message.Value.iDBFID);
            }
        }

        // The count includes every row kind, close-up and love-date rows too. For example, 7 rows
        // show as 7/50.
        SetIncidentCount(boxList.Count);

        // The coroutine runs on SWDApplication.instance rather than on this component.
        SWDApplication.instance.StartCoroutine (ResetPosition ());
    }

    /// <summary>
    /// Returns true as soon as one ReturnClearance message with an end time not earlier than server
    /// now is found. Expired ones are ignored, so an expired reply still lets the event row be
    /// inserted.
    /// </summary>
    bool HasClearanceMsg(Dictionary<int, S_OfflineMessage> s_offs)
    {
        bool has = false;

        foreach (var item in s_offs.Values)
        {
            if (item.emType != ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnClearance)
                continue;

            if (item.sEndTime < S_Tools.GetServerDateTime())
                continue;

            has = true;
            break ;
        }

        return has;
    }

    /// <summary>
    /// Same test as HasClearanceMsg, for ReturnSupport messages.
    /// </summary>
    bool HasSupportMsg(Dictionary<int, S_OfflineMessage> s_offs)
    {
        bool has = false;

        foreach (var item in s_offs.Values)
        {
            if (item.emType != ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnSupport)
                continue;

            if (item.sEndTime < S_Tools.GetServerDateTime())
                continue;

            has = true;
            break;
        }

        return has;
    }

    /// <summary>
    /// Makes no row when the event is missing or its iDBFID is 0. The theme text is looked up in
    /// SupportDB by that iDBFID; an unknown ID gives an empty remark.
    /// </summary>
    void CreateClearance(bool isNewMsg)
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent == null ||
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID == 0)
            return;

        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.SetTitle(SentenceManager.GetSystemSentence(5010));

        S_Support_Tmp clearance = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID);
        if (clearance != null)
            box.SetRemark(clearance.Theme);
        else
            box.SetRemark(string.Empty);

        // isNewMsg comes from whether a ReturnClearance message triggered the row. Event rows
        // inserted by position are shown as Read.
        EIncidentStatus status = isNewMsg ? EIncidentStatus.Unread : EIncidentStatus.Read;
        box.SetSymbol(status);
        SWDApplication.UniWarningDebug("狗仔頭像圖片名稱未定");
        box.SetHead(string.Empty);
        box.deadline = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.sEndTime;
        // Clears any latched timeout so the row's Update re-evaluates the newly assigned deadline.
        box.ResetStatus();
        box.OnClickBox += OnClickIncidentBox;
        box.type = EIncidentType.Clearance;

        boxList.Add(box);
    }

    /// <summary>
    /// Mirrors CreateClearance for the support event, with its own title sentence, deadline and
    /// EIncidentType.Support.
    /// </summary>
    void CreateSupport(bool isNewMsg)
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent == null || 
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID == 0)
            return;

        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.SetTitle(SentenceManager.GetSystemSentence(5011));

        S_Support_Tmp support = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID);
        if (support != null)
            box.SetRemark(support.Theme);
        else
            box.SetRemark(string.Empty);

        EIncidentStatus status = isNewMsg ? EIncidentStatus.Unread : EIncidentStatus.Read;
        box.SetSymbol(status);
        SWDApplication.UniWarningDebug("誹聞記者頭像圖片名稱未定");
        box.SetHead(string.Empty);
        box.deadline = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.sEndTime;
        box.ResetStatus();
        box.OnClickBox += OnClickIncidentBox;
        box.type = EIncidentType.Support;

        boxList.Add(box);
    }

    /// <summary>
    /// Builds a row for a friend's request message. An expired message yields no row and no count,
    /// so its ID also drops out of the next saved read list.
    /// </summary>
    void CreateOther(S_OfflineMessage val)
    {
        // Saved msgs.
        List<int> readMsgIDs = new List<int>(SWDApplication.instance.incidentSystem.GetReadMsgs());

        // Check is overdue.
        if (val.sEndTime < S_Tools.GetServerDateTime())
            return ;
        
        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);
        
        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.SetTitle(SentenceManager.GetSystemSentence(5012));

        switch (val.emType)
        {
            case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestClearance:
                box.SetRemark(val.strSenderRoleName + SentenceManager.GetSystemSentence(5013));
                break;
            case ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport:
                box.SetRemark(val.strSenderRoleName + SentenceManager.GetSystemSentence(5014));
                break;
        }

        box.deadline = val.sEndTime;
        box.ResetStatus();

        // Create icon.
        int friendID = val.iSenderRoleID;
        // A sender in the friend list gets a face built from sSalonID: index 0 hair with hair
        // colour, 4 head, 1 eyes, 3 blush, 2 mouth. Any other sender gets the reporter head.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(friendID))
        {
            Incident_Face ifc = box.SetHead();
            S_SocialData friend = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[friendID];
            ifc.SetHairPartTexture(friend.sSalonID[0], friend.iHairColor);
            ifc.SetHeadPartTexture(friend.sSalonID[4]);
            ifc.SetEyesPartTexture(friend.sSalonID[1]);
            ifc.SetBlushPartTexture(friend.sSalonID[3]);
            ifc.SetMouthPartTexture(friend.sSalonID[2]);
        }
        else
            box.SetHead(string.Empty);
        
        box.OnClickBox += OnClickIncidentBox;
        box.type = EIncidentType.Other;
        // iId is the key matched against the saved read IDs and written back by SaveSaveReadMsgs.
        box.iId = val.iID;

        if (readMsgIDs.Contains(box.iId))
            box.SetSymbol(EIncidentStatus.Read);
        else
            box.SetSymbol (EIncidentStatus.Unread);
        
        boxList.Add(box);
    }

    /// <summary>
    /// Makes no row when the close-up ID has no CloseUpDB entry. The row's Incident_ListBox is
    /// disabled, so its countdown Update stops, and Incident_CloseUpBox fills the row if present.
    /// </summary>
    void CreateCloseUp(int smID, int closeUpID)
    {
        S_CloseUp_Tmp closeUpData = GameDataDB.CloseUpDB.GetData(closeUpID);
        if(closeUpData == null)
            return;

        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.enabled = false;

        Incident_CloseUpBox closeUpBox = boxObj.GetComponent<Incident_CloseUpBox>();
        if(closeUpBox != null)
        {
            closeUpBox.enabled = true;
            closeUpBox.SetupCloseupDetail(smID, closeUpID);
        }

        boxList.Add(box);
    }

    /// <summary>
    /// Static short message: same pattern as CreateCloseUp, but looked up in EventDB. A missing
    /// entry is logged and skipped.
    /// </summary>
    void CreateMessage(int smID, int messageID)
    {
        //========靜態短信==========
        S_Event_Tmp messageData = GameDataDB.EventDB.GetData(messageID);

        if(messageData == null)
        {
            Debug.LogWarning(messageID + " null in EventDB");
            return;
        }

        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.enabled = false;

        Incident_CloseUpBox closeUpBox = boxObj.GetComponent<Incident_CloseUpBox>();
        if(closeUpBox != null)
        {
            closeUpBox.enabled = true;
            closeUpBox.SetupMessageDetail(smID, messageID);
        }
        
        boxList.Add(box);
    }

    /// <summary>
    /// Love-date invite row, created unconditionally once called. Its content comes from
    /// Incident_CloseUpBox with the invite count.
    /// </summary>
    void CreateLoveDateMessage(int inviteNum)
    {
        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.enabled = false;

        Incident_CloseUpBox LoveDateBox = boxObj.GetComponent<Incident_CloseUpBox>();
        if (LoveDateBox != null)
        {
            LoveDateBox.enabled = true;
            LoveDateBox.SetupLoveDateMessageDetail(inviteNum);
        }

        boxList.Add(box);
    }

    /// <summary>
    /// Love-date failure row, built like the invite row but with no count.
    /// </summary>
    void CreateLoveDateFailMessage()
    {
        GameObject boxObj = null;
        boxObj = Instantiate(uiBoxPrefab) as GameObject;
        creatCount++;

        boxObj.transform.parent = uiGrid.transform;
        boxObj.transform.localScale = Vector3.one;
        boxObj.SetActive(true);

        Incident_ListBox box = boxObj.GetComponent<Incident_ListBox>();
        box.enabled = false;

        Incident_CloseUpBox loveDateBox = boxObj.GetComponent<Incident_CloseUpBox>();
        if( loveDateBox != null )
        {
            loveDateBox.enabled = true;
            loveDateBox.SetupLoveDateFailMessageDetail();
        }

        boxList.Add(box);
    }

    /// <summary>
    /// Waits one frame before repositioning. By then the destroyed rows are gone from the grid and
    /// the new rows are in place.
    /// </summary>
    IEnumerator ResetPosition ()
    {
        yield return 0;
        uiGrid.Reposition ();
        uiScrVi.ResetPosition ();
    }

    public void SetIncidentCount(int count)
    {
        if (uiLabCount != null)
        {
            uiLabCount.text = count + "/50";
        }
    }

    public void UISwitch(bool sw)
    {
        gameObject.SetActive(sw);
    }

    public void OnClickReturn()
    {

    }

    /// <summary>
    /// The clicked Other row is marked Read before saving, so its ID is included in the same save.
    /// </summary>
    void OnClickIncidentBox(Incident_ListBox listBox)
    {
        if (listBox.type == EIncidentType.Other)
        {
            listBox.SetSymbol(EIncidentStatus.Read);
        }
        SaveSaveReadMsgs ();
        SWDApplication.instance.incidentSystem.incidentMager.OnClickIncidentListBox(listBox);
    }

    /// <summary>
    /// Rebuilds the read list from the current rows only, taking each Other row whose status is
    /// Read. IDs of messages not shown, such as expired ones, are not in the array.
    /// </summary>
    void SaveSaveReadMsgs()
    {
        List<int> savedMsgs = new List<int> ();

        for (int i = 0; i < boxList.Count; i++)
        {
            if (boxList [i].type != EIncidentType.Other)
                continue;
            
            if (boxList [i].status == EIncidentStatus.Read)
                savedMsgs.Add (boxList [i].iId);
        }

        SWDApplication.instance.incidentSystem.SaveReadMsgs(savedMsgs.ToArray ());
    }

    /// <summary>
    /// Hides the list, shows the content table, then has incidentMager check reply state.
    /// </summary>
    public void ChangeUIToContent()
    {
        gameObject.SetActive(false);
        SWDApplication.instance.incidentSystem.incidentMager.contentTable.gameObject.SetActive(true);
        OnOpenContentTable(null);
    }

    void OnOpenContentTable(object obj)
    {
        SWDApplication.instance.incidentSystem.incidentMager.CheckReply();
    }

    /// <summary>
    /// Hides the list and shows the reply table; nothing else is prepared here.
    /// </summary>
    public void ChangeUIToReply()
    {
        gameObject.SetActive(false);
        SWDApplication.instance.incidentSystem.incidentMager.replyTable.gameObject.SetActive(true);
    }
}
