/*
 * Sends a craft request for a craft ID and a count. On a successful reply, the experience reported
 * by the server is passed to the craft system. JsonSlot_Craft registers one sender and one
 * listener; Craft follows the same unlock-check, stamp and send steps as the other handlers.
 */
using LitJson;
using UnityEngine;

// Send
public class JSONPG_CtoM_Craft : JSONPG_RequestBase
{
    public int iCraftDBID;
    public int iCount;

    public JSONPG_CtoM_Craft(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

// Recv
public class JSONPG_MtoC_CraftResult : JSONPG_ResultBase
{
    /// <summary>
    /// The experience gained, forwarded to OnMakeSuccess only when Result is 0.
    /// </summary>
    public int iExp;

    public JSONPG_MtoC_CraftResult() { }
}

public class JsonSlot_Craft : BaseHandler
{
    public JsonSlot_Craft(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType) { }


    protected override void initServerHandler()
    {
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Craft);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CraftResult, typeof(JSONPG_MtoC_CraftResult), _JSONPG_MtoC_CraftResult);
    }

    static public void Craft(int iCraftDBID, int iCount)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_Craft;
        // If the unlock-time check fails, nothing is sent and the caller is not told.
        if (!BaseHandler.CheckPacketUnlockTime(packetID))
        {
            return;
        }

        JSONPG_CtoM_Craft jsonPacket = new JSONPG_CtoM_Craft(
                    (int)packetID,
                    SWDApplication.instance.gsScript.GetRID(),
                    SWDApplication.instance.gsScript.GetSID(),
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        jsonPacket.iCraftDBID = iCraftDBID;
        jsonPacket.iCount = iCount;
        SWDApplication.instance.mainServerService.send(jsonPacket);
    }
    void _JSONPG_MtoC_CraftResult(object data)
    {
        JSONPG_MtoC_CraftResult jsonPacket = data as JSONPG_MtoC_CraftResult;
        // SetBase(true) runs before Result is read. A non-zero Result leaves the craft system
        // untouched.
        jsonPacket.SetBase(true);


        if (jsonPacket.Result == 0)
        {
            SWDApplication.instance.craftSystem.OnMakeSuccess(jsonPacket.iExp);
        }
    }
}
