/*
 * Sends the growth-fund requests to the main server and forwards their replies to growSystem. Four
 * static senders each fill one request with the fund's GUID, and the ranking request also carries
 * a last-refresh timestamp. Each request is stamped with the role ID, session code and the
 * player's timestamp. Each reply reaches its handler through the listener bound in
 * initServerHandler. A handler sets its base state and, only on a success code, calls the matching
 * growSystem method; the reward handler also passes on the returned item ID and count.
 */
using UnityEngine.UI;

#region JSONPG_CtoM_GetGrowData
public class JSONPG_CtoM_GetGrowData : JSONPG_RequestBase
    {
        public int iGrowGUID;

        public JSONPG_CtoM_GetGrowData(int setPKID, int setRID, int setSID, int setTS)
            : base(setPKID, setRID, setSID, setTS)
    {
    }
}
    #endregion

    #region JSONPG_MtoC_GetGrowDataResult

    /// <summary>
    /// Declares no fields beyond JSONPG_ResultBase, so its handler has only the result code to act
    /// on.
    /// </summary>
    public class JSONPG_MtoC_GetGrowDataResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetGrowDataResult()
    { }
}
#endregion

#region JSONPG_CtoM_SignUpGrow
public class JSONPG_CtoM_SignUpGrow : JSONPG_RequestBase
{
    public int iGrowGUID;

    public JSONPG_CtoM_SignUpGrow(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
    }
}
#endregion

#region JSONPG_MtoC_SignUpGrowResult
public class JSONPG_MtoC_SignUpGrowResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_SignUpGrowResult()
    { }
}
#endregion

#region JSONPG_CtoM_GrowReward
public class JSONPG_CtoM_GrowReward : JSONPG_RequestBase
{
    public int iGrowGUID;

    public JSONPG_CtoM_GrowReward(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
    }
}
#endregion

#region JSONPG_MtoC_GrowRewardResult
/// <summary>
/// The only growth reply here with a payload: the rewarded item's ID and count, which are handed to
/// ServerGrowRewardResult.
/// </summary>
public class JSONPG_MtoC_GrowRewardResult : JSONPG_ResultBase
{
    public int iItemGUID;
    public int iItemCount;

    public JSONPG_MtoC_GrowRewardResult()
    { }
}
#endregion

#region JSONPG_CtoM_GetGrowRanking
public class JSONPG_CtoM_GetGrowRanking : JSONPG_RequestBase
{
    public int iGrowGUID;
    /// <summary>
    /// Supplied by the caller of GetGrowRanking and sent unchanged next to the fund GUID.
    /// </summary>
    public int iLastRefreshTS;

