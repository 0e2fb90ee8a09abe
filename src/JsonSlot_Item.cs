/*
 * Sends item use, item mix and lottery-reward broadcast requests to the main server and handles
 * the replies. initServerHandler registers the three senders and the three result listeners. Each
 * static send method checks CheckPacketUnlockTime for its packet ID and returns silently if the
 * check fails; otherwise it builds the packet from RID, SID and the player timestamp and sends it.
 * Each result handler casts the data and calls SetBase(true); on Result 0 the use and mix handlers
 * set public static success flags, and this class never sets those flags back to false.
 */
using LitJson;
using UnityEngine;

public class JsonSlot_Item : BaseHandler
{
	/// <summary>
	/// Becomes true on the first use-item reply with Result 0 and stays true, so a later failed
	/// request still leaves it true.
	/// </summary>
	public static bool USE_ITEM_SUCCESS = false;
	public static bool MIX_ITEM_SUCCESS = false;

	public JsonSlot_Item(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :base (gameApplication, registerServerListenerType)
	{

	}
	
	protected override void initServerHandler()
	{
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_UseItem, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_MixItem, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_ItemLotterRewardBroadcast, 0);

		// Each listener pairs a result packet ID with the type its payload is read as; the handler
		// receives that object as data and casts it back with as.
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_UseItemResult, typeof(JSONPG_MtoC_UseItemResult), _JSONPG_MtoC_UseItemResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_MixItemResult, typeof(JSONPG_MtoC_MixItemResult), _JSONPG_MtoC_MixItemResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_ItemLotterRewardBroadcastResult, typeof(JSONPG_MtoC_ItemLotterRewardBroadcastResult), _JSONPG_MtoC_ItemLotterRewardBroadcastResult);
	}

	public static void UseItem(int iItemDBFID, int iCount)
	{
		// A locked packet is dropped with no reply, so no handler runs and USE_ITEM_SUCCESS keeps
		// its old value.
		if(CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_UseItem) == false)
			return;
		
		JSONPG_CtoM_UseItem packet = new JSONPG_CtoM_UseItem((int)PacketID.ENUM_JSONPG_CtoM_UseItem
				, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID()
				, SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
				);
		packet.iItemDBFID = iItemDBFID;
		packet.iCount = iCount;
		
		SWDApplication.instance.mainServerService.send(packet);
	}
	
	void _JSONPG_MtoC_UseItemResult(object data)
	{
		JSONPG_MtoC_UseItemResult packet = data as JSONPG_MtoC_UseItemResult;
		// SetBase(true) runs before the Result check, so failed replies get it too.
		packet.SetBase(true);
		
		// Only Result 0 counts as success; any other code triggers no quest check, no flag and no
		// lottery window.
		if(packet.Result == 0)
		{
			// The quest check runs before the flag is set and before the lottery result opens.
			SWDApplication.instance.questSystem.CheckAccomplish();
			
			USE_ITEM_SUCCESS = true;
			SWDApplication.UniWarningDebug("Use Item Success");
			
			SWDApplication.instance.wardrobeSystem.m_BackpackManager.OpenLotteryResult(
				packet.sLotteryDataGUID, packet.sAlternates, packet.iItemDBFID, packet.iValue);
		}
	}
	
	public static void MixItem(int iItemDBFID, int iCount)
	{
		if(CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_MixItem) == false)
			return;
		
		JSONPG_CtoM_MixItem packet = new JSONPG_CtoM_MixItem((int)PacketID.ENUM_JSONPG_CtoM_MixItem
				, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID()
				, SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
				);
		packet.iItemDBFID = iItemDBFID;
		packet.iCount = iCount;
		
		SWDApplication.instance.mainServerService.send(packet);	
	}
	
	void _JSONPG_MtoC_MixItemResult(object data)
	{
		JSONPG_MtoC_MixItemResult packet = data as JSONPG_MtoC_MixItemResult;
		packet.SetBase(true);
		
		// Unlike the use-item reply, success here only sets the flag and logs, with no quest check
		// or UI call.
		if(packet.Result == 0)
		{
			MIX_ITEM_SUCCESS = true;
			SWDApplication.UniWarningDebug("Mix Item Success");
		}
	}


	public static void ItemLotterRewardBroadcast(int iItemGUID, int[] sItemLotteryDataGUID)
	{
		if(CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_ItemLotterRewardBroadcast) == false)
			return;
		
		JSONPG_CtoM_ItemLotterRewardBroadcast packet = new JSONPG_CtoM_ItemLotterRewardBroadcast((int)PacketID.ENUM_JSONPG_CtoM_ItemLotterRewardBroadcast
				, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID()
				, SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
				);
		packet.iItemGUID = iItemGUID;
		// Arrays are reference types, so the packet holds the caller's array itself, and later
		// changes by the caller show in the packet.
		packet.sItemLotteryDataGUID = sItemLotteryDataGUID;
		
		SWDApplication.instance.mainServerService.send(packet);
	}
	
	void _JSONPG_MtoC_ItemLotterRewardBroadcastResult(object data)
	{
		JSONPG_MtoC_ItemLotterRewardBroadcastResult packet = data as JSONPG_MtoC_ItemLotterRewardBroadcastResult;
		// Result is not checked here, and no flag is set for this reply.
		packet.SetBase(true);
	}
}
