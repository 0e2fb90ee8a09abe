/*
 * Connects the star agency packets to the main server. initServerHandler registers nine CtoM
 * packet ids as senders to ServerIndex.MainServer and twelve MtoC ids as listeners, each tied to a
 * result class and a private handler. Every public static method follows the same path: check
 * CheckPacketUnlockTime, build the request with the packet id, RID, SID and timestamp, set its
 * fields, and send it through mainServerService. Its reply later arrives in the matching handler.
 * Each handler casts data with as, calls SetBase(true, 0) and acts on starAgencySystem only when
 * Result equals PacketCommonResult.Success.
 */
using UnityEngine;
using System;

//===============
// 明星經紀更新協議
//===============

public class JsonSlot_StarAgency : BaseHandler
{
	public JsonSlot_StarAgency(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
    { }


    /// <summary>
    /// These registrations are the only link between packet ids and the handler methods in this
    /// class. The type passed with each listener id is the one its handler casts data to, so the
    /// two must be changed together.
    /// </summary>
    protected override void initServerHandler()
	{
		// 送出
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_JoinStarAgency, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_LiftStarAgency, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_ViewStarAgency, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_StarAgencyInvest, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetCompeteReward, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetSACompeteRankingData, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetRaisingData, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_CompleteRaising, (int)ServerIndex.MainServer);

		registerServerSender(PacketID.ENUM_JSONPG_CtoM_UpDateRaising, (int)ServerIndex.MainServer);



		//-------------------------------

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_JoinStarAgencyResult, typeof(JSONPG_MtoC_JoinStarAgencyResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_JoinStarAgencyResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_LiftStarAgencyResult, typeof(JSONPG_MtoC_LiftStarAgencyResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_LiftStarAgencyResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_ViewStarAgencyResult, typeof(JSONPG_MtoC_ViewStarAgencyResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ViewStarAgencyResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_StarAgencyInvestResult, typeof(JSONPG_MtoC_StarAgencyInvestResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_StarAgencyInvestResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetCompeteRewardResult, typeof(JSONPG_MtoC_GetCompeteRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetCompeteRewardResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetSACompeteRankingDataResult, typeof(JSONPG_MtoC_GetSACompeteRankingDataResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetSACompeteRankingDataResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetRaisingDataResult, typeof(JSONPG_MtoC_GetRaisingDataResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetRaisingDataResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_CompleteRaisingResult, typeof(JSONPG_MtoC_CompleteRaisingResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_CompleteRaisingResult));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_UpDateRaisingResult, typeof(JSONPG_MtoC_UpDateRaisingResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_UpDateRaisingResult));


		// These three listeners have no static send method in this class. Their handlers only
		// store reward, raising or personal ranking data.
		registerServerListener(PacketID.ENUM_JSONPG_MtoC_CompeteRewardData, typeof(JSONPG_MtoC_CompeteRewardData), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_CompeteRewardData));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_RaisingData, typeof(JSONPG_MtoC_RaisingData), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RaisingData));

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_RankingData, typeof(JSONPG_MtoC_RankingData), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RankingData));
	}

	// -------------------------------------------------------------------------

	public static void JoinStarAgency(int iDBFID)
	{
		// The id is kept in a local so the unlock check and the request header use the same value.
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_JoinStarAgency;

		// When the check fails nothing is sent, and no result handler runs for this call.
		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		// The header values come from the gsScript RID and SID and the player role's timestamp, in
		// the order the constructor expects.
		JSONPG_CtoM_JoinStarAgency jsonPG = new JSONPG_CtoM_JoinStarAgency
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		jsonPG.iDBFID = iDBFID;

		// Sending does not give the outcome here; it arrives later in
		// _JSONPG_MtoC_JoinStarAgencyResult.
		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_JoinStarAgencyResult(object data)
	{
		JSONPG_MtoC_JoinStarAgencyResult jsonPG = data as JSONPG_MtoC_JoinStarAgencyResult;

		// Every handler in this class calls SetBase(true, 0) before it reads Result.
		jsonPG.SetBase(true, 0);

		// On failure this handler does nothing, so the current UI stays as it was.
		if (jsonPG.Result == (int)PacketCommonResult.Success)
        {
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenLobby();
			// On success the lobby opens first, then the star agency message archive is deleted.
			SWDApplication.instance.messageBoardSystem.DeleteStarAgencyMsgArchive();
        }
	}

	/// <summary>
	/// Despite this method's name, it sends the LiftStarAgency packet, with the diamond cost as its
	/// only field.
	/// </summary>
	public static void JoinLiftStarAgency(int iCostDiamond)
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_LiftStarAgency;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_LiftStarAgency jsonPG = new JSONPG_CtoM_LiftStarAgency
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		jsonPG.iCostDiamond = iCostDiamond;

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_LiftStarAgencyResult(object data)
	{
		JSONPG_MtoC_LiftStarAgencyResult jsonPG = data as JSONPG_MtoC_LiftStarAgencyResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
        {
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyList);
			// After a successful lift, the list panel opens, all stored ranking data is cleared
			// and the message archive is deleted.
			SWDApplication.instance.starAgencySystem.ClearAllStarAgencyRankingData();
			SWDApplication.instance.messageBoardSystem.DeleteStarAgencyMsgArchive();
		}
	}

