/*
 * Compile-time constants shared across the game: storage-key strings, server and web-page IDs,
 * font names, avatar placement and scale per view, scene names, item and currency GUIDs, list
 * limits and patch settings. Every member is a const, so the compiler copies each value into the
 * code that uses it, and a changed value takes effect only where that code is rebuilt.
 * S_LimtedStore_Tmp reads DEF_LIMIT_STORE_ARRAY to decide how many store slots it parses from a
 * row.
 */
using ICSharpCode.SharpZipLib.Zip;

//遊戲中共用的參數


public class GameDefine
{
	//-----------------------------------------
	// 角色匯入網頁
	//-----------------------------------------
	public const string YSDK_LOGIN_TYPE = "ysdk_login_type";//騰訊 登入平台類型


	//-----------------------------------------
	// 版本參數
	//-----------------------------------------
	public const string	VERSION_SERVER_IP= "versionserverip";
	/// <summary>
	/// Like VERSION_SERVER_IP, this holds a key string, not an address or a port number. Where such
	/// a string is used as a lookup key, renaming the constant is harmless, but changing its text
	/// breaks access to values saved under the old text.
	/// </summary>
	public const string	VERSION_SERVER_PORT= "versionserverport";

    public const int AUDIT_TW_WORLDLISTID = 300;                                                          //審查服所使用的伺服器ID

    public const int AUDIT_CN_WORLDLISTID = 1200;                                                         //審查服所使用的伺服器ID

    public const int ZALRANEX_TEST_SERVER_ID = 399;

	//-----------------------------------------
	// 網頁網址
	//-----------------------------------------
	public const int		DEFAULT_WEBSITE_ADDRESS = 2800;							// 目前的預設網頁

    public const int        OFFICIAL_WEBSITE_ADDRESS = 2801;                        // 遊戲官方網頁

	//專有名詞
	public const string TRANDITIONAL_CHINESE_FONT = "dftr5";
	/// <summary>
	/// Pairs with TRANDITIONAL_CHINESE_FONT: the two strings name one font for each Chinese script.
	/// </summary>
	public const string SIMPLIFIED_CHINESE_FONT = "dfgbh5";

	//-----------------------------------------
	// 模型參數
	//-----------------------------------------
	public const float	DefaultAvatarPosition_X		= 0.6f;		// 預設值
	/// <summary>
	/// The default placement is X 0.6 and Y -1.66, with no Z or camera size of its own. This Y is
	/// the same as NormalPosition_Y.
	/// </summary>
	public const float	DefaultAvatarPosition_Y		= -1.66f;	

	/// <summary>
	/// Each view below groups an X/Y/Z position with a camera size. Z is 1 in every group, so the
	/// create-role, normal and wear-shoes views differ only in X, Y and camera size (0.4, 0.8 and
	/// 1.38).
	/// </summary>
	public const float  CreateRoleAvatarPosition_X  = 0.22f;	// 創角
	public const float  CreateRoleAvatarPosition_Y  = -2.3f;
	public const float  CreateRoleAvatarPosition_Z  = 1f;
	public const float	CreateRoleCameraSize		= 0.4f;
    public const float NormalAvatarPosition_X = 0.6f;		    // 正常全身
	public const float NormalAvatarPosition_Y = -2f;
	public const float NormalAvatarPosition_Z = 1f;
	public const float NormalCameraSize = 0.8f;
	public const float WearShoesAvatarPosition_X = 0.6f;	    // 換鞋
	public const float WearShoesAvatarPosition_Y = -1.47f;
	public const float WearShoesAvatarPosition_Z = 1f;
	public const float WearShoesCameraSize = 1.38f;

    /// <summary>
    /// Scales come in X/Y/Z triples with X equal to Y and Z fixed at 1, so each model is scaled
    /// evenly in the plane and not in depth: 3.5 for create-role, 2.5 for half body, 1.5 for normal
    /// and 1.1 for wear shoes.
    /// </summary>
    public const float CreateRoleAvatarScale_X = 3.5f;	        // 創角模型的大小
	public const float CreateRoleAvatarScale_Y = 3.5f;


	public const float CreateRoleAvatarScale_Z = 1f;
	public const float CreateRolePosition_Y = -5f;	            // 創角模型的位置
	/// <summary>
	/// A second create-role Y, 0.2 lower than CreateRolePosition_Y (-5.2 against -5).
	/// </summary>
	public const float CreateRolePosition_Y2 = -5.2f;	        // 創角模型的位置
	public const float HalfBodyAvatarScale_X = 2.5f;	        // 看小卡,情境的SD區的大小
	public const float HalfBodyAvatarScale_Y = 2.5f;
	public const float HalfBodyAvatarScale_Z = 1f;
	/// <summary>
	/// Larger scales go with lower Y: scale 1.5 at -1.66, 2.5 at -3.3 and 3.5 at -5.
	/// </summary>
	public const float HalfBodyPosition_Y = -3.3f;	            // 看小卡,情境的SD區

