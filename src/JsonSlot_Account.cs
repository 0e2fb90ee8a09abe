/*
 * Carries the gateway step of login and the gateway keep-alive. AccountRoleData builds a request
 * from the stored account ID, token, app version, device and SDK, and sends it over the gateway
 * service. Its listener then drops the gateway connection. On success it stores the main and chat
 * server endpoints in tempDataSystem and advances loginState; on failure it resets loginState and
 * loads the Star_CloseSystem scene. Ping sends a serial and hands the echoed serial to roleSystem.
 * A ConnectionsFull message shows a notice and loads the same closing scene.
 */
using System;
using UnityEngine;

#region JSONPG_CtoG_AccountRoleData
public class JSONPG_CtoG_AccountRoleData : JSONPG_RequestBase
    {

        public string strGuid;
        public string strToken;
        public int iA1;
        public int iA2;
        public int iP1;
        public ENUM_DeviceType emDeviceType;
        public ENUM_SDKType emSDKType;
        /// <summary>
        /// Holds an int rather than an enum, because AccountRoleData stores a fixed code, a channel
        /// number read at runtime, or a value computed from the SDK enum.
        /// </summary>
        public int emBindingAccount;

        public JSONPG_CtoG_AccountRoleData(int setPKID, int setRID, int setSID, int setTS)
            : base(setPKID, setRID, setSID, setTS)
    {

    }
}
    #endregion

    #region JSONPG_GtoC_AccountRoleDataResult

    /// <summary>
    /// On success, its endpoint and role fields are copied into tempDataSystem. The token-related
    /// fields are used only when strAccessToken is non-empty. strDesc is shown only on failure.
    /// </summary>
    public class JSONPG_GtoC_AccountRoleDataResult : JSONPG_ResultBase
{
    public int iMainServerID;
    public int iRoleID;
    public int iRolePassword;
    public string strMainIP;
    public int iMainPort;
    public string strChatIP;
    public int iChatPort;
    public string strDesc;
    public string strAccountID;
    public string strAccessToken;
    public string strExpiresIn;
    public string strRefrestoken;
    public string strPayKey;

    public JSONPG_GtoC_AccountRoleDataResult()
    { }
}
#endregion

#region JSONPG_CtoG_Ping

public class JSONPG_CtoG_Ping : JSONPG_RequestBase
{
    public string strSerial;

    public JSONPG_CtoG_Ping(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {

    }
}
#endregion

#region JSONPG_GtoC_PingResult
public class JSONPG_GtoC_PingResult : JSONPG_ResultBase
{
    public string strSerial;
    public int iConnnect;


    public JSONPG_GtoC_PingResult()
    { }
}
#endregion

#region JSONPG_GtoC_ConnectionsFull
/// <summary>
/// Carries nothing beyond the base result; its arrival alone triggers the closing path in
/// _JSONPG_GtoC_ConnectionsFull.
/// </summary>
public class JSONPG_GtoC_ConnectionsFull : JSONPG_ResultBase
{
    public JSONPG_GtoC_ConnectionsFull()
    { }
}
#endregion
    public class JsonSlot_Account : BaseHandler
    {
        public JsonSlot_Account(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }
        #region 主要C/S架構function
        protected override void initServerHandler()
    {
        //註冊送封包類型與時間限制(sender為送封包功能)
        registerServerSender(PacketID.ENUM_JSONPG_CtoG_AccountRoleData, 3000);
        // The second argument is the limit that CheckPacketUnlockTime consults before each send:
        // the login request gets 3000 and Ping gets 0.
        registerServerSender(PacketID.ENUM_JSONPG_CtoG_Ping, 0);

        //註冊收封包類型與解析Fun.(listener為收到封包後解析用)

        registerServerListener(PacketID.ENUM_JSONPG_GtoC_AccountRoleDataResult, typeof(JSONPG_GtoC_AccountRoleDataResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_GtoC_AccountRoleDataResult));
        registerServerListener(PacketID.ENUM_JSONPG_GtoC_PingResult, typeof(JSONPG_GtoC_PingResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_GtoC_PingResult));
        registerServerListener(PacketID.ENUM_JSONPG_GtoC_ConnectionsFull, typeof(JSONPG_GtoC_ConnectionsFull),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_GtoC_ConnectionsFull));

    }
        #endregion

        #region AccountRoleData
        public static void AccountRoleData()
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoG_AccountRoleData;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            // Gateway requests pass zero for role, session and timestamp, since the role ID only
            // becomes known from this request's reply.
            JSONPG_CtoG_AccountRoleData SendJson = new JSONPG_CtoG_AccountRoleData((int)PacketID.ENUM_JSONPG_CtoG_AccountRoleData, 0, 0, 0);
            SendJson.strGuid = SWDApplication.instance.tempDataSystem.strGuid;
            SendJson.strToken = SWDApplication.instance.tempDataSystem.strToken;
            // The version must have at least two dot-separated integer parts. For example,
            // "2.15.7" gives iA1 2 and iA2 15. A one-part or non-numeric string makes the index or
            // int.Parse throw before anything is sent.
            char[] separator = new char[1] { '.' };
            string[] strVersions = SWDApplication.instance.version.Split(separator);
            SendJson.iA1 = int.Parse(strVersions[0]);
            SendJson.iA2 = int.Parse(strVersions[1]);
            SendJson.iP1 = SWDApplication.instance.versionTmp.P1;
            SendJson.emDeviceType = SWDApplication.instance.deviceType;

            SendJson.emSDKType = SWDApplication.instance.sdkType;

