/*
 * Sends the dating requests to the main server and reacts to their results: entering a date,
 * inviting a hero to a scene, giving a present, a dialogue step, settling the date and answering a
 * night raid punishment. Each static sender returns early when BaseHandler.CheckPacketUnlockTime
 * rejects the packet ID. Otherwise it builds the request with RID, SID and the player timestamp
 * and sends it through mainServerService. initServerHandler pairs each result PacketID with its
 * class and handler method. Handlers act only on the codes they test, forwarding data to
 * loveDateSystem or to a window; other codes change nothing here.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;
using System;

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 進入戀愛場景介面
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DateEnterResult
//     Result => 0
//     Result => 220102 => 找無角色
//     Result => 220103 => 設置約會片場失敗
//     Result => 220104 => 設置約會片場失敗
//     Result => 220106 => 説謊(未跟該異性約會)
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DateEnter : JSONPG_RequestBase
{
	/// <summary>
	/// Diamond cost sent with the enter request, set from the argument of Enter.
	/// </summary>
	public int iCostDiamond;

    public JSONPG_CtoM_DateEnter(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DateEnterResult : JSONPG_ResultBase
{
}

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 選角色約會邀請角色進入約會中
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DateInvitationResult
//     Result => 0
//     Result => 220307 => 金錢不夠
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DateInvitation : JSONPG_RequestBase
{
	/// <summary>
	/// Hero and scene IDs, filled from the iHero and iScene arguments of Invitation.
	/// </summary>
	public int iHeroDBFID;
	public int iSceneDBFID;

    public JSONPG_CtoM_DateInvitation(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DateInvitationResult : JSONPG_ResultBase
{
}

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 贈送禮物
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DatePresentResult
//     Result => 0
//     Result => 220109 => 找無禮物
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DatePresent : JSONPG_RequestBase
{
	/// <summary>
	/// Gift item ID, set from the giftID argument of Present.
	/// </summary>
	public int iPresentItem;

    public JSONPG_CtoM_DatePresent(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DatePresentResult : JSONPG_ResultBase
{
}

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 約會對白
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DateDatingResult
//     Result => 0
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DateDating : JSONPG_RequestBase
{
	/// <summary>
	/// Both values are copied unchanged from the arguments of Dating.
	/// </summary>
	public int iGuid;
	public int iParam;

    public JSONPG_CtoM_DateDating(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DateDatingResult : JSONPG_ResultBase
{
}

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 結束約會
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DateSettleResult
//     Result => 0
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DateSettle : JSONPG_RequestBase
{
    public JSONPG_CtoM_DateSettle(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DateSettleResult : JSONPG_ResultBase
{
    /// <summary>
    /// Both favour values are handed, in this order, to loveDateSystem.EndLoveDateDialogue on
    /// success.
    /// </summary>
    public int iDateFavor;
    public int iPresentFavor;
}

// ----------------------------------------------------------------------------
//
// MainServer EnterZone 夜襲懲罰回應
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_MissPunishResult
//     Result => 0
//     Result => 220115 => 已回應過夜襲
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_MissPunish : JSONPG_RequestBase
{
	public ENUM_MissReply emMissReply;		// 夜襲懲罰回應

    public JSONPG_CtoM_MissPunish(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_MissPunishResult : JSONPG_ResultBase
{
    public ENUM_MissReply emMissReply;
    public int iAddFavorability;  // 增加好感,促成回應
}

/// <summary>
/// Handler object for the dating packets; its constructor only forwards to BaseHandler, and all the
/// dating-specific wiring happens in initServerHandler.
/// </summary>
public class JsonSlot_Date : BaseHandler
{
    public JsonSlot_Date(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :
        base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Registers the six request IDs as senders with no interval argument. It then binds each
    /// result ID to its class and handler, so data arrives in the handler already typed.
    /// </summary>
    protected override void initServerHandler()
    {
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_DateEnter);  
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DateInvitation);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DatePresent);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DateDating);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DateSettle);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_MissPunish);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DateEnterResult, typeof(JSONPG_MtoC_DateEnterResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DateEnterResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DateInvitationResult, typeof(JSONPG_MtoC_DateInvitationResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DateInvitationResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DatePresentResult, typeof(JSONPG_MtoC_DatePresentResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DatePresentResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DateDatingResult, typeof(JSONPG_MtoC_DateDatingResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DateDatingResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DateSettleResult, typeof(JSONPG_MtoC_DateSettleResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DateSettleResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_MissPunishResult, typeof(JSONPG_MtoC_MissPunishResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_MissPunishResult));
    }

    /// <summary>
    /// When the unlock check fails the call returns silently and nothing is sent, so the caller
    /// gets no signal either way.
    /// </summary>
    public static void Enter(int iCostDiamond)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DateEnter;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
		// The header order is packet ID, then RID and SID from gsScript, then the player's
		// timestamp, the same as in every sender here.
		JSONPG_CtoM_DateEnter Request = new JSONPG_CtoM_DateEnter((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(Request);
    }

    /// <summary>
    /// Only code 0 opens the date UI, and 220106 shows the rejection window with the value of
    /// DefineValueIntDB entry 1405. 220102, 220103, 220104 and any other code leave the client
    /// unchanged.
    /// </summary>
    void _JSONPG_MtoC_DateEnterResult(System.Object data)
    {
		JSONPG_MtoC_DateEnterResult PG = data as JSONPG_MtoC_DateEnterResult;
        // The cast relies on the listener registration to deliver this type; as yields null for
        // any other object, and this call would then throw.
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            // 先設定片場式樣之後再顯示戀愛約會
            SWDApplication.instance.loveDateSystem.AddLoveDateUI();
        }
        else if (PG.Result == 220102)
        {
            // 沒有此角色不做任何事
        }
        else if (PG.Result == 220103)
        {
            // 設置約會片場失敗不做任何事
        }
        else if (PG.Result == 220104)
        {
            // 設置約會片場失敗不做任何事
        }
        else if (PG.Result == 220106)
        {
            // 説謊(未跟該異性約會)
            SWDApplication.instance.ShowCheckWindow(CheckWindowType.DateRejected, GameDataDB.DefineValueIntDB.GetData(1405).ValueInt);
        }
    }

    /// <summary>
    /// Sends the invitation with the chosen hero and scene IDs; the result handler reads the hero
    /// from loveDateSystem, not from this request.
    /// </summary>
    public static void Invitation(int iHero, int iScene)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DateInvitation;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DateInvitation Request = new JSONPG_CtoM_DateInvitation((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iHeroDBFID = iHero;
        Request.iSceneDBFID = iScene;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DateInvitationResult(System.Object data)
    {
        JSONPG_MtoC_DateInvitationResult PG = data as JSONPG_MtoC_DateInvitationResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            string heroName = string.Empty;
            // npcInvite picks between sentences 20005 and 20006; both get the ArtsName of the hero
            // in m_DateData.iHeroID as their only argument.
            if (SWDApplication.instance.loveDateSystem.npcInvite)
                heroName = string.Format(SentenceManager.GetSystemSentence(20005), GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).ArtsName);
            else
                heroName = string.Format(SentenceManager.GetSystemSentence(20006), GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).ArtsName);
            // The variable holds the whole formatted sentence, not just the name, and that
            // sentence is what ShowOkWindows receives.
            SWDApplication.instance.loveDateSystem.ShowOkWindows(LoveDateConfirmType.SetupFinish, heroName);
        }
        else if(PG.Result == 220307)
        {
            // 金錢不夠
            string targetName = string.Empty;
            // On 220307 the name comes from selectTargetGUID instead of m_DateData; a missing NPC
            // entry leaves the name empty, and sentence 20007 is still shown.
            S_NpcData_Tmp targetNpcTemp = GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.selectTargetGUID);
            if (targetNpcTemp != null)
                targetName = targetNpcTemp.ArtsName;

            string showConfirmWord = string.Format(SentenceManager.GetSystemSentence(20007), targetName);
            SWDApplication.instance.loveDateSystem.ShowOkWindows(LoveDateConfirmType.InviteFail, showConfirmWord);
        }
    }

    /// <summary>
    /// Sends the present request; success later refreshes the target's date info through the result
    /// handler.
    /// </summary>
    public static void Present(int giftID)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DatePresent;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DatePresent Request = new JSONPG_CtoM_DatePresent((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iPresentItem = giftID;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DatePresentResult(System.Object data)
    {
        JSONPG_MtoC_DatePresentResult PG = data as JSONPG_MtoC_DatePresentResult;
        PG.SetBase(true, 0);
        // Only success does anything here, by calling UpdateTargetDateInfo; 220109 and any other
        // code leave the date screen as it was.
        if (PG.Result == 0)
        {
            // 刷新文本
            SWDApplication.instance.loveDateSystem.UpdateTargetDateInfo();
        }
    }

    /// <summary>
    /// Sends one dialogue step; iGuid and iParam go out unchanged.
    /// </summary>
    public static void Dating(int iGuid, int iParam)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DateDating;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DateDating Request = new JSONPG_CtoM_DateDating((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iGuid = iGuid;
        Request.iParam = iParam;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DateDatingResult(System.Object data)
    {
        JSONPG_MtoC_DateDatingResult PG = data as JSONPG_MtoC_DateDatingResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
        }
    }

    /// <summary>
    /// Settle sends only the base header; the favour totals come back in the result.
    /// </summary>
    public static void Settle()
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DateSettle;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DateSettle Request = new JSONPG_CtoM_DateSettle((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DateSettleResult(System.Object data)
    {
        JSONPG_MtoC_DateSettleResult PG = data as JSONPG_MtoC_DateSettleResult;
        PG.SetBase(true, 0);
        // On success both favour values from the server go to EndLoveDateDialogue; for any
        // non-zero code that call is not made.
        if (PG.Result == 0)
        {
            // 結束戀愛約會
            SWDApplication.instance.loveDateSystem.EndLoveDateDialogue(PG.iDateFavor,PG.iPresentFavor);
        }
    }

    /// <summary>
    /// Sends the chosen reply. The result handler branches on the emMissReply carried in the
    /// result, not on the value sent here.
    /// </summary>
    public static void MissPunish(ENUM_MissReply emMissReply)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_MissPunish;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_MissPunish Request = new JSONPG_CtoM_MissPunish((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.emMissReply = emMissReply;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_MissPunishResult(System.Object data)
    {
        JSONPG_MtoC_MissPunishResult PG = data as JSONPG_MtoC_MissPunishResult;
        PG.SetBase(true, 0);
        // Code 220115 and other failures show no window here.
        if (PG.Result == 0)
        {
			// Apologize shows the hero name and the favour gained in sentence 20026. Any other reply
			// shows the fixed sentence 20027.
			if (PG.emMissReply == ENUM_MissReply.ENUM_MissReply_Apologize)
                SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(20026)
                                                                        , GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID).ArtsName
                                                                        , PG.iAddFavorability));
            else
                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(20027));
        }
    }
}