    public JSONPG_CtoM_GetGrowRanking(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    {
    }
}
#endregion

#region JSONPG_MtoC_GetGrowRankingResult
/// <summary>
/// Like the data and sign-up replies, it adds no fields, so ServerGetGrowRankingResult is called
/// without arguments.
/// </summary>
public class JSONPG_MtoC_GetGrowRankingResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetGrowRankingResult()
    { }
}
#endregion
    public class JsonSlot_Grow : BaseHandler
    {
        //另一種變數指令
        public static bool ExcuteSuccess = false;
        public static bool setGrowSuccess = false;
        public static bool GrowGameSuccess = false;
        public static int MustActGrowEvent = 0;
        // Use this for initialization
        public JsonSlot_Grow(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }
        #region 主要C/S架構function
        /// <summary>
        /// All four senders get a time limit of 0. Each listener ties a reply ID to the result type
        /// its data is delivered as and to the handler below.
        /// </summary>
        protected override void initServerHandler()
    {
        //註冊送封包類型與時間限制(sender為送封包功能)
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetGrowData, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SignUpGrow, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GrowReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetGrowRanking, 0);

        //註冊收封包類型與解析Fun.(listener為收到封包後解析用)
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetGrowDataResult, typeof(JSONPG_MtoC_GetGrowDataResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetGrowDataResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SignUpGrowResult, typeof(JSONPG_MtoC_SignUpGrowResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_SignUpGrowResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GrowRewardResult, typeof(JSONPG_MtoC_GrowRewardResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GrowRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetGrowRankingResult, typeof(JSONPG_MtoC_GetGrowRankingResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetGrowRankingResult));
    }
        #endregion

        #region GetGrowData

        //取得成長基金
        public static void GetGrowData(int growGUID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_GetGrowData;
            JSONPG_CtoM_GetGrowData SendJson = new JSONPG_CtoM_GetGrowData
                ((int)PacketID.ENUM_JSONPG_CtoM_GetGrowData,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
            // The fund GUID is the only request-specific value. Role, session and timestamp come
            // from the constructor arguments above.
            SendJson.iGrowGUID = growGUID;
            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_GetGrowDataResult(object data)
        {
            JSONPG_MtoC_GetGrowDataResult result = data as JSONPG_MtoC_GetGrowDataResult;
            // SetBase(true, 0) runs before the result check, as in every handler in this class.
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                SWDApplication.instance.growSystem.ServerGetGrowDataResult();
            }
        }
        #endregion

        #region SignUpGrow

        //成長基金報名
        public static void SignUpGrow(int growGUID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_SignUpGrow;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            // The role ID and session code come from gsScript and the timestamp from the player's
            // role data. Every main-server request in this class is stamped this way.
            JSONPG_CtoM_SignUpGrow SendJson = new JSONPG_CtoM_SignUpGrow
                ((int)PacketID.ENUM_JSONPG_CtoM_SignUpGrow,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.iGrowGUID = growGUID;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_SignUpGrowResult(object data)
        {
            JSONPG_MtoC_SignUpGrowResult result = data as JSONPG_MtoC_SignUpGrowResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                // Reached only on a success code. The reply carries no fields, so growSystem is
                // told only that sign-up succeeded.
                SWDApplication.instance.growSystem.ServerSignUpGrowResult();
            }
        }
        #endregion

        #region GrowReward

        //成長基金免費領獎
        public static void GrowReward(int growGUID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_GrowReward;
            // If CheckPacketUnlockTime refuses, the method returns without sending and
            // _JSONPG_MtoC_GrowRewardResult is not reached.
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_GrowReward SendJson = new JSONPG_CtoM_GrowReward
                ((int)PacketID.ENUM_JSONPG_CtoM_GrowReward,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
            SendJson.iGrowGUID = growGUID;
            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_GrowRewardResult(object data)
        {
            JSONPG_MtoC_GrowRewardResult result = data as JSONPG_MtoC_GrowRewardResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                // Passes the item ID and count straight from the reply, and only when the server
                // reports success.
                SWDApplication.instance.growSystem.ServerGrowRewardResult(result.iItemGUID, result.iItemCount);
            }
        }
        #endregion

        #region GetGrowRanking

        //取得東方不敗排行榜
        public static void GetGrowRanking(int growGUID, int lastRefreshTS)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_GetGrowRanking;
            // If CheckPacketUnlockTime refuses, the method returns without sending and the ranking
            // handler is not reached.
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_GetGrowRanking SendJson = new JSONPG_CtoM_GetGrowRanking
                ((int)PacketID.ENUM_JSONPG_CtoM_GetGrowRanking,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.iGrowGUID = growGUID;
            // lastRefreshTS is passed through unchanged; no range check is made on it here.
            SendJson.iLastRefreshTS = lastRefreshTS;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_GetGrowRankingResult(object data)
        {
            JSONPG_MtoC_GetGrowRankingResult result = data as JSONPG_MtoC_GetGrowRankingResult;
            result.SetBase(true, 0);
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                // Called with no arguments, because the ranking reply type carries nothing beyond
                // the base result.
                SWDApplication.instance.growSystem.ServerGetGrowRankingResult();
            }
        }
        #endregion
    }