            // Binding code by SDK: None is -1, ZALRANEX is 0, iqiyi is 33, and quicksdk uses the
            // channel type it reports. Any other SDK gets 90000 plus its enum value, for example
            // enum 5 gives 90005.
            switch (SWDApplication.instance.sdkType)
            {
                case ENUM_SDKType.ENUM_SDKType_None:
                    SendJson.emBindingAccount = -1;
                    break;
                case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
                    SendJson.emBindingAccount = 0;
                    break;
                case ENUM_SDKType.ENUM_SDKType_iqiyi:
                    SendJson.emBindingAccount = 33;
                    break;
                case ENUM_SDKType.ENUM_SDKType_quicksdk:
                    SendJson.emBindingAccount = quicksdk.QuickSDK.getInstance().channelType();
                    break;
                default:
                    SendJson.emBindingAccount = 90000 + (int)SWDApplication.instance.sdkType;
                    break;
            }

            // The reply arrives at _JSONPG_GtoC_AccountRoleDataResult through the listener
            // registered in initServerHandler.
            SWDApplication.instance.gatewayServerService.send(SendJson);
        }

        private void _JSONPG_GtoC_AccountRoleDataResult(object data)
        {
            // The listener was registered with this type, so data is delivered as
            // JSONPG_GtoC_AccountRoleDataResult.
            JSONPG_GtoC_AccountRoleDataResult result = data as JSONPG_GtoC_AccountRoleDataResult;
            result.SetBase(false, 0);
            // The gateway connection is closed before the result is inspected, so both success and
            // failure leave it disconnected.
            SWDApplication.instance.DisconnectGatewayServer();

            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful)
            {
                SWDApplication.instance.tempDataSystem.iMainServerID = result.iMainServerID;
                SWDApplication.instance.tempDataSystem.iRoleID = result.iRoleID;
                SWDApplication.instance.tempDataSystem.iRolePassword = result.iRolePassword;
                SWDApplication.instance.tempDataSystem.strMainIP = result.strMainIP;
                SWDApplication.instance.tempDataSystem.iMainPort = result.iMainPort;
                SWDApplication.instance.tempDataSystem.strChatIP = result.strChatIP;
                SWDApplication.instance.tempDataSystem.iChatPort = result.iChatPort;

                // A null or empty account ID keeps the ID already in tempDataSystem. A non-empty
                // one replaces it and is also written into the role's base data.
                if (result.strAccountID != null && result.strAccountID != string.Empty)
                {
                    SWDApplication.instance.tempDataSystem.strGuid = result.strAccountID;
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID = result.strAccountID;
                }
                // Expiry, pay key and refresh token are copied only together with a non-empty
                // access token, so they stay paired with the token they arrived with.
                if (result.strAccessToken != null && result.strAccessToken != string.Empty)
                {
                    SWDApplication.instance.tempDataSystem.strToken = result.strAccessToken;
                    SWDApplication.instance.tempDataSystem.coolpadAccessToken = result.strAccessToken;
                    SWDApplication.instance.tempDataSystem.coolpadExpiresIn = result.strExpiresIn;
                    SWDApplication.instance.tempDataSystem.coolpadPayKey = result.strPayKey;
                    SWDApplication.instance.tempDataSystem.coolpadRefrestoken = result.strRefrestoken;
                    Debug.Log("accessToken received, expiresIn : " + result.strExpiresIn);
                }

                // Set after every endpoint field above, so once loginState reads InitMainConnect
                // the main and chat addresses and ports are already stored.
                SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_InitMainConnect;

                SWDApplication.UniDebug("Assign Success : iMainServerID(" + result.iMainServerID + "), iRoleID(" + result.iRoleID + ")");
            }
            else
            {
                // Failure returns loginState to Init, shows strDesc only when the gateway sent
                // one, and then loads Star_CloseSystem.
                SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_Init;
                SWDApplication.UniDebug("Assign Fail");
                if (result.strDesc != null && result.strDesc != string.Empty)
                {
                    SWDApplication.instance.ShowConfirmWindow(result.strDesc);
                }
                Application.LoadLevel("Star_CloseSystem");
            }

            SWDApplication.UniWarningDebug("_JSONPG_GtoC_AccountRoleDataResult");
        }
        #endregion

        #region Ping
        public static void Ping(string strSerial)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoG_Ping;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoG_Ping SendJson = new JSONPG_CtoG_Ping((int)PacketID.ENUM_JSONPG_CtoG_Ping, 0, 0, 0);
            // The serial is echoed back in the reply and passed to
            // roleSystem.GatewayServerPingResult, so the caller's value comes back there.
            SendJson.strSerial = strSerial;
            SWDApplication.instance.gatewayServerService.send(SendJson);
        }

        private void _JSONPG_GtoC_PingResult(object data)
        {
            JSONPG_GtoC_PingResult result = data as JSONPG_GtoC_PingResult;
            result.SetBase(false, 0);
            SWDApplication.instance.roleSystem.GatewayServerPingResult(result.strSerial);
        }

        private void _JSONPG_GtoC_ConnectionsFull(object data)
        {
            JSONPG_GtoC_ConnectionsFull result = data as JSONPG_GtoC_ConnectionsFull;
            // Unlike the other two gateway handlers, this one calls SetBase with true.
            result.SetBase(true, 0);

            // Shows system sentence 1017, then loads Star_CloseSystem, the same scene the failed
            // login path loads.
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1017));
            Application.LoadLevel("Star_CloseSystem");
        }
    }
        #endregion
