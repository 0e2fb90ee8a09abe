/*
 * Renders one row of the chat list from a ChatDataMapping. The row's channel picks a world
 * message, a whisper contact or whisper message, or a blacklist entry. The contentType setter then
 * shows the matching child object and hides the others. The target properties read role id, name
 * and portrait from whichever record the current type uses, and the click handlers pass them to
 * the chat room. Awake must run before SetContent, since it builds the type-to-object map and
 * finds the chat room.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_ChatContentItem : MonoBehaviour {

    public GameObject ChatRoom;

    public GameObject SendChatMsg;

    public GameObject RecvChatMsg;

    public GameObject WhisperInfo;

    public GameObject BlackList;

    public UI_ChatMenu ChatMenu;

    private UI_ChatRoom m_chatRoom;

    private ENUM_ChatContentItemType m_contentType;

    /// <summary>
    /// Holds one object per enum value, filled in Awake; the contentType setter indexes it for each
    /// value.
    /// </summary>
    private Dictionary<ENUM_ChatContentItemType, GameObject> m_typeDict;

    /// <summary>
    /// Holds the last data given to SetContent. Readers use the record that fits the type: sData
    /// for messages, sTitle for whisper contacts and sBlack for blacklist entries.
    /// </summary>
    private UI_ChatRoom.ChatDataMapping m_msgData;

    /// <summary>
    /// A null msgData is stored but leaves the shown children as they were. Channels other than the
    /// three listed are ignored in the same way.
    /// </summary>
    public void SetContent(UI_ChatRoom.ChatDataMapping msgData) {
        m_msgData = msgData;
        if (m_msgData != null)
        {
            switch (m_msgData.eChannel)
            {
                case UI_ChatRoom.EnumUIChannelIcon.World:
                    SetMsgContent();
                    break;
                case UI_ChatRoom.EnumUIChannelIcon.Whisper:
                    SetWhisperContent();
                    break;
                case UI_ChatRoom.EnumUIChannelIcon.BlackList:
                    SetBlackListContent();
                    break;
                default:
                    break;
            }
        }
    }

    private void SetMsgContent() {
        var data = m_msgData.sData;
        UI_ChatMsgContent content;
        string name;
        // If the sender id matches the room's own role id, the message goes on the send side as
        // "(time) name". Otherwise it goes on the receive side as "name (time)".
        if (m_chatRoom.roleId == data.iRoleID)
        {
            name = string.Format("({0}) {1}", data.strTime, data.strRoleName);
            contentType = ENUM_ChatContentItemType.SendMsg;
            content = SendChatMsg.GetComponent<UI_ChatMsgContent>();
        }
        else
        {
            name = string.Format("{0} ({1})", data.strRoleName, data.strTime);
            contentType = ENUM_ChatContentItemType.RecvMsg;
            content = RecvChatMsg.GetComponent<UI_ChatMsgContent>();
        }
        content.name = name;
        content.content = data.strContents;
        // Both layouts use UI_ChatMsgContent, so the head icon is set the same way for sent and
        // received messages.
        UISprite headSprite = content.HeadIcon.GetComponent<UISprite>();
        SetHeadSprite(data.iPortrait, headSprite);
    }

    private void SetWhisperContent() {
        // Any level other than Whisper, including Person, shows the contact summary; only Whisper
        // renders the row as an ordinary message.
        switch (m_msgData.eLevel)
        {
            case UI_ChatRoom.EnumUIWhisperLevel.Person:
            default:
                contentType = ENUM_ChatContentItemType.WhisperInfo;
                UI_ChatWhisperItem wi = WhisperInfo.GetComponent<UI_ChatWhisperItem>();
                if (wi != null)
                {
                    // Fills the delete label, contact name, unread count and portrait from the
                    // sTitle record.
                    wi.whisperDeleteLabel = staticDeleteString;
                    wi.whisperName = m_msgData.sTitle.strRoleName;
                    wi.whisperAmount = m_msgData.sTitle.iUnreadCount;
                    SetHeadSprite(m_msgData.sTitle.iPortrait, wi.WhisperHeadSprite);
                }
                break;
            case UI_ChatRoom.EnumUIWhisperLevel.Whisper:
                SetMsgContent();
                break;
        }
    }

    private void SetBlackListContent() {
        UI_ChatBlackListItem bl = BlackList.GetComponent<UI_ChatBlackListItem>();
        // If the BlackList object has no UI_ChatBlackListItem, the row's type and children stay
        // unchanged.
        if (bl != null)
        {
            contentType = ENUM_ChatContentItemType.BlackList;
            bl.blackListName = m_msgData.sBlack.strRoleName;
            bl.blackReleaseLabel = staticReleaseString;
            SetHeadSprite(m_msgData.sBlack.iPortrait, bl.BLHeadSprite);
        }
    }

    public void OpenMenu() {
        // Opens the action menu for whoever this row points at. For an unknown type or a missing
        // record, the target properties give -1, an empty name and portrait -1.
        m_chatRoom.OpenMenu(targetId, targetName, targetPortrait);
    }

    public void SetHeadSprite(int iPortrait, UISprite uiSprite) {
        S_Portrait_Tmp data = GameDataDB.PortraitDB.GetData(iPortrait);
        // An unknown portrait id leaves the sprite's atlas and sprite name as they were.
        if (data != null)
        {
            UIAtlas UIAtlas = ResourceManager.Instance.GetUI(data.IconAtlas);
            uiSprite.atlas = UIAtlas;
            uiSprite.spriteName = data.IconSprite;
        }
    }

    public void UnlockBlack() {
        // Needs a blacklist record; rows without one do nothing.
        if (m_msgData.sBlack != null)
        {
            m_chatRoom.UnlockBlack(m_msgData.sBlack.iRoleID);
        }
    }

    public void OnWhisperInfoClick() {
        // Switches the whisper view to this contact's role id, passing no name and a portrait of
        // 0.
        m_chatRoom.SwitchWhisperTarget(m_msgData.sTitle.iRoleID, null, 0);
    }

    public ENUM_ChatContentItemType contentType {
        get {
            return m_contentType;
        }
        set {
            m_contentType = value;
            // Goes through every enum value and turns off each other type's object that exists and
            // is active, then turns on the chosen one. The activeSelf checks skip SetActive calls
            // that would change nothing.
            Array enumArrays = Enum.GetValues(typeof(ENUM_ChatContentItemType));
            foreach (ENUM_ChatContentItemType type in enumArrays)
            {
                if (type != m_contentType && m_typeDict[type] && m_typeDict[type].activeSelf)
                {
                    m_typeDict[type].SetActive(false);
                }
            }
            if (!m_typeDict[m_contentType].activeSelf)
            {
                m_typeDict[m_contentType].SetActive(true);
            }
        }
    }

    public int targetId {
        get {
            // Sent and received messages both read sData; -1 means no target.
            int id = -1;
            switch(m_contentType) {
                case ENUM_ChatContentItemType.SendMsg:
                case ENUM_ChatContentItemType.RecvMsg:
                    if (m_msgData.sData != null) {
                        id = m_msgData.sData.iRoleID;
                    }
                    break;
                case ENUM_ChatContentItemType.BlackList:
                    if (m_msgData.sBlack != null) {
                        id = m_msgData.sBlack.iRoleID;
                    }
                    break;
                case ENUM_ChatContentItemType.WhisperInfo:
                    if (m_msgData.sTitle != null) {
                        id = m_msgData.sTitle.iRoleID;
                    }
                    break;
                default:
                    break;
            }
            return id;
        }
    }

    public string targetName {
        get {
            string name = string.Empty;
            switch (m_contentType)
            {
                case ENUM_ChatContentItemType.SendMsg:
                case ENUM_ChatContentItemType.RecvMsg:
                    if (m_msgData.sData != null)
                    {
                        name = m_msgData.sData.strRoleName;
                    }
                    break;
                case ENUM_ChatContentItemType.BlackList:
                    if (m_msgData.sBlack != null)
                    {
                        name = m_msgData.sBlack.strRoleName;
                    }
                    break;
                case ENUM_ChatContentItemType.WhisperInfo:
                    if (m_msgData.sTitle != null)
                    {
                        name = m_msgData.sTitle.strRoleName;
                    }
                    break;
                default:
                    break;
            }
            return name;
        }
    }

    public int targetPortrait {
        get {
            int portrait = -1;
            switch (m_contentType)
            {
                case ENUM_ChatContentItemType.SendMsg:
                case ENUM_ChatContentItemType.RecvMsg:
                    if (m_msgData.sData != null)
                    {
                        portrait = m_msgData.sData.iPortrait;
                    }
                    break;
                case ENUM_ChatContentItemType.BlackList:
                    if (m_msgData.sBlack != null)
                    {
                        portrait = m_msgData.sBlack.iPortrait;
                    }
                    break;
                case ENUM_ChatContentItemType.WhisperInfo:
                    if (m_msgData.sTitle != null)
                    {
                        portrait = m_msgData.sTitle.iPortrait;
                    }
                    break;
                default:
                    break;
            }
            return portrait;
        }
    }
    #region private
    public enum ENUM_ChatContentItemType {
        SendMsg,
        RecvMsg,
        WhisperInfo,
        BlackList,
    }

    /// <summary>
    /// Looked up on first use and then shared by all rows; the release string below works the same
    /// way.
    /// </summary>
    static string m_staticStrDelete = null;
    static string staticDeleteString {
        get {
            if (m_staticStrDelete == null) {
                m_staticStrDelete = SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_24013);
            }
            return m_staticStrDelete;
        }
    }

    static string m_staticStrRelease;
    static string staticReleaseString {
        get {
            if (m_staticStrRelease == null) {
                m_staticStrRelease = SentenceManager.GetSystemSentence(SentenceManager.ENUM_SystemSentenceType.ENUM_SystemSentence_24014);
            }
            return m_staticStrRelease;
        }
    }

    public void OnWhisperDeleteClick() {
        // Passes whichever role id the current type supplies, or -1 if there is none.
        m_chatRoom.DeleteWhisperData(targetId);
    }

    public void Play()
    {
        // Only message rows carry sData; for other rows an error is logged and nothing plays.
        if (m_msgData.sData != null)
        {
            Debug.Log("UI_ChatContentItem.Play: "+m_msgData.sData.strContents);
            m_chatRoom.Play(m_msgData.sData.strContents);
        }
        else
        {
            Debug.LogError("UI_ChatContentItem.Play m_msgData.sData==null");
        }
        
    }
    // Use this for initialization
	void Awake () {
        m_typeDict = new Dictionary<ENUM_ChatContentItemType, GameObject>();
        m_typeDict[ENUM_ChatContentItemType.SendMsg] = SendChatMsg;
        m_typeDict[ENUM_ChatContentItemType.RecvMsg] = RecvChatMsg;
        m_typeDict[ENUM_ChatContentItemType.WhisperInfo] = WhisperInfo;
        m_typeDict[ENUM_ChatContentItemType.BlackList] = BlackList;
        // Later calls go through m_chatRoom without a null check, so ChatRoom needs a UI_ChatRoom
        // component.
        m_chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
    }

    #endregion
}
