/*
 * Assigns fixed integer codes to the message kinds exchanged with the gateway, version, chat and
 * master servers, grouped by the //##Begin and //##End markers. Most kinds come in pairs where the
 * result code is one greater than its request code. The master block is split into feature ranges
 * by hundreds, from 200 up to 2903. A separate block from 4000 to 4299 holds the RoleSync members.
 * That block has no request partners, and its ends are marked by the MinPacketID and MaxPacketID
 * members. Values left out between members are unassigned and can be used for new members.
 */
using LitJson;

/// <summary>
/// The underlying type is int, so any int can be cast to PacketID even if no member has that value;
/// Enum.IsDefined then returns false. Changing an existing member's value changes the integer it
/// stands for everywhere it is used.
/// </summary>
public enum PacketID : int
{
	//##Begin GS_GateServer
	ENUM_JSONPG_CtoG_AccountRoleData	    = 100, // 角色登入请求
	/// <summary>
	/// Shows the basic pairing: the request at 100 is answered by the result at 101, one greater.
	/// Most pairs below follow this rule.
	/// </summary>
	ENUM_JSONPG_GtoC_AccountRoleDataResult	= 101, // 角色登入返回
	ENUM_JSONPG_CtoG_Ping	                = 102, // 客户端ping Gateway
	ENUM_JSONPG_GtoC_PingResult	            = 103, // Gateway对客户端ping返回
	/// <summary>
	/// 110 has no request partner. Codes 104 to 109 are unassigned, so the gateway block ends with
	/// a gap before the version block starts at 112.
	/// </summary>
	ENUM_JSONPG_GtoC_ConnectionsFull        = 110, // 角色池连接满
	//##End

	//##Begin VS_VersionServer
	ENUM_JSONPG_CtoV_VersionData	    = 112, // 客户端请求版本信息
	/// <summary>
	/// Pairs with the version request at 112 by the same rule. The ping at 114 and 115 mirrors the
	/// gateway ping at 102 and 103.
	/// </summary>
	ENUM_JSONPG_VtoC_VersionDataResult	= 113, // 返回版本服返回信息
	ENUM_JSONPG_CtoV_Ping	            = 114, // 客户端ping 版本服
	ENUM_JSONPG_VtoC_PingResult	        = 115, // 版本服对客户端ping返回
	/// <summary>
	/// 116 and 117 have no CtoV partners, so a result one greater than a request is not a rule
	/// every member keeps.
	/// </summary>
	ENUM_JSONPG_VtoC_UpdateAnnouncement = 116, // 同步客户端更新公告
	ENUM_JSONPG_VtoC_NotifyAndLeaveGame	= 117, // 通知客户端并离开游戏
	//##End
	//##Begin CHS_ChatServer
	ENUM_JSONPG_CHtoC_SyncMessage	         = 120,
	/// <summary>
	/// 121 has no request partner and sits right after 120, which also has none. The chat request
	/// pairs only start at 130, leaving 122 to 129 unassigned.
	/// </summary>
	ENUM_JSONPG_CHtoC_ConnectionsFull        = 121, // 聊天连接池满

	/// <summary>
	/// From 130 to 143 every chat request has an even code and its CHtoC result the next odd code.
	/// For example, PreviousMessage 134 pairs with 135 and CheckDbfDetail 142 pairs with 143.
	/// </summary>
	ENUM_JSONPG_CtoCH_SendMessage	     = 130,
	ENUM_JSONPG_CHtoC_SendMessageResult	 = 131,
	ENUM_JSONPG_CtoCH_ChangeMessageUI	 = 132,
	ENUM_JSONPG_CHtoC_ChangeMessageUIResult	 = 133,
	ENUM_JSONPG_CtoCH_PreviousMessage	 = 134,
	ENUM_JSONPG_CHtoC_PreviousMessageResult	 = 135,
	ENUM_JSONPG_CtoCH_DirtyPreviousMessage	 = 136,
	ENUM_JSONPG_CHtoC_DirtyPreviousMessageResult	 = 137,
	ENUM_JSONPG_CtoCH_Ping	             = 138,
	ENUM_JSONPG_CHtoC_PingResult	     = 139,
	ENUM_JSONPG_CtoCH_CheckDbfCount      = 140, // 检查聊天内容
	ENUM_JSONPG_CHtoC_CheckDbfCountResult= 141,
	ENUM_JSONPG_CtoCH_CheckDbfDetail     = 142, // 检查聊天内容
	ENUM_JSONPG_CHtoC_CheckDbfDetailResult= 143,
	//##End
	//##Begin MS_MasterServer
	ENUM_JSONPG_CtoM_BotCommand	            = 200,
	/// <summary>
	/// The master region starts at 200 with the same even request and odd result pairing; its
	/// //##Begin marker has no //##End before the closing brace.
	/// </summary>
	ENUM_JSONPG_MtoC_BotCommandResult	    = 201,
	ENUM_JSONPG_CtoM_LoginAuth	            = 202,
	ENUM_JSONPG_MtoC_LoginAuthResult	    = 203,
	/// <summary>
	/// Login jumps to 210, so codes 204 to 209 are unassigned. Role creation then starts at a new
	/// ten, 220.
	/// </summary>
	ENUM_JSONPG_CtoM_Login	                = 210,
	ENUM_JSONPG_MtoC_LoginResult	        = 211,
	ENUM_JSONPG_CtoM_ADNotice               = 212, // 广告牌
	ENUM_JSONPG_MtoC_ADNoticeResult         = 213,
	
	ENUM_JSONPG_CtoM_CreateRole	            = 220,
	ENUM_JSONPG_MtoC_CreateRoleResult	    = 221,
	ENUM_JSONPG_CtoM_Entertain	            = 222,
	ENUM_JSONPG_MtoC_EntertainResult	    = 223,
	/// <summary>
	/// 224 to 227 are skipped, so the GM command pair starts at 228 and the ping pair at 230 and
	/// 231.
	/// </summary>
	ENUM_JSONPG_CtoM_GMCommand	            = 228,
	ENUM_JSONPG_MtoC_GMCommandResult	    = 229,
	ENUM_JSONPG_CtoM_Ping	                = 230,
	ENUM_JSONPG_MtoC_PingResult	            = 231,
	ENUM_JSONPG_CtoM_ResetGifts	            = 240,
	ENUM_JSONPG_MtoC_ResetGiftsResult	    = 241,
	ENUM_JSONPG_CtoM_BuySavvyExp	        = 242,
	ENUM_JSONPG_MtoC_BuySavvyExpResult	    = 243,
	ENUM_JSONPG_CtoM_CGMemoriesUnlock       = 244,
	ENUM_JSONPG_MtoC_CGMemoriesUnlockResult	= 245,