	public const float NormalAvatarScale_X = 1.5f;		        // 正常全身的模型大小 
	public const float NormalAvatarScale_Y = 1.5f;
	public const float NormalAvatarScale_Z = 1f;
	public const float NormalPosition_Y = -1.66f;	            // 正常全身模型的位置

	public const float WearShoesAvatarScale_X = 1.1f;	        // 換鞋
	public const float WearShoesAvatarScale_Y = 1.1f;
	public const float WearShoesAvatarScale_Z = 1f;
	public const float WearShoesPosition_Y = -0.99f;

	// 情境模型參數
	public const float DialogueAvatarPostionLeft_X = -0.7f;	    // 左方NPC座標
	public const float DialogueAvatarPostionLeft_Y = -1.9f;
	public const float DialogueAvatarPostionLeft_Z = 1f;
	/// <summary>
	/// The left, middle and right dialogue slots share Y -1.9 and Z 1 and sit symmetrically at X
	/// -0.7, 0 and 0.7.
	/// </summary>
	public const float DialogueAvatarPostionMiddle_X = 0f;	    // (中)旁白NPC座標
	public const float DialogueAvatarPostionMiddle_Y = -1.9f;
	public const float DialogueAvatarPostionMiddle_Z = 1f;
	public const float DialogueAvatarPostionRight_X = 0.7f;	    // 右方NPC座標
	public const float DialogueAvatarPostionRight_Y = -1.9f;
	public const float DialogueAvatarPostionRight_Z = 1f;
	public const float DialogueAvatarPostionCameraSize = 0.8f;

	//Idle情境模型參數
	public const float IdleAvatarPosition_X = -0.4f;	        // 角色座標(NPC與主角一致)
	public const float IdleAvatarPosition_Y = -4.4f;
	public const float IdleAvatarPosition_Z = 1f;
	/// <summary>
	/// A single uniform scale, unlike the X/Y/Z scale triples above.
	/// </summary>
	public const float IdleAvatarScale = 3f;	                // 角色縮放

	//-----------------------------------------
	// 常數
	//-----------------------------------------
	public const string DEF_PASS_ACCOUNT_TOKEN = "YOUR_PASS_ACCOUNT_TOKEN";
	/// <summary>
	/// Hours ahead of UTC.
	/// </summary>
	public const int		DEF_TAIWAN_TIME_ZONE			= 8;							// 台灣的時區

	//-----------------------------------------
	// 場景
	//-----------------------------------------
	public const string SCENE_STARDOM_LOGO		= "Star_Logo";
	/// <summary>
	/// Each scene constant holds the scene's name as a string, so renaming a scene means updating
	/// the value here too.
	/// </summary>
	public const string SCENE_STARDOM_EMPTY		= "Star_Empty";						// 空白，只是一個場景
	public const string SCENE_STARDOM_LOGIN		= "Star_Login";
    public const string SCENE_STARDOM_LOGINCN = "Star_LoginCN";
	public const string SCENE_STARDOM_MAIN		= "Star_Main";
	public const string SCENE_STARDOM_LEISUREMAP= "Star_LeisureMap";
	public const string SCENE_STARDOM_CLOSESYSTEM = "Star_CloseSystem";
	public const string SCENE_STARDOM_ANDROIDFIX = "Star_AndroidFix";
	

	// 其它
	public const int		DEF_FLAG_SIZE				= 32;		// int32的大小
	public const int		DEF_CONNECT_TIMEOUT			= 15000;	// 數值必須大於WAIT_FOR_CONNECT
	public const int		DEF_FIRST_AUTO_DISCONNECT_TIMES = 300;	// 亂入進入遊戲後，開始倒數自動斷線的時間
	public const int		MAX_ROLE_NAME				= 12;		// 角色名稱的最大值
	public const int		DEF_ARTIST_DATA_SELF		= 1;		// 藝人資料中，存取的是自身的Record Data

