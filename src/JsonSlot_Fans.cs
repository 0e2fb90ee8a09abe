/*
 * Sends the five fan-event requests to the main server and forwards successful results to
 * fansEventSystem. Each static sender checks CheckPacketUnlockTime, builds the request with role
 * ID, connection code and timestamp, fills its own fields and sends it. Handlers compare Result
 * with a specific ENUM_Error_Code success value rather than 0, and that value differs between
 * requests. Any other code does nothing here. The run-fans and charge-reward results both end in
 * OnGiftSelectSuccess with the reward index.
 */
using UnityEngine;

/// <summary>
/// Handler for the fans packets; the constructor only forwards to BaseHandler.
/// </summary>
public class JsonSlot_Fans : BaseHandler
    {
        // Use this for initialization
        public JsonSlot_Fans(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }
        #region 主要C/S架構function
        /// <summary>
        /// All five senders are registered with an explicit interval of 0, unlike the dating, dye
        /// and explore handlers, which pass none.
        /// </summary>
        protected override void initServerHandler()
    {
        //註冊送封包類型與時間限制(sender為送封包功能)
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetFansInfo, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_TakeFans, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RefreshFansList, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RunFans, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_FansChargeReward, 0);
        //註冊收封包類型與解析Fun.(listener為收到封包後解析用)
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetFansInfoResult, typeof(JSONPG_MtoC_GetFansInfoResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetFansInfoResult));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_TakeFansResult, typeof(JSONPG_MtoC_TakeFansResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_TakeFansResult));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RefreshFansListResult, typeof(JSONPG_MtoC_RefreshFansListResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RefreshFansListResult));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RunFansResult, typeof(JSONPG_MtoC_RunFansResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RunFansResult));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_FansChargeRewardResult, typeof(JSONPG_MtoC_FansChargeRewardResult),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_FansChargeRewardResult));
    }
        #endregion
        #region GetFansInfo
        /// <summary>
        /// Asks for the fan-event info; the request has no payload beyond the header.
        /// </summary>
        public static void GetFansInfo()
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_GetFansInfo;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            // Passes the enum member directly instead of ID; both give the same packet number.
            JSONPG_CtoM_GetFansInfo SendJson = new JSONPG_CtoM_GetFansInfo
                ((int)PacketID.ENUM_JSONPG_CtoM_GetFansInfo,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  
			SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_GetFansInfoResult(object data)
        {
            JSONPG_MtoC_GetFansInfoResult result = data as JSONPG_MtoC_GetFansInfoResult;
            result.SetBase(true, 0);
            // Only the general success code leads to OnGetFansInfoSuccess.
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {

                SWDApplication.instance.fansEventSystem.OnGetFansInfoSuccess();
            }
        }
        #endregion

        #region TakeFans
        /// <summary>
        /// Sends a take request for one fan event with its take type and diamond cost.
        /// </summary>
        public static void TakeFans(int fansEventGUID, ENUM_TakeFansType type, int costDiamond)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_TakeFans;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_TakeFans SendJson = new JSONPG_CtoM_TakeFans
                ((int)PacketID.ENUM_JSONPG_CtoM_TakeFans,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.iFansEventGUID = fansEventGUID;
            SendJson.emType = type;
            SendJson.iCostDiamond = costDiamond;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_TakeFansResult(object data)
        {
            JSONPG_MtoC_TakeFansResult result = data as JSONPG_MtoC_TakeFansResult;
            result.SetBase(true, 0);
            // Success here is ENUM_Error_Code_FansPromiseSuccess, so a result carrying the general
            // success code would not reach OnPromiseSuccess.
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_FansPromiseSuccess) //失敗的話由serversystem統一處理
            {
                SWDApplication.instance.fansEventSystem.OnPromiseSuccess();
            }
        }
        #endregion

        #region RefershFansList
        /// <summary>
        /// Sends a refresh of the given type with its diamond cost.
        /// </summary>
        public static void RefreshFansList(ENUM_RefreshFansType type, int iCostDiamond)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_RefreshFansList;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_RefreshFansList SendJson = new JSONPG_CtoM_RefreshFansList
                ((int)PacketID.ENUM_JSONPG_CtoM_RefreshFansList,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.emType = type;
            SendJson.iCostDiamond = iCostDiamond;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_RefreshFansListResult(object data)
        {
            JSONPG_MtoC_RefreshFansListResult result = data as JSONPG_MtoC_RefreshFansListResult;
            result.SetBase(true, 0);
            // Two codes count as success, refresh and clear, and both lead to the same
            // OnReceiveRefreshSuccess call.
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_FansRefreshListSuccess || result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_FansClearListSuccess) //失敗的話由serversystem統一處理
            {
                SWDApplication.instance.fansEventSystem.OnReceiveRefreshSuccess();
            }
        }
        #endregion

        #region RunFans
        /// <summary>
        /// Runs one fan event with its run type and diamond cost.
        /// </summary>
        public static void RunFans(int fansEventGUID, ENUM_RunFansType type, int costDiamond)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_RunFans;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_RunFans SendJson = new JSONPG_CtoM_RunFans
                ((int)PacketID.ENUM_JSONPG_CtoM_RunFans,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.iFansEventGUID = fansEventGUID;
            SendJson.emType = type;
            SendJson.iCostDiamond = costDiamond;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_RunFansResult(object data)
        {
            JSONPG_MtoC_RunFansResult result = data as JSONPG_MtoC_RunFansResult;
            result.SetBase(true, 0);
            // Only the general success code passes the reward index on.
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                //以下代表送禮物成功了
                SWDApplication.instance.fansEventSystem.OnGiftSelectSuccess(result.iRewardIndex);
            }
        }
        #endregion

        #region FansChargeReward
        /// <summary>
        /// Claims the charge reward for one fan event; only its GUID is sent.
        /// </summary>
        public static void FansChargeReward(int fansEventGUID)
        {
            PacketID ID = PacketID.ENUM_JSONPG_CtoM_FansChargeReward;
            if (!BaseHandler.CheckPacketUnlockTime(ID))    //確認此封包可否發送
                return;
            JSONPG_CtoM_FansChargeReward SendJson = new JSONPG_CtoM_FansChargeReward
                ((int)PacketID.ENUM_JSONPG_CtoM_FansChargeReward,
                SWDApplication.instance.gsScript.GetRID(),  //角色編號
                SWDApplication.instance.gsScript.GetSID(),  //S連線碼
                SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());    //時間戳  

            SendJson.iFansEventGUID = fansEventGUID;

            SWDApplication.instance.mainServerService.send(SendJson);
        }

        private void _JSONPG_MtoC_FansChargeRewardResult(object data)
        {
            JSONPG_MtoC_FansChargeRewardResult result = data as JSONPG_MtoC_FansChargeRewardResult;
            result.SetBase(true, 0);
            // Ends in the same OnGiftSelectSuccess call as the run result, so that call alone does
            // not tell the two apart.
            if (result.Result == (int)ENUM_Error_Code.ENUM_Error_Code_Suceeful) //失敗的話由serversystem統一處理
            {
                //以下代表送禮物成功了
                SWDApplication.instance.fansEventSystem.OnGiftSelectSuccess(result.iRewardIndex);
            }
        }
        #endregion
    }
