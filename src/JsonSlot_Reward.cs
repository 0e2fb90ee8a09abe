/*
 * Reward traffic between client and main server is routed here. initServerHandler registers each
 * client-to-server reward packet as a sender and binds each server-to-client result packet to its
 * private handler. Each public static method follows one pattern: check CheckPacketUnlockTime for
 * its packet ID, build a request from the RID, SID and current role timestamp, add any
 * method-specific fields, then send through mainServerService. Each handler casts the received
 * object to its result type, calls SetBase(true, 0), and mostly acts only when Result is 0,
 * passing the outcome to rewardSystem, activitySystem or a UI manager singleton.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 網路封包處理核心
/// </summary>
public class JsonSlot_Reward : BaseHandler
{
	/// <summary>
	/// 建構
	/// </summary>
	/// <param name="gameApplication"> 主程式 </param>
	/// <param name="registerServerListenerType"></param>
	public JsonSlot_Reward(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType )
		: base( gameApplication, registerServerListenerType )
	{
	}
	
	/// <summary>
	/// 初始化網路資訊
	/// </summary>
	protected override void initServerHandler()
	{
        // Every sender here is registered with 0 as its second argument except
        // GetOperationalRewardData, which uses -1; keep that value paired with its packet ID when
        // adding or reordering lines.
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_OpenRewardUI, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ReceiveReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SerialNumberReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_AppraisedGameReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ProvideAP, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ReceiveActivityLoginReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetOperationalReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetOperationalRewardData, -1);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetVIPReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_IqiyiVipReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DeleteRewardMessage, 0);

        // Each listener pairs a result packet ID with the type the payload is turned into and the
        // handler that receives it, so the typeof argument must match the cast inside that handler
        // or the handler's "as" cast yields null.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_OpenRewardUIResult, typeof(JSONPG_MtoC_OpenRewardUIResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_OpenRewardUIResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ReceiveRewardResult, typeof(JSONPG_MtoC_ReceiveRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ReceiveRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SerialNumberRewardResult, typeof(JSONPG_MtoC_SerialNumberRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_SerialNumberRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_AppraisedGameRewardResult, typeof(JSONPG_MtoC_AppraisedGameRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_AppraisedGameRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ProvideAPResult, typeof(JSONPG_MtoC_ProvideAPResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ProvideAPResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ReceiveActivityLoginRewardResult, typeof(JSONPG_MtoC_ReceiveActivityLoginRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ReceiveActivityLoginRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetOperationalRewardDataResult, typeof(JSONPG_MtoC_GetOperationalRewardDataResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetOperationalRewardDataResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetOperationalRewardResult, typeof(JSONPG_MtoC_GetOperationalRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetOperationalRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetVIPRewardResult, typeof(JSONPG_MtoC_GetVIPRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetVIPRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_IqiyiVipRewardResult, typeof(JSONPG_MtoC_IqiyiVipRewardResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_IqiyiVipRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DeleteRewardMessageResult, typeof(JSONPG_MtoC_DeleteRewardMessageResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DeleteRewardMessageResult));
    }

	/// <summary>
	/// 開啟獎勵頁
	/// </summary>
	public static void OpenRewardUI()
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_OpenRewardUI;
		
		// When the unlock check fails the method returns before building anything, so no request
		// is sent and no result handler will run for this call.
		if (!CheckPacketUnlockTime(packetID))
		{
			return;
		}

		// The four constructor arguments (packet ID as int, RID, SID, role timestamp) are the same
		// for every request built in this class; only the extra fields set after construction
		// differ.
		JSONPG_CtoM_OpenRewardUI clientRequest = new JSONPG_CtoM_OpenRewardUI((int)packetID
		                                                               ,SWDApplication.instance.gsScript.GetRID()
		                                                               ,SWDApplication.instance.gsScript.GetSID()
		                                                               ,SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
		                                                               );
        SWDApplication.instance.mainServerService.send( clientRequest );
	}

	/// <summary>
    /// 開啟獎勵頁 回傳
	/// </summary>
    private void _JSONPG_MtoC_OpenRewardUIResult(System.Object data)
	{
        JSONPG_MtoC_OpenRewardUIResult sererResonse = data as JSONPG_MtoC_OpenRewardUIResult;
		sererResonse.SetBase(true, 0);
        
        // On success the uncollected count is refreshed before the reward UI opens, so the UI can
        // show the new count as soon as it appears.
        if (sererResonse.Result == 0)
        {
            SWDApplication.instance.rewardSystem.SetUncollectedCount();

            SWDApplication.instance.rewardSystem.OpenSystemUI(null);
        }
   	}

	/// <summary>
	/// 領取獎勵
	/// </summary>
	public static void ReceiveReward(Int64 ui64Serial)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ReceiveReward;
		
		if (!CheckPacketUnlockTime(packetID))
		{
			return;
		}

		JSONPG_CtoM_ReceiveReward clientRequest = new JSONPG_CtoM_ReceiveReward((int)packetID
		                                                               ,SWDApplication.instance.gsScript.GetRID()
		                                                               ,SWDApplication.instance.gsScript.GetSID()
		                                                               ,SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The 64-bit serial travels as its decimal string, e.g. 123456789012 becomes
        // "123456789012"; the result handlers parse it back with Int64.Parse.
        clientRequest.ui64Serial = ui64Serial.ToString();
        SWDApplication.instance.mainServerService.send(clientRequest);
	}

	/// <summary>
    /// 領取獎勵 回傳
	/// </summary>
    private void _JSONPG_MtoC_ReceiveRewardResult(System.Object data)
	{
        JSONPG_MtoC_ReceiveRewardResult sererResonse = data as JSONPG_MtoC_ReceiveRewardResult;
		sererResonse.SetBase(true, 0);
        // Result is not checked here; the returned serial list alone decides which rewards are
        // marked as collected.
        int count = sererResonse.sSerial.Length;

        // An empty serial list means nothing to update, so the handler stops before the loop.
        if (count == 0)
        {
            return;
        }

        Int64 serial = 0;
        // Each returned serial is parsed and marked as collected in turn, e.g. sSerial
        // ["1001","1002"] gives two SetRewardStateGotLast calls, for 1001 then 1002. Int64.Parse
        // has no catch around it here, so a malformed entry throws out of the handler and later
        // entries stay unmarked.
        for (int i = 0; i < count; i++)
        {
            serial = Int64.Parse(sererResonse.sSerial[i]);
            SWDApplication.instance.rewardSystem.SetRewardStateGotLast(serial);
        }
   	}

    /// <summary>
    /// 兌換序號
    /// </summary>
    public static void SerialNumberReward(string strSerial)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_SerialNumberReward;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_SerialNumberReward clientRequest = new JSONPG_CtoM_SerialNumberReward((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
                                                                       );
        // The code to redeem is passed to the server as given, with no trimming or format check on
        // the client side.
        clientRequest.strSerial = strSerial;
        SWDApplication.instance.mainServerService.send(clientRequest);

        // The submitted code is written to the Unity log as a warning each time a request is sent.
        Debug.LogWarning("Send SerialNumber : " + strSerial); 
    }

    /// <summary>
    /// 兌換序號 回傳
    /// </summary>
    private void _JSONPG_MtoC_SerialNumberRewardResult(System.Object data)
    {
        JSONPG_MtoC_SerialNumberRewardResult sererResonse = data as JSONPG_MtoC_SerialNumberRewardResult;
        sererResonse.SetBase(true, 0);

        // Only a zero Result shows the confirmation built from system sentence 1113 and hides the
        // serial entry panel; any other Result just logs, and the panel stays open.
        if (sererResonse.Result == 0)
        {
            SWDApplication.instance.ShowConfirmWindow( SentenceManager.GetSystemSentence(1113) );
            SWDApplication.instance.rewardSystem.SwitchSerialRewardPanel(false);
            Debug.LogWarning("Serial Conversion Success"); 
        }
        else
        {
            Debug.LogWarning("Serial Conversion Fail"); 
        }
    }

    /// <summary>
    /// 評價領取
    /// </summary>
    public static void AppraisedGameReward()
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_AppraisedGameReward;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        // This request is built from the ReceiveReward request type but carries the
        // AppraisedGameReward packet ID, and no serial field is filled in, so only the base fields
        // are sent.
        JSONPG_CtoM_ReceiveReward clientRequest = new JSONPG_CtoM_ReceiveReward((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 評價領取 回傳
    /// </summary>
    private void _JSONPG_MtoC_AppraisedGameRewardResult(System.Object data)
    {
        JSONPG_MtoC_AppraisedGameRewardResult sererResonse = data as JSONPG_MtoC_AppraisedGameRewardResult;
        sererResonse.SetBase(true, 0);

        if (sererResonse.Result == 0)
        {
            // On success the global int preference SystemRateApp is set to 1; this is the only
            // state the handler changes, and a failure leaves it untouched.
            SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemRateApp, 1);
            Debug.LogWarning("This Game Has Rated!!"); 
            Debug.LogWarning("Rate App Success"); 
        }
        else
        {
            Debug.LogWarning("Rate App Fail"); 
        }
    }

    /// <summary>
    /// 免費體力領取體力
    /// </summary>
    public static void ProvideAP()
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ProvideAP;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        // No extra fields are set; the server decides how much AP to grant, and the handler reads
        // the granted amount from the result.
        JSONPG_CtoM_ProvideAP clientRequest = new JSONPG_CtoM_ProvideAP((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 免費體力領取體力 回傳
    /// </summary>
    private void _JSONPG_MtoC_ProvideAPResult(System.Object data)
    {
        JSONPG_MtoC_ProvideAPResult sererResonse = data as JSONPG_MtoC_ProvideAPResult;
        sererResonse.SetBase(true, 0);

        // On success the granted amount iAddAP is passed as the format argument to system sentence
        // 21001 for the confirm window, then the free-AP UI is told the claim succeeded. A
        // non-zero Result does nothing here.
        if (sererResonse.Result == 0)
        {
            SWDApplication.instance.ShowConfirmWindow(string.Format(SentenceManager.GetSystemSentence(21001), sererResonse.iAddAP));

            FreeAp_UIManager.instance.OnGetSuccess();
        }
    }
	
	/// <summary>
    /// 登入獎勵
	/// </summary>
	public static void LoginReward()
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_ReceiveActivityLoginReward;
		
		if (!CheckPacketUnlockTime(packetID))
		{
			return;
		}

        JSONPG_CtoM_ReceiveActivityLoginReward clientRequest = new JSONPG_CtoM_ReceiveActivityLoginReward((int)packetID
		                                                               ,SWDApplication.instance.gsScript.GetRID()
		                                                               ,SWDApplication.instance.gsScript.GetSID()
		                                                               ,SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(clientRequest);
	}

    /// <summary>
    /// 登入獎勵 回傳
    /// </summary>
    private void _JSONPG_MtoC_ReceiveActivityLoginRewardResult(System.Object data)
    {
        JSONPG_MtoC_ReceiveActivityLoginRewardResult sererResonse = data as JSONPG_MtoC_ReceiveActivityLoginRewardResult;
        sererResonse.SetBase(true, 0);

        // Unlike most handlers in this class, both outcomes are reported: success and failure each
        // call their own activitySystem method.
        if (sererResonse.Result == 0)
        {
            SWDApplication.instance.activitySystem.OnGerLoginRewardSuccess();
        }
        else
        {
            SWDApplication.instance.activitySystem.OnGetLoginRewardFail();
        }
    }
	
	/// <summary>
	/// 取得營運獎勵資料
	/// </summary>
	public static void GetOperationalRewardData(int iORID)
	{
		PacketID packetID = PacketID.ENUM_JSONPG_CtoM_GetOperationalRewardData;
		
		if (!CheckPacketUnlockTime(packetID))
		{
			return;
		}

		JSONPG_CtoM_GetOperationalRewardData clientRequest = new JSONPG_CtoM_GetOperationalRewardData((int)packetID
		                                                               ,SWDApplication.instance.gsScript.GetRID()
		                                                               ,SWDApplication.instance.gsScript.GetSID()
		                                                               ,SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
		// iORID selects which operational reward data is requested; the server echoes it back in
		// the result, and the handler maps it to an activity type.
		clientRequest.iORID = iORID;
        SWDApplication.instance.mainServerService.send(clientRequest);
	}
	
	/// <summary>
	/// 取得營運獎勵資料 回傳
	/// </summary>
    private void _JSONPG_MtoC_GetOperationalRewardDataResult(System.Object data)
	{
		JSONPG_MtoC_GetOperationalRewardDataResult sererResonse = data as JSONPG_MtoC_GetOperationalRewardDataResult;
		sererResonse.SetBase(true, 0);
        
        if (sererResonse.Result == 0)
        {
            // The echoed iORID is cast straight to ENUM_OperationalRewardType, so the server's
            // integer must match the enum's values for a case below to match.
            ENUM_OperationalRewardType type = (ENUM_OperationalRewardType)sererResonse.iORID;

            // Each reward type maps to a fixed ENUM_ActivityType passed to OnGetInformation with
            // null data. A type with no case here falls out of the switch and nothing is updated.
            switch (type)
            {
                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_Diamond:       //累積鑽石
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_8, null);
                    break;
                
                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal:   //總課金額
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_9, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit:  //創角儲值
                    // The two create-role cases store tCreateTime, parsed as ulong, in CreateTime
                    // before calling OnGetInformation, so the activity already has the creation
                    // time when it is informed. ulong.Parse throws on an empty, negative or
                    // non-numeric string, and then OnGetInformation is not reached.
                    SWDApplication.instance.activitySystem.CreateTime = ulong.Parse(sererResonse.tCreateTime);
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_11, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume:  //創角消費
                    SWDApplication.instance.activitySystem.CreateTime = ulong.Parse(sererResonse.tCreateTime);
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_12, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit:     //活動期間儲值
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_13, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume:  //活動期間消費
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_14, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay:    //禮物屋儲值
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_19, null);
                    break;

                case ENUM_OperationalRewardType.ENUM_OperationalRewardType_Quest:    //任務
                    SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_20, null);
                    break;
            }
        }
	}

    /// <summary>
    /// 領取營運獎勵
    /// </summary>
    public static void GetOperationalReward(int iORID)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_GetOperationalReward;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_GetOperationalReward clientRequest = new JSONPG_CtoM_GetOperationalReward((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The same iORID used to fetch the data selects which operational reward to claim.
        clientRequest.iORID = iORID;
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 領取營運獎勵 回傳
    /// </summary>
    private void _JSONPG_MtoC_GetOperationalRewardResult(System.Object data)
    {
        JSONPG_MtoC_GetOperationalRewardResult sererResonse = data as JSONPG_MtoC_GetOperationalRewardResult;
        sererResonse.SetBase(true, 0);

        // Only success is forwarded, to OperationalRewardUIManage; a failed claim gives the UI no
        // callback from this handler.
        if (sererResonse.Result == 0)
        {
            OperationalRewardUIManage.instance.OnGetRewardSuccess();
        }
    }

    /// <summary>
    /// 領取VIP獎勵
    /// </summary>
    public static void GetVIPReward(int iVIPLevel)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_GetVIPReward;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_GetVIPReward clientRequest = new JSONPG_CtoM_GetVIPReward((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The requested VIP level is sent as given; on success VIP_VipInfoManager is notified, and
        // a failure produces no callback.
        clientRequest.iVIPLevel = iVIPLevel;
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 領取VIP獎勵 回傳
    /// </summary>
    private void _JSONPG_MtoC_GetVIPRewardResult(System.Object data)
    {
        JSONPG_MtoC_GetVIPRewardResult sererResonse = data as JSONPG_MtoC_GetVIPRewardResult;
        sererResonse.SetBase(true, 0);

        if (sererResonse.Result == 0)
        {
            VIP_VipInfoManager.instance.OnGetSuccess();
        }
    }

    /// <summary>
    /// iqiyi領取VIP獎勵
    /// </summary>
    public static void IqiyiVipReward()
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_IqiyiVipReward;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_IqiyiVipReward clientRequest = new JSONPG_CtoM_IqiyiVipReward((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The VIP type and level strings are copied from tempDataSystem at send time, so they must
        // already be stored there before this method is called.
        clientRequest.strPPSVipType = SWDApplication.instance.tempDataSystem.PPSVipType;
        clientRequest.strPPSVipLevel = SWDApplication.instance.tempDataSystem.PPSVipLevel;
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 領取iqiyi VIP獎勵 回傳
    /// </summary>
    private void _JSONPG_MtoC_IqiyiVipRewardResult(System.Object data)
    {

        Debug.Log("_JSONPG_MtoC_IqiyiVipRewardResult");

        // Result is never checked in this handler; the button is updated whatever the server
        // answered.
        JSONPG_MtoC_IqiyiVipRewardResult sererResonse = data as JSONPG_MtoC_IqiyiVipRewardResult;

        // GameObject.Find searches by name and returns only active objects, so if the button is
        // absent or inactive the update is skipped without error.
        GameObject test = GameObject.Find("IQIYI_VIPButton");

        if (test != null)
        {
            VIP_IqiyiButton test2 = test.GetComponent<VIP_IqiyiButton>();
            test2.ChangeButton();

        }

        // SetBase runs after the button update here, whereas every other handler calls it right
        // after the cast.
        sererResonse.SetBase(true, 0);
    }

    /// <summary>
    /// 刪除信件
    /// </summary>
    public static void DeleteRewardMessage(Int64 ui64Serial)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_DeleteRewardMessage;

        if (!CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_DeleteRewardMessage clientRequest = new JSONPG_CtoM_DeleteRewardMessage((int)packetID
                                                                       , SWDApplication.instance.gsScript.GetRID()
                                                                       , SWDApplication.instance.gsScript.GetSID()
                                                                       , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The message serial is sent in the same decimal string form as in ReceiveReward.
        clientRequest.ui64Serial = ui64Serial.ToString();
        SWDApplication.instance.mainServerService.send(clientRequest);
    }

    /// <summary>
    /// 刪除信件收到Server回應處理
    /// </summary>
    /// <param name="data"></param>
    private void _JSONPG_MtoC_DeleteRewardMessageResult(System.Object data)
    {
        JSONPG_MtoC_DeleteRewardMessageResult sererResonse = data as JSONPG_MtoC_DeleteRewardMessageResult;
        sererResonse.SetBase(true, 0);

        if (sererResonse.Result == 0)
        {
            // Parsing is guarded here, so a bad serial is logged and skipped instead of throwing
            // out of the handler.
            try
            {
                Int64 rewardSerial = Int64.Parse(sererResonse.ui64Serial);
                SWDApplication.instance.rewardSystem.SetRewardStateDeletLast(rewardSerial);
            }
            catch (System.FormatException)
            {
                // A FormatException covers strings that are not plain integers, such as "" or
                // "12a"; the message is then not marked deleted locally.
                Debug.LogWarning("_JSONPG_MtoC_DeleteRewardMessageResult : Unable to convert '" + sererResonse.ui64Serial.ToString() + "'.");
            }
            catch (System.OverflowException)
            {
                // An OverflowException covers values outside the Int64 range, e.g.
                // "9223372036854775808", which is one above Int64.MaxValue.
                Debug.LogWarning("_JSONPG_MtoC_DeleteRewardMessageResult : '" + sererResonse.ui64Serial.ToString() + "' is out of range.");
            }

        }
    }


}