	/// <summary>
	/// The clothes and storage features start a new hundred at 400, leaving 246 to 399 unassigned.
	/// The pairs run in order up to StorageName at 414 and 415.
	/// </summary>
	ENUM_JSONPG_CtoM_ClothesStorage	        = 400,
	ENUM_JSONPG_MtoC_ClothesStorageResult	= 401,
	ENUM_JSONPG_CtoM_Wear	                = 402,
	ENUM_JSONPG_MtoC_WearResult	            = 403,
	ENUM_JSONPG_CtoM_Salon	                = 404,
	ENUM_JSONPG_MtoC_SalonResult	        = 405,
	ENUM_JSONPG_CtoM_SuitReward	            = 406,
	ENUM_JSONPG_MtoC_SuitRewardResult	    = 407,
	ENUM_JSONPG_CtoM_Upgrade	            = 408,
	ENUM_JSONPG_MtoC_UpgradeResult	        = 409,
	ENUM_JSONPG_CtoM_ClothesImage	        = 410,
	ENUM_JSONPG_MtoC_ClothesImageResult	    = 411,
	ENUM_JSONPG_CtoM_StorageUnlock	        = 412,
	ENUM_JSONPG_MtoC_StorageUnlockResult	= 413,
	ENUM_JSONPG_CtoM_StorageName	        = 414,
	ENUM_JSONPG_MtoC_StorageNameResult	    = 415,

	/// <summary>
	/// The schedule and scene features occupy the 500s; 506 onward is free within this hundred.
	/// </summary>
	ENUM_JSONPG_CtoM_MakeSchedules	        = 500,
	ENUM_JSONPG_MtoC_MakeSchedulesResult	= 501,
	ENUM_JSONPG_CtoM_EntryScene	            = 502,
	ENUM_JSONPG_MtoC_EntrySceneResult	    = 503,    
    ENUM_JSONPG_CtoM_FriendSupportCareers	      = 504,
	ENUM_JSONPG_MtoC_FriendSupportCareersResult	  = 505,

	ENUM_JSONPG_CtoM_ChangeTitle	        = 600,
	ENUM_JSONPG_MtoC_ChangeTitleResult	    = 601,
	
	/// <summary>
	/// The event and short message features occupy 700 to 705; DelShortMessage at 702 is a request
	/// kind, separate from RoleSync_DelShortMessage at 4078.
	/// </summary>
	ENUM_JSONPG_CtoM_TriggerEvent	        = 700,
	ENUM_JSONPG_MtoC_TriggerEventResult	    = 701,
	ENUM_JSONPG_CtoM_DelShortMessage		= 702, // 删除短信消息
	ENUM_JSONPG_MtoC_DelShortMessageResult	= 703,
	ENUM_JSONPG_CtoM_TriggerEventFlag	    = 704,
	ENUM_JSONPG_MtoC_TriggerEventFlagResult	= 705,

    /// <summary>
    /// The social features start at 800, and the pairs run evenly up to GetRecommendList at 816 and
    /// 817.
    /// </summary>
    ENUM_JSONPG_CtoM_SearchRoleID           = 800,
    ENUM_JSONPG_MtoC_SearchRoleIDResult     = 801,
    ENUM_JSONPG_CtoM_ApplyForSocial         = 802,
    ENUM_JSONPG_MtoC_ApplyForSocialResult   = 803,
    ENUM_JSONPG_CtoM_DeleteSocial           = 804,
    ENUM_JSONPG_MtoC_DeleteSocialResult     = 805,
    ENUM_JSONPG_CtoM_ExamineSocial          = 806,
    ENUM_JSONPG_MtoC_ExamineSocialResult    = 807,
    ENUM_JSONPG_CtoM_Visit                  = 808,
    ENUM_JSONPG_MtoC_VisitResult            = 809,
    ENUM_JSONPG_CtoM_VisitTopic             = 810,
    ENUM_JSONPG_MtoC_VisitTopicResult       = 811,
    ENUM_JSONPG_CtoM_ComeToVisitReward      = 812,
    ENUM_JSONPG_MtoC_ComeToVisitRewardResult= 813,
    ENUM_JSONPG_CtoM_ViewingTargetAwards    = 814,// 获取好友以及排行榜玩家发型数据
    ENUM_JSONPG_MtoC_ViewingTargetAwardsResult= 815,
    ENUM_JSONPG_CtoM_GetRecommendList       = 816,// 申请好友推荐列表
    ENUM_JSONPG_MtoC_GetRecommendListResult = 817,
    /// <summary>
    /// 818 has no request partner, so the next request, SocialShareReward, gets the odd code 819
    /// and its result the even 820. The one-greater rule still holds there, but the even-request
    /// rule does not.
    /// </summary>
    ENUM_JSONPG_MtoC_FriendRecommendData    = 818,// 返回好友推荐列表
    ENUM_JSONPG_CtoM_SocialShareReward      = 819,// 获取好友分享奖励
    ENUM_JSONPG_MtoC_SocialShareRewardResult= 820,
    
    /// <summary>
    /// The quest pairs use 900/901 and 904/905, leaving 902 and 903 unassigned.
    /// </summary>
    ENUM_JSONPG_CtoM_SetQuest	            = 900,
	ENUM_JSONPG_MtoC_SetQuestResult	        = 901,
	ENUM_JSONPG_CtoM_QuestDailyReward	    = 904,
	ENUM_JSONPG_MtoC_QuestDailyRewardResult	= 905,