	public static void ViewStarAgency(int iDBFID)
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_ViewStarAgency;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_ViewStarAgency jsonPG = new JSONPG_CtoM_ViewStarAgency
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		jsonPG.iDBFID = iDBFID;

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_ViewStarAgencyResult(object data)
	{
		JSONPG_MtoC_ViewStarAgencyResult jsonPG = data as JSONPG_MtoC_ViewStarAgencyResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// Only iID and iViews are copied into the new record. It is stored as the current
			// agency data before the reward view opens with emState.
			S_StarAgency starAgencyData = new S_StarAgency();

			starAgencyData.iID = jsonPG.iID;

			starAgencyData.iViews = jsonPG.iViews;
			
			SWDApplication.instance.starAgencySystem.SetCurrentAgencyData(starAgencyData);

			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenGetReward(jsonPG.emState);
		}
    }

	public static void StarAgencyInvest(int iStarAgencyInvestDBFID)
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_StarAgencyInvest;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_StarAgencyInvest jsonPG = new JSONPG_CtoM_StarAgencyInvest
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		jsonPG.iStarAgencyInvestDBFID = iStarAgencyInvestDBFID;

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_StarAgencyInvestResult(object data)
	{
		JSONPG_MtoC_StarAgencyInvestResult jsonPG = data as JSONPG_MtoC_StarAgencyInvestResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The invest view refreshes with the id returned by the server, then a confirm window
			// shows system sentence 25014.
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.RefreshInvest(jsonPG.iStarAgencyInvestDBFID);

			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(25014));
		}
    }

	public static void StarAgencyGetCompeteReward()
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_GetCompeteReward;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_GetCompeteReward jsonPG = new JSONPG_CtoM_GetCompeteReward
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_GetCompeteRewardResult(object data)
	{
		JSONPG_MtoC_GetCompeteRewardResult jsonPG = data as JSONPG_MtoC_GetCompeteRewardResult;

		jsonPG.SetBase(true, 0);

		// Both branches open the lobby panel, so the result does not change which panel appears.
		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyLobby);
		}
		else
        {
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyLobby);
		}
	}

	public static void GetSACompeteRankingData(ENUM_CompeteRankingDataType emType)
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_GetSACompeteRankingData;

		// Unlike the other senders, this method runs a blocked check through DataUnlock and
		// OpenButtonLock, the same steps as the failure branch of its handler. A refused send
		// therefore leaves the UI as a failed reply would.
		if (CheckPacketUnlockTime(eSendPacketID) == false)
		{
			SWDApplication.instance.starAgencySystem.DataUnlock();
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenButtonLock();
			return;
		}

		JSONPG_CtoM_GetSACompeteRankingData jsonPG = new JSONPG_CtoM_GetSACompeteRankingData
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		jsonPG.emType = emType;

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_GetSACompeteRankingDataResult(object data)
	{
		JSONPG_MtoC_GetSACompeteRankingDataResult jsonPG = data as JSONPG_MtoC_GetSACompeteRankingDataResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// If SARank is null the loop is skipped, but the data is still unlocked and the rank
			// view still opens.
			if (jsonPG.SARank != null)
            {
				for (int i = 0; i < jsonPG.SARank.Length; i++)
				{
					// Entries missing from StarAgencyDB are skipped, yet the rank still comes from
					// the array index. For SARank {11, 99, 12} with 99 missing, the stored ranks
					// are 1 and 3.
					S_StarAgency_Tmp starAgencyData = GameDataDB.StarAgencyDB.GetData(jsonPG.SARank[i]);

					if (starAgencyData == null)
						continue;

					S_StarAgencyRankData starAgencyRankData = new S_StarAgencyRankData();

					starAgencyRankData.iRank = i + 1; // 排行從1起始

					starAgencyRankData.iRoleID = jsonPG.SARank[i];

					// The name comes from the local StarAgencyDB record, not from the packet.
					starAgencyRankData.strRoleName = starAgencyData.Name;

					// This guards against SAScore being shorter than SARank. With 3 ranks and 2
					// scores, the third entry keeps its initial iScore.
					if (i <= jsonPG.SAScore.Length - 1)
                    {
						starAgencyRankData.iScore = jsonPG.SAScore[i];
                    }

					// Each row is stored separately as a Company ranking, and every row gets the
					// same iNextUpdateTime.
					SWDApplication.instance.starAgencySystem.SetStarAgencyRanking(jsonPG.emType, StarAgencySystem.StarAgencyRank_Type.Company, starAgencyRankData, jsonPG.iNextUpdateTime);
				}
			}

			SWDApplication.instance.starAgencySystem.DataUnlock();
			// DataUnlock runs before OpenRank on success. On failure it is followed by
			// OpenButtonLock instead.
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenRank(jsonPG.emType);
		}
        else
        {
			SWDApplication.instance.starAgencySystem.DataUnlock();
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.OpenButtonLock();
		}
    }

	public static void GetRaisingData()
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_GetRaisingData;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_GetRaisingData jsonPG = new JSONPG_CtoM_GetRaisingData
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_GetRaisingDataResult(object data)
	{
		JSONPG_MtoC_GetRaisingDataResult jsonPG = data as JSONPG_MtoC_GetRaisingDataResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The two counts are passed on as received.
			SWDApplication.instance.starAgencySystem.OnGetRaiseListSuccess(jsonPG.iRaisingCount, jsonPG.iUpdateRaisingCount);
		}
    }

	public static void CompleteRaising()
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_CompleteRaising;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_CompleteRaising jsonPG = new JSONPG_CtoM_CompleteRaising
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_CompleteRaisingResult(object data)
	{
		JSONPG_MtoC_CompleteRaisingResult jsonPG = data as JSONPG_MtoC_CompleteRaisingResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The raising count, money and score from the reply are handed to OnCompleteSuccess
			// together.
			SWDApplication.instance.starAgencySystem.OnCompleteSuccess(jsonPG.iRaisingCount, jsonPG.iSAMoney, jsonPG.iSASCore);
		}
	}

	public static void UpDateRaising(int iSpendDiamond)
	{
		PacketID eSendPacketID = PacketID.ENUM_JSONPG_CtoM_UpDateRaising;

		if (CheckPacketUnlockTime(eSendPacketID) == false)
			return;

		JSONPG_CtoM_UpDateRaising jsonPG = new JSONPG_CtoM_UpDateRaising
		(
			(int)eSendPacketID,
			SWDApplication.instance.gsScript.GetRID(),
			SWDApplication.instance.gsScript.GetSID(),
			SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		);

		// Only a 0 or 1 flag is sent, never the amount: 50 becomes 1, -3 becomes 1 and 0 stays 0.
		jsonPG.iSpendDiamond = (iSpendDiamond != 0) ? 1 : 0;

		SWDApplication.instance.mainServerService.send(jsonPG);
	}

	void _JSONPG_MtoC_UpDateRaisingResult(object data)
	{
		JSONPG_MtoC_UpDateRaisingResult jsonPG = data as JSONPG_MtoC_UpDateRaisingResult;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The reply supplies both counts for OnUpDateRaisingSuccess.
			SWDApplication.instance.starAgencySystem.OnUpDateRaisingSuccess(jsonPG.iRaisingCount, jsonPG.iUpdateRaisingCount);
		}
	}

	void _JSONPG_MtoC_CompeteRewardData(object data)
	{
		JSONPG_MtoC_CompeteRewardData jsonPG = data as JSONPG_MtoC_CompeteRewardData;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The role's rank, its score and the sSARank array are all passed to the manager in
			// one call.
			SWDApplication.instance.starAgencySystem.m_StarAgencyManager.SetRewardData(jsonPG.iRoleRank, jsonPG.iScore, jsonPG.sSARank);
		}
	}

	void _JSONPG_MtoC_RaisingData(object data)
	{
		JSONPG_MtoC_RaisingData jsonPG = data as JSONPG_MtoC_RaisingData;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// Each packet contributes one raising id and its score through AddOnce.
			SWDApplication.instance.starAgencySystem.AddOnce(jsonPG.iRaisingID, jsonPG.iScore);
		}
    }

	void _JSONPG_MtoC_RankingData(object data)
	{
		JSONPG_MtoC_RankingData jsonPG = data as JSONPG_MtoC_RankingData;

		jsonPG.SetBase(true, 0);

		if (jsonPG.Result == (int)PacketCommonResult.Success)
		{
			// The handler returns before building a record, so no Personal entry is stored when
			// iRoleID is 0.
			if (jsonPG.iRoleID.Equals(0)) // 沒有排行資訊
				return;

			S_StarAgencyRankData starAgencyRankData = new S_StarAgencyRankData();

			starAgencyRankData.iRank = jsonPG.iRank;

			starAgencyRankData.iRoleID = jsonPG.iRoleID;

			starAgencyRankData.strRoleName = jsonPG.strRoleName;

			starAgencyRankData.iScore = jsonPG.iScore;

			// Personal rows are stored with a next update time of 0, while Company rows carry the
			// server's iNextUpdateTime.
			SWDApplication.instance.starAgencySystem.SetStarAgencyRanking(jsonPG.emType, StarAgencySystem.StarAgencyRank_Type.Personal, starAgencyRankData, 0);
		}
	}
}