    //-----------------------
    // 道具GUID
    //-----------------------
    public const int DEF_ITEM_AP = -3;                                              // 體力
    /// <summary>
    /// Currencies use negative GUIDs (-3 AP, -2 money, -1 diamond), which keeps them apart from the
    /// positive item GUIDs that follow.
    /// </summary>
    public const int DEF_ITEM_MONEY = -2;                                           // 金錢
    public const int DEF_ITEM_DIAMOND = -1;                                         // 鑽石
    /// <summary>
    /// The item GUIDs are not contiguous: 1 to 5, 12 to 18, then 22, with 6 to 11 and 19 to 21
    /// absent. A loop over a numeric range would hit GUIDs that have no constant here.
    /// </summary>
    public const int DEF_ITEM_1 = 1;                                                // 時尚穿搭-道具1
    public const int DEF_ITEM_2 = 2;                                                // 時尚穿搭-道具1
    public const int DEF_ITEM_3 = 3;                                                // 時尚穿搭-道具1
    public const int DEF_ITEM_4 = 4;                                                // 時尚穿搭-道具1
    public const int DEF_ITEM_5 = 5;                                                // 時尚穿搭-道具1    
    public const int DEF_ITEM_12 = 12;                                              // 體力-12
    public const int DEF_ITEM_13 = 13;                                              // 體力-13
    public const int DEF_ITEM_14 = 14;                                              // 體力-14
    public const int DEF_ITEM_15 = 15;                                              // 體力-15
    public const int DEF_ITEM_16 = 16;                                              // 體力-16
    public const int DEF_ITEM_17 = 17;                                              // 體力-17
    public const int DEF_ITEM_18 = 18;                                              // 體力-18
    public const int DEF_ITEM_22 = 22;                                              // 體力-22

	// 道具
	public const int DEF_GOODS_STORE_STAR_AGENCY_GOODS = -1;						// 練習生商城項目
	public const int DEF_GOODS_STORE_STAR_AGENCY_COUNT = -2;						// 練習生商城剩餘數量

	//------------------
	// QuestType
	//------------------
	public const int DEF_QUEST_BUYCLOTHES = 110;	// (110)購買主題服裝時，新增'候補待播買主題服裝'


	//------------------
	// 簽到日系統(圓盤)
	//------------------
	public const int	DEF_LOGIN_REWARD_ROUND_DAY = 28;					// 一輪的天數
	public const int	DEF_LOGIN_REWARD_ROUND = 27;							// 循環中的幾個圓盤

	//------------------
	// 可循環簽到回饋
	//------------------
	public const int	DEF_LOGIN_REWARD_RECYCLE_BASE_DAY = 728;						// 基準日

	public const int		DEF_PACKET_COOLDOWN			= 1000;	// 下封包後的冷卻時間 0722修改

	// 店家
	public const string SHOP_TEMPITEM_ID			= "ShopTempItemID";												// 暫時儲存道具發票
	/// <summary>
	/// As with SHOP_TEMPITEM_ID, what matters is the string value, not the constant name. Where it
	/// serves as a storage key, editing the text makes anything saved under the old text
	/// unreachable.
	/// </summary>
	public const string SHOP_TEMPITEM_RECIPT		= "ShoeTempItemRecipt";											// 發票


	// 顏色設定:商店與任務獎勵皆使用這兩個Color
	// 顯示找不到藝人資料時，使用的顏色
	public const string SYSTEM_STRING_COLOR = "[464646]";															// 獎勵與製作舉牌時，使用的顏色
	/// <summary>
	/// Each colour is six hex digits for red, green and blue in square brackets. FF2D2D is mostly
	/// red, 009100 has only green, and 464646 is an even dark grey.
	/// </summary>
	public const string SYSTEM_RED_COLOR = "[FF2D2D]";																// 顯示紅色用的
	public const string SYSTEM_GREEN_COLOR = "[009100]";															// 顯示綠色用的

	// 排名
	public const int DEF_GAME_DB_ROLE_ID_RANGE	= 10000000;							// ROLE_ID+(ACCOUNT_ID*ACCOUNT_ID_RANGE)

	// 活動: 通告獎勵圓盤
	public const int ACTIVITY_WHEEL_CAR_COUNT = 12;                                 //轉盤格子總個數

	public const int ACTIVITY_WHEEL_FULL_TIMES = 20;                    //玩家可投放時間到20小時的上限

	public const int DEF_REQUEST_CLEARANCE_COUNT = 5;												// 吵架請求通關碼回傳筆數
	public const int DEF_REQUEST_SUPPORT_COUNT = 5;													// 吵架請求幫手回傳筆數
	public const int DEF_CLEARANCE_DEMAND = 3;														// 吵架發出提供通關碼的請求需求數
	public const int DEF_SUPPORT_DEMAND = 3;														// 吵架發出成為幫手的請求需求數

	public const int DEF_GIFT_WITH_NPC_ARRAY = 4;													// 贈禮跟NPC好感度的陣列數量
	public const int DEF_TOPIC_QUESTIONS_ARRAY = 4;													// 吵架的題目陣列數量