    /// <summary>
    /// The store and payment features start at 1000. Even requests pair with odd results up to
    /// OpenSpecialTrader at 1020 and 1021.
    /// </summary>
    ENUM_JSONPG_CtoM_StoreBuy	            = 1000,
	ENUM_JSONPG_MtoC_StoreBuyResult	        = 1001,
	ENUM_JSONPG_CtoM_ItemMallBuy	        = 1002,
	ENUM_JSONPG_MtoC_ItemMallBuyResult	    = 1003,
	ENUM_JSONPG_CtoM_LimitedOnSell	        = 1004,
	ENUM_JSONPG_MtoC_LimitedOnSellResult	= 1005,
	ENUM_JSONPG_CtoM_GoodsStoreData	        = 1006, // 商人信息
	ENUM_JSONPG_MtoC_GoodsStoreDataResult	= 1007,
	ENUM_JSONPG_CtoM_GoodsStoreBuy	        = 1008, // 商人购买
	ENUM_JSONPG_MtoC_GoodsStoreBuyResult	= 1009,
	ENUM_JSONPG_CtoM_GoodsStoreRefresh	    = 1010, // 商人刷新
	ENUM_JSONPG_MtoC_GoodsStoreRefreshResult= 1011,
	ENUM_JSONPG_CtoM_PaymentDelivery	    = 1012,
	ENUM_JSONPG_MtoC_PaymentDeliveryResult	= 1013,
	ENUM_JSONPG_CtoM_StoreShoppingCart	    = 1014, // 购物车
	ENUM_JSONPG_MtoC_StoreShoppingCartResult= 1015,
	ENUM_JSONPG_CtoM_ChangeName	            = 1016,
	ENUM_JSONPG_MtoC_ChangeNameResult	    = 1017,
	ENUM_JSONPG_CtoM_ChangePortrait	        = 1018,
	ENUM_JSONPG_MtoC_ChangePortraitResult	= 1019,
	ENUM_JSONPG_CtoM_OpenSpecialTrader	    = 1020, // 特惠商人
	ENUM_JSONPG_MtoC_OpenSpecialTraderResult= 1021,
    /// <summary>
    /// 1022 has no request partner. As at 818, this shifts the parity, so from here every request
    /// in the store block is odd: GetFirstPayReward 1023 pairs with 1024, and so on up to 1043 and
    /// 1044.
    /// </summary>
    ENUM_JSONPG_MtoC_BuyMonthlyResult       = 1022, // 包月卡
    ENUM_JSONPG_CtoM_GetFirstPayReward      = 1023, // 囤货狂魔
    ENUM_JSONPG_MtoC_GetFirstPayRewardResult= 1024,
    ENUM_JSONPG_CtoM_CreatePayOrder         = 1025, // 创建支付单
    ENUM_JSONPG_MtoC_CreatePayOrderResult   = 1026,
    /// <summary>
    /// The CreatePayOrderFor variants at 1027 to 1036 and 1043 each have their own request and
    /// result pair. They differ from the base CreatePayOrder at 1025 only by the name suffix.
    /// </summary>
    ENUM_JSONPG_CtoM_CreatePayOrderForMeizu = 1027, // 创建支付单(魅族)
    ENUM_JSONPG_MtoC_CreatePayOrderForMeizuResult= 1028,
    ENUM_JSONPG_CtoM_CreatePayOrderForVivo  = 1029, // 创建支付单(Vivo)
    ENUM_JSONPG_MtoC_CreatePayOrderForVivoResult= 1030,
    ENUM_JSONPG_CtoM_CreatePayOrderForCoolpad = 1031, // 创建支付单(酷派)
    ENUM_JSONPG_MtoC_CreatePayOrderForCoolpadResult = 1032,
    ENUM_JSONPG_CtoM_CreatePayOrderForGioneeA = 1033, // 创建支付单(金立A)
    ENUM_JSONPG_MtoC_CreatePayOrderForGioneeAResult = 1034,
    ENUM_JSONPG_CtoM_CreatePayOrderForGioneeB = 1035, // 创建支付单(金立B)
    ENUM_JSONPG_MtoC_CreatePayOrderForGioneeBResult = 1036,
    ENUM_JSONPG_CtoM_PayForYsdk             = 1037,
    ENUM_JSONPG_MtoC_PayForYsdkResult       = 1038,
    /// <summary>
    /// The balance query at 1039 and 1040 keeps the shifted parity. LimtedStoreBuy at 1041 is
    /// spelled as it stands, and other names here must use the same spelling.
    /// </summary>
    ENUM_JSONPG_CtoM_GetBalanceForYsdk      = 1039,  // 查询余额(2.0)
    ENUM_JSONPG_MtoC_GetBalanceForYsdkResult= 1040,
    ENUM_JSONPG_CtoM_LimtedStoreBuy         = 1041,   // 兑换商店兑换item
    ENUM_JSONPG_MtoC_LimtedStoreBuyResult   = 1042,
    ENUM_JSONPG_CtoM_CreatePayOrderForUC    = 1043, // 创建支付单(UC)
    ENUM_JSONPG_MtoC_CreatePayOrderForUCResult= 1044,
 
    /// <summary>
    /// The notice features use the 1100s. Codes 1106 to 1109 are skipped between NoticeGame and
    /// NoticeExtendTimeLimit.
    /// </summary>
    ENUM_JSONPG_CtoM_SetNotice              = 1100,
    ENUM_JSONPG_MtoC_SetNoticeResult        = 1101,
    ENUM_JSONPG_CtoM_RunNotice              = 1102,
    ENUM_JSONPG_MtoC_RunNoticeResult        = 1103,
    ENUM_JSONPG_CtoM_NoticeGame             = 1104,
    ENUM_JSONPG_MtoC_NoticeGameResult       = 1105,
    ENUM_JSONPG_CtoM_NoticeExtendTimeLimit  = 1110,
    ENUM_JSONPG_MtoC_NoticeExtendTimeLimitResult=1111,
    ENUM_JSONPG_CtoM_GetNoticeInfo          = 1112,
    ENUM_JSONPG_MtoC_GetNoticeInfoResult    = 1113,
    ENUM_JSONPG_CtoM_TakeNotice             = 1114,
    ENUM_JSONPG_MtoC_TakeNoticeResult       = 1115,
    ENUM_JSONPG_CtoM_RefreshNoticeList      = 1116,
    ENUM_JSONPG_MtoC_RefreshNoticeListResult= 1117,
    ENUM_JSONPG_CtoM_RunMoreNotice          = 1118,  // 刷新暗恋面板（一键刷新）
    ENUM_JSONPG_MtoC_RunMoreNoticeResult    = 1119,  
    
