///////////////////////////////////////////////////////////////////////////////////////////////////
//功能：封包 - 離線訊息
/////////////////////////////////////////////////////////////////////////////////////////////////// 
using System;

/// <summary>
/// Client side of the clearance and support exchanges. Each static method sends one request packet.
/// Each private handler reacts to the server's matching result packet by refreshing incident UI.
/// Every handler except _JSONPG_MtoC_RequestClearanceResult then rechecks quest progress.
/// </summary>
public class JsonSlot_OfflineMessage : BaseHandler
{
    /// <summary>
    /// Both arguments are handed straight to BaseHandler; this class keeps no fields of its own.
    /// </summary>
    public JsonSlot_OfflineMessage(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType) { }

    /// <summary>
    /// Pairs each of the eight client-to-server packet IDs with a server-to-client result ID. Each
    /// listener names the result type that its handler casts its argument to, so a packet ID, its
    /// type and its handler must be changed together.
    /// </summary>
    protected override void initServerHandler()
    {
        //attach sender & listener
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RequestClearance, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ReturnClearance, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ProcClearance, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CloseClearance, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RequestSupport, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ReturnSupport, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ProcSupport, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CloseSupport, 0);

        // Listeners are keyed by the MtoC IDs, not the CtoM IDs registered above, so each result
        // reaches only the handler registered for its own ID.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RequestClearanceResult, typeof(JSONPG_MtoC_RequestClearanceResult), _JSONPG_MtoC_RequestClearanceResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ReturnClearanceResult, typeof(JSONPG_MtoC_ReturnClearanceResult), _JSONPG_MtoC_ReturnClearanceResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ProcClearanceResult, typeof(JSONPG_MtoC_ProcClearanceResult), _JSONPG_MtoC_ProcClearanceResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CloseClearanceResult, typeof(JSONPG_MtoC_CloseClearanceResult), _JSONPG_MtoC_CloseClearanceResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RequestSupportResult, typeof(JSONPG_MtoC_RequestSupportResult), _JSONPG_MtoC_RequestSupportResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ReturnSupportResult, typeof(JSONPG_MtoC_ReturnSupportResult), _JSONPG_MtoC_ReturnSupportResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ProcSupportResult, typeof(JSONPG_MtoC_ProcSupportResult), _JSONPG_MtoC_ProcSupportResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CloseSupportResult, typeof(JSONPG_MtoC_CloseSupportResult), _JSONPG_MtoC_CloseSupportResult);
    }

    /// <summary>
    /// 通關請求
    /// </summary>
    public static void RequestClearance(int iDBFID, int[] sTargetRoleID)
    {
        // Every request method here follows the same pattern. If CheckPacketUnlockTime rejects the
        // packet ID, the call returns without sending anything. Otherwise the packet is built from
        // the ID, the RID and SID from gsScript and the player's timestamp, the payload fields are
        // set and the packet goes to mainServerService. The server's answer arrives through the
        // matching listener and is not returned here.
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_RequestClearance;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_RequestClearance
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        // Both values are put on the packet as given; this method does no null or empty check on
        // the target role array.
        sender.iDBFID = iDBFID;
        sender.sTargetRoleID = sTargetRoleID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_RequestClearanceResult(Object data)
    {
        JSONPG_MtoC_RequestClearanceResult _result = data as JSONPG_MtoC_RequestClearanceResult;
        // Every handler here calls SetBase(true, 0) on the result before it reads the Result code.
        _result.SetBase(true, 0);
        // Only a success code refreshes the incident content and any other code is ignored; unlike
        // every other handler here, this one does not call questSystem.CheckAccomplish.
        if (_result.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            //刷新刷新
            SWDApplication.instance.incidentSystem.SetContentUI();
        }
    }

    /// <summary>
    /// 通關回覆
    /// </summary>
    public static void ReturnClearance(int iOfflineMessageID)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_ReturnClearance;
        // Same unlock gate as RequestClearance; the offline message ID is the only payload.
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_ReturnClearance
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iOfflineMessageID = iOfflineMessageID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_ReturnClearanceResult(Object data)
    {
        JSONPG_MtoC_ReturnClearanceResult _result = data as JSONPG_MtoC_ReturnClearanceResult;
        _result.SetBase(true, 0);

        // The raw Result int is cast to ENUM_ClientPacketResult; codes other than the two cases
        // below change no UI.
        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                // On success the first argument is null and the assistance table's GameObject is
                // the second.
                UIFade.FadeOutFadeIn(null, SWDApplication.instance.incidentSystem.incidentMager.getAssistanceTable.gameObject);       //我的協助
                break;
            // A timeout passes the reply table as the first argument and the incident list table
            // as the second, instead of the null and assistance table used on success.
            case ENUM_ClientPacketResult.ENUM_ReturnClearanceResult_TimeOut:
                UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.replyTable.gameObject, SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject);       //我的事件
                break;
        }
        // Runs after the switch, so quest progress is rechecked for every result code, failures
        // included.
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 通關處理
    /// </summary>
    public static void ProcClearance(int iOfflineMessageID)
    {
        // Same gate-build-send pattern; only the offline message ID is sent.
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_ProcClearance;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_ProcClearance
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iOfflineMessageID = iOfflineMessageID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_ProcClearanceResult(Object data)
    {
        JSONPG_MtoC_ProcClearanceResult _result = data as JSONPG_MtoC_ProcClearanceResult;
        _result.SetBase(true, 0);

        // Success and timeout run the same two calls, refreshing the content UI and then
        // CheckReply; any other code skips both.
        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.incidentSystem.SetContentUI();
                SWDApplication.instance.incidentSystem.CheckReply();
                break;
            case ENUM_ClientPacketResult.ENUM_ProcClearanceResult_TimeOut:
                SWDApplication.instance.incidentSystem.SetContentUI();
                SWDApplication.instance.incidentSystem.CheckReply();
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 通關結案
    /// </summary>
    public static void CloseClearance(ENUM_CloseClearanceType emType)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_CloseClearance;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_CloseClearance
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        // emType is the only payload; no offline message ID is sent with a close.
        sender.emType = emType;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_CloseClearanceResult(Object data)
    {
        JSONPG_MtoC_CloseClearanceResult _result = data as JSONPG_MtoC_CloseClearanceResult;
        _result.SetBase(true, 0);

        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                // A clearance close passes null as the second SolveSupport argument, whereas a
                // support close passes the server's iAddViews.
                SWDApplication.instance.incidentSystem.SolveSupport(EIncidentType.Clearance, null);
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 請求支援
    /// </summary>
    public static void RequestSupport(int iDBFID, int[] sTargetRoleID)
    {
        // Same packet shape as RequestClearance, with a different packet ID: a DBFID plus the
        // target role array.
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_RequestSupport;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_RequestSupport
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iDBFID = iDBFID;
        sender.sTargetRoleID = sTargetRoleID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_RequestSupportResult(Object data)
    {
        JSONPG_MtoC_RequestSupportResult _result = data as JSONPG_MtoC_RequestSupportResult;
        _result.SetBase(true, 0);

        // Only success refreshes the content UI, but unlike the clearance request handler,
        // CheckAccomplish still runs after the switch for every code.
        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                //刷新刷新
                SWDApplication.instance.incidentSystem.SetContentUI();
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 支援回覆
    /// </summary>
    public static void ReturnSupport(int iOfflineMessageID)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_ReturnSupport;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_ReturnSupport
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iOfflineMessageID = iOfflineMessageID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_ReturnSupportResult(Object data)
    {
        JSONPG_MtoC_ReturnSupportResult _result = data as JSONPG_MtoC_ReturnSupportResult;
        _result.SetBase(true, 0);

        // Same UI choices as _JSONPG_MtoC_ReturnClearanceResult, with the support-specific timeout
        // code.
        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                UIFade.FadeOutFadeIn(null, SWDApplication.instance.incidentSystem.incidentMager.getAssistanceTable.gameObject);       //我的協助
                break;
            case ENUM_ClientPacketResult.ENUM_ReturnSupportResult_TimeOut:
                UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.replyTable.gameObject, SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject);       //我的事件
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 支援處理
    /// </summary>
    public static void ProcSupport(int iOfflineMessageID)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_ProcSupport;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_ProcSupport
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iOfflineMessageID = iOfflineMessageID;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_ProcSupportResult(Object data)
    {
        JSONPG_MtoC_ProcSupportResult _result = data as JSONPG_MtoC_ProcSupportResult;
        _result.SetBase(true, 0);

        // Same two calls for success and timeout as _JSONPG_MtoC_ProcClearanceResult.
        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.incidentSystem.SetContentUI();
                SWDApplication.instance.incidentSystem.CheckReply();
                break;
            case ENUM_ClientPacketResult.ENUM_ProcSupportResult_TimeOut:
                SWDApplication.instance.incidentSystem.SetContentUI();
                SWDApplication.instance.incidentSystem.CheckReply();
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }

    /// <summary>
    /// 支援結案
    /// </summary>
    public static void CloseSupport(ENUM_CloseSupportType emType)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_CloseSupport;
        if (!CheckPacketUnlockTime(eType)) { return; }

        var sender = new JSONPG_CtoM_CloseSupport
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.emType = emType;

        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_CloseSupportResult(Object data)
    {
        JSONPG_MtoC_CloseSupportResult _result = data as JSONPG_MtoC_CloseSupportResult;
        _result.SetBase(true, 0);

        switch ((ENUM_ClientPacketResult)_result.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                // iAddViews from the result is forwarded only on success.
                SWDApplication.instance.incidentSystem.SolveSupport(EIncidentType.Support,_result.iAddViews);
                break;
            case ENUM_ClientPacketResult.ENUM_CloseSupportResult_TimeOut:
                // On timeout the content table is passed first, not the reply table used by the
                // two return handlers.
                UIFade.FadeOutFadeIn(SWDApplication.instance.incidentSystem.incidentMager.contentTable.gameObject, SWDApplication.instance.incidentSystem.incidentMager.incidentListTable.gameObject);       //我的事件
                break;
        }
        SWDApplication.instance.questSystem.CheckAccomplish();
    }
}

/// <summary>
/// Request body built by JsonSlot_Quest.SetQuest; the four constructor values go to the base
/// request, and iDBFID and emStage are set after construction.
/// </summary>
public class JSONPG_CtoM_SetQuest : JSONPG_RequestBase
{
    public int iDBFID;
    public ENUM_SetQuestStage emStage;
    public JSONPG_CtoM_SetQuest(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
    }
}

/// <summary>
/// The quest handler reads emStage to detect a delete and logs iDBFID.
/// </summary>
public class JSONPG_MtoC_SetQuestResult : JSONPG_ResultBase
{
    public ENUM_SetQuestStage emStage;
    public int iDBFID;
    public JSONPG_MtoC_SetQuestResult()
    {
    }
}

public class JSONPG_CtoM_QuestDailyReward : JSONPG_RequestBase
{
    /// <summary>
    /// Set from the argument of JsonSlot_Quest.QuestDailyReward.
    /// </summary>
    public int iQuestDailyDBFID;
    public JSONPG_CtoM_QuestDailyReward(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_QuestDailyRewardResult : JSONPG_ResultBase
{
    public int iRewardGUID;
    public JSONPG_MtoC_QuestDailyRewardResult()
    {
    }
}
