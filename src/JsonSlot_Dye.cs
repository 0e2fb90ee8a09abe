/*
 * Sends the two dye requests and reports their results to dyeSystem. One request makes a dye from
 * a blueprint with base, neutralizer and collection items; the other uses a dye-house item. Both
 * senders return without sending when BaseHandler.CheckPacketUnlockTime rejects the packet ID.
 * Unlike handlers that act only on success, each handler here calls dyeSystem.ResultPackgfailure
 * for any non-zero Result, so the dye UI hears about each failure code listed in the headers.
 */
using UnityEngine;
using System.Net.Sockets;
using LitJson;

// ============================================================================
//
// 自動化染布
//
// ============================================================================

// ----------------------------------------------------------------------------
//
// 自動化染布(JSONPG_CtoM_DyeMake) : 其中inull表示不使用。
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DyeMakeResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 502101 : 背包不足
//     Result => 502102 : 道具不存在
//     Result => 502103 : 數量不足
//     Result => 502104 : 染色數量不足
//     Result => 502105 : 找不到染料藍圖
//     Result => 502107 : 材料不足
// ----------------------------------------------------------------------------
// iDyeMakeGUID         染料藍圖流水號
// iBaseGUID            底色道具流水號
// iNeutralizer         中和劑流水號
// iCollectionGUID      染品道具流水號
// ----------------------------------------------------------------------------

public class JSONPG_CtoM_DyeMake : JSONPG_RequestBase                                 
{
    /// <summary>
    /// The four GUIDs are copied in order from the parameters of DyeMake; nothing on the client
    /// checks them before sending.
    /// </summary>
    public int iDyeMakeGUID;     
    public int iBaseGUID;        
    public int iNeutralizer;     
    public int iCollectionGUID;                                                                                                

    public JSONPG_CtoM_DyeMake(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DyeMakeResult : JSONPG_ResultBase
{
    /// <summary>
    /// All four values go, in this order, to dyeSystem.SetDyeMaskResult on success.
    /// </summary>
    public int iRewardGUID;
    public int iRewardCount;
    public int iSubItemGUID;
    public int iSubItemCount;
}

// ----------------------------------------------------------------------------
//
// 自動化染布(JSONPG_CtoM_DyeHouse)
//
// ----------------------------------------------------------------------------
// JSONPG_MtoC_DyeHouseResult
//     請使用Result種類對應的結果提示
//     Result => 0
//     Result => 502201 : 背包不足
//     Result => 502202 : 道具不存在
// ----------------------------------------------------------------------------
// iDyeHouseGUID        染房道具流水號                              
// ----------------------------------------------------------------------------
                                                                            
public class JSONPG_CtoM_DyeHouse : JSONPG_RequestBase                                 
{
    public int iDyeHouseGUID;     

    public JSONPG_CtoM_DyeHouse(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {
    }
}

public class JSONPG_MtoC_DyeHouseResult : JSONPG_ResultBase
{
    /// <summary>
    /// Passed to dyeSystem.SetDyeHouseResult on success.
    /// </summary>
    public int iClothesGUID;
}

/// <summary>
/// Handler for the dye packets; the constructor only forwards to BaseHandler.
/// </summary>
public class JsonSlot_Dye : BaseHandler
{
    public JsonSlot_Dye(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :
        base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Registers both senders with no interval argument and binds each result ID to its class and
    /// handler.
    /// </summary>
    protected override void initServerHandler()
    {
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DyeMake);            
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DyeHouse);           
        
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DyeMakeResult, typeof(JSONPG_MtoC_DyeMakeResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DyeMakeResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DyeHouseResult, typeof(JSONPG_MtoC_DyeHouseResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_DyeHouseResult));
    }

    /// <summary>
    /// Parameter order matches the field order, and all four are plain ints, so swapping two
    /// arguments sends the wrong items without any compile or client error.
    /// </summary>
    public static void DyeMake(int iDyeMakeGUID, int iBaseGUID, int iNeutralizer, int iCollectionGUID)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DyeMake;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DyeMake Request = new JSONPG_CtoM_DyeMake((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iDyeMakeGUID = iDyeMakeGUID;
        Request.iBaseGUID = iBaseGUID;
        Request.iNeutralizer = iNeutralizer;
        Request.iCollectionGUID = iCollectionGUID;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DyeMakeResult(System.Object data)
    {
        JSONPG_MtoC_DyeMakeResult PG = data as JSONPG_MtoC_DyeMakeResult;
        PG.SetBase(true, 0);
        // Result 0 hands the reward and sub-item GUIDs and counts to the dye system. Any other
        // code, for example 502101 or 502107, goes to ResultPackgfailure instead.
        if (PG.Result == 0)
        {
            SWDApplication.instance.dyeSystem.SetDyeMaskResult(PG.iRewardGUID, PG.iRewardCount, PG.iSubItemGUID, PG.iSubItemCount);
        }
        else
        {
            SWDApplication.instance.dyeSystem.ResultPackgfailure();
        }
    }

    /// <summary>
    /// Sends a single dye-house item GUID.
    /// </summary>
    public static void DyeHouse(int iDyeHouseGUID)
    {
        PacketID pkt_id = PacketID.ENUM_JSONPG_CtoM_DyeHouse;
        if (!BaseHandler.CheckPacketUnlockTime(pkt_id))
        {
            return;
        }
        JSONPG_CtoM_DyeHouse Request = new JSONPG_CtoM_DyeHouse((int)pkt_id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        Request.iDyeHouseGUID = iDyeHouseGUID;
        SWDApplication.instance.mainServerService.send(Request);
    }

    void _JSONPG_MtoC_DyeHouseResult(System.Object data)
    {
        JSONPG_MtoC_DyeHouseResult PG = data as JSONPG_MtoC_DyeHouseResult;
        PG.SetBase(true, 0);
        // Same split as the make result: 0 passes the clothes GUID on, and every other code
        // reports failure.
        if (PG.Result == 0)
        {
            SWDApplication.instance.dyeSystem.SetDyeHouseResult(PG.iClothesGUID);
        }
        else
        {
            SWDApplication.instance.dyeSystem.ResultPackgfailure();
        }
    }
}