    /// <summary>
    /// The reward features start at 1200 with even requests again, because the store block's odd
    /// run does not carry over into a new hundred.
    /// </summary>
    ENUM_JSONPG_CtoM_OpenRewardUI           = 1200,
    ENUM_JSONPG_MtoC_OpenRewardUIResult     = 1201,   
	ENUM_JSONPG_CtoM_ReceiveReward	        = 1202,  // 礼物消息奖励
	ENUM_JSONPG_MtoC_ReceiveRewardResult	= 1203,   
    ENUM_JSONPG_CtoM_SerialNumberReward     = 1204, // 礼包CD key
    ENUM_JSONPG_MtoC_SerialNumberRewardResult= 1205,
    ENUM_JSONPG_CtoM_AppraisedGameReward    = 1206, // 游戏评分有奖
    ENUM_JSONPG_MtoC_AppraisedGameRewardResult=1207,
	ENUM_JSONPG_CtoM_RequestClearance	    = 1208,
	ENUM_JSONPG_MtoC_RequestClearanceResult	= 1209,   
	ENUM_JSONPG_CtoM_ReturnClearance	    = 1210,
	ENUM_JSONPG_MtoC_ReturnClearanceResult	= 1211,    
	ENUM_JSONPG_CtoM_ProcClearance	        = 1212,
	ENUM_JSONPG_MtoC_ProcClearanceResult	= 1213, 
    /// <summary>
    /// The Clearance kinds at 1208 to 1215 and the Support kinds at 1216 to 1223 match member for
    /// member, 8 apart. For example, RequestClearance 1208 matches RequestSupport 1216, and
    /// CloseClearance 1214 matches CloseSupport 1222.
    /// </summary>
    ENUM_JSONPG_CtoM_CloseClearance	        = 1214,  // 关闭刷怪UI
	ENUM_JSONPG_MtoC_CloseClearanceResult	= 1215,

	ENUM_JSONPG_CtoM_RequestSupport         = 1216,  // 申请驰援
	ENUM_JSONPG_MtoC_RequestSupportResult	= 1217,   
	ENUM_JSONPG_CtoM_ReturnSupport	        = 1218,  // 返回驰援
	ENUM_JSONPG_MtoC_ReturnSupportResult	= 1219,    
	ENUM_JSONPG_CtoM_ProcSupport	        = 1220,
	ENUM_JSONPG_MtoC_ProcSupportResult	    = 1221,   
    ENUM_JSONPG_CtoM_CloseSupport	        = 1222,  // 关闭刷怪UI
	ENUM_JSONPG_MtoC_CloseSupportResult	    = 1223,
    ENUM_JSONPG_CtoM_IqiyiVipReward         = 1224, // 云巴接口消息
    ENUM_JSONPG_MtoC_IqiyiVipRewardResult   = 1225,
    ENUM_JSONPG_CtoM_DeleteRewardMessage    = 1226, // 删除奖励关闭UI
    ENUM_JSONPG_MtoC_DeleteRewardMessageResult=1227,
    /// <summary>
    /// 1228 and 1229 are skipped, so ProvideAP takes 1230 and 1231. The login-reward pair follows
    /// right after at 1232.
    /// </summary>
    ENUM_JSONPG_CtoM_ProvideAP	            = 1230, // 提供阴暗点
    ENUM_JSONPG_MtoC_ProvideAPResult	    = 1231,

    ENUM_JSONPG_CtoM_ReceiveActivityLoginReward     = 1232, // 周末登录活动
    ENUM_JSONPG_MtoC_ReceiveActivityLoginRewardResult=1233,

    /// <summary>
    /// The operational reward pairs take 1240 to 1243, and the VIP reward pair takes 1250 and 1251.
    /// Codes between them are unassigned.
    /// </summary>
    ENUM_JSONPG_CtoM_GetOperationalReward     = 1240, // 运营活动领取
    ENUM_JSONPG_MtoC_GetOperationalRewardResult=1241,
    ENUM_JSONPG_CtoM_GetOperationalRewardData   = 1242, // 运营活动已领取数据
    ENUM_JSONPG_MtoC_GetOperationalRewardDataResult=1243,
    
    ENUM_JSONPG_CtoM_GetVIPReward   = 1250,  // v豆购买界面
    ENUM_JSONPG_MtoC_GetVIPRewardResult=1251,

    /// <summary>
    /// The item features start at 1302, so 1300 and 1301 are free. The broadcast at 1306 is still a
    /// request kind with a result at 1307.
    /// </summary>
    ENUM_JSONPG_CtoM_UseItem	= 1302, // 使用道具
    ENUM_JSONPG_MtoC_UseItemResult= 1303,
    ENUM_JSONPG_CtoM_MixItem	= 1304, // 材料合成
    ENUM_JSONPG_MtoC_MixItemResult= 1305,
    ENUM_JSONPG_CtoM_ItemLotterRewardBroadcast	= 1306, // 材料合成广播
    ENUM_JSONPG_MtoC_ItemLotterRewardBroadcastResult= 1307,
    
    
    /// <summary>
    /// The close-up and picture pairs use 1400 to 1403. RoleSync_UpdateCloseUpData at 4086 is a
    /// separate code in the sync block.
    /// </summary>
    ENUM_JSONPG_CtoM_TriggerCloseUp     = 1400, // 服饰特写
    ENUM_JSONPG_MtoC_TriggerCloseUpResult= 1401,
    ENUM_JSONPG_CtoM_TakePictures	    = 1402, // 服饰拍照
    ENUM_JSONPG_MtoC_TakePicturesResult	= 1403,

