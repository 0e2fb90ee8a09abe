/*
 * Sends room furniture requests to the main server and reacts to their replies. Each static sender
 * checks CheckPacketUnlockTime, builds a request stamped with the role ID, session code and the
 * player's timestamp, and sends it on mainServerService. A reply reaches its private handler
 * through the listener bound in initServerHandler. The handlers act only when Result equals the
 * success code. On success they redraw the room's furniture, start a room screenshot coroutine, or
 * show a reward notice and recheck suit rewards.
 */
using UnityEngine;

#region JSONPG_CtoM_GetFurnitureData
public class JSONPG_CtoM_GetFurnitureData : JSONPG_RequestBase
    {

        public JSONPG_CtoM_GetFurnitureData(int setPKID, int setRID, int setSID, int setTS)
            : base(setPKID, setRID, setSID, setTS)
    {

    }

}
    #endregion

    #region JSONPG_MtoC_GetFurnitureDataResult
    public class JSONPG_MtoC_GetFurnitureDataResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetFurnitureDataResult()
    {
    }
}
#endregion

#region JSONPG_CtoM_ChangeFurniture
public class JSONPG_CtoM_ChangeFurniture : JSONPG_RequestBase
{
    /// <summary>
    /// Starts as a 10-slot array. ChangeFurniture replaces it with the caller's array, so the
    /// length sent is whatever the caller passes.
    /// </summary>
    public int[] sItemDBFID = new int[10];

    public JSONPG_CtoM_ChangeFurniture(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {

    }

}
#endregion

#region JSONPG_MtoC_ChangeFurnitureResult
public class JSONPG_MtoC_ChangeFurnitureResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_ChangeFurnitureResult()
    { }
}
#endregion

#region JSONPG_CtoM_RemoveFurniture
public class JSONPG_CtoM_RemoveFurniture : JSONPG_RequestBase
{
    /// <summary>
    /// One furniture type per request; RemoveFurniture sends exactly the type it is given.
    /// </summary>
    public ENUM_FurnitureType emFurntureType;

    public JSONPG_CtoM_RemoveFurniture(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {

    }

}
#endregion

#region JSONPG_MtoC_RemoveFurnitureResult
public class JSONPG_MtoC_RemoveFurnitureResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_RemoveFurnitureResult()
    { }
}
#endregion

#region JSONPG_CtoM_FurnitureSuitReward
public class JSONPG_CtoM_FurnitureSuitReward : JSONPG_RequestBase
{
    public int iSuitDBFID;

    public JSONPG_CtoM_FurnitureSuitReward(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {

    }
}
#endregion

#region JSONPG_MtoC_FurnitureSuitRewardResult
/// <summary>
/// It is still registered in initServerHandler as the type that FurnitureSuitReward replies arrive
/// as.
/// </summary>
internal class JSONPG_MtoC_FurnitureSuitRewardResult : JSONPG_ResultBase
    {
        public JSONPG_MtoC_FurnitureSuitRewardResult()
        { }
    }
    #endregion
    public class JsonSlot_Furniture : BaseHandler
    {
        // Use this for initialization
        public JsonSlot_Furniture(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }
        #region 主要C/S架構function
        /// <summary>
        /// All four senders get a time limit of 0. Each listener ties a reply packet ID to the
        /// result type its data is delivered as and to the handler below.
        /// </summary>
        protected override void initServerHandler()
    {

        //註冊送封包類型與時間限制(sender為送封包功能)
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetFurnitureData, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ChangeFurniture, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RemoveFurniture, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_FurnitureSuitReward, 0);

        //註冊收封包類型與解析Fun.(listener為收到封包後解析用)
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetFurnitureDataResult, typeof(JSONPG_MtoC_GetFurnitureDataResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetFurnitureDataResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ChangeFurnitureResult, typeof(JSONPG_MtoC_ChangeFurnitureResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_ChangeFurnitureResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RemoveFurnitureResult, typeof(JSONPG_MtoC_RemoveFurnitureResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RemoveFurnitureResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_FurnitureSuitRewardResult, typeof(JSONPG_MtoC_FurnitureSuitRewardResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_FurnitureSuitRewardResult));
    }
        #endregion

        #region GetFurnitureData

        //取得家具資訊
        public static void GetFurnitureData()
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_GetFurnitureData;
            // When CheckPacketUnlockTime refuses, the method returns silently, nothing is sent and
            // no reply handler runs.
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_GetFansInfo SendJson = new JSONPG_CtoM_GetFansInfo
                ((int)PacketID.ENUM_JSONPG_CtoM_GetFurnitureData,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_GetFurnitureDataResult(object data)
        {
            JSONPG_MtoC_GetFurnitureDataResult result = data as JSONPG_MtoC_GetFurnitureDataResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                // ShowFurniture is called first and GetFurnitureDataResult_Destory second; both
                // run only on a success code.
                SWDApplication.instance.roomSystem.m_RoomManager.ShowFurniture();
                SWDApplication.instance.roomSystem.m_RoomManager.GetFurnitureDataResult_Destory();
            }
        }
        #endregion


        #region ChangeFurniture

        //下號家具
        public static void ChangeFurniture(int[] sItemDBFID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_ChangeFurniture;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_ChangeFurniture SendJson = new JSONPG_CtoM_ChangeFurniture
                ((int)PacketID.ENUM_JSONPG_CtoM_ChangeFurniture,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            // Assigns the caller's array reference in place of the 10-slot default. No copy or
            // length check is made here.
            SendJson.sItemDBFID = sItemDBFID;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_ChangeFurnitureResult(object data)
        {
            JSONPG_MtoC_ChangeFurnitureResult result = data as JSONPG_MtoC_ChangeFurnitureResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                // TakeShot is a coroutine, so it has to be started through StartCoroutine on the
                // application instance. A plain call would only create the iterator and run none
                // of its body.
                SWDApplication.instance.StartCoroutine(SWDApplication.instance.roomSystem.TakeShot());
                Debug.Log(" 測試拍照");
            }
        }
        #endregion

        #region RemoveFurniture

        //脫下家具
        public static void RemoveFurniture(ENUM_FurnitureType type)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_RemoveFurniture;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_RemoveFurniture SendJson = new JSONPG_CtoM_RemoveFurniture
                ((int)PacketID.ENUM_JSONPG_CtoM_RemoveFurniture,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
            // The enum value is sent as given, with no check against the furniture currently
            // placed.
            SendJson.emFurntureType = type;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_RemoveFurnitureResult(object data)
        {
            JSONPG_MtoC_RemoveFurnitureResult result = data as JSONPG_MtoC_RemoveFurnitureResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {

            }


        }
        #endregion

        #region FurnitureSuitReward

        //拿取家具套裝獎勵
        public static void FurnitureSuitReward(int iSuitDBFID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_FurnitureSuitReward;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_FurnitureSuitReward SendJson = new JSONPG_CtoM_FurnitureSuitReward
                ((int)PacketID.ENUM_JSONPG_CtoM_FurnitureSuitReward,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
            // The suit ID is sent as given. The reply handler shows the notice and rechecks
            // rewards only if the server reports success.
            SendJson.iSuitDBFID = iSuitDBFID;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_FurnitureSuitRewardResult(object data)
        {
            JSONPG_MtoC_FurnitureSuitRewardResult result = data as JSONPG_MtoC_FurnitureSuitRewardResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
				// Shows system sentence 1283 before CheckReward re-evaluates the suit list, so the
				// notice appears even while the list is being refreshed.
				SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1283));

                SWDApplication.instance.roomSystem.m_SetFurnitureSuitItemList.CheckReward();

            }
        }
        #endregion

    }