	public const int MAX_GOODS_STORE_LIST_LIMIT = 20;												// StarAgencyGetGoodsStoreList 回傳筆數

	public const int DEF_STAR_AGENCY_COMPANY_ID = 9;												// 經紀公司ID

	public const int MAX_NOTICE_LIST_LIMIT = 5;														// 取得公告列表回傳筆數

	public const int MAX_STAR_AGENCY_TAKE_NOTICE_COUNT = 1;											// 經紀公司一名練習生每天獲得獎勵次數

	public const int MAX_STAR_AGENCY_INVEST_COUNT = 1;												// 經紀公司一名練習生每天獲得獎勵次數

	public const int DEF_NOTICE_104801 = 104801;													// 旁白在這些公告需要兩秒

	public const float	SIMULATION_SERVER_TIME		= 0.75f;										// 毫秒為單位的時間，Simulation Server 以現在時間減去此參數算為回放所需的現在時間

	/// <summary>
	/// Field counts and save limits come in pairs: messages have 6 fields and 100 saved, person
	/// message titles have 6 fields and 1000 saved, and the block list has 4 fields and 30 saved.
	/// </summary>
	public const int DEF_MESSAGES_DATA_FIELDS_COUNT = 6;
	public const int MAX_MESSAGES_SAVE_COUNT = 100;													// 個人所留上限

	public const int DEF_PERSON_MESSAGES_TITLE_FIELDS_COUNT = 6;
	public const int MAX_PERSON_MESSAGES_TITLE_SAVE_COUNT = 1000;									// 個人所留上限

	public const int DEF_BLACKLIST_FIELDS_COUNT = 4;
	public const int MAX_BLACKLIST_SAVE_COUNT = 30;													// 封鎖名單

	public const int NEW_SHARED_TITLE_LEVEL = 7;													// 含賣點吵架的第一個名稱的等級
	public const string DEF_ACCPET_AUTHORIZE = "AcceptStardomMobileAuthorize";

	//-----------------------------------------
	// Patch
	//-----------------------------------------
	public const string RESOURCE_PATCH_DONE = "ResourcePatchDone";
    /// <summary>
    /// Because this is a const false, any branch that tests it is decided at compile time.
    /// Level-based patching therefore stays off until the value is changed and the code is rebuilt.
    /// </summary>
    public const bool USE_PATCH_BY_LEVEL = false;
    public const string FULL_PATCH_LEVEL_LIMIT = "FullPatchLevel";
    /// <summary>
    /// FULL_PATCH_LEVEL is the number 2, while FULL_PATCH_LEVEL_LIMIT and FULL_PATCH_FLAG are key
    /// strings; the three names look alike but hold different kinds of value.
    /// </summary>
    public const int FULL_PATCH_LEVEL = 2;
    public const string FULL_PATCH_FLAG = "FullPatchFlag";
	
    //亂入
    public const int MAX_FANS_LIST_LIMIT = 5; //粉絲資料中女粉絲與男粉絲最大值

    //首次儲值雙倍獎勵小卡XXX
    public const int FIRSTPAY_REWARD_BEGINID = 2701;
    public const int FIRSTPAY_REWARD_COUNT  = 2702;

    //需跟開發team retest的獨白GUID數量
    public const int TIP_NO_MIN = 1601;
    /// <summary>
    /// Together with TIP_NO_MIN this bounds GUIDs 1601 to 1640, which is 40 GUIDs when both ends
    /// are included.
    /// </summary>
    public const int TIP_NO_MAX = 1640;
    //服裝名稱的最低限制
    public const int MIN_CLOTHES_STORAGE_NAME_SIZE = 4;

    //創角後踩點
    public const int OR_CREATE_ROLE_DEPOSIT_DAY = 3001;

	//Limtit 商店上架格數
	public const int DEF_LIMIT_STORE_ARRAY = 8;

	// iqiyi 運營活動情境ID
	public const int SCENE_IQIYI_VIP = 310;

	// iqiyi 整開心福利條件ID
	public const int DEF_REWARD_IQIYI_VIP_DAILY_1						= 3296;
	public const int DEF_REWARD_IQIYI_VIP_DAILY_2						= 3297;

	public const string ARTISTPORTRAIT_HEAD = "Npc_Normal_";	// 主角的藝人圖的檔名一律為,Npc_Normal_ + ArtistGUID, 特殊的例外如Npc_Normal_10100041
	/// <summary>
	/// Example: ArtistGUID 10100041 gives the file name closeup_10100041.
	/// </summary>
	public const string CLOSEUP_HEAD = "closeup_";				// 主角的小卡圖的檔名一律為,closeup_ + ArtistGUID,
}
