/*
 * Runs a chat panel with four channels (world, guild, whisper and blacklist): it turns
 * message-board data into rows for an infinite list, sends typed or recorded messages, and drives
 * the voice service's login, recording, recognition and playback. Awake registers three network
 * callbacks on the message board system. Each callback starts a delayed refresh coroutine, guarded
 * by a flag, that reloads whichever channel is current. ChangeChannel and the Open*Channel methods
 * share one sequence: mark the old icon unselected, tween the bar, set currentChannel, load the
 * data, set the title, mark the new icon selected, then sync the counters, input area and
 * whisper-target label. The state they share is currentChannel, whisperLevel, the whisper target
 * fields and the reused m_msgDataList, and Update polls the send counters every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using YunvaIM;

// 聊天室用 UI System
public class UI_ChatRoom : MonoBehaviour {
    /// <summary>
    /// MoveChannelBar and ChangeChannelIcon index this array by (int)EnumUIChannelIcon, so slot 0
    /// must be World, 1 StarAgency, 2 Whisper and 3 BlackList.
    /// </summary>
    public GameObject[] ChIconObjectAry;
    public GameObject ChannelBar;
    public GameObject ChatChNameLabel;
    public GameObject ChatRemainTimesLabel;
    /// <summary>
    /// The label's text is the storage behind msgSendMax. The getter parses it back with int.Parse,
    /// so it must always hold a plain integer or a FormatException is thrown.
    /// </summary>
    public GameObject ChatRemainMaxLabel;
    public GameObject ChatCountDown;
    /// <summary>
    /// CheckRemainSet shows this group only while the World or StarAgency channel is current.
    /// </summary>
    public GameObject ChatRemainSet;
    public GameObject ChatChargeTimeLabel;
    public GameObject ChatMenu;
    public GameObject ChatInputArea;
    /// <summary>
    /// Each Load method hands the populator a fresh ArrayList built from m_msgDataList, so later
    /// clearing of the buffer does not empty the list already handed over.
    /// </summary>
    public ChatInfiniteListPopulator infiniteListPopulator;
    public UIScrollView ChatScrollView;
    public UILabel ChatRemainLabel;
    public UILabel ChatChargeLabel;
    public UI_ChatButton ChatButton;
    public GameObject ChatInputText;
    public GameObject ChatVoiceIcon;
    public GameObject ChatRecIcon;
    public UIGrid ChIconGrid;
    public GameObject ChatGuildChIcon;
    public UILabel WorldChLabel;
    public UILabel GuildChLabel;
    public UILabel WhisperChLabel;
    public UILabel BlackListLabel;

    public UI_ChatInput ChatInput;

    /// <summary>
    /// SendChatMsg rejects trimmed text longer than this when bCheckLimit is true. For example, 23
    /// characters against 22 opens the WarnOverWord window with 22 formatted into it. Voice URLs
    /// skip the check.
    /// </summary>
    public int wordInputLimit              = 22;
    /// <summary>
    /// Made visible only in the Whisper channel at the Whisper level, where it shows the current
    /// conversation partner.
    /// </summary>
    public UILabel WhisperTargetLabel      = null;

    /// <summary>
    /// Each value is a sentence id passed to SentenceManager.GetSystemSentence. Several lookups
    /// fall back to a second id when the result is null.
    /// </summary>
    public enum ENUM_SentenceStringId
    {
        WorldMsg                = 24001,                // 世界
        StarAgencyMsg           = 24002,                // 社團
        WhisperMsg              = 24003,                // 密頻
        BlackList               = 24004,                // 黑名單
        RemainSpeech            = 24005,                // 剩餘次數 :
        ChargeTime              = 24006,                // 補充時間 :
        PreviousMsg             = 24007,                // 點此顯示前次訊息
        Whisper                 = 24008,                // 密語
        WorldIconLabel          = 24009,                // 世界
        GuildIconLabel          = 24010,                // 社團
        WhisperIconLabel        = 24011,                // 密頻
        BlackIconLabel          = 24012,                // 黑名單
        DelWhisperLabel         = 24013,                // 删除会话
        ReleaseBlackLabel       = 24014,                // 解除锁定
        WhisperUnreadLabel      = 24015,                // N-unread
        WhisperTargetLabel      = 24016,                // 正在和對象聊天

        WarnOverWord            = 24101,                // 敬告閣下，輸入字數不可超過20字
        WarnRemainSpeech        = 24102,                // 您於世界頻道傳送訊息數量已達上限
        WarnLevelLimit          = 24103,                // 您的角色等級未達20，無法開啟通訊模式。

        VoiceRecordFailed       = 24104,                // 录音出错后弹出提示框 从37800到37899
        VoiceRecognizeFailed    = 24105,                // 识别出错后弹出提示框 从37900到37999
        VoiceUnavailable        = 24106,                // 语音服务不可用后弹出提示框 从38000到38099
    }

    /// <summary>
    /// Stays -1 until a whisper target is chosen. It keys the person message list in
    /// LoadWhisperChannelData and addresses SendWhisperMessage.
    /// </summary>
    private int m_iWhisperTargetId          = -1;
    private int m_iWhisperTargetPortrait    = 0;
    /// <summary>
    /// Starts as a looked-up sentence, and OpenWhisperChannel and SwitchWhisperTarget overwrite it
    /// with the partner's name.
    /// </summary>
    private string m_strWhisperTargetName   = SentenceManager.GetSystemSentence(36344);
    /// <summary>
    /// Drives which list a refresh reloads, which quota applies to sends, and which icon counts as
    /// selected.
    /// </summary>
    public EnumUIChannelIcon currentChannel     = EnumUIChannelIcon.World;
    /// <summary>
    /// Person means the list of conversation partners; Whisper means the messages with one partner.
    /// LoadWhisperChannelList and LoadWhisperChannelData set it as a side effect.
    /// </summary>
    public EnumUIWhisperLevel whisperLevel      { get; set; }

    private Dictionary<EnumUIChannelIcon, string> m_chatChNameDict;
    private MessageBoardSystem m_msgBoardSystem = null;
    private Dictionary<EnumUIChannelIcon, string> m_chIconSpriteEnableDict;         // 啟用狀態的通訊頻道圖片
    private Dictionary<EnumUIChannelIcon, string> m_chIconSpriteDisableDict;        // 禁用狀態的通訊頻道圖片 
    /// <summary>
    /// A single buffer shared by all Load methods. Each one clears it first. RemoveBlackListData
    /// edits it in place, so it assumes the buffer currently holds blacklist rows.
    /// </summary>
    private List<ChatDataMapping> m_msgDataList;
    /// <summary>
    /// True while RefreshMsgList is waiting. OnNetworkRefreshMsg then drops new requests, so a
    /// burst of network events leads to one reload.
    /// </summary>
    private bool m_bWaitRefresh = false;

    private void Awake()
    {
        // Set before anything else, so other components reach this panel through
        // UI_ChatRoom.instance. If several panels exist, the last one to wake wins.
        instance = this;

        // 初始化訊息板系統
        if (SWDApplication.instance != null) {
            m_msgBoardSystem = SWDApplication.instance.messageBoardSystem;
            m_msgBoardSystem.onChangeUIResultEvent = OnNetworkChangeUIResult;
            m_msgBoardSystem.onSyncMessageEvent = OnNetworkSyncMessage;
            m_msgBoardSystem.onPreviousMessageResultEvent = OnNetworkPreviousMessage;
        }
        else {
            Debug.LogError("SWDApplication.instance is NULL, instantiate MessageBoardSystem instance for TEST");
            m_msgBoardSystem = new MessageBoardSystem();
            m_msgBoardSystem.onChangeUIResultEvent = OnNetworkChangeUIResult;
            m_msgBoardSystem.onSyncMessageEvent = OnNetworkSyncMessage;
            m_msgBoardSystem.onPreviousMessageResultEvent = OnNetworkPreviousMessage;
        }

        string worldSentence          = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WorldMsg);
        string starAgencySentence     = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.StarAgencyMsg);
        string whisperSentence        = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WhisperMsg);
        string blackListSentence      = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.BlackList);
        // Each channel title falls back to a second sentence id when the primary lookup returns
        // null, so the dictionary always has an entry for each of the four channels.
        m_chatChNameDict                                     = new Dictionary<EnumUIChannelIcon, string>();
        m_chatChNameDict[EnumUIChannelIcon.World]            = worldSentence == null       ? SentenceManager.GetSystemSentence(36345) : worldSentence;//"世界訊息";
        m_chatChNameDict[EnumUIChannelIcon.StarAgency]       = starAgencySentence == null  ? SentenceManager.GetSystemSentence(36346) : starAgencySentence;//"社團訊息";
        m_chatChNameDict[EnumUIChannelIcon.Whisper]          = whisperSentence == null     ? SentenceManager.GetSystemSentence(36347) : whisperSentence;//"密頻訊息";
        m_chatChNameDict[EnumUIChannelIcon.BlackList]        = blackListSentence == null ? SentenceManager.GetSystemSentence(36348) : blackListSentence;//"黑名單";
        
        string remainSpeechSentence   = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.RemainSpeech);
        string chargeTimeSentence     = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.ChargeTime);
        // These two captions use the same null-fallback pattern as the channel titles.
        ChatRemainLabel.text    = remainSpeechSentence == null ? SentenceManager.GetSystemSentence(36349) : remainSpeechSentence;//"剩餘次數";
        ChatChargeLabel.text    = chargeTimeSentence == null ? SentenceManager.GetSystemSentence(36350) : chargeTimeSentence;//"補充時間";

        // Sprite names for a selected channel icon. ChangeChannelIcon swaps between this
        // dictionary and the one for unselected icons.
        m_chIconSpriteEnableDict = new Dictionary<EnumUIChannelIcon, string>();
        m_chIconSpriteEnableDict[EnumUIChannelIcon.World]        = "Button_Chat_World2";
        m_chIconSpriteEnableDict[EnumUIChannelIcon.StarAgency]   = "Button_Chat_Guild2";
        m_chIconSpriteEnableDict[EnumUIChannelIcon.Whisper]      = "Button_Chat_Whisper2";
        m_chIconSpriteEnableDict[EnumUIChannelIcon.BlackList]    = "Button_Chat_BlackList2";

        m_chIconSpriteDisableDict = new Dictionary<EnumUIChannelIcon, string>();
        m_chIconSpriteDisableDict[EnumUIChannelIcon.World]       = "Button_Chat_World1";
        m_chIconSpriteDisableDict[EnumUIChannelIcon.StarAgency]  = "Button_Chat_Guild1";
        m_chIconSpriteDisableDict[EnumUIChannelIcon.Whisper]     = "Button_Chat_Whisper1";
        m_chIconSpriteDisableDict[EnumUIChannelIcon.BlackList]   = "Button_Chat_BlackList1";

        WorldChLabel.text       = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WorldIconLabel);
        GuildChLabel.text       = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.GuildIconLabel);
        WhisperChLabel.text     = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WhisperIconLabel);
        BlackListLabel.text     = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.BlackIconLabel);

        m_msgDataList = new List<ChatDataMapping>();

        // Both the UIInput value and its label are blanked, so no leftover text shows when the
        // panel first appears.
        if (ChatInputText != null) {
            ChatInputText.GetComponent<UIInput>().value = string.Empty;
            ChatInputText.GetComponent<UILabel>().text = string.Empty;
        }

        // The panel starts on the partner list; it switches to a single conversation only after a
        // target is chosen.
        whisperLevel = EnumUIWhisperLevel.Person;

        // The voice buttons stay disabled until LoginDone runs after YunVaLogin succeeds.
        VoiceIconSetEnable(false);
    }

    /// <summary>
    /// The getter and setter go through the label, so the value shown on screen and the property
    /// cannot diverge.
    /// </summary>
    public int msgSendMax {
        get {
            return int.Parse(ChatRemainMaxLabel.GetComponent<UILabel>().text);
        }
        set {
            ChatRemainMaxLabel.GetComponent<UILabel>().text = value.ToString();
        }
    }

    // 收發訊息剩餘次數
    public int msgSendRemain {
        get {
            return int.Parse(ChatRemainTimesLabel.GetComponent<UILabel>().text);
        }
        set {
            ChatRemainTimesLabel.GetComponent<UILabel>().text = value.ToString();
        }
    }

    /// <summary>
    /// Returns -1 when there is no application, so OpenMenu does not block a target id that matches
    /// a real role.
    /// </summary>
    public int roleId {
        get {
            if (CheckApplicationInstance()) {
                return SWDApplication.instance.roleSystem.GetRoleID();
            }
            return -1;
        }
    }

    public static UI_ChatRoom instance { get; private set; }

    /// <summary>
    /// Seeds both labels from the board before the first Update, so the int.Parse getters read
    /// numbers.
    /// </summary>
    void Start()
    {
        // 初始化剩餘次數 取得最大值
        msgSendRemain = m_msgBoardSystem.msgSendRemain;
        msgSendMax = m_msgBoardSystem.msgSendMax;

        // 檢查社團頻道功能開關
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_10) == 0) {     // 社團頻道功能
            if (ChatGuildChIcon.activeSelf) {
                // 檢查物件是否為啟用狀態 關閉物件並且移除 改變社團頻道物件狀態會影響Grid位置
                ChatGuildChIcon.SetActive(false);
                ChIconGrid.Reposition();
            }
        }
    }
	
	/// <summary>
	/// The standalone board built in Awake is ticked only when there is no application. The counter
	/// labels are refreshed every frame in both cases.
	/// </summary>
	void Update()
    {
        if (!CheckApplicationInstance()) {
            if (m_msgBoardSystem != null) {
                m_msgBoardSystem.Update();
            }
        }
        
        // 更新剩餘次數與充點時間
        UpdateSpeechAndTime();
    }

    /// <summary>
    /// Deactivation stops coroutines, so a refresh halted mid-wait would leave m_bWaitRefresh set
    /// forever. Each time the panel is shown, the current channel is reloaded with bReload true,
    /// which also resends ChangeUI to the board.
    /// </summary>
    void OnEnable()
    {
        // A refresh coroutine stopped by deactivation never clears the flag, so it is reset here.
        m_bWaitRefresh = false;
        ChangeChannel(currentChannel, true);
    }

    /// <summary>
    /// Starts the refresh only when none is pending. Starting the coroutine by name passes bOnTop
    /// through as its single argument.
    /// </summary>
    void OnNetworkRefreshMsg(bool bOnTop = false)
    {
        if (!m_bWaitRefresh) {
            StartCoroutine("RefreshMsgList", bOnTop);
        }
    }

    /// <summary>
    /// currentChannel is read after the 0.1 s wait, so a channel switch made during the wait
    /// reloads the new channel. The BlackList channel has no case here and is not reloaded by
    /// network events.
    /// </summary>
    IEnumerator RefreshMsgList(bool bOnTop)
    {
        m_bWaitRefresh = true;

        yield return new WaitForSeconds(0.1f);

        switch (currentChannel) {
            case EnumUIChannelIcon.World:
                LoadWorldChannelData(bOnTop);
                break;
            case EnumUIChannelIcon.StarAgency:
                LoadStarAgencyChannelData(bOnTop);
                break;
            case EnumUIChannelIcon.Whisper:
                // A Whisper refresh reloads either the partner list or the open conversation,
                // depending on the level.
                switch (whisperLevel) {
                    case EnumUIWhisperLevel.Person:
                        LoadWhisperChannelList();
                        break;
                    case EnumUIWhisperLevel.Whisper:
                        LoadWhisperChannelData();
                        break;
                }
            break;
        }

        m_bWaitRefresh = false;
    }

    public void OnNetworkChangeUIResult()
    {
        OnNetworkRefreshMsg();
    }

    /// <summary>
    /// ChatButton.CheckUnread is called separately, because sync messages reach the unread
    /// indicator that ChangeUI results do not.
    /// </summary>
    public void OnNetworkSyncMessage()
    {
        OnNetworkRefreshMsg();
        
        // 因NetMsgGS CMessage_ChangeUIResult 對象不同 另外進行更新
        ChatButton.CheckUnread();
    }

    /// <summary>
    /// The flag is cleared first, so the previous-message result starts its own refresh even if
    /// another one is pending. bOnTop true is forwarded to the populator.
    /// </summary>
    public void OnNetworkPreviousMessage()
    {
        m_bWaitRefresh = false;
        OnNetworkRefreshMsg(true);
    }



    private bool CheckApplicationInstance()
    {
        return (SWDApplication.instance != null);
    }

    /// <summary>
    /// Clicking your own role does nothing. The scroll view is disabled while the menu is open, and
    /// CloseMenu re-enables it.
    /// </summary>
    public void OpenMenu(int iTargetId, string strTargetName, int iPortrait)
    {
        if (roleId == iTargetId) {
            return;
        }

        ChatScrollView.enabled = false;
        UI_ChatMenu menuController  = ChatMenu.GetComponent<UI_ChatMenu>();
        menuController.targetId     = iTargetId;
        menuController.targetName   = strTargetName;
        menuController.targetPortrait = iPortrait;
        ChatMenu.SetActive(true);
    }

    public void CloseMenu()
    {
        ChatScrollView.enabled = true;
        ChatMenu.SetActive(false);
    }

    /// <summary>
    /// Configures the voice service before showing the panel. Activating the object then triggers
    /// OnEnable, which reloads the current channel.
    /// </summary>
    public void OpenChatRoom()
    {
        if (CheckApplicationInstance()) {
            if (m_msgBoardSystem == null) {
                m_msgBoardSystem = SWDApplication.instance.messageBoardSystem;
            }

            // The default label sits with traditional Chinese, so any language other than
            // simplified Chinese gets the traditional setting.
            switch (SWDApplication.instance.language) {
                default:
                case LanguageType.TranditionalChinese:
                    m_msgBoardSystem.voiceSystem.SetLanguageTC();
                    break;
                case LanguageType.SimplifiedChinese:
                    m_msgBoardSystem.voiceSystem.SetLanguageSC();
                    break;
            }

            int worldId = SWDApplication.instance.gsScript.GetWorldGUID();
            m_msgBoardSystem.voiceSystem.worldId = worldId;
            m_msgBoardSystem.voiceSystem.roleName = SWDApplication.instance.roleSystem.GetRoleName();
            // The uid is the world id's digits followed by the RID's digits. For example, world 12
            // and RID 345 give "12345".
            m_msgBoardSystem.voiceSystem.uid = worldId.ToString() + SWDApplication.instance.gsScript.GetRID().ToString();
            m_msgBoardSystem.voiceSystem.loginCallback = LoginDone;
            m_msgBoardSystem.voiceSystem.recordCallback = RecordDone;
            m_msgBoardSystem.voiceSystem.recognizeCallback = RecognizeDone;
            m_msgBoardSystem.voiceSystem.handleRecordFailed = HandleVoiceRecordFailed;
            m_msgBoardSystem.voiceSystem.handleRecognizeFailed = HandleVoiceRecognizeFailed;
            m_msgBoardSystem.voiceSystem.YunVaLogin();
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Logs out of voice and disables the voice buttons, which LoginDone re-enables on the next
    /// open. Deactivating the object also stops any pending refresh coroutine.
    /// </summary>
    public void CloseChatRoom()
    {
        m_msgBoardSystem.voiceSystem.YunVaLogout();
        VoiceIconSetEnable(false);
        this.gameObject.SetActive(false);

        SWDApplication.instance.messageBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_Init, 0);
    }

    /// <summary>
    /// Keeps the bar's vertical offset from its icon. For example, bar y 10 over the current icon
    /// at y 0 gives a difference of 10; a new icon at y -80 sends the bar to -70. It reads
    /// currentChannel as the old channel, so it must be called before currentChannel is reassigned.
    /// </summary>
    public void MoveChannelBar(EnumUIChannelIcon ch)
    {
        Transform iCurTrans = ChIconObjectAry[(int)currentChannel].transform;
        Transform iNewTrans = ChIconObjectAry[(int)ch].transform;

        float diffYPos = (ChannelBar.transform.localPosition.y - iCurTrans.localPosition.y);

        TweenPosition tweenPos  = ChannelBar.GetComponent<TweenPosition>();
        Vector3 barPos  = ChannelBar.transform.localPosition;

        tweenPos.from   = new Vector3(barPos.x, barPos.y);
        tweenPos.to     = new Vector3(barPos.x, (iNewTrans.localPosition.y + diffYPos));
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
    }

    public void ChangeChannelName(EnumUIChannelIcon ch)
    {
        ChatChNameLabel.GetComponent<UILabel>().text = m_chatChNameDict[ch];
    }

    private void ChangeChannelIcon(EnumUIChannelIcon ch, bool enable)
    {
        UISprite icon = ChIconObjectAry[(int)ch].GetComponent<UISprite>();
        if (enable) {
            icon.spriteName = m_chIconSpriteEnableDict[ch];
        }
        else {
            icon.spriteName = m_chIconSpriteDisableDict[ch];
        }
    }

    /// <summary>
    /// The server is told about the switch only when an application exists. The old icon is
    /// unselected and the bar moved before currentChannel changes, because both steps read the old
    /// value.
    /// </summary>
    public void ChangeChannel(EnumUIChannelIcon ch, bool bReload = false)
    {
        if (currentChannel != ch || bReload) {
            if (CheckApplicationInstance()) {
                switch (ch) {
                    case EnumUIChannelIcon.World:
                        m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg, 0, string.Empty);
                        break;
                    case EnumUIChannelIcon.StarAgency:
                        m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg, 0, string.Empty);
                        break;
                    case EnumUIChannelIcon.Whisper:
                        m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonList, 0, string.Empty);
                        break;
                    case EnumUIChannelIcon.BlackList:
                        m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_Blacklist, 0, string.Empty);
                        break;
                    default:
                        break;
                }
            }

            ChangeChannelIcon(currentChannel, false);
            MoveChannelBar(ch);
            currentChannel = ch;
            LoadChannelData(ch);
            ChangeChannelName(ch);
            ChangeChannelIcon(currentChannel, true);
        }

        // 不論任何事情 切換頻道時 回到密頻列表
        if (currentChannel == EnumUIChannelIcon.Whisper && whisperLevel == EnumUIWhisperLevel.Whisper) {
            m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonList, 0, string.Empty);
            LoadWhisperChannelList();
        }

        // These sync steps run even when the channel did not change, so the menu always closes and
        // the counters, input area and target label match the current state.
        CloseMenu();
        CheckRemainSet();
        CheckEnableChatInputArea();
        CheckWhisperTargetNameShow();
    }

    /// <summary>
    /// The activeSelf checks skip SetActive calls that would not change anything.
    /// </summary>
    private void CheckRemainSet()
    {
        switch (currentChannel) {
            case EnumUIChannelIcon.World:
            case EnumUIChannelIcon.StarAgency:
                if (!ChatRemainSet.activeSelf) {
                    ChatRemainSet.SetActive(true);
                }
                break;
            default:
                if (ChatRemainSet.activeSelf) {
                    ChatRemainSet.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Input is hidden on the partner list and on the blacklist, because neither view has a
    /// recipient for a message.
    /// </summary>
    private void CheckEnableChatInputArea()
    {
        if ((currentChannel == EnumUIChannelIcon.Whisper && whisperLevel == EnumUIWhisperLevel.Person) ||
            currentChannel == EnumUIChannelIcon.BlackList) {
            if (ChatInputArea.activeSelf) {
                ChatInputArea.SetActive(false);
            }
        }
        else {
            if (!ChatInputArea.activeSelf) {
                ChatInputArea.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The WhisperTargetLabel sentence is used as a format string with the name as {0}. If the
    /// lookup returns null, the bare name is shown instead.
    /// </summary>
    private void CheckWhisperTargetNameShow()
    {
        if (currentChannel == EnumUIChannelIcon.Whisper && whisperLevel == EnumUIWhisperLevel.Whisper) {
            string whisperMsg = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WhisperTargetLabel);
            if (whisperMsg != null) {
                whisperMsg = string.Format(whisperMsg, this.m_strWhisperTargetName);
            }
            else {
                whisperMsg = this.m_strWhisperTargetName;
            }

            if (!WhisperTargetLabel.gameObject.activeSelf) {
                WhisperTargetLabel.gameObject.SetActive(true);
            }
            WhisperTargetLabel.text = whisperMsg;
        }
        else {
            if (WhisperTargetLabel.gameObject.activeSelf) {
                WhisperTargetLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Walks every id from min to max inclusive, skipping gaps and blacklisted senders. For
    /// example, min 5 and max 8, with 7 missing and 6 blacklisted, gives rows 5 and 8 in ascending
    /// order. A single 0 is passed as the mask list together with bOnTop.
    /// </summary>
    private void LoadWorldChannelData(bool bOnTop = false)
    {
        m_msgDataList.Clear();

        S_MessagesList msgData = m_msgBoardSystem.GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World);
        long lMax = msgData.iMaxID;
        long lMin = msgData.iMinID;

        for (long lIndex = lMin; lIndex <= lMax; lIndex++) {
            S_MessagesData tmpData = msgData.sMessagesData.ContainsKey(lIndex) ? msgData.sMessagesData[lIndex] : null;

            if (tmpData != null) {
                bool bMemberFlag = m_msgBoardSystem.CheckBlacklistMember(tmpData.iRoleID);
                if (bMemberFlag) {
                    continue;
                }

                ChatDataMapping dataNode  = new ChatDataMapping();
                dataNode.lId = lIndex;
                dataNode.sData = tmpData;

                m_msgDataList.Add(dataNode);
            }
        }

        List<int> lisMask = new List<int>();
        lisMask.Add(0);
        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), lisMask, bOnTop);
    }

    /// <summary>
    /// Same walk and blacklist filter as the world channel, over the StarAgency message list.
    /// </summary>
    private void LoadStarAgencyChannelData(bool bOnTop = false)
    {
        m_msgDataList.Clear();

        S_MessagesList msgData = m_msgBoardSystem.GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency);
        long lMax = msgData.iMaxID;
        long lMin = msgData.iMinID;

        for (long lIndex = lMin; lIndex <= lMax; lIndex++) {
            S_MessagesData tmpData = msgData.sMessagesData.ContainsKey(lIndex) ? msgData.sMessagesData[lIndex] : null;

            if (tmpData != null) {
                bool bMemberFlag = m_msgBoardSystem.CheckBlacklistMember(tmpData.iRoleID);
                if (bMemberFlag) {
                    continue;
                }

                ChatDataMapping dataNode = new ChatDataMapping();
                dataNode.lId = lIndex;
                dataNode.sData = tmpData;

                m_msgDataList.Add(dataNode);
            }
        }

        List<int> lisMask = new List<int>();
        lisMask.Add(0);
        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), lisMask, bOnTop);
    }

    /// <summary>
    /// Sets the level to Person as a side effect. Partners on the blacklist are skipped. Rows
    /// follow the enumeration order of the dictionary returned by GetAllPersonMessagesTitleBySort,
    /// and each dictionary key becomes lId.
    /// </summary>
    private void LoadWhisperChannelList()
    {
        whisperLevel = EnumUIWhisperLevel.Person;

        m_msgDataList.Clear();

        Dictionary<int, S_PersonMessagesTitle> msgDict = m_msgBoardSystem.GetAllPersonMessagesTitleBySort();
        foreach (KeyValuePair<int, S_PersonMessagesTitle> node in msgDict) {
            bool bMemberFlag = m_msgBoardSystem.CheckBlacklistMember(node.Value.iRoleID);
            if (bMemberFlag) {
                continue;
            }
            
            ChatDataMapping dataNode = new ChatDataMapping();
            dataNode.lId = node.Key;
            dataNode.eChannel = EnumUIChannelIcon.Whisper;
            dataNode.eLevel = EnumUIWhisperLevel.Person;
            dataNode.sTitle = node.Value;

            m_msgDataList.Add(dataNode);
        }

        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), null);
    }

    /// <summary>
    /// Sets the level to Whisper. The conversation with m_iWhisperTargetId is walked from min to
    /// max id. No blacklist filter is applied here.
    /// </summary>
    private void LoadWhisperChannelData()
    {
        whisperLevel = EnumUIWhisperLevel.Whisper;

        m_msgDataList.Clear();

        S_MessagesList msgDataList = m_msgBoardSystem.GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, m_iWhisperTargetId);
        long lMax = msgDataList.iMaxID;
        long lMin = msgDataList.iMinID;

        for (long lIndex = lMin; lIndex <= lMax; lIndex++) {
            S_MessagesData tmpData = msgDataList.sMessagesData.ContainsKey(lIndex) ? msgDataList.sMessagesData[lIndex] : null;

            if (tmpData != null) {
                ChatDataMapping dataNode = new ChatDataMapping();
                dataNode.lId = lIndex;
                dataNode.eChannel = EnumUIChannelIcon.Whisper;
                dataNode.eLevel = EnumUIWhisperLevel.Whisper;
                dataNode.sData = tmpData;

                m_msgDataList.Add(dataNode);
            }
        }

        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), null);
    }

    /// <summary>
    /// Each row carries only sBlack, which RemoveBlackListData later matches on.
    /// </summary>
    private void LoadBlackListData()
    {
        m_msgDataList.Clear();

        Dictionary<int, S_Blacklist> msgDict = m_msgBoardSystem.GetAllBlacklistBySort();
        foreach (KeyValuePair<int, S_Blacklist> node in msgDict) {
            ChatDataMapping dataNode = new ChatDataMapping();
            dataNode.lId = node.Key;
            dataNode.eChannel = EnumUIChannelIcon.BlackList;
            dataNode.sBlack = node.Value;

            m_msgDataList.Add(dataNode);
        }

        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), null);
    }

    /// <summary>
    /// Searches linearly for the first row whose sBlack.iRoleID matches, removes it and republishes
    /// the list without reloading from the board. UnlockBlack calls it only while the blacklist
    /// channel is current, so rows carry sBlack.
    /// </summary>
    private void RemoveBlackListData(int iTargetId)
    {
        bool bIsFind = false;

        int iIndex = -1;
        for (iIndex = 0; iIndex < m_msgDataList.Count; iIndex++) {
            ChatDataMapping data = m_msgDataList[iIndex];
            if (data.sBlack.iRoleID == iTargetId) {
                bIsFind = true;
                break;
            }
        }

        if (bIsFind) {
            m_msgDataList.RemoveAt(iIndex);
        } else {
            Debug.LogError("UI_ChatRoom.RemoveBlackListData has no target = " + iTargetId);
        }

        infiniteListPopulator.SetDataList(new ArrayList(m_msgDataList), null);
    }

    /// <summary>
    /// Whisper always loads the partner list here, never a conversation.
    /// </summary>
    public void LoadChannelData(EnumUIChannelIcon ch)
    {
        switch (ch) {
            case EnumUIChannelIcon.World:
                LoadWorldChannelData();
                break;
            case EnumUIChannelIcon.StarAgency:
                LoadStarAgencyChannelData();
                break;
            case EnumUIChannelIcon.Whisper:
                LoadWhisperChannelList();
                break;
            case EnumUIChannelIcon.BlackList:
                LoadBlackListData();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Switches the visuals directly instead of calling ChangeChannel, so no PersonList ChangeUI is
    /// sent; SwitchWhisperTarget sends PersonMsg instead. The icon and bar steps keep the same
    /// order as ChangeChannel, reading the old channel first.
    /// </summary>
    public void OpenWhisperChannel(int iTargetId, string strTargetName, int iTargetPortrait)
    {
        m_iWhisperTargetId = iTargetId;
        m_strWhisperTargetName = strTargetName;
        m_iWhisperTargetPortrait = iTargetPortrait;

        if (currentChannel != EnumUIChannelIcon.Whisper) {
            ChangeChannelIcon(currentChannel, false);
            MoveChannelBar(EnumUIChannelIcon.Whisper);
            currentChannel = EnumUIChannelIcon.Whisper;
            ChangeChannelName(currentChannel);
            ChangeChannelIcon(currentChannel, true);
        }

        SwitchWhisperTarget(m_iWhisperTargetId, m_strWhisperTargetName, m_iWhisperTargetPortrait);
        CheckRemainSet();
        CheckEnableChatInputArea();
        CheckWhisperTargetNameShow();
    }

    /// <summary>
    /// Switches the visuals the same way and rebuilds the blacklist rows without sending ChangeUI
    /// to the board.
    /// </summary>
    public void OpenBlackListChannel()
    {
        if (currentChannel != EnumUIChannelIcon.BlackList) {
            ChangeChannelIcon(currentChannel, false);
            MoveChannelBar(EnumUIChannelIcon.BlackList);
            currentChannel = EnumUIChannelIcon.BlackList;
            ChangeChannelName(currentChannel);
            ChangeChannelIcon(currentChannel, true);
        }

        LoadBlackListData();
    }

    /// <summary>
    /// The earlier messages arrive through onPreviousMessageResultEvent, which leads to
    /// OnNetworkPreviousMessage.
    /// </summary>
    public void PreviousWorldMsgClick()
    {
        if (CheckApplicationInstance()) {
            m_msgBoardSystem.PreviousMessage();
        }
    }

    /// <summary>
    /// The name comes from an existing conversation title first, then the passed name, then empty.
    /// For example, passing "A" when the stored title says "B" shows "B". The data load sets the
    /// level to Whisper before the three sync checks read it.
    /// </summary>
    public void SwitchWhisperTarget(int iTargetId, string strTargetName = null, int iTargetPortrait = 0)
    {
        S_PersonMessagesTitle msgData = m_msgBoardSystem.GetPersonMessagesTitle(iTargetId);
        if (msgData == null) {
            if (strTargetName != null) {
                m_strWhisperTargetName = strTargetName;
            }
            else {
                m_strWhisperTargetName = string.Empty;
            }
            
        }
        else {
            m_strWhisperTargetName = msgData.strRoleName;
        }

        m_iWhisperTargetId = iTargetId;
        m_iWhisperTargetPortrait = iTargetPortrait;

        LoadWhisperChannelData();
        m_msgBoardSystem.ChangeUI(ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg, m_iWhisperTargetId, m_strWhisperTargetName, m_iWhisperTargetPortrait);
        CheckRemainSet();
        CheckEnableChatInputArea();
        CheckWhisperTargetNameShow();
    }

    /// <summary>
    /// Deletes the conversation title on the board, then rebuilds the partner list from it.
    /// </summary>
    public void DeleteWhisperData(int iTargetId)
    {
        m_msgBoardSystem.DeletePersonMessagesTitle(iTargetId);
        LoadWhisperChannelList();
    }

    /// <summary>
    /// The list is not reloaded here; the Load methods apply the blacklist filter on their next
    /// run.
    /// </summary>
    public void AddBlack(int iTargetId, string strTargetName, int iTargetPortrait)
    {
        m_msgBoardSystem.AddBlacklistAndSave(iTargetId, strTargetName, iTargetPortrait);
    }

    /// <summary>
    /// Acts only while the blacklist channel is current, so the row removal edits blacklist rows.
    /// </summary>
    public void UnlockBlack(int iTargetId)
    {
        if (currentChannel == EnumUIChannelIcon.BlackList) {
            Debug.Log("UI_ChatRoom UnlockBlack target id = " + iTargetId);
            m_msgBoardSystem.DeleteBlacklist(iTargetId);
            RemoveBlackListData(iTargetId);
        }
    }

    /// <summary>
    /// Text is trimmed first, so input made only of spaces is dropped. Overload resolution sends a
    /// bool second argument here and a string second argument to the name-taking overload.
    /// </summary>
    public void SendChatMsg(string msg, bool bCheckLimit = true)
    {
        msg = msg.Trim();
        if (msg == string.Empty) {
            return;
        }

        if (bCheckLimit && msg.Length > wordInputLimit) {
            if (CheckApplicationInstance()) {
                SWDApplication.instance.ShowConfirmWindow(string.Format(
                    SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.WarnOverWord),
                    wordInputLimit));
            }
            return;
        }

        string roleName = SentenceManager.GetSystemSentence(36344);//"名字";
        if (CheckApplicationInstance()) {
            roleName = SWDApplication.instance.roleSystem.GetRoleName();
        }

        SendChatMsg(roleName, msg);
    }

    /// <summary>
    /// World sends need msgSendRemain above 0, and guild sends need msgComany above 0, unless the
    /// GM tool flag is set. The quota is decremented before sending. Both refusals show the
    /// WarnRemainSpeech sentence. Whisper has no quota, and BlackList sends nothing.
    /// </summary>
    public void SendChatMsg(string name, string msg)
    {
        switch (currentChannel) {
            case EnumUIChannelIcon.World:
                if (m_msgBoardSystem.msgSendRemain > 0 || (SWDApplication.instance.tempDataSystem.CanUseGMTool)) {
                    m_msgBoardSystem.SubSendRemain();
                    m_msgBoardSystem.SendWorldMessage(name, msg);
                }
                else {
                    if (CheckApplicationInstance()) {
                        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(24102));
                    }
                }
                break;
            case EnumUIChannelIcon.StarAgency:
                if (m_msgBoardSystem.msgComany > 0 || (SWDApplication.instance.tempDataSystem.CanUseGMTool)) {
                    m_msgBoardSystem.SubSendcompany();
                    m_msgBoardSystem.SendStarAgencyMessage(name, msg);
                }
                else {
                    if (CheckApplicationInstance()) {
                        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(24102));
                    }
                }
                break;
            case EnumUIChannelIcon.Whisper:
                Debug.Log(string.Format("ID: [{0}] Name: [{1}]", m_iWhisperTargetId, m_strWhisperTargetName));
                
                m_msgBoardSystem.SendWhisperMessage(name, msg, this.m_iWhisperTargetId, this.m_strWhisperTargetName);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Whisper and BlackList leave both counts at 0, so remain equals max and the countdown hides.
    /// For example, remain 3 and max 5 show the countdown with the board's charge-time text. Labels
    /// are written only on change.
    /// </summary>
    private void UpdateSpeechAndTime()
    {
        if (m_msgBoardSystem == null) {
            return;
        }

        int iSendRemain = 0;
        int iSendMax = 0;
        string strChargeRemain = string.Empty;

        if (currentChannel == EnumUIChannelIcon.World) {
            iSendRemain = m_msgBoardSystem.msgSendRemain;
            iSendMax = m_msgBoardSystem.msgSendMax;
            strChargeRemain = m_msgBoardSystem.GetReviveRemain();
        }

        if (currentChannel == EnumUIChannelIcon.StarAgency) {
            iSendRemain = m_msgBoardSystem.msgComany;
            iSendMax = m_msgBoardSystem.msgComanyMax;
            strChargeRemain = m_msgBoardSystem.GetReviveCompany();
        }

        // 剩餘次數
        if (iSendRemain != msgSendRemain) {
            msgSendRemain = iSendRemain;
        }

        if (iSendMax != msgSendMax) {
            msgSendMax = iSendMax; 
        }

        if (iSendRemain == iSendMax && ChatCountDown.activeSelf) {
            ChatCountDown.SetActive(false);
        }

        if (iSendRemain != iSendMax) {
            if (!ChatCountDown.activeSelf) {
                ChatCountDown.SetActive(true);
            }

            UILabel chargeRemainLabel   = ChatChargeTimeLabel.GetComponent<UILabel>();
            string  curTime             = chargeRemainLabel.text;

            if (strChargeRemain != curTime) {
                chargeRemainLabel.text = strChargeRemain;
            }
        }
    }

    /// <summary>
    /// Enables or disables the record and voice buttons together, so both always share the same
    /// state.
    /// </summary>
    private void VoiceIconSetEnable(bool bEnable = true)
    {
        ChatVoiceIcon.GetComponent<UIButton>().isEnabled    = bEnable;
        ChatRecIcon.GetComponent<UIButton>().isEnabled      = bEnable;
    }

    /// <summary>
    /// Callback set in OpenChatRoom for when YunVaLogin completes; it turns on both voice buttons.
    /// </summary>
    public void LoginDone(ImThirdLoginResp response)
    {
        VoiceIconSetEnable();
    }

    /// <summary>
    /// The uploaded recording's URL is sent as the message text, with bCheckLimit false so
    /// wordInputLimit does not apply.
    /// </summary>
    public void RecordDone(ImUploadFileResp response)
    {
        SendChatMsg(response.fileurl, false);
    }

    /// <summary>
    /// The recognized text goes into the input field rather than being sent, so the user can edit
    /// it first.
    /// </summary>
    public void RecognizeDone(ImSpeechStopResp response)
    {
        ChatInputText.GetComponent<UIInput>().value = response.text;
    }

    /// <summary>
    /// Falls back to a second sentence id when the enum sentence is missing, the same pattern as
    /// the constructor's captions.
    /// </summary>
    public void HandleVoiceRecordFailed()
    {
        string strShowRecordFailed = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.VoiceRecordFailed);
        if (strShowRecordFailed == null) {
            strShowRecordFailed = SentenceManager.GetSystemSentence(36351);//"录音失败";
        }

        SWDApplication.instance.ShowConfirmWindow(strShowRecordFailed);
    }

    /// <summary>
    /// Same fallback pattern for a recognition failure.
    /// </summary>
    public void HandleVoiceRecognizeFailed()
    {
        string strShowRecognizeFailed = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.VoiceRecognizeFailed);
        if (strShowRecognizeFailed == null) {
            strShowRecognizeFailed = SentenceManager.GetSystemSentence(36352);//"识别失败";
        }

        SWDApplication.instance.ShowConfirmWindow(strShowRecognizeFailed);
    }

    /// <summary>
    /// Pass-through to the voice system. The upload result arrives later through recordCallback,
    /// that is RecordDone.
    /// </summary>
    public void StartRecord()
    {
        m_msgBoardSystem.voiceSystem.YunVaRecordStart();
    }

    public void StopRecord()
    {
        m_msgBoardSystem.voiceSystem.YunVaRecordStop();
    }

    /// <summary>
    /// Pass-through to the voice system. The recognized text arrives through recognizeCallback,
    /// that is RecognizeDone.
    /// </summary>
    public void StartRecognize()
    {
        m_msgBoardSystem.voiceSystem.YunVaRecognizeStart();
    }

    public void StopRecognize()
    {
        m_msgBoardSystem.voiceSystem.YunVaRecognizeStop();
    }

    /// <summary>
    /// When the service is unavailable, a message is shown and nothing plays. Otherwise any current
    /// playback is stopped first, so the new clip replaces it.
    /// </summary>
    public void Play(string strUrl)
    {
        if (!m_msgBoardSystem.voiceSystem.IsAvailable()) {
            string strShowVoiceUnavailable = SentenceManager.GetSystemSentence((int)ENUM_SentenceStringId.VoiceUnavailable);
            if (strShowVoiceUnavailable == null) {
                strShowVoiceUnavailable = SentenceManager.GetSystemSentence(36353);//"语音服务不可用";
            }

            SWDApplication.instance.ShowConfirmWindow(strShowVoiceUnavailable);
            return;
        }

        m_msgBoardSystem.voiceSystem.YunVaRecordPlayStop();
        m_msgBoardSystem.voiceSystem.YunVaRecordPlayStart(strUrl);
    }

    public void ClearInput()
    {
        this.ChatInput.ClearContent();
    }

    /// <summary>
    /// Values double as indices into ChIconObjectAry, so their order must match that array.
    /// </summary>
    public enum EnumUIChannelIcon {
        World = 0,          // 世界訊息
        StarAgency,         // 社團訊息
        Whisper,            // 密頻訊息
        BlackList,          // 黑名單
    }

    public enum EnumUIWhisperLevel {
        Person = 0,         // 人物列表
        Whisper,            // 密語
    }

    /// <summary>
    /// One list row for the populator. The channel decides which reference is set: sData for
    /// messages, sTitle for the partner list, sBlack for the blacklist.
    /// </summary>
    public class ChatDataMapping {
        public long lId;
        public EnumUIChannelIcon eChannel;
        public EnumUIWhisperLevel eLevel;
        public S_MessagesData sData;
        public S_PersonMessagesTitle sTitle;
        public S_Blacklist sBlack;

        public ChatDataMapping()
        {
            Clear();
        }

        /// <summary>
        /// Returns every field to its default. The constructor calls this, so a new row starts with
        /// null references and World/Person.
        /// </summary>
        public void Clear()
        {
            this.lId = 0;
            this.eChannel = EnumUIChannelIcon.World;
            this.eLevel = EnumUIWhisperLevel.Person;
            this.sData = null;
            this.sTitle = null;
            this.sBlack = null;
        }
    }
}