    /// <summary>
    /// The registration and voting features use 1500 to 1515 with no gaps. Every request is even.
    /// </summary>
    ENUM_JSONPG_CtoM_Registration	= 1500, // 报名
    ENUM_JSONPG_MtoC_RegistrationResult	= 1501,
    ENUM_JSONPG_CtoM_Vote	= 1502, // 投票
    ENUM_JSONPG_MtoC_VoteResult	= 1503,
    ENUM_JSONPG_CtoM_VoteReward	= 1504, // 投票奖励领取
    ENUM_JSONPG_MtoC_VoteRewardResult	= 1505,
    ENUM_JSONPG_CtoM_GetMastersRanking	= 1506, // 获取选手列表
    ENUM_JSONPG_MtoC_GetMastersRankingResult	= 1507,
    ENUM_JSONPG_CtoM_GetMastersHistory	= 1508, // 获取历史最佳
    ENUM_JSONPG_MtoC_GetMastersHistoryResult	= 1509,
    ENUM_JSONPG_CtoM_GetMastersInfo	= 1510, // 获取选手情报
    ENUM_JSONPG_MtoC_GetMastersInfoResult	= 1511,
    ENUM_JSONPG_CtoM_MastersCanvassing = 1512, // 大赛拉票助力
    ENUM_JSONPG_MtoC_MastersCanvassingResult=1513,
    ENUM_JSONPG_CtoM_AskRank = 1514, // 查询排行
    ENUM_JSONPG_MtoC_AskRankResult = 1515,

    /// <summary>
    /// The fans features start at 1602, so 1600 and 1601 are unassigned. They run up to
    /// FansChargeReward at 1610 and 1611.
    /// </summary>
    ENUM_JSONPG_CtoM_GetFansInfo	= 1602, // 获取粉丝应援团情报
    ENUM_JSONPG_MtoC_GetFansInfoResult	= 1603,
    ENUM_JSONPG_CtoM_TakeFans	= 1604, // 领取粉丝
    ENUM_JSONPG_MtoC_TakeFansResult	= 1605,
    ENUM_JSONPG_CtoM_RefreshFansList	= 1606, // 刷新莉子粉丝
    ENUM_JSONPG_MtoC_RefreshFansListResult	= 1607,
    ENUM_JSONPG_CtoM_RunFans	= 1608, // 处理莉子粉丝
    ENUM_JSONPG_MtoC_RunFansResult	= 1609,
    ENUM_JSONPG_CtoM_FansChargeReward	= 1610, // 莉子粉丝充电奖励
    ENUM_JSONPG_MtoC_FansChargeRewardResult	= 1611,
    
    /// <summary>
    /// The explore, gift and topic pairs take 1700 to 1705. The achievement pairs at 1800 and the
    /// leaderboard pairs at 1900 follow the same layout.
    /// </summary>
    ENUM_JSONPG_CtoM_Explore	= 1700, // 探索请求
	ENUM_JSONPG_MtoC_ExploreResult	= 1701,
    ENUM_JSONPG_CtoM_Gift	= 1702, // 赠送礼品
	ENUM_JSONPG_MtoC_GiftResult	= 1703,  
    ENUM_JSONPG_CtoM_TopicAnswer = 1704, // 话题回应
    ENUM_JSONPG_MtoC_TopicAnswerResult =1705, 
    
    ENUM_JSONPG_CtoM_OpenAchievement = 1800, // 打开成就面板
    ENUM_JSONPG_MtoC_OpenAchievementResult = 1801,
    ENUM_JSONPG_CtoM_AchievementReward	= 1802, // 领取成就奖励请求
	ENUM_JSONPG_MtoC_AchievementRewardResult	= 1803,
    
    ENUM_JSONPG_CtoM_GetLeaderboard = 1900, // 获取排行榜数据
    ENUM_JSONPG_MtoC_GetLeaderboardResult = 1901,
    ENUM_JSONPG_CtoM_GetTargetAvatarData = 1902, // 获取他人数据
    ENUM_JSONPG_MtoC_GetTargetAvatarDataResult = 1903,

    /// <summary>
    /// The activity features use 2000 to 2021. The three broadcast-style requests (1306, 2014 and
    /// 2020) all follow the request and result pattern, not the RoleSync one.
    /// </summary>
    ENUM_JSONPG_CtoM_ActivityInfo       = 2000,
    ENUM_JSONPG_MtoC_ActivityInfoResult = 2001,
    ENUM_JSONPG_CtoM_ResetActivityPoint = 2002,
    ENUM_JSONPG_MtoC_ResetActivityPointResult = 2003,
    ENUM_JSONPG_CtoM_ActivityGameCheck  = 2004,
    ENUM_JSONPG_MtoC_ActivityGameCheckResult=2005,
    ENUM_JSONPG_CtoM_ActivityGameEvaluation  = 2006,
    ENUM_JSONPG_MtoC_ActivityGameEvaluationResult=2007,
    ENUM_JSONPG_CtoM_Lottery01          = 2008,   //立体抽奖
    ENUM_JSONPG_MtoC_Lottery01Result    = 2009,
    ENUM_JSONPG_CtoM_WheelInfo          = 2010,  // 幸运转盘信息
    ENUM_JSONPG_MtoC_WheelInfoResult    = 2011,
    ENUM_JSONPG_CtoM_WheelGame          = 2012,   // 幸运转盘游戏
    ENUM_JSONPG_MtoC_WheelGameResult    = 2013,
    ENUM_JSONPG_CtoM_WheelRewardBroadcast	= 2014, // 幸运转盘广播
    ENUM_JSONPG_MtoC_WheelRewardBroadcastResult= 2015,
    ENUM_JSONPG_CtoM_DrawingBoxInfo     = 2016,   //抽搭展示
    ENUM_JSONPG_MtoC_DrawingBoxInfoResult= 2017,
    ENUM_JSONPG_CtoM_DrawingBoxGame     = 2018,   //抽搭游戏
    ENUM_JSONPG_MtoC_DrawingBoxGameResult= 2019,
    ENUM_JSONPG_CtoM_DrawingBoxRewardBroadcast	= 2020, // 抽搭奖品广播
    ENUM_JSONPG_MtoC_DrawingBoxRewardBroadcastResult= 2021,

    
    /// <summary>
    /// In the battle block the Chinese comments sit on the result lines rather than on the
    /// requests. The pairing is still even request, odd result, from 2100 to 2109.
    /// </summary>
    ENUM_JSONPG_CtoM_BattleOpenUI = 2100,
    ENUM_JSONPG_MtoC_BattleOpenUIResult = 2101, // 对战主界面
    ENUM_JSONPG_CtoM_ResetTimes = 2102,
    ENUM_JSONPG_MtoC_ResetTimesResult = 2103, // 重置对战次数
    ENUM_JSONPG_CtoM_BattleSelectTarget = 2104,
    ENUM_JSONPG_MtoC_BattleSelectTargetResult  = 2105, // 选择好友
    ENUM_JSONPG_CtoM_BattlePlay = 2106,
    ENUM_JSONPG_MtoC_BattlePlayResult  = 2107, // 开始对战
    ENUM_JSONPG_CtoM_BattleRecord = 2108,
    ENUM_JSONPG_MtoC_BattleRecordResult  = 2109, // 对战记录

