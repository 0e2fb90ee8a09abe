/*
 * Sends event triggers, short-message deletions and event-flag triggers to the main server and
 * applies their results on the client. TriggerEvent tells its caller whether a request went out.
 * Its result is looked up in GameDataDB.EventDB and dispatched by Display to the dialogue, news or
 * awards system. TriggerEventFlag sets the role's event flag and checks close-ups right after
 * sending, so the flag is on locally before the server answers. The later flag result applies
 * dialogue rewards and rechecks quests. IsReceiveAwardsResult is static state set when an
 * arts-awards result arrives.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

// ============================================================================
//
// 事件系統
//
// ============================================================================

// ----------------------------------------------------------------------------
//
// 觸發事件(JSONPG_CtoM_TriggerEvent)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_TriggerEventResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 160101 : 找無對應事件
// ----------------------------------------------------------------------------
// iEvent               觸發事件ID
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_TriggerEvent : JSONPG_RequestBase                                 
{
    public int iEvent;                                                                      

    public JSONPG_CtoM_TriggerEvent(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_TriggerEventResult : JSONPG_ResultBase                                    
{
    public int iEvent;
    public int[] sArtsAwardsList;   // 藝術學科獎勵(配合Display=5)
    public int[] sGetAwards;        // 申請成功項目
}

// ----------------------------------------------------------------------------
//
// 刪除訊息(JSONPG_CtoM_DelShortMessage)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DelShortMessageResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 160201 : 找無此訊息
// ----------------------------------------------------------------------------
// iSMID                訊息序號ID
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DelShortMessage : JSONPG_RequestBase                                 
{
    public int iSMID;

    public JSONPG_CtoM_DelShortMessage(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DelShortMessageResult : JSONPG_ResultBase                                    
{
}

// ----------------------------------------------------------------------------
//
// 觸發事件Flag(JSONPG_CtoM_TriggerEventFlag)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_TriggerEventFlagResult
//     請使用Result種類對應的結果提示
//     Result => 0
// ----------------------------------------------------------------------------
// iEvent               觸發事件Flag
// iDialogueOption       未知(觸發事件對話選項編號Reward_DialogueOption)
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_TriggerEventFlag : JSONPG_RequestBase                                 
{
    public int iEvent;
	public int iDialogueOption;

    public JSONPG_CtoM_TriggerEventFlag(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_TriggerEventFlagResult : JSONPG_ResultBase                                    
{
    public int iEvent;
    /// <summary>
    /// These five values go, in this order, to dialogueSystem.SetRewardAfterDialogue on success.
    /// </summary>
    public ENUM_AbilityType emAddAbilityType;
    public int iAddAbilityValue;
    public int iAddFavorabilityNpc;
    public int iAddFavorabilityValue;
    public int iReward;
}

public class JsonSlot_Event : BaseHandler
{
    public JsonSlot_Event(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :
        base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Static, so it is shared by every instance and readable without one; in this class it is only
    /// ever set to true, in the arts-awards branch of the trigger result.
    /// </summary>
    public static bool IsReceiveAwardsResult = false;

    protected override void initServerHandler()
    {
		// Only TriggerEvent gets an explicit interval here; the other two senders are registered
		// without one.
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_TriggerEvent, 5000);          // 5秒  
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DelShortMessage);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_TriggerEventFlag); 
                
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_TriggerEventResult, typeof(JSONPG_MtoC_TriggerEventResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_TriggerEventResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DelShortMessageResult, typeof(JSONPG_MtoC_DelShortMessageResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DelShortMessageResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_TriggerEventFlagResult, typeof(JSONPG_MtoC_TriggerEventFlagResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_TriggerEventFlagResult));
    }

    /// <summary>
    /// Returns false without sending when the unlock check fails or iEvent is 31, and true once the
    /// request is handed to send. True does not mean the server accepted the event.
    /// </summary>
    public static bool TriggerEvent(int iEvent)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_TriggerEvent;
        if(!BaseHandler.CheckPacketUnlockTime(pkt_id)  || iEvent == 31)
        {
            return false;
        }
        JSONPG_CtoM_TriggerEvent Request = new JSONPG_CtoM_TriggerEvent((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iEvent = iEvent;
        SWDApplication.instance.mainServerService.send(Request);
        return true;
    }

    void _JSONPG_MtoC_TriggerEventResult(System.Object data)
    {
        JSONPG_MtoC_TriggerEventResult PG = data as JSONPG_MtoC_TriggerEventResult;
        // Passes the event ID, not 0, as the second SetBase argument.
        PG.SetBase(true, PG.iEvent);
        if (PG.Result == 0)
        {
            // 觸發事件
            S_Event_Tmp pEvent = GameDataDB.EventDB.GetData(PG.iEvent);
            // An event ID missing from EventDB skips both the dispatch and the log line.
            if (pEvent != null)
            {
                // Display values other than the three cases fall to default and do nothing, but
                // they still reach the log line after the switch.
                switch (pEvent.Display)
                {
                    default:
                        break;
                    case ENUM_EventDisplay.ENUM_EventDisplay_Speak:                         // 對話
                        {
                            // 舉手對話流程須判斷是否為事件對話
                            SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Event;
                            SWDApplication.instance.dialogueSystem.ReceiveSpeakEvent(pEvent);
                        }
                        break;
                    case ENUM_EventDisplay.ENUM_EventDisplay_News:                         // 新聞推送
                        {
                            SWDApplication.instance.eventSystem.ReceiveNewsEvent(PG.iEvent);
                        }
                        break;
                    case ENUM_EventDisplay.ENUM_EventDisplay_ArtsAwards:                   // 藝術學科獎勵
                        {
                            // Set before SetAward, so anything SetAward reaches already sees it
                            // true.
                            IsReceiveAwardsResult = true;
                            // Passes the server's award list and the granted items together with
                            // the Awards value from the event data.
                            SWDApplication.instance.awardsSystem.SetAward(PG.sArtsAwardsList, PG.sGetAwards, pEvent.Awards);                                                
                        }
                        break;
                }
                UnityEngine.Debug.LogWarning("---------TriggerEventResult-----------" + PG.iEvent + " Type : " + pEvent.Display);
            }
        }
    }

    /// <summary>
    /// Deletes one short message by iSMID; success is only logged.
    /// </summary>
    public static void DelShortMessage(int iSMID)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DelShortMessage;
        if(!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DelShortMessage Request = new JSONPG_CtoM_DelShortMessage((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iSMID = iSMID;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DelShortMessageResult(System.Object data)
    {
        JSONPG_MtoC_DelShortMessageResult PG = data as JSONPG_MtoC_DelShortMessageResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            UnityEngine.Debug.LogWarning("-----------------DelShortMessageResult Success------------------");
        }
    }

    /// <summary>
    /// Sends the flag request and, without waiting for the result, sets EventFlag_Set on the role
    /// and checks close-ups. Nothing in this method undoes the local flag if the server later
    /// answers with a failure code.
    /// </summary>
    public static void TriggerEventFlag(int iEvent, int iDialogueOption)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_TriggerEventFlag;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_TriggerEventFlag Request = new JSONPG_CtoM_TriggerEventFlag((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iEvent = iEvent;
        Request.iDialogueOption = iDialogueOption;
        SWDApplication.instance.mainServerService.send(Request);
        UnityEngine.Debug.LogWarning("Open Flag : " + iEvent);

        // 以下不等待Server回覆，避免Server回覆較慢影響遊戲流程，直接在客戶端開啟旗標。
        S_Event_Tmp pEvent = GameDataDB.EventDB.GetData(iEvent);
        // An event missing from EventDB still sends the request, but it skips the local flag and
        // the close-up check.
        if (pEvent != null)
        {
            // 開啟旗標
            SWDApplication.instance.roleSystem.SetRole_EventFlagOn(pEvent.EventFlag_Set);
            // 判斷是否可以觸發場景特寫
            SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_EventFlag);
        }
    }

    void _JSONPG_MtoC_TriggerEventFlagResult(System.Object data)
    {
        JSONPG_MtoC_TriggerEventFlagResult PG = data as JSONPG_MtoC_TriggerEventFlagResult;
        // Also passes the event ID to SetBase.
        PG.SetBase(true, PG.iEvent);
        // Success applies the dialogue reward first and then rechecks quest completion.
        if (PG.Result == 0)
        {
            // 判斷對話獎勵
            SWDApplication.instance.dialogueSystem.SetRewardAfterDialogue(PG.emAddAbilityType, PG.iAddAbilityValue, PG.iAddFavorabilityNpc, PG.iAddFavorabilityValue, PG.iReward);
            // 判斷里程碑
            SWDApplication.instance.questSystem.CheckAccomplish();
        }
    }
}
