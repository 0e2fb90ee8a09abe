/*
 * Registers packet handlers and send cooldowns, and defines the shared request and result shapes.
 * The BaseHandler constructor stores the application and the server kind, then calls
 * initServerHandler. There a subclass registers each reply listener with the matching server
 * service, and each outgoing packet's cooldown in the application's shared sPacketCoolDown.
 * Requests start from JSONPG_RequestBase with packet id, RID, SID and timestamp. Replies derive
 * from JSONPG_ResultBase, whose SetBase each handler calls first to sync the timestamp and report
 * errors.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
/***********************************************以下是 遊戲伺服器的拋送 封包結構說明************************************************/

public abstract class BaseHandler
{
    protected SWDApplication gameApplication = null;
    protected SWDApplication.RegisterServerListenerType registerServerListenerType;

    /// <summary>
    /// Called from the base constructor, so it runs before the derived constructor's body; an
    /// override must not rely on anything that body sets.
    /// </summary>
    protected abstract void initServerHandler();

    /// <summary>
    /// 建構元
    /// </summary>
    /// <param name="gameApplication">遊戲應用系統</param>
    /// <param name="registerServerListenerType">封包要接收哪一種伺服器(Gateway或Main)</param>
    public BaseHandler(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
    {
        this.gameApplication = gameApplication;
        this.registerServerListenerType = registerServerListenerType;
        initServerHandler();
    }

    protected void registerServerListener(PacketID id, Type type, SwdServerService.ReceivedDataDelegate handler)
    {
        // A server kind not matched below registers nothing and raises no error.
        switch (this.registerServerListenerType)
        {
            case SWDApplication.RegisterServerListenerType.RegisterServerListenerType_VersionServer:
                gameApplication.versionServerService.registerListener(id, type, handler);
                break;
            case SWDApplication.RegisterServerListenerType.RegisterServerListenerType_GatewayServer:
                gameApplication.gatewayServerService.registerListener(id, type, handler);
                break;
            case SWDApplication.RegisterServerListenerType.RegisterServerListenerType_MainServer:
                gameApplication.mainServerService.registerListener(id, type, handler);
                break;
            case SWDApplication.RegisterServerListenerType.RegisterServerListenerType_ChatServer:
                gameApplication.chatServerService.registerListener(id, type, handler);
                break;
        }
    }

    protected void registerServerSender(PacketID id, int coolDown = 0)
    {
        // Only a negative value yields no cooldown; anything from 0 to 999 is raised to 1000, so
        // the default 0 becomes 1000, 500 becomes 1000, and 1500 stays.
        if (coolDown < 0)
            coolDown = 0;
        else if (coolDown < 1000)
            coolDown = 1000;

        SWDApplication.instance.sPacketCoolDown.Add(id, coolDown);
    }

    /// <summary>
    /// Subclass senders return without sending when this is false.
    /// </summary>
    public static bool CheckPacketUnlockTime(PacketID id)
    {
        return SWDApplication.instance.CheckPacketUnlockTime(id);
    }
}

public class JSONPG_RequestBase
{
    public int PKID;
    public int RID;
    public int SID;
    public int TS;

    public JSONPG_RequestBase(int setPKID, int setRID, int setSID, int setTS)
    { PKID = setPKID; RID = setRID; SID = setSID; TS = setTS; }
}

public class JSONPG_ResultBase
{
    public int PKID;
    public int TS;
    public int Result;

    public JSONPG_ResultBase() { }

    public void SetBase(bool setTimestamp = true, int iDBFID = 0)
    {
        if (setTimestamp)
            SWDApplication.instance.roleSystem.m_PlayerRoleData.SetTimestamp(TS);

        // Result -999 triggers a fresh login and shows nothing; every other result, including
        // success, is looked up in the string table.
        if (Result == -999)
            JsonSlot_ClientLogin.Login();
        else
        {
            S_StringTablePacket_Tmp dataTmp = GameDataDB.StringTablePacketDB.GetData(Result);
            if (dataTmp != null)
            {
                // An entry with Show of 0 or less displays nothing.
                if (dataTmp.Show > 0)
                {
                    string DebugText = dataTmp.Name;
                    if (iDBFID > 0)
                        DebugText += " [" + iDBFID + "]";

                    UI_SetupConfirmWindow ACD = SWDApplication.instance.ShowConfirmWindow(DebugText);
                    // Only result 21110 with a window actually returned gets an UltraTool set to
                    // UpdateApp on its confirm button.
                    if (Result == 21110 && ACD != null)
                    {
                        UltraTool UT = ACD.confirmButton.AddComponent<UltraTool>();
                        UT.SetVarValue(UltraType.UpdateApp);
                    }
                }
            }
            else
            {
                // A code missing from the table still gets a window with the raw number, e.g.
                // "Error Code:42".
                string DebugText = "Error Code:" + Result;
                SWDApplication.instance.ShowConfirmWindow(DebugText);
            }
        }
    }
}