    /// <summary>
    /// The date features take 2200 to 2211. MissPunish at 2210 has a sync counterpart,
    /// RoleSync_MissPunish at 4131.
    /// </summary>
    ENUM_JSONPG_CtoM_DateEnter = 2200,
    ENUM_JSONPG_MtoC_DateEnterResult = 2201,
    ENUM_JSONPG_CtoM_DateInvitation = 2202,
    ENUM_JSONPG_MtoC_DateInvitationResult = 2203,
    ENUM_JSONPG_CtoM_DatePresent = 2204,
    ENUM_JSONPG_MtoC_DatePresentResult = 2205,
    ENUM_JSONPG_CtoM_DateDating = 2206,
    ENUM_JSONPG_MtoC_DateDatingResult = 2207,
    ENUM_JSONPG_CtoM_DateSettle = 2208,
    ENUM_JSONPG_MtoC_DateSettleResult = 2209,
    ENUM_JSONPG_CtoM_MissPunish = 2210,
    ENUM_JSONPG_MtoC_MissPunishResult  = 2211,
    
    /// <summary>
    /// The agency block pairs requests from 2300 to 2317. After that come three members with no
    /// request partner.
    /// </summary>
    ENUM_JSONPG_CtoM_JoinStarAgency	    = 2300, // 报名经纪公司
    ENUM_JSONPG_MtoC_JoinStarAgencyResult= 2301,
    ENUM_JSONPG_CtoM_LiftStarAgency	    = 2302, // 删除经纪公司
    ENUM_JSONPG_MtoC_LiftStarAgencyResult= 2303,
    ENUM_JSONPG_CtoM_ViewStarAgency	    = 2304, // 查看经纪公司培养
    ENUM_JSONPG_MtoC_ViewStarAgencyResult= 2305,
    ENUM_JSONPG_CtoM_StarAgencyInvest	    = 2306, // 进行该星探培养
    ENUM_JSONPG_MtoC_StarAgencyInvestResult= 2307, 
    ENUM_JSONPG_CtoM_GetCompeteReward       = 2308,// 获取万人尬场活动奖励
    ENUM_JSONPG_MtoC_GetCompeteRewardResult = 2309,
    ENUM_JSONPG_CtoM_GetSACompeteRankingData=2310,// 获取万人尬场活动排名数据
    ENUM_JSONPG_MtoC_GetSACompeteRankingDataResult=2311,
    ENUM_JSONPG_CtoM_GetRaisingData         = 2312,// 获取星探培养当前数据
    ENUM_JSONPG_MtoC_GetRaisingDataResult   = 2313,
    ENUM_JSONPG_CtoM_CompleteRaising        = 2314,// 完成统计数据
    ENUM_JSONPG_MtoC_CompleteRaisingResult  = 2315,
    ENUM_JSONPG_CtoM_UpDateRaising          = 2316,// 更新统计数据
    ENUM_JSONPG_MtoC_UpDateRaisingResult    = 2317,
    /// <summary>
    /// 2318, 2319 and 2320 are consecutive MtoC codes with no CtoM partners. Because of this, the
    /// block cannot be read as request and result pairs past 2317.
    /// </summary>
    ENUM_JSONPG_MtoC_CompeteRewardData      = 2318,// 每日尬场完成奖励
    ENUM_JSONPG_MtoC_RaisingData            = 2319,// 更新统计更新数据
    ENUM_JSONPG_MtoC_RankingData            = 2320,// 更新统计排行数据

    /// <summary>
    /// The furniture pairs take 2400 to 2407. The 2500s are skipped, and the grow pairs start at
    /// 2600.
    /// </summary>
    ENUM_JSONPG_CtoM_GetFurnitureData       = 2400, // 取得装饰数据
    ENUM_JSONPG_MtoC_GetFurnitureDataResult = 2401,
    ENUM_JSONPG_CtoM_ChangeFurniture        = 2402, // 更换家具
    ENUM_JSONPG_MtoC_ChangeFurnitureResult  = 2403,
    ENUM_JSONPG_CtoM_RemoveFurniture        = 2404, // 移除家具
    ENUM_JSONPG_MtoC_RemoveFurnitureResult  = 2405,
    ENUM_JSONPG_CtoM_FurnitureSuitReward    = 2406, // 家装套装奖励领取
    ENUM_JSONPG_MtoC_FurnitureSuitRewardResult =2407,
    
    ENUM_JSONPG_CtoM_GetGrowData            = 2600, // 获取育成数据
    ENUM_JSONPG_MtoC_GetGrowDataResult      = 2601,
    ENUM_JSONPG_CtoM_SignUpGrow             = 2602, // 育成数据报名
    ENUM_JSONPG_MtoC_SignUpGrowResult       = 2603,
    ENUM_JSONPG_CtoM_GrowReward             = 2604, // 育成数据进入最终选拔
    ENUM_JSONPG_MtoC_GrowRewardResult       = 2605,
    ENUM_JSONPG_CtoM_GetGrowRanking         = 2606, // 获取育成排行榜
    ENUM_JSONPG_MtoC_GetGrowRankingResult   = 2607,
    
