/*
 * Requests leaderboard data and target avatar data from the main server and records the replies in
 * public static fields. Both static request methods drop the call when CheckPacketUnlockTime
 * fails, and otherwise send a packet stamped with RID, SID and the player timestamp. On Result 0
 * the leaderboard reply stores its board type and hands its refresh timestamp to roleSystem.
 * Avatar replies are routed by emType, either to the leaderboard statics or to growSystem.
 */
using LitJson;
using UnityEngine;

public class JsonSlot_Leaderboard : BaseHandler
{
	/// <summary>
	/// One flag serves every board type, so RequestLeaderboardDataType, set in the same step, tells
	/// which board the latest success belongs to.
	/// </summary>
	public static bool RequestLeaderboardDataSuccess	= false;
	public static ENUM_LeaderboardType RequestLeaderboardDataType;
	/// <summary>
	/// Set together with RequestLeaderboardAvatarRoleID, and only for leaderboard-type avatar
	/// replies; grow-ranking replies leave both unchanged.
	/// </summary>
	public static bool RequestLeaderboardAvatarSuccess 	= false;
	public static int RequestLeaderboardAvatarRoleID;
	public static bool ReceiveRewardSuccess 			= false;

	public JsonSlot_Leaderboard(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :base (gameApplication, registerServerListenerType)
	{

	}
	
	protected override void initServerHandler()
	{
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetLeaderboard, 0);
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetTargetAvatarData, 0);
		
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetLeaderboardResult, typeof(JSONPG_MtoC_GetLeaderboardResult), _JSONPG_MtoC_GetLeaderboardResult);
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetTargetAvatarDataResult, typeof(JSONPG_MtoC_GetTargetAvatarDataResult), _JSONPG_MtoC_GetTargetAvatarDataResult);
	}

	/// <summary>
	///	取得排行榜.
	/// </summary>	
	public static void GetLeaderboard(ENUM_LeaderboardType type, int lastRefreshTS)
	{
		// A locked packet is dropped silently, so the data flag keeps its previous value.
		if(CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_GetLeaderboard) == false)
			return;
		
		JSONPG_CtoM_GetLeaderboard packet = new JSONPG_CtoM_GetLeaderboard((int)PacketID.ENUM_JSONPG_CtoM_GetLeaderboard
				, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID()
				, SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
				);
		packet.emType = type;
		packet.iLastRefreshTS = lastRefreshTS;
		
		SWDApplication.instance.mainServerService.send(packet);
	}
	
	void _JSONPG_MtoC_GetLeaderboardResult(object data)
	{
		JSONPG_MtoC_GetLeaderboardResult packet = data as JSONPG_MtoC_GetLeaderboardResult;
		packet.SetBase(true);
		
		if(packet.Result == 0)
		{
			RequestLeaderboardDataSuccess = true;
			RequestLeaderboardDataType = packet.emType;
			// The refresh timestamp is stored under the board type from the reply, not from the
			// request.
			SWDApplication.instance.roleSystem.UpdateLeaderboardRefreshTS(packet.emType, packet.iLastRefreshTS);
		}
	}

	/// <summary>
	///	請求目標角色資料
	/// </summary>	
	public static void GetLeaderboardAvatar(int roleID, ENUM_TargetAvatarType type, int lastRefreshTS)
	{
		if(CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_GetTargetAvatarData) == false)
			return;

		JSONPG_CtoM_GetTargetAvatarData packet = new JSONPG_CtoM_GetTargetAvatarData((int)PacketID.ENUM_JSONPG_CtoM_GetTargetAvatarData
				, SWDApplication.instance.gsScript.GetRID()
				, SWDApplication.instance.gsScript.GetSID()
				, SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
				);
		
		packet.iRoleID = roleID;
		packet.emType = type;
		packet.iLastRefreshTS = lastRefreshTS;
		
		SWDApplication.instance.mainServerService.send(packet);
	}
	
	void _JSONPG_MtoC_GetTargetAvatarDataResult(object data)
	{
		JSONPG_MtoC_GetTargetAvatarDataResult packet = data as JSONPG_MtoC_GetTargetAvatarDataResult;
		packet.SetBase(true);
		
		if(packet.Result == 0)
		{
			// An emType that matches neither case does nothing, even on success.
			switch(packet.emType)
			{
			case ENUM_TargetAvatarType.ENUM_ENUM_TargetAvatarType_Leaderboard:
				RequestLeaderboardAvatarSuccess = true;
				RequestLeaderboardAvatarRoleID = packet.iRoleID;
				break;
				
			case ENUM_TargetAvatarType.ENUM_ENUM_TargetAvatarType_GrowRanking:
				// Only the role ID is passed on, and no leaderboard static changes.
				SWDApplication.instance.growSystem.ServerGetTargetAvatarDataResult(packet.iRoleID);
				
				break;
			}
		}
	}
}
