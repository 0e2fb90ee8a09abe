/*
 * Sends exploration, gifting and topic-answer requests to the main server and passes their results
 * to exploreSystem, noticeSystem, questSystem and the map. Explore stores the scene ID in
 * exploreSystem before sending, and that stored value is the only client record of the scene,
 * since the result has no scene field. The explore result flattens the met player's data into an
 * S_AppearPlayer and hands it over together with the reward. Gift sends parallel item-ID and count
 * arrays. The topic-answer result feeds both the artist and the user answer callbacks. Each
 * handler acts only on Result 0.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;
using System;


// ============================================================================
//
// 探索系統
//
// ============================================================================

// ----------------------------------------------------------------------------
//
// 探索(JSONPG_CtoM_Explore)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_ExploreResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 170202 : 體力不夠
//     Result => 170401 : 此場景已無收集物
// ----------------------------------------------------------------------------
// iSceneDBFID          場景流水號
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_Explore : JSONPG_RequestBase                                 
{
    public int iSceneDBFID;                                                              

    public JSONPG_CtoM_Explore(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_ExploreResult : JSONPG_ResultBase
{
    /// <summary>
    /// Reward type and value go straight to OnExploreSuccess together with sTopicQuestionsType.
    /// </summary>
    public ENUM_ExploreRewardType emRewardType;
    public int iRewardValue;
    public int[] sTopicQuestionsType;
    /// <summary>
    /// The fields from iRoleID to iFriendFull are copied into S_AppearPlayer; iChangePressure is
    /// not part of it and is passed separately.
    /// </summary>
    public int iRoleID;
    public string strRoleName;
    public int iTitle;
    public int iHairColor;
    public int[] sSalonID;
    public int[] sWearID;
    public int iChangePressure;
    public int iFriendFull;
}

// ============================================================================
//
// 話題專訪系統
//
// ============================================================================

// ----------------------------------------------------------------------------
//
// 贈送(JSONPG_CtoM_Gift)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_GiftResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 300201 : 此NPC不在聚會場景，無法事件觸發
//     Result => 300202 : 送出道具不存在
// ----------------------------------------------------------------------------
// iNpcDBFID            此次接觸的NPC流水號
// sItemDBFID[]         道具流水號(單一耗材流水號)(道具流水號DB匯出表NS_S_Item_Bag[].FID) 
// sItemCount[]         使用數量
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_Gift : JSONPG_RequestBase                                 
{
    public int iNpcDBFID;                                                                    
    /// <summary>
    /// Parallel to sItemCount: index i pairs an item FID with its count, so {A, B} with {1, 3}
    /// means one A and three B. Both arrays are sent as given, with no length check here.
    /// </summary>
    public int[] sItemDBFID;
    public int[] sItemCount;

    public JSONPG_CtoM_Gift(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_GiftResult : JSONPG_ResultBase
{
    /// <summary>
    /// Handed whole to noticeSystem.gifting.OnGiftSuccess.
    /// </summary>
    public int[] sAddValue;
}

// ----------------------------------------------------------------------------
//
// 觸發話題(JSONPG_CtoM_TopicAnswer)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_TopicAnswerResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 300201 : 此NPC不在聚會場景，無法事件觸發
// ----------------------------------------------------------------------------
// iNpcDBFID            此次接觸的NPC流水號
// iRoleID              選擇的學員ID
// emType               觸發話題
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_TopicAnswer : JSONPG_RequestBase                                 
{
    public int iNpcDBFID;        
    public int iRoleID;          
    public ENUM_TopicQuestionsType emType;

    public JSONPG_CtoM_TopicAnswer(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_TopicAnswerResult : JSONPG_ResultBase
{
    public int iNpcDBFID;                 // 此次接觸的NPC流水號
    public ENUM_TopicAnswerType emType;   // 觸發類型
    public int iPoint;                    // 回答評審忖度程度母體分數
    public int iViews;                    // 回答使用者忖度程度母體數
}

/// <summary>
/// Handler for the explore and topic packets; its constructor only forwards to BaseHandler.
/// </summary>
public class JsonSlot_Explore : BaseHandler
{
    public JsonSlot_Explore(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :
        base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Registers three senders with no interval argument and binds each result ID to its class and
    /// handler.
    /// </summary>
    protected override void initServerHandler()
    {
		registerServerSender(PacketID.ENUM_JSONPG_CtoM_Explore);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Gift);                 
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_TopicAnswer);

		registerServerListener(PacketID.ENUM_JSONPG_MtoC_ExploreResult, typeof(JSONPG_MtoC_ExploreResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ExploreResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GiftResult, typeof(JSONPG_MtoC_GiftResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GiftResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_TopicAnswerResult, typeof(JSONPG_MtoC_TopicAnswerResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_TopicAnswerResult));
    }

    public static void Explore(int iSceneDBFID)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_Explore;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_Explore Request = new JSONPG_CtoM_Explore((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iSceneDBFID = iSceneDBFID;
        // Set before send, so the scene ID is already in place when the result arrives.
        SWDApplication.instance.exploreSystem.exploreSceneID = iSceneDBFID;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_ExploreResult(System.Object data)
    {
        JSONPG_MtoC_ExploreResult PG = data as JSONPG_MtoC_ExploreResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            S_AppearPlayer playerInfo = new S_AppearPlayer();
            playerInfo.iRoleID     = PG.iRoleID;
            playerInfo.strRoleName = PG.strRoleName;
            playerInfo.iTitle      = PG.iTitle;
           
            // Any non-zero iFriendFull counts as full: 0 gives false, while 1 or 2 give true.
            playerInfo.bFriendFull = PG.iFriendFull == 0 ? false : true;
            playerInfo.iHairColor = PG.iHairColor;
            // Arrays are reference types, so the S_AppearPlayer shares these arrays with the
            // result object rather than holding its own.
            playerInfo.sSalonID = PG.sSalonID;
            playerInfo.sWearID = PG.sWearID;

            // Reward, topic types, player and pressure change reach the explore system first; the
            // quest check and map refresh follow.
            SWDApplication.instance.exploreSystem.OnExploreSuccess(PG.emRewardType, PG.iRewardValue, PG.sTopicQuestionsType, playerInfo, PG.iChangePressure);
            // 判斷里程碑
            SWDApplication.instance.questSystem.CheckAccomplish();
            // 刷新右上角燈塔的星號
            if (MapSystem.instance != null)
                MapSystem.instance.mapTableSystem.ResetValue();
        }
    }

    /// <summary>
    /// Assigns the caller's arrays to the request as they are.
    /// </summary>
    public static void Gift(int iNpcDBFID, int[] sItemDBFID, int[] sItemCount)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_Gift;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_Gift Request = new JSONPG_CtoM_Gift((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iNpcDBFID = iNpcDBFID;
        Request.sItemDBFID = sItemDBFID;
        Request.sItemCount = sItemCount;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_GiftResult(System.Object data)
    {
        JSONPG_MtoC_GiftResult PG = data as JSONPG_MtoC_GiftResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            SWDApplication.instance.noticeSystem.gifting.OnGiftSuccess(PG.sAddValue);
            // After the gift UI update, the event system checks for gift-triggered events.
            SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_Gift);
        }
    }

    public static void TopicAnswer(int iNpcDBFID, int iRoleID, ENUM_TopicQuestionsType emType)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_TopicAnswer;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_TopicAnswer Request = new JSONPG_CtoM_TopicAnswer((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iNpcDBFID = iNpcDBFID;
        Request.iRoleID = iRoleID;
        Request.emType = emType;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_TopicAnswerResult(System.Object data)
    {
        JSONPG_MtoC_TopicAnswerResult PG = data as JSONPG_MtoC_TopicAnswerResult;
        PG.SetBase(true, 0);
        if (PG.Result == 0)
        {
            // Both callbacks get the same NPC and answer type; the artist callback takes iPoint
            // and the user callback takes iViews.
            SWDApplication.instance.exploreSystem.OnArtistTopicAnswerSuccess(PG.iNpcDBFID, PG.emType, PG.iPoint);
            SWDApplication.instance.exploreSystem.OnUserTopicAnswerSuccess(PG.iNpcDBFID, PG.emType, PG.iViews);

            // 刷新右上角燈塔的星號
            if (MapSystem.instance != null)
                MapSystem.instance.mapTableSystem.ResetValue();
        }
    }
}