    /// <summary>
    /// The craft, activity game and dye features take 2700, 2800 and 2900, each starting its own
    /// hundred. DyeHouseResult at 2903 is the highest code outside the sync block.
    /// </summary>
    ENUM_JSONPG_CtoM_Craft                  = 2700, // 制作
    ENUM_JSONPG_MtoC_CraftResult            = 2701,

    ENUM_JSONPG_CtoM_ActivityNpgReport      = 2800, // 游戏活动-效率
    ENUM_JSONPG_MtoC_ActivityNpgReportResult= 2801,
    ENUM_JSONPG_CtoM_ActivityNpgPlay        = 2802, // 游戏活动-游戏
    ENUM_JSONPG_MtoC_ActivityNpgPlayResult  = 2803,  

    ENUM_JSONPG_CtoM_DyeMake                = 2900, // 新建染色
    ENUM_JSONPG_MtoC_DyeMakeResult          = 2901,  
    ENUM_JSONPG_CtoM_DyeHouse               = 2902, // 染色屋
    ENUM_JSONPG_MtoC_DyeHouseResult         = 2903,  

	/// <summary>
	/// This marker shares the value 4000 with SetValueForInt below, which C# allows. Because of
	/// this, a switch cannot have case labels for both names, since that is a duplicate case. Also,
	/// ToString or Enum.GetName on 4000 may return either name.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_MinPacketID				    = 4000,

	/// <summary>
	/// Same value as MinPacketID. The first sync kind sits exactly on the lower bound of the block.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_SetValueForInt				= 4000, // 设置int值
	ENUM_JSONPG_MtoC_RoleSync_SetValueForUINT				= 4001, // 设置uint值
	/// <summary>
	/// Sync codes from 4000 to 4015 are listed one after another without gaps. The battle group at
	/// 4003 to 4008 breaks into the range, so ItemExchange falls at 4009.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_ClothesExchange				= 4002, // 透明度变化

    // 对战主界面
	ENUM_JSONPG_MtoC_RoleSync_ClearBattleTarget				= 4003, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateBattleTarget			= 4004,
	ENUM_JSONPG_MtoC_RoleSync_DelBattleTarget				= 4005,
    // 对战数据
	ENUM_JSONPG_MtoC_RoleSync_UpdateBattleData			    = 4006,
	ENUM_JSONPG_MtoC_RoleSync_UpdateBattleReport			= 4007,
    // 对战记录
	ENUM_JSONPG_MtoC_RoleSync_UpdateBattleRecord			= 4008,

    ENUM_JSONPG_MtoC_RoleSync_ItemExchange				= 4009, // item透明度变化
    
	/// <summary>
	/// The base role data through the furniture data take 4010 to 4015. The next group starts at
	/// 4020, leaving 4016 to 4019 free.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_BaseRoleData					= 4010, // 角色基础数据
	ENUM_JSONPG_MtoC_RoleSync_UpdateEntertain				= 4011, // 更新娱乐数据
	ENUM_JSONPG_MtoC_RoleSync_WearAbilityData				= 4012, // 穿戴更改
	ENUM_JSONPG_MtoC_RoleSync_SyncFinish					= 4013, // 数据完成
	ENUM_JSONPG_MtoC_RoleSync_SuitAbilityData				= 4014, // 套装更改
	ENUM_JSONPG_MtoC_RoleSync_FurnitureAbilityData				= 4015, // 家具套装更改
	
	// 装备衣橱
	ENUM_JSONPG_MtoC_RoleSync_ClearClothesData				= 4020, 
	/// <summary>
	/// Many sync groups use a Clear, Update, Del order on consecutive codes: clothes at 4020 to
	/// 4022, items at 4053 to 4055, quests at 4070 to 4072. The achievement group at 4023 and 4024
	/// has only Clear and Update.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_UpdateClothesData				= 4021,
	ENUM_JSONPG_MtoC_RoleSync_DelClothesData				= 4022, // 删除属性

	// 成就系统
	ENUM_JSONPG_MtoC_RoleSync_ClearAchievementData			= 4023, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateAchievementData			= 4024,

    // 排行榜信息
	ENUM_JSONPG_MtoC_RoleSync_ClearLeaderboard				= 4025, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateLeaderboardData			= 4026,
	ENUM_JSONPG_MtoC_RoleSync_UpdateTargetAvatarData		= 4027,

    // 服饰相关
	ENUM_JSONPG_MtoC_RoleSync_UpdateWearData			    = 4031,  // 沙龙/服饰保管处变化时候
	ENUM_JSONPG_MtoC_RoleSync_UpdateSalonData			    = 4033,
	ENUM_JSONPG_MtoC_RoleSync_UpdateOutfitData			    = 4034,
	ENUM_JSONPG_MtoC_RoleSync_UpdateClothesStorage		    = 4035,

    // 奖励菜单
	ENUM_JSONPG_MtoC_RoleSync_ClearRewardData				= 4040, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateRewardData				= 4041,
	ENUM_JSONPG_MtoC_RoleSync_DelRewardData					= 4042, // 删除属性
	/// <summary>
	/// DelApplyData sits at 4049, apart from the reward triplet at 4040 to 4042. Codes 4043 to 4048
	/// are free.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_DelApplyData                  = 4049, // 删除属性
	
	// 关系面板信息
	ENUM_JSONPG_MtoC_RoleSync_ClearSocialData				= 4050, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateSocialData				= 4051,
	ENUM_JSONPG_MtoC_RoleSync_DelFriendData					= 4052, // 删除属性
	
	// 道具系统
	ENUM_JSONPG_MtoC_RoleSync_ClearItemData				    = 4053, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateItemData				= 4054,
	ENUM_JSONPG_MtoC_RoleSync_DelItemData					= 4055,
	
	// 探索; 好感度
	ENUM_JSONPG_MtoC_RoleSync_ClearExploreData				= 4056, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateExploreData				= 4057,
	/// <summary>
	/// ClearFavorabilityData is grouped with the explore codes, but its Update partner is 4059, the
	/// first line under the next heading.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_ClearFavorabilityData			= 4058, 

