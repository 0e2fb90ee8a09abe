/*
 * Keeps a client-side chat board with three channel kinds (world, one-to-one conversations and a
 * star agency channel), a blacklist, and two send quotas that refill over time. Incoming messages
 * go through SyncMessage, which masks filtered words, stores them with SetMessage in per-channel
 * lists keyed by CalDictionaryKey, saves them as flat string arrays in role-scoped storage and
 * fires onSyncMessageEvent. ChangeUI sets the current view (message type, target and dictionary
 * key), and GetMessagesList(), CalMinID, SendMessage and PreviousMessage read that view, so it
 * must run before them. LoadDBFFinish supplies the quota limits and enables the refills that
 * Update drives, and LoadData restores the stored lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MessageBoardSystem
{
    #region Define Value
    /// <summary>
    /// 差異比對結果ID起始
    /// </summary>
    const long m_iCheckDbfMsgBastID = 10000000L;
    #endregion

    #region Var
    /// <summary>
    /// Message lists keyed by the value from CalDictionaryKey: 0 for world, -1 for star agency, and
    /// the other role's ID for a one-to-one conversation. Lists are created on first lookup.
    /// </summary>
    Dictionary<int, S_MessagesList> m_sMessagesList = new Dictionary<int, S_MessagesList>();
    /// <summary>
    /// Conversation titles keyed by the other role's ID, each holding an unread count, a last time
    /// and a last read message ID. Its keys decide which conversations LoadData restores and
    /// DeleteMessagesArchive deletes.
    /// </summary>
    Dictionary<int, S_PersonMessagesTitle> m_sPersonMessagesTitle = new Dictionary<int, S_PersonMessagesTitle>();
    /// <summary>
    /// Blocked roles keyed by role ID. SaveBlacklist and LoadBlacklist handle at most 30 entries.
    /// </summary>
    Dictionary<int, S_Blacklist> m_sBlacklist = new Dictionary<int, S_Blacklist>();
    /// <summary>
    /// Added to the blacklist size when AddBlacklistAndSave checks the 30-entry limit. This class
    /// only ever sets it to 0.
    /// </summary>
    int m_iBlacklistCount = 0;
    /// <summary>
    /// Current view state, set together by ChangeUI and reset by InitState. CalMinID, SendMessage
    /// and PreviousMessage take the message type and target from here.
    /// </summary>
    ENUM_MessageBoardUI m_emUIType = ENUM_MessageBoardUI.ENUM_MessageBoardUI_Init;
    ENUM_MessageBoardMsg m_emMsgType = ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Init;
    int m_iTargetID = 0;
    string m_strTargetName = string.Empty;
    int m_iTargetPortrait = 0;
    /// <summary>
    /// MessageBoardSystem的索引，遊戲內訊息當做索引的key值
    /// -1: 旗幟
    ///  0: 世界(也是內定值)
    /// targetID: 玩家ID
    /// </summary>
    int m_iDictionaryKey = 0;
    /// <summary>
    /// Largest event time seen by SetMessage. ChangeUI uses it as the last time of a newly created
    /// conversation title.
    /// </summary>
    int m_iLastMsgEventTime = 0;
    /// <summary>
    /// Lets ChangeMessageUIResult wipe the archives only once, until InitState clears the flag.
    /// </summary>
    bool m_bRemoveAllMessagesFinish = false;
    /// <summary>
    /// Start of the current refill period for the send quota. ReviveSendRemain counts whole periods
    /// from this point, and SubSendRemain restarts it when spending from a full quota.
    /// </summary>
    DateTime m_msgReviveLastTime = new DateTime();
    /// <summary>
    /// Seconds left until the next refill. It is recomputed on every ReviveSendRemain call and
    /// shown as mm:ss by GetReviveRemain.
    /// </summary>
    int m_iMsgReviveRemain = 0;
    /// <summary>
    /// Refill period in seconds. This default applies until LoadDBFFinish replaces it.
    /// </summary>
    int m_iMsgReviveSecond = 300;
    int m_iMsgSendMax = 6;
    int m_iMsgSendRemain = 6;

    /// <summary>
    /// Second quota, with its own period start, countdown, period, limit and count, handled by
    /// ReviveSendCompany, SubSendcompany and the Company save and load methods.
    /// </summary>
    DateTime m_msgCmpReviveLastTime = new DateTime();
    int m_iMsgReviveCmp = 0;
    int m_iMsgReviveCmpSecond = 300;
    int m_iMsgComanyMax = 6;
    int m_iMsgComany = 6;

    /// <summary>
    /// Blocks both revival methods until LoadDBFFinish has loaded the limits, so Update does
    /// nothing before that.
    /// </summary>
    bool m_bMsgReviveCheckFlag = false;

    VoiceSystem m_voiceSystem;
    #endregion

    #region Var-DBF差異比對
    /// <summary>
    /// Running count of diff results. Both result handlers increment it and nothing here resets it,
    /// so their message IDs keep rising.
    /// </summary>
    long m_iCheckDbfMsgID = 0L;
    #endregion

    #region Property
    /// <summary>
    /// Plain accessors over the quota fields. The setters do no range checks, so the caps are
    /// applied only in the load and revive methods.
    /// </summary>
    public int msgReviveRemain
    {
        get { return m_iMsgReviveRemain; }
        set { m_iMsgReviveRemain = value; }
    }

    public int msgReviveSecond
    {
        get { return m_iMsgReviveSecond; }
        set { m_iMsgReviveSecond = value; }
    }

    public int msgSendMax
    {
        get { return m_iMsgSendMax; }
        set { m_iMsgSendMax = value; }
    }

    public int msgSendRemain
    {
        get { return m_iMsgSendRemain; }
        set { m_iMsgSendRemain = value; }
    }

    public int msgReviveCmp
    {
        get { return m_iMsgReviveCmp; }
        set { m_iMsgReviveCmp = value; }
    }

    public int msgReviveCmpSecond
    {
        get { return m_iMsgReviveCmpSecond; }
        set { m_iMsgReviveCmpSecond = value; }
    }

    public int msgComanyMax
    {
        get { return m_iMsgComanyMax; }
        set { m_iMsgComanyMax = value; }
    }

    public int msgComany
    {
        get { return m_iMsgComany; }
        set { m_iMsgComany = value; }
    }

    public bool msgReviveFirstLoadFlag
    {
        get;
        set;
    }

    /// <summary>
    /// Created in the constructor and exposed read-only.
    /// </summary>
    public VoiceSystem voiceSystem
    {
        get { return m_voiceSystem; }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Starts both refill periods at the current server time and applies built-in defaults (6
    /// sends, 300-second period) before any table data exists. It then resets the view state and
    /// creates the voice subsystem, initializing its SDK.
    /// </summary>
    public MessageBoardSystem()
    {
        m_msgReviveLastTime = S_Tools.GetServerDateTime();
        m_msgCmpReviveLastTime = S_Tools.GetServerDateTime();
        msgReviveRemain = 0;
        msgReviveSecond = 300;
        msgSendMax = 6;
        msgSendRemain = 6;
        msgReviveCmp = 0;
        msgReviveCmpSecond = 300;
        msgComanyMax = 6;
        msgComany = 6;
        m_iBlacklistCount = 0;
        InitState();
        m_voiceSystem = new VoiceSystem();
        m_voiceSystem.InitializeYunVaSDK();
    }
    #endregion

    #region Function-DBF 相關
    /// <summary>
    /// Called once the data tables are loaded. It reads both limits and the shared refill period,
    /// which the table holds in minutes (a value of 5 gives 300 seconds), and refills both quotas
    /// to their maximum. Only after that can ReviveSendRemain and ReviveSendCompany run. Counts
    /// restored earlier by LoadSendRemain or LoadSendCompany are overwritten here.
    /// </summary>
    public void LoadDBFFinish()
    {
        msgSendMax = SentenceManager.GetDefineValueInt(1802);
        msgReviveSecond = SentenceManager.GetDefineValueInt(1803) * 60;
        msgComanyMax = SentenceManager.GetDefineValueInt(1804);
        msgReviveCmpSecond = SentenceManager.GetDefineValueInt(1803) * 60;
        msgSendRemain = msgSendMax;
        msgComany = msgComanyMax;

        m_bMsgReviveCheckFlag = true;
    }
    #endregion

    #region Function-旗幟留言版
    /// <summary>
    /// Formats seconds as zero-padded minutes and seconds. For example, 125 becomes "02:05", and
    /// minutes above 99 print with more digits.
    /// </summary>
    public string GetReviveRemain()
    {
        return (msgReviveRemain / 60).ToString("00") + ":" + (msgReviveRemain % 60).ToString("00");
    }

    /// <summary>
    /// Same formatting as GetReviveRemain, applied to the second quota's countdown.
    /// </summary>
    public string GetReviveCompany()
    {
        return (msgReviveCmp / 60).ToString("00") + ":" + (msgReviveCmp % 60).ToString("00");
    }

    /// <summary>
    /// Saves the quota as two strings, the count and the period start from DateTime.ToString, under
    /// a key scoped to the current role. LoadSendRemain reads back the same two-slot layout.
    /// </summary>
    public void SaveSendRemain()
    {
        string[] strMsgRemain = new string[2];
        strMsgRemain[0] = msgSendRemain.ToString();
        strMsgRemain[1] = m_msgReviveLastTime.ToString();
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.SendRemain.ToString());
        SWDApplication.instance.gsScript.RoleSetStringArray(keyRole, strMsgRemain);
    }

    /// <summary>
    /// Same layout as SaveSendRemain, stored under the second quota's own key.
    /// </summary>
    public void SaveSendCompany()
    {
        string[] strMsgRemain = new string[2];
        strMsgRemain[0] = msgComany.ToString();
        strMsgRemain[1] = m_msgCmpReviveLastTime.ToString();
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.SendCompnay.ToString());
        SWDApplication.instance.gsScript.RoleSetStringArray(keyRole, strMsgRemain);
    }

    /// <summary>
    /// Restores the quota, or writes the current values when nothing is stored yet. Both fields are
    /// parsed before either is assigned, so a malformed or one-element entry is only logged and
    /// leaves the in-memory state unchanged.
    /// </summary>
    public void LoadSendRemain()
    {
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.SendRemain.ToString());
        string[] strMsgRemain = SWDApplication.instance.gsScript.RoleGetStringArray(keyRole);
        if (strMsgRemain == null || strMsgRemain.Length == 0)
        {
            SaveSendRemain();
            return;
        }
        try
        {
            int iRemain = int.Parse(strMsgRemain[0]);
            DateTime lastTime = DateTime.Parse(strMsgRemain[1]);

            m_msgReviveLastTime = lastTime;
            msgSendRemain = iRemain;

            // A stored count above the current limit (for example after the table lowered it) is
            // capped and saved back.
            if (msgSendRemain > msgSendMax)
            {
                msgSendRemain = msgSendMax;
                SaveSendRemain();
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Same restore and cap rules as LoadSendRemain, for the second quota.
    /// </summary>
    public void LoadSendCompany()
    {
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.SendCompnay.ToString());
        string[] strMsgRemain = SWDApplication.instance.gsScript.RoleGetStringArray(keyRole);
        if (strMsgRemain == null || strMsgRemain.Length == 0)
        {
            SaveSendCompany();
            return;
        }
        try
        {
            int iRemain = int.Parse(strMsgRemain[0]);
            DateTime lastTime = DateTime.Parse(strMsgRemain[1]);

            m_msgCmpReviveLastTime = lastTime;
            msgComany = iRemain;

            if (msgComany > msgComanyMax)
            {
                msgComany = msgComanyMax;
                SaveSendCompany();
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Refill step. The time elapsed since the period start gives both the countdown and the number
    /// of whole periods completed. With a 300-second period and 700 seconds elapsed, two sends are
    /// added (capped at the limit) and the period start moves to now minus 100 seconds, so the
    /// partial period carries over.
    /// </summary>
    public void ReviveSendRemain()
    {
        if (m_bMsgReviveCheckFlag == false)
            return;

        // A period of zero or less would divide by zero in the count below, so it is logged and
        // the step is skipped.
        if (msgReviveSecond <= 0)
        {
            SWDApplication.UniErrorDebug(string.Format("MessageBoardSystem.ReviveSendRemain msgReviveSecond[{0}] <= 0", msgReviveSecond));
            return;
        }

        DateTime now = S_Tools.GetServerDateTime();
        var timeSpan = new TimeSpan(now.Ticks - m_msgReviveLastTime.Ticks);
        int iSecond = (int)timeSpan.TotalSeconds;
        // Before a refill is applied this can go negative. In the 700-second example it reads -400
        // on this call and 200 on the next, once the period start has moved.
        msgReviveRemain = msgReviveSecond - iSecond;

        int iReviveCount = iSecond / msgReviveSecond;
        if (iReviveCount > 0)
        {
            msgSendRemain += iReviveCount;
            if (msgSendRemain > msgSendMax)
            {
                msgSendRemain = msgSendMax;
            }
            iSecond = iSecond % msgReviveSecond;
            m_msgReviveLastTime = S_Tools.GetServerDateTime().AddSeconds(-iSecond);
            SaveSendRemain();
        }
    }

    /// <summary>
    /// Same refill rule as ReviveSendRemain, applied to the second quota with its own period start,
    /// period and limit.
    /// </summary>
    public void ReviveSendCompany()
    {
        if (m_bMsgReviveCheckFlag == false)
            return;

        if (msgReviveCmpSecond <= 0)
        {
            SWDApplication.UniErrorDebug(string.Format("MessageBoardSystem.ReviveSendCompany msgRevivecmpSecond[{0}] <= 0", msgReviveCmpSecond));
            return;
        }

        DateTime now = S_Tools.GetServerDateTime();
        var timeSpan = new TimeSpan(now.Ticks - m_msgCmpReviveLastTime.Ticks);
        int iSecond = (int)timeSpan.TotalSeconds;
        msgReviveCmp = msgReviveCmpSecond - iSecond;

        int iReviveCount = iSecond / msgReviveCmpSecond;

        if (iReviveCount > 0)
        {
            msgComany += iReviveCount;
            if (msgComany > msgComanyMax)
            {
                msgComany = msgComanyMax;
            }
            iSecond = iSecond % msgReviveCmpSecond;
            m_msgCmpReviveLastTime = S_Tools.GetServerDateTime().AddSeconds(-iSecond);
            SaveSendCompany();
        }
    }

    /// <summary>
    /// Spends one send and saves. When the quota was full, the period start is reset to now, so the
    /// first refill comes one full period after this spend instead of counting time spent at full
    /// quota.
    /// </summary>
    public void SubSendRemain()
    {
        if (msgSendRemain == msgSendMax)
        {
            m_msgReviveLastTime = S_Tools.GetServerDateTime();
        }
        --msgSendRemain;
        SaveSendRemain();
    }

    /// <summary>
    /// Same spend rule as SubSendRemain, for the second quota.
    /// </summary>
    public void SubSendcompany()
    {
        if (msgComany == msgComanyMax)
        {
            m_msgCmpReviveLastTime = S_Tools.GetServerDateTime();
        }
        --msgComany;
        SaveSendCompany();
    }
    #endregion

    #region Function-旗幟留言板 - 其他UI丟訊息
    /// <summary>
    /// When the application instance exists, the text goes out through SendMessage, which uses the
    /// current view's channel and target and the local role's name rather than strName. Otherwise
    /// the message is simulated locally: it is stored in the world list with role ID -1 and an ID
    /// equal to the list's current count, so with three stored messages it gets "3".
    /// </summary>
    public void SendWorldMessage(string strName, string strMsg)
    {
        if (SWDApplication.instance != null)
        {
            SendMessage(strMsg);
            return;
        }
        UnityEngine.Debug.Log("MessageBoardSystem SEND World Message Simulate.");

        S_MessagesData newData = new S_MessagesData();
        newData.iRoleID = -1;
        newData.strRoleName = strName;
        newData.iPortrait = 0;
        newData.strContents = strMsg;

        S_MessagesList list = GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World, 0);

        SyncMessage(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World, list.sMessagesData.Count.ToString(),
            newData, 0, 0);
    }

    /// <summary>
    /// Same pattern as SendWorldMessage. The simulated message is synced into iTargetId's
    /// conversation, with its ID taken from the count of the list that GetMessagesList returns for
    /// target 0.
    /// </summary>
    public void SendWhisperMessage(string strName, string strMsg, int iTargetId, string strTargetName)
    {
        if (SWDApplication.instance != null)
        {
            SendMessage(strMsg);
            return;
        }
        UnityEngine.Debug.Log("MessageBoardSystem SEND Whisper Message Simulate.");

        S_MessagesData newData = new S_MessagesData();
        newData.iRoleID = -1;
        newData.strRoleName = strName;
        newData.iPortrait = 0;
        newData.strContents = strMsg;

        S_MessagesList list = GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, 0);
        SyncMessage(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, list.sMessagesData.Count.ToString(),
            newData, iTargetId, 0);
    }

    /// <summary>
    /// Same pattern as SendWorldMessage. The simulated message goes to the star agency list,
    /// addressed to the agency ID from the role system.
    /// </summary>
    public void SendStarAgencyMessage(string strName, string strMsg)
    {
        if (SWDApplication.instance != null)
        {
            SendMessage(strMsg);
            return;
        }
        UnityEngine.Debug.Log("MessageBoardSystem SEND StarAgency Message Simulate.");

        S_MessagesData newData = new S_MessagesData();
        newData.iRoleID = -1;
        newData.strRoleName = strName;
        newData.iPortrait = 0;
        newData.strContents = strMsg;

        S_MessagesList list = GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency, 0);
        SyncMessage(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency, list.sMessagesData.Count.ToString(),
            newData, SWDApplication.instance.roleSystem.GetStarAgency(), 0);

    }

    #endregion

    #region Function
    /// <summary>
    /// Resets only the view state. Message lists, titles, the blacklist and the quotas are kept.
    /// Afterwards the dictionary key is 0 (the world list) and the archive-wipe guard is armed
    /// again.
    /// </summary>
    public void InitState()
    {
        m_emUIType = ENUM_MessageBoardUI.ENUM_MessageBoardUI_Init;
        m_emMsgType = ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Init;
        m_iTargetID = 0;
        m_strTargetName = string.Empty;
        m_iTargetPortrait = 0;
        m_iDictionaryKey = 0;
        m_iLastMsgEventTime = 0;
        m_bRemoveAllMessagesFinish = false;
    }

    // 這個function應該由登入流程呼叫
    // 讀取本機log檔
    public void LoadData()
    {
        // 世界訊息
        LoadMessagesData(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World, 0);

        // Star agency messages load into the -1 list whatever target is passed.
        LoadMessagesData(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency, 0);

        // 黑名單
        LoadBlacklist();

        // 單聊
        LoadPersonMessagesTitle();
        // Titles are loaded first because their keys choose which conversations to restore. The
        // loop runs over a copy of the keys, so it does not depend on the dictionary staying
        // unchanged.
        List<int> personKeyList = new List<int>(m_sPersonMessagesTitle.Keys);
        foreach (int personID in personKeyList)
        {
            LoadMessagesData(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, personID);
        }
    }

    /// <summary>
    /// Returns the list for the current view's key set by ChangeUI, creating an empty one if
    /// absent, so callers never get null.
    /// </summary>
    public S_MessagesList GetMessagesList()
    {
        if (!m_sMessagesList.ContainsKey(m_iDictionaryKey))
        {
            S_MessagesList newList = new S_MessagesList();
            m_sMessagesList[m_iDictionaryKey] = newList;
        }

        return m_sMessagesList[m_iDictionaryKey];
    }

    /// <summary>
    /// Same as the parameterless overload, but for an explicit type and target. An unmapped type
    /// gets the int.MaxValue key and still yields a list.
    /// </summary>
    public S_MessagesList GetMessagesList(ENUM_MessageBoardMsg emMsgType, int targetID = 0)
    {
        ENUM_MessageBoardUI emUIType = GetUITypeByMsgType(emMsgType);
        int iKey = CalDictionaryKey(emUIType, targetID);

        if (!m_sMessagesList.ContainsKey(iKey))
        {
            S_MessagesList newList = new S_MessagesList();
            m_sMessagesList[iKey] = newList;
        }

        return m_sMessagesList[iKey];
    }

    /// <summary>
    /// Maps a view type and target to a list key: world gives 0, one-to-one gives the target ID
    /// (5123 gives 5123), star agency gives -1 whatever the target, and anything else gives
    /// int.MaxValue. The same key is appended to the storage name in SaveMessagesData and
    /// LoadMessagesData.
    /// </summary>
    public int CalDictionaryKey(ENUM_MessageBoardUI emUIType, int targetID)
    {
        int iKey = int.MaxValue;
        switch (emUIType)
        {
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg:
                iKey = 0;
                break;
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg:
                iKey = targetID;
                break;
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg:
                iKey = -1;
                break;
        }
        return iKey;
    }

    // 轉換Message type和UI type
    private ENUM_MessageBoardUI GetUITypeByMsgType(ENUM_MessageBoardMsg emMsgType)
    {
        // Init or any unmapped type falls to the default, which CalDictionaryKey turns into the
        // int.MaxValue key.
        switch (emMsgType)
        {
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World:
                return ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg;
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person:
                return ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg;
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency:
                return ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg;
            default:
                return ENUM_MessageBoardUI.ENUM_MessageBoardUI_Init;
        }
    }

    // 轉換Message type和UI type
    private ENUM_MessageBoardMsg GetMsgTypeByUIType(ENUM_MessageBoardUI emUIType)
    {
        // Inverse of GetUITypeByMsgType. ChangeUI uses it so the stored message type matches the
        // view type it sets.
        switch (emUIType)
        {
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg:
                return ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World;
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg:
                return ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person;
            case ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg:
                return ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency;
            default:
                return ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Init;
        }
    }

    // 計算最小的ID
    public void CalMinID()
    {
        // Works on the current view's list and m_emMsgType, so it reflects whatever ChangeUI last
        // set. Types other than the three channels leave iMinID untouched.
        S_MessagesList curMsgList = GetMessagesList();
        long minIDCount = 0L;
        switch (m_emMsgType)
        {
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World:
                // World: walks down from just below the highest ID while the IDs stay consecutive.
                // With iMaxID 10 and keys 7 to 10, 6 is missing, so iMinID becomes 7. With iMaxID
                // 0 the loop never runs and iMinID is 0.
                minIDCount = curMsgList.iMaxID - 1;
                for (; minIDCount >= 0; minIDCount--)
                {
                    if (curMsgList.sMessagesData.ContainsKey(minIDCount) == false)
                        break;
                }

                curMsgList.iMinID = minIDCount + 1;
                break;
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person:// 個人訊息
            case ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_StarAgency:// 旗幟只顯示未讀取
                // One-to-one and star agency: takes the smallest stored ID. Starting from iMaxID
                // means an empty list ends with iMinID equal to iMaxID.
                curMsgList.iMinID = curMsgList.iMaxID;
                foreach (KeyValuePair<long, S_MessagesData> data in curMsgList.sMessagesData)
                {
                    if (data.Key < curMsgList.iMinID)
                    {
                        curMsgList.iMinID = data.Key;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Lowest ID of the current list as last computed by CalMinID; PreviousMessage sends it to the
    /// server.
    /// </summary>
    public long GetMinID()
    {
        return GetMessagesList().iMinID;
    }

    /// <summary>
    /// Highest ID of the current list; ChangeUI sends it with its request.
    /// </summary>
    public long GetMaxID()
    {
        return GetMessagesList().iMaxID;
    }

    /// <summary>
    /// Looks up the current view's list and returns null when the ID is absent.
    /// </summary>
    public S_MessagesData GetMessage(long IDVal)
    {
        S_MessagesList curMsgList = GetMessagesList();
        if (curMsgList.sMessagesData.ContainsKey(IDVal))
            return curMsgList.sMessagesData[IDVal];
        return null;
    }

    /// <summary>
    /// 加入新訊息
    /// </summary>
    /// <returns>該訊息的ID值</returns>
    public long SetMessage(ENUM_MessageBoardMsg emMsgType, string ui64ID, S_MessagesData messagesData, int targetID, int eventTime)
    {
        // Returns 0 when nothing is stored: the ID is not a number, exceeds the long range, or
        // already exists. A message with ID 0 also returns 0. Existing entries are never replaced.
        long messageID = 0;
        try
        {
            messageID = long.Parse(ui64ID);
        }
        catch (FormatException)
        {
            // 為了加入世界訊息(固定長度小於18)和個人訊息(ID是20碼)
            return 0L;
        }
        catch (OverflowException)
        {
            return 0L;
        }

        // The event time is recorded before the duplicate check, so a rejected duplicate still
        // advances it.
        if (eventTime > m_iLastMsgEventTime)
        {
            m_iLastMsgEventTime = eventTime;
        }

        S_MessagesList curMsgList = GetMessagesList(emMsgType, targetID);

        if (curMsgList.sMessagesData.ContainsKey(messageID))
            return 0L;

        curMsgList.sMessagesData[messageID] = messagesData;

        // iMaxID takes the first stored ID while it is 0 or less, then only grows. Storing 5 and
        // then 3 leaves it at 5.
        if ((curMsgList.iMaxID <= 0) || (messageID > curMsgList.iMaxID))
            curMsgList.iMaxID = messageID;

        return messageID;
    }

    // 將遠端收到的訊息集結傳送到這個地方
    public void SetPersonMessagesTitle(S_PersonMessagesTitle data)
    {
        // Merges a title into the stored one keyed by its role ID, ignoring the local role's own
        // ID. Name and portrait are always overwritten, while unread count and last time only
        // rise. A higher last-read ID then clears the unread count, so a title arriving with
        // unread 3 and a new last-read ID ends at 0.
        int iRoleID = data.iRoleID;
        // 不允許自己跟自己聊天
        if (iRoleID == SWDApplication.instance.roleSystem.GetRoleID())
            return;

        if (!m_sPersonMessagesTitle.ContainsKey(iRoleID))
        {
            S_PersonMessagesTitle newData = new S_PersonMessagesTitle();
            m_sPersonMessagesTitle[iRoleID] = newData;
        }

        // When data is the stored object itself, as NotifyPersonMessagesTitle passes it, each
        // comparison below sets a value against itself and nothing changes.
        S_PersonMessagesTitle oldData = m_sPersonMessagesTitle[iRoleID];
        oldData.iRoleID = data.iRoleID;
        oldData.strRoleName = data.strRoleName;
        oldData.iPortrait = data.iPortrait;

        if (data.iUnreadCount > 0 && data.iUnreadCount > oldData.iUnreadCount)
        {
            oldData.iUnreadCount = data.iUnreadCount;
        }
        if (data.iLastTime > 0 && data.iLastTime > oldData.iLastTime)
        {
            oldData.iLastTime = data.iLastTime;
        }
        if ((data.iLastReadID > 0) && (data.iLastReadID > oldData.iLastReadID))
        {
            oldData.iLastReadID = data.iLastReadID;
            oldData.iUnreadCount = 0;
        }
    }

    /// <summary>
    /// Returns null for an unknown target, and callers in this class test for that.
    /// </summary>
    public S_PersonMessagesTitle GetPersonMessagesTitle(int targetID)
    {
        if (!m_sPersonMessagesTitle.ContainsKey(targetID))
            return null;
        return m_sPersonMessagesTitle[targetID];
    }

    public bool CheckPersonMessagesTitleMember(int targetID)
    {
        if (m_sPersonMessagesTitle.ContainsKey(targetID))
            return true;

        return false;
    }

    // 世界留言板不計算未讀取頻道
    public int GetPersonMessagesUnreadCount()
    {
        // Sums unread counts over the one-to-one titles only, since world and star agency have no
        // title.
        int iCount = 0;
        foreach (KeyValuePair<int, S_PersonMessagesTitle> data in m_sPersonMessagesTitle)
        {
            iCount += data.Value.iUnreadCount;
        }
        return iCount;
    }

    // 如果是單對話頻道且不為世界頻道，則設定為已讀完
    public void SetPersonMessagesTitleAllRead()
    {
        // Runs only in a one-to-one view with a positive target and an existing title. It marks
        // everything up to the current list's highest ID as read and saves the titles.
        if ((m_emUIType != ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg) || (m_iTargetID <= 0))
            return;

        S_PersonMessagesTitle curData = GetPersonMessagesTitle(m_iTargetID);
        if (curData == null)
            return;

        S_MessagesList msgList = GetMessagesList();
        curData.iLastReadID = msgList.iMaxID;
        curData.iUnreadCount = 0;
        SavePersonMessagesTitle();
    }

    /// <summary>
    /// Builds a new dictionary by inserting titles in descending iLastTime order. The stored
    /// dictionary itself is not reordered.
    /// </summary>
    public Dictionary<int, S_PersonMessagesTitle> GetAllPersonMessagesTitleBySort()
    {
        var dictPersonMessagesTitles = m_sPersonMessagesTitle.OrderByDescending(o => o.Value.iLastTime).ToDictionary
        (
           o => o.Key,
           p => p.Value
        );

        return dictPersonMessagesTitles;
    }

    /// <summary>
    /// Overwrites any entry with the same role ID and does not check the 30-entry limit.
    /// LoadBlacklist calls it after capping its own record count at 30.
    /// </summary>
    public void AddBlacklist(S_Blacklist blacklist)
    {
        m_sBlacklist[blacklist.iRoleID] = blacklist;
    }

    /// <summary>
    /// Returns false and saves nothing when the role is already blocked or when m_iBlacklistCount
    /// plus the current size reaches 30. Otherwise it adds the entry and saves.
    /// </summary>
    public bool AddBlacklistAndSave(int iRoleID, string strRoleName, int iPortrait)
    {
        if (m_sBlacklist.ContainsKey(iRoleID))
            return false;

        if (m_iBlacklistCount + m_sBlacklist.Count >= 30)
            return false;

        S_Blacklist newData = new S_Blacklist();
        newData.iRoleID = iRoleID;
        newData.strRoleName = strRoleName;
        newData.iPortrait = iPortrait;
        // iEventTime gets the seconds component (0 to 59) of server time, and
        // GetAllBlacklistBySort orders by this value.
        newData.iEventTime = S_Tools.GetServerDateTime().Second;
        AddBlacklist(newData);
        SaveBlacklist();
        return true;
    }

    public bool CheckBlacklistMember(int targetID)
    {
        if (m_sBlacklist.ContainsKey(targetID))
            return true;

        return false;
    }

    /// <summary>
    /// Same pattern as GetAllPersonMessagesTitleBySort, ordered by iEventTime descending.
    /// </summary>
    public Dictionary<int, S_Blacklist> GetAllBlacklistBySort()
    {
        var dict = m_sBlacklist.OrderByDescending(o => o.Value.iEventTime).ToDictionary
        (
           o => o.Key,
           p => p.Value
        );
        return dict;
    }

    // 從Dictionary存成Array
    public void SaveMessagesData(ENUM_MessageBoardMsg emMsgType, int targetID)
    {
        S_MessagesData messagesData;
        S_MessagesList curMsgList = GetMessagesList(emMsgType, targetID);
        // Keeps the 100 highest message IDs. With 150 stored, IDs are taken in descending order
        // and the loop stops once the array is full.
        var msgsDesc = curMsgList.sMessagesData.OrderByDescending(objDic => objDic.Key);

        int iCount = curMsgList.sMessagesData.Count;
        if (iCount > 100)
        {
            iCount = 100;
        }

        // Six strings per message in a fixed order (ID string, role ID, portrait, name, contents,
        // time), which LoadMessagesData reads back at the same offsets.
        int iLength = iCount * 6;
        string[] strSaveData = new string[iLength];

        int i = 0;
        foreach (KeyValuePair<long, S_MessagesData> data in msgsDesc)
        {
            if (i * 6 + 5 >= strSaveData.Length)
                break;

            messagesData = data.Value;
            strSaveData[i * 6 + 0] = messagesData.ui64ID;
            strSaveData[i * 6 + 1] = messagesData.iRoleID.ToString();
            strSaveData[i * 6 + 2] = messagesData.iPortrait.ToString();
            strSaveData[i * 6 + 3] = messagesData.strRoleName;
            strSaveData[i * 6 + 4] = messagesData.strContents;
            strSaveData[i * 6 + 5] = messagesData.strTime;
            i++;
        }

        ENUM_MessageBoardUI emUIType = GetUITypeByMsgType(emMsgType);
        int iKey = CalDictionaryKey(emUIType, targetID);

        // The storage key is the enum name plus the list key, so world, star agency and each
        // conversation get separate entries scoped to the current role.
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
        SWDApplication.instance.gsScript.RoleSetStringArray(keyRole, strSaveData);
    }

    // 從本機檔案內的Array讀取存到Dictionary
    public void LoadMessagesData(ENUM_MessageBoardMsg emMsgType, int targetID)
    {
        // Calls Init on the target list before refilling it from storage.
        S_MessagesList curMsgList = GetMessagesList(emMsgType, targetID);
        curMsgList.Init();

        ENUM_MessageBoardUI emUIType = GetUITypeByMsgType(emMsgType);
        int iKey = CalDictionaryKey(emUIType, targetID);

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
        string[] strMsgData = SWDApplication.instance.gsScript.RoleGetStringArray(keyRole);

        // Records are read in groups of six, at most 100 of them. Leftover strings that do not
        // fill a whole group are ignored.
        int iCount = strMsgData.Length / 6;
        if (iCount > 100)
        {
            iCount = 100;
        }

        int i = 0;
        for (int x = 0; x < iCount; x++)
        {
            S_MessagesData newData = new S_MessagesData();

            try
            {
                newData.ui64ID = strMsgData[i * 6 + 0];
                newData.iRoleID = int.Parse(strMsgData[i * 6 + 1]);
                newData.iPortrait = int.Parse(strMsgData[i * 6 + 2]);
                newData.strRoleName = strMsgData[i * 6 + 3];
                newData.strContents = strMsgData[i * 6 + 4];
                newData.strTime = strMsgData[i * 6 + 5];
            }
            catch (System.FormatException exception)
            {
                // A non-numeric role ID or portrait stops loading at that record, and the records
                // before it stay loaded.
                UnityEngine.Debug.LogError("LoadMessagesData Error : " + exception.Message);
                break;
            }

            // 使用SetMessage function是為了取得最大的index值
            SetMessage(emMsgType, newData.ui64ID, newData, targetID, 0);
            // i advances in step with x. Passing event time 0 to SetMessage leaves
            // m_iLastMsgEventTime unchanged, and duplicate IDs in storage are dropped there.
            i++;
        }
    }

    // 從Dictionary存成Array
    public void SavePersonMessagesTitle()
    {
        // Writes up to 1000 titles in dictionary enumeration order, six strings each: role ID,
        // name, portrait, last time, last read ID and unread count.
        S_PersonMessagesTitle data;
        int iCount = m_sPersonMessagesTitle.Count;
        if (iCount > 1000)
        {
            iCount = 1000;
        }
        int iLength = iCount * 6;
        string[] strSaveData = new string[iLength];

        int i = 0;
        foreach (KeyValuePair<int, S_PersonMessagesTitle> obj in m_sPersonMessagesTitle)
        {
            if (i * 6 + 5 >= strSaveData.Length)
                break;

            data = obj.Value;
            strSaveData[i * 6 + 0] = data.iRoleID.ToString();
            strSaveData[i * 6 + 1] = data.strRoleName;
            strSaveData[i * 6 + 2] = data.iPortrait.ToString();
            strSaveData[i * 6 + 3] = data.iLastTime.ToString();
            strSaveData[i * 6 + 4] = data.iLastReadID.ToString();
            strSaveData[i * 6 + 5] = data.iUnreadCount.ToString();
            i++;
        }

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.PersonMessagesTitle.ToString());
        SWDApplication.instance.gsScript.RoleSetStringArray(keyRole, strSaveData);
    }

    // 從本機檔案內的Array讀取存到Dictionary
    public void LoadPersonMessagesTitle()
    {
        // Clearing first makes the stored list fully replace the titles in memory.
        m_sPersonMessagesTitle.Clear();

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.PersonMessagesTitle.ToString());
        string[] strMsgData = SWDApplication.instance.gsScript.RoleGetStringArray(keyRole);


        // Groups of six strings, at most 1000 records. A trailing partial group is ignored.
        int iCount = strMsgData.Length / 6;

        if (iCount > 1000)
        {
            iCount = 1000;
        }

        int i = 0;
        for (int x = 0; x < iCount; x++)
        {
            S_PersonMessagesTitle newData = new S_PersonMessagesTitle();

            try
            {
                newData.iRoleID = int.Parse(strMsgData[i * 6 + 0]);
                newData.strRoleName = strMsgData[i * 6 + 1];
                newData.iPortrait = int.Parse(strMsgData[i * 6 + 2]);
                newData.iLastTime = int.Parse(strMsgData[i * 6 + 3]);
                newData.iLastReadID = long.Parse(strMsgData[i * 6 + 4]);
                newData.iUnreadCount = int.Parse(strMsgData[i * 6 + 5]);
            }
            catch (System.FormatException exception)
            {
                // A non-numeric field stops loading at that record and keeps the earlier ones.
                UnityEngine.Debug.LogError("LoadPersonMessagesTitle Error : " + exception.Message);
                break;
            }

            // Each record goes through SetPersonMessagesTitle into a fresh entry, so the local
            // role's ID is skipped and a nonzero stored last-read ID resets unread. A saved title
            // with unread 3 and last-read 42 loads with unread 0.
            SetPersonMessagesTitle(newData);
            i++;
        }
    }

    // 刪除本機檔案內的個人訊息(TitleList和對話)
    public void DeletePersonMessagesTitle(int targetID)
    {
        // 刪除個人訊息標題
        if (m_sPersonMessagesTitle.Remove(targetID))
        {
            // The title list is saved only when a title was actually removed.
            SavePersonMessagesTitle();
        }

        // The stored conversation is deleted even when no title existed, and the in-memory list
        // for that key is left as is. The server notification below is also sent in every case.
        int iKey = CalDictionaryKey(ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg, targetID);

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
        SWDApplication.instance.gsScript.RoleDeleteString(keyRole);

        JsonSlot_MessageBoard.DirtyPreviousMessage(targetID);
    }

    // 從Dictionary存成Array
    public void SaveBlacklist()
    {
        // Writes up to 30 entries, four strings each: role ID, name, portrait and event time.
        S_Blacklist data;
        int iCount = m_sBlacklist.Count;
        if (iCount > 30)
        {
            iCount = 30;
        }
        int iLength = iCount * 4;
        string[] strSaveData = new string[iLength];

        int i = 0;
        foreach (KeyValuePair<int, S_Blacklist> obj in m_sBlacklist)
        {
            if (i * 4 + 3 >= strSaveData.Length)
                break;

            data = obj.Value;
            strSaveData[i * 4 + 0] = data.iRoleID.ToString();
            strSaveData[i * 4 + 1] = data.strRoleName;
            strSaveData[i * 4 + 2] = data.iPortrait.ToString();
            strSaveData[i * 4 + 3] = data.iEventTime.ToString();
            i++;
        }

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.Blacklist.ToString());
        SWDApplication.instance.gsScript.RoleSetStringArray(keyRole, strSaveData);
    }

    // 從本機檔案內的Array讀取存到Dictionary
    public void LoadBlacklist()
    {
        // Clearing first makes the stored list fully replace the blacklist in memory.
        m_sBlacklist.Clear();

        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.Blacklist.ToString());
        string[] strMsgData = SWDApplication.instance.gsScript.RoleGetStringArray(keyRole);


        // Groups of four strings, at most 30 records. A trailing partial group is ignored.
        int iCount = strMsgData.Length / 4;

        if (iCount > 30)
        {
            iCount = 30;
        }

        int i = 0;
        for (int x = 0; x < iCount; x++)
        {
            S_Blacklist newData = new S_Blacklist();

            try
            {
                newData.iRoleID = int.Parse(strMsgData[i * 4 + 0]);
                newData.strRoleName = strMsgData[i * 4 + 1];
                newData.iPortrait = int.Parse(strMsgData[i * 4 + 2]);
                newData.iEventTime = int.Parse(strMsgData[i * 4 + 3]);
            }
            catch (System.FormatException exception)
            {
                // A non-numeric field stops loading at that record and keeps the earlier ones.
                UnityEngine.Debug.LogError("LoadBlacklist Error : " + exception.Message);
                break;
            }

            AddBlacklist(newData);
            i++;
        }
    }

    /// <summary>
    /// The blacklist is saved only when an entry was actually removed.
    /// </summary>
    public void DeleteBlacklist(int targetID)
    {
        // 刪除黑名單
        if (m_sBlacklist.Remove(targetID))
        {
            SaveBlacklist();
        }
    }

    /// <summary>
    /// Deletes the stored conversation for every title currently in memory, which is why the title
    /// dictionary is cleared only at the end. It then deletes the stored title list, world list and
    /// star agency list, and finally empties the lists and titles in memory. The blacklist and
    /// quotas are untouched.
    /// </summary>
    public void DeleteMessagesArchive()
    {
        int iKey;
        string keyRole;
        List<int> personKeyList = new List<int>(m_sPersonMessagesTitle.Keys);
        foreach (int personID in personKeyList)
        {
            iKey = CalDictionaryKey(ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg, personID);
            keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
            SWDApplication.instance.gsScript.RoleDeleteString(keyRole);
        }

        keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.PersonMessagesTitle.ToString());
        SWDApplication.instance.gsScript.RoleDeleteString(keyRole);

        iKey = CalDictionaryKey(ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg, 0);
        keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
        SWDApplication.instance.gsScript.RoleDeleteString(keyRole);

        DeleteStarAgencyMsgArchive();

        m_sMessagesList.Clear();
        m_sPersonMessagesTitle.Clear();
    }

    /// <summary>
    /// Deletes the stored star agency list and calls Init on the in-memory one if it exists. Other
    /// lists are left alone.
    /// </summary>
    public void DeleteStarAgencyMsgArchive()
    {
        int iKey = CalDictionaryKey(ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg, 0);
        string keyRole = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.MessageBoardV2_.ToString() + iKey.ToString());
        SWDApplication.instance.gsScript.RoleDeleteString(keyRole);

        if (m_sMessagesList.ContainsKey(iKey))
        {
            m_sMessagesList[iKey].Init();
        }
    }


    // 替換關鍵字
    public string ReplaceIllegalCharacter(string contents)
    {
        // get data from database
        S_StringFilterChat_Tmp data;

        // Walks the filter table and stops at the first entry found in the text, so one call masks
        // at most one entry. Null records and entries with an empty Name are skipped.
        int iDataSize = GameDataDB.StringFilterChatDB.GetDataSize();
        GameDataDB.StringFilterChatDB.ResetByOrder();
        for (int i = 0; i < iDataSize; i++)
        {
            data = GameDataDB.StringFilterChatDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }

            // find illegal character
            if (data.Name == null || data.Name.Length == 0)
            {
                continue;
            }

            // The role system does the match test with three name variants, but the masked length
            // is always that of Name.
            int index = SWDApplication.instance.roleSystem.StringIndexOf(contents, data.Name, data.Name2, data.Name3);
            if (index >= 0)
            {
                try
                {
                    // Every occurrence of the text found at the match index is replaced by the
                    // same number of asterisks. For example, "abcXYZ" with "XYZ" matched at 3
                    // gives "abc***".
                    int iTargetLength = data.Name.Length;
                    // replace string
                    string findString = contents.Substring(index, iTargetLength);
                    string replacement = string.Empty.PadRight(iTargetLength, '*');
                    return contents.Replace(findString, replacement);
                }
                catch (ArgumentOutOfRangeException exception)
                {
                    // If the index plus Name's length runs past the end of the text, the text is
                    // returned unchanged.
                    SWDApplication.UniWarningDebug(exception.Message);
                    return contents;
                }
                catch (ArgumentNullException exception)
                {
                    SWDApplication.UniWarningDebug(exception.Message);
                    return contents;
                }
                catch (ArgumentException exception)
                {
                    SWDApplication.UniWarningDebug(exception.Message);
                    return contents;
                }
            }
        }

        // default
        return contents;
    }

    // 顯示訊息
    public void SyncMessage(ENUM_MessageBoardMsg emMsgType, string ui64ID, S_MessagesData messagesData, int targetID, int eventTime)
    {
        // 跟自己說話後，防呆設定
        string cache = messagesData.strContents;
        // Filters repeatedly, one table entry per pass, until a pass changes nothing, with the
        // pass count bounded by the original length. The masked text is written back onto
        // messagesData. The whole list is then saved whether or not SetMessage accepted the
        // message.
        for (int i = 0, iLen = messagesData.strContents.Length; i < iLen; i++)
        {
            cache = ReplaceIllegalCharacter(messagesData.strContents);
            if (cache == messagesData.strContents)
            {
                break;
            }
            messagesData.strContents = cache;
        }

        // 存入messages dictionary
        long setRet = SetMessage(emMsgType, ui64ID, messagesData, targetID, eventTime);

        // 檔案儲存
        SaveMessagesData(emMsgType, targetID);

        // 檔案儲存
        // 個人訊息
        // ps.只有在視窗開啟時才會刪除個人訊息，如果已經被刪除的會不及時，是一個已知問題
        if (emMsgType == ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person)
        {
            // 若沒有此個人訊息頻道， 需先新增該個人頻道
            bool bSavePersonMessagesTitle = false;
            // 不自己跟自己留言
            if (messagesData.iRoleID != targetID && !CheckPersonMessagesTitleMember(targetID))
            {
                // The new title is keyed by the sender's role ID from messagesData, while the
                // check above and the lookup below use targetID.
                S_PersonMessagesTitle data = new S_PersonMessagesTitle();
                data.iRoleID = messagesData.iRoleID;
                data.strRoleName = messagesData.strRoleName;
                data.iPortrait = messagesData.iPortrait;
                data.iLastTime = eventTime;
                data.iLastReadID = 0;
                data.iUnreadCount = 0;
                SetPersonMessagesTitle(data);
                bSavePersonMessagesTitle = true;
            }

            // 儲存TitleList
            // 設定現在用戶已讀取，否則設為未讀取訊息+1
            S_PersonMessagesTitle tmpData = GetPersonMessagesTitle(targetID);
            // Without a title for targetID, nothing more is saved and onSyncMessageEvent is not
            // fired.
            if (tmpData == null)
                return;

            // In the open conversation, the new message becomes the last read (setRet, which is 0
            // when SetMessage rejected it) and unread resets. Otherwise a message not from the
            // local role adds one unread.
            if (m_iTargetID == targetID)
            {
                tmpData.iLastReadID = setRet;
                tmpData.iUnreadCount = 0;
                bSavePersonMessagesTitle = true;
            }
            else if (messagesData.iRoleID != SWDApplication.instance.roleSystem.GetRoleID())
            {
                tmpData.iUnreadCount += 1;
                bSavePersonMessagesTitle = true;
            }

            // The title list is saved only when something above changed it.
            if (bSavePersonMessagesTitle)
            {
                SavePersonMessagesTitle();
            }
        }


        // 進入callback觸發同地方updateUI
        if (onSyncMessageEvent != null)
        {
            // Fired after the message is stored and saved, so handlers see it in the lists.
            onSyncMessageEvent();
        }
    }

    /// <summary>
    /// Handles the server's reply to ChangeUI, ignoring Init replies. When removal is requested,
    /// the archives are wiped once (until InitState) and ChangeUI is sent again with the stored
    /// target, name and portrait. The minimum ID is then recomputed, the open conversation is
    /// marked read and listeners are told.
    /// </summary>
    public void ChangeMessageUIResult(ENUM_MessageBoardUI emUIType, int iTargetID, bool bRemoveAllMessages)
    {
        if (emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_Init)
            return;

        if (bRemoveAllMessages && !m_bRemoveAllMessagesFinish)
        {
            DeleteMessagesArchive();
            ChangeUI(emUIType, m_iTargetID, m_strTargetName, m_iTargetPortrait);
            m_bRemoveAllMessagesFinish = true;
        }

        CalMinID();
        SetPersonMessagesTitleAllRead();

        if (onChangeUIResultEvent != null)
        {
            onChangeUIResultEvent();
        }
    }

    // 用customized delegate為了統一Sync, PreviousCallback他們的Callback function
    public void PreviousMessageResult()
    {
        // Recomputes the minimum after older messages arrive, so the next PreviousMessage sends
        // the new lowest ID.
        CalMinID();

        if (onPreviousMessageResultEvent != null)
        {
            onPreviousMessageResultEvent();
        }
    }

    public void NotifyPersonMessagesTitle(int iRoleID, string strRoleName, int iPortrait, int iUnreadCount, int iEventTime)
    {
        // Creates an empty title if it is missing. SetPersonMessagesTitle never adds one for the
        // local role's ID, so in that case the second lookup returns null and the method exits.
        S_PersonMessagesTitle personMessagesTitle = GetPersonMessagesTitle(iRoleID);
        if (personMessagesTitle == null)
        {
            S_PersonMessagesTitle title = new S_PersonMessagesTitle();
            title.iRoleID = iRoleID;
            SetPersonMessagesTitle(title);
        }
        personMessagesTitle = GetPersonMessagesTitle(iRoleID);
        if (personMessagesTitle == null)
            return;
        // Fields are written straight onto the stored object. Last read resets to 0 and unread is
        // added to: 2 stored plus 3 notified gives 5.
        personMessagesTitle.iRoleID = iRoleID;
        personMessagesTitle.strRoleName = strRoleName;
        personMessagesTitle.iPortrait = iPortrait;
        personMessagesTitle.iLastTime = iEventTime;
        personMessagesTitle.iLastReadID = 0;
        personMessagesTitle.iUnreadCount += iUnreadCount;
        // This call receives the stored object itself, so its comparisons change nothing. The save
        // below is what persists the update.
        SetPersonMessagesTitle(personMessagesTitle);
        SavePersonMessagesTitle();
    }
    #endregion

    #region Function-DBF差異比對
    // 差異比對結果-total count
    public void CheckDbfCountResult(string strFileName, int iClientCount, int iServerCount)
    {
        // Equal counts mean there is nothing to report.
        if (iServerCount == iClientCount)
        {
            // dbf count一致
            return;
        }
        // Only when the server has none and the client has some is a local world message added. It
        // is stored under 10000000 plus the counter (10000001 for the first result) and is not
        // saved by this method.
        if (iServerCount == 0 && iClientCount > 0)
        {
            // server缺dbf
            m_iCheckDbfMsgID++;
            //不get server的訊息，避免update時間比平安夜或世界公告訊息的時間久遠
            S_MessagesData data = new S_MessagesData();
            data.iRoleID = 0;
            data.strRoleName = "DBF差異比對結果[" + m_iCheckDbfMsgID + "]";
            data.iPortrait = 1;
            data.strContents = "Server缺DBF檔:" + strFileName;
            long messageID = SetMessage(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World,
                                        (m_iCheckDbfMsgBastID + m_iCheckDbfMsgID).ToString(),
                                        data,
                                        0,
                                        0);
            if (onSyncMessageEvent != null)
            {
                onSyncMessageEvent();
            }
        }
        else
        {
            // Otherwise, for a file known locally, each entry of its line dictionary is sent
            // through JsonSlot_MessageBoard.CheckDbfDetail. Unknown files are ignored.
            if (GameDataDB.ServerCheckDbfDictionary.ContainsKey(strFileName))
            {
                // 差異比對
                ServerCheckDbfData data = GameDataDB.ServerCheckDbfDictionary[strFileName];
                foreach (var item in data.JsonCodeLineDictionary)
                {
                    JsonSlot_MessageBoard.CheckDbfDetail(strFileName,
                                                         item.Key,
                                                         item.Value);
                }
            }

        }
    }

    // 差異比對結果-item detail
    public void CheckDbfDetailResult(string strFileName, int iDiffGUID, int iDiffPos)
    {
        // A GUID of 0 means the compared item matched.
        if (iDiffGUID == 0)
        {
            // 比對結果一致
            return;
        }

        // Shares the counter with CheckDbfCountResult, so the IDs of both kinds of result keep one
        // sequence.
        m_iCheckDbfMsgID++; //記錄差異比對總筆數
        //不get server的訊息，避免update時間比平安夜或世界公告訊息的時間久遠
        S_MessagesData data = new S_MessagesData();
        data.iRoleID = 0;
        data.strRoleName = "DBF差异比对结果[" + m_iCheckDbfMsgID + "]";
        data.iPortrait = 1;
        data.strContents = strFileName + "[GUID:" + iDiffGUID + "]资料有异(第" + iDiffPos + " 个字开始)";
        long messageID = SetMessage(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World,
                                    (m_iCheckDbfMsgBastID + m_iCheckDbfMsgID).ToString(),
                                    data,
                                    0,
                                    0);
        // Listeners are told without the list being saved.
        if (onSyncMessageEvent != null)
        {
            onSyncMessageEvent();
        }
    }
    #endregion

    #region 介面切換(封包ChangeMessageUI)
    public void ChangeUI(ENUM_MessageBoardUI emUIType, int targetID, string targetName = "", int targetPortrait = 0)
    {
        // During a ban the notice is shown and the current view stays unchanged.
        if (CheckBan())
            return;

        m_emUIType = emUIType;
        m_emMsgType = GetMsgTypeByUIType(emUIType);
        m_iTargetID = targetID;
        m_strTargetName = targetName;
        m_iTargetPortrait = targetPortrait;


        // The star agency view uses the role's agency ID as its target. The key computed next is
        // -1 either way.
        if (emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg)
        {
            m_iTargetID = SWDApplication.instance.roleSystem.GetStarAgency();
        }
        // The key must be updated before GetMaxID, which reads the current view's list, so the
        // request carries the new channel's highest ID.
        m_iDictionaryKey = CalDictionaryKey(emUIType, m_iTargetID);

        JsonSlot_MessageBoard.ChangeMessageUI(emUIType,
                                              GetMaxID(),
                                              m_iTargetID);

        // Opening a conversation that has no title creates one, using the last event time seen so
        // far, and saves the titles.
        if (emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_PersonMsg && !CheckPersonMessagesTitleMember(m_iTargetID))
        {
            S_PersonMessagesTitle data = new S_PersonMessagesTitle();
            data.iRoleID = m_iTargetID;
            data.strRoleName = targetName;
            data.iPortrait = targetPortrait;
            data.iLastTime = m_iLastMsgEventTime;
            data.iLastReadID = 0;
            data.iUnreadCount = 0;
            SetPersonMessagesTitle(data);
            SavePersonMessagesTitle();
        }
    }
    #endregion

    #region 訊息傳送(封包SendMessage)
    public void SendMessage(string sourceContents)
    {
        // Sends on the current view's channel and target and stores nothing locally. A ban stops
        // the send after showing its notice.
        if (CheckBan())
            return;

        // 除錯指令檢查DBF的item size
        if (m_emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_WorldMsg && CheckDbfCount(sourceContents))
            return;

        // 非送出後反映的防呆
        string cache = sourceContents;
        // Same repeated filtering as SyncMessage, applied here before the text leaves the client.
        for (int i = 0, iLen = sourceContents.Length; i < iLen; i++)
        {
            cache = ReplaceIllegalCharacter(sourceContents);
            if (cache == sourceContents)
            {
                break;
            }
            sourceContents = cache;
        }

        // The agency target is refreshed on each send, so it matches the role system's current
        // value.
        if (m_emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg)
        {
            m_iTargetID = SWDApplication.instance.roleSystem.GetStarAgency();
        }

        JsonSlot_MessageBoard.SendMessage(m_emMsgType,
                                            SWDApplication.instance.roleSystem.GetRoleID(),
                                            SWDApplication.instance.roleSystem.GetRoleName(),
                                            SWDApplication.instance.roleSystem.GetPortrait(),
                                            sourceContents,
                                            m_iTargetID,
                                            m_strTargetName);
    }
    #endregion

    #region 訊息接收(封包PreviousMessage)
    public void PreviousMessage()
    {
        // Asks for messages older than the current list's minimum. CalMinID must have run for this
        // view so that GetMinID is up to date.
        if (m_emUIType == ENUM_MessageBoardUI.ENUM_MessageBoardUI_StarAgencyMsg)
        {
            m_iTargetID = SWDApplication.instance.roleSystem.GetStarAgency();
        }

        JsonSlot_MessageBoard.PreviousMessage(m_emMsgType,
                                                GetMinID(),
                                                m_iTargetID);
    }
    #endregion

    /// <summary>
    /// 檢查是否禁言
    /// </summary>
    /// <returns></returns>
    public bool CheckBan()
    {
        // Seconds from server time until banChatTime. Zero or less means no ban, and the method
        // returns false.
        var result = new TimeSpan(SWDApplication.instance.tempDataSystem.banChatTime.Ticks - S_Tools.GetServerDateTime().Ticks);
        int iSecond = (int)result.TotalSeconds;
        if (iSecond > 0)
        {
            // The notice is chosen by whole hours left: under 1, from 720 to 8759, 8760 or more,
            // and otherwise 1 to 719 with the hour count filled in. 5400 seconds left gives hour 1
            // and the last branch.
            int iHour = iSecond / 3600;
            if(iHour <= 0)
            {
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(24110)));
            }
            else if (iHour >= 720 && iHour < 8760)
            {
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(24111)));
            }
            else if (iHour >= 8760)
            {
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(24112)));
            }
            else
            {
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(24113), iHour));
            }
            return true;
        }
        else
            return false;
    }

    #region Function-DBF差異比對
    public bool CheckDbfCount(string sourceContents)
    {
        // Case-insensitive match against the whole text. Any other text returns false and is sent
        // as normal chat.
        if (sourceContents.ToLower() != "checkdbf".ToLower())
        {
            return false;
        }

        // 除錯指令，在世界頻道輸入checkdbf送出
        foreach (KeyValuePair<string, ServerCheckDbfData> item in GameDataDB.ServerCheckDbfDictionary)
        {
            ServerCheckDbfData data = GameDataDB.ServerCheckDbfDictionary[item.Key];
            // Each locally known file is sent to the server with its count.
            JsonSlot_MessageBoard.CheckDbfCount(item.Key, data.Count);
        }

        // Clearing the input and returning true keeps the command from being sent as a chat
        // message.
        UI_ChatRoom.instance.ClearInput();

        return true;
    }
    #endregion
    public void Update()
    {
        // Each call recomputes both countdowns and applies any refills that are due. Both do
        // nothing until LoadDBFFinish has run.
        ReviveSendRemain();
        ReviveSendCompany();
    }

    #region Delegate
    /// <summary>
    /// Parameterless callback type shared by the three result events. Each event is null-checked
    /// before it is invoked.
    /// </summary>
    public delegate void MessageResultDelegate();
    public MessageResultDelegate onChangeUIResultEvent;
    public MessageResultDelegate onSyncMessageEvent;
    public MessageResultDelegate onPreviousMessageResultEvent;
    #endregion
}