    // 属性更新
	ENUM_JSONPG_MtoC_RoleSync_UpdateFavorabilityData		= 4059,
	/// <summary>
	/// The flag and record updates take 4060 to 4068 with no Clear or Del partners.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_UpdateEventFlag				= 4060,
	ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeFlag				= 4061,
	ENUM_JSONPG_MtoC_RoleSync_WorkFinishRecord				= 4062,
	ENUM_JSONPG_MtoC_RoleSync_NoticeFinishRecord			= 4063,
	ENUM_JSONPG_MtoC_RoleSync_NoticeBreachRecord			= 4064,
	ENUM_JSONPG_MtoC_RoleSync_UpdatePortraitFlag			= 4065,
	ENUM_JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag			= 4066,
	ENUM_JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag			= 4067,
	ENUM_JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag		= 4068,

    // 任务更新
	ENUM_JSONPG_MtoC_RoleSync_ClearQuestData				= 4070, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateQuestData				= 4071,
	ENUM_JSONPG_MtoC_RoleSync_DelQuestData					= 4072, 

    // 拜访奖励更新
	ENUM_JSONPG_MtoC_RoleSync_ClearAwardsData				= 4073, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateAwardsData				= 4074,
	ENUM_JSONPG_MtoC_RoleSync_DelAwardsData					= 4075, 

    // 短信更新
	ENUM_JSONPG_MtoC_RoleSync_ClearShortMessage				= 4076, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateShortMessage			= 4077,
	ENUM_JSONPG_MtoC_RoleSync_DelShortMessage				= 4078, 

    // 暗恋对象更新
	ENUM_JSONPG_MtoC_RoleSync_ClearNoticeData				= 4080, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData				= 4081,
	ENUM_JSONPG_MtoC_RoleSync_DelNoticeData					= 4082, 

    // 核选框服饰
	ENUM_JSONPG_MtoC_RoleSync_ClearCloseUpData				= 4085, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateCloseUpData				= 4086,
	ENUM_JSONPG_MtoC_RoleSync_DelCloseUpData				= 4087, 

    // 我要交往短信更新
	ENUM_JSONPG_MtoC_RoleSync_ClearOfflineMessage			= 4090, 
	ENUM_JSONPG_MtoC_RoleSync_UpdateOfflineMessage			= 4091,
	ENUM_JSONPG_MtoC_RoleSync_DelOfflineMessage				= 4092, 

	// 第二天同步
	ENUM_JSONPG_MtoC_RoleSync_ClearanceEvent				= 4093, // 肃正事件
    ENUM_JSONPG_MtoC_RoleSync_SupportEvent                  = 4094, // 驰援事件
    ENUM_JSONPG_MtoC_RoleSync_MastersVoter			        = 4095,// 投票
    ENUM_JSONPG_MtoC_RoleSync_MastersBallot			        = 4096,
	ENUM_JSONPG_MtoC_RoleSync_MastersRankingCommon	        = 4097,
    ENUM_JSONPG_MtoC_RoleSync_MastersRanking			    = 4098,
    ENUM_JSONPG_MtoC_RoleSync_UpdateFansData                = 4099,// 粉丝奖励

    // 商人
    ENUM_JSONPG_MtoC_RoleSync_UpdateGoodsStoreData          = 4100,
    
	// 大选，育成
	ENUM_JSONPG_MtoC_RoleSync_UpdateCompanyData          =4101,// 选秀，育成，星探状态推送

	// 服务器通知    
	ENUM_JSONPG_MtoC_RoleSync_Notify					    = 4110,
	/// <summary>
	/// The server notify members take 4110 to 4113, and the quest and date members follow at 4120,
	/// 4130 and 4131.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_LoginRewardInfo				= 4111,
	ENUM_JSONPG_MtoC_RoleSync_Broadcast				        = 4112,
	ENUM_JSONPG_MtoC_RoleSync_NotifyMessages				= 4113, // 跳马灯主动推送
    
    // 奖励功能
	ENUM_JSONPG_MtoC_RoleSync_QuestDailyCount  			    = 4120,
    
    // 约会
	ENUM_JSONPG_MtoC_RoleSync_DateData  			        = 4130,
	ENUM_JSONPG_MtoC_RoleSync_MissPunish  			        = 4131,
 
	// 其他
	ENUM_JSONPG_MtoC_RoleSync_ConnectionsFull		        = 4140, // 角色池连接满
	ENUM_JSONPG_MtoC_RoleSync_FurnitureData                 = 4150, //家具
	ENUM_JSONPG_MtoC_RoleSync_TargetAwards                  = 4151, //拜访

    //育成
	ENUM_JSONPG_MtoC_RoleSync_UpdateGrowData                = 4160, //更新育成
	ENUM_JSONPG_MtoC_RoleSync_DelGrowData                   = 4161, //删除育成
	ENUM_JSONPG_MtoC_RoleSync_GrowRankingCommon             = 4162,
	ENUM_JSONPG_MtoC_RoleSync_GrowRanking                   = 4163,
	ENUM_JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag           = 4164,// 服饰拍照，拍照次数标记
	/// <summary>
	/// BuyToWinResult has no RoleSync in its name, but its value 4165 lies between MinPacketID and
	/// MaxPacketID.
	/// </summary>
	ENUM_JSONPG_MtoC_BuyToWinResult         = 4165,

	/// <summary>
	/// The operational reward sync pair at 4170 and 4171 is separate from the request pairs at 1240
	/// to 1243.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_ClearOperationalRewardData                = 4170,
	ENUM_JSONPG_MtoC_RoleSync_UpdateOperationalRewardData               = 4171,

	// 个人最佳更新(包括工作和暗恋)
	ENUM_JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest   = 4180,
	ENUM_JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest = 4181,

	ENUM_JSONPG_MtoC_RoleSync_UpdateActivityNpgReport = 4190,

	/// <summary>
	/// 4195 is the highest sync value in use, so 4196 to 4298 are free below the upper bound.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_UpdateLimtedStoreData = 4195, //限定商店

    
	/// <summary>
	/// 4299 is the upper bound of the sync block, not a sync kind of its own. New sync members need
	/// values from 4000 to 4299, or they will fall outside the block its two bound members mark.
	/// </summary>
	ENUM_JSONPG_MtoC_RoleSync_MaxPacketID				    = 4299,
}
