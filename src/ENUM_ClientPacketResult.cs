/*
 * Defines one int-backed enum of result codes: three negative values and zero for general states,
 * then feature groups whose members each carry an explicit five- or six-digit value. The numbers
 * matter, not the order of declaration, because every member states its value. An int cast to this
 * type maps to the member with that value, and a number with no member still casts but has no
 * name. In most groups a base ending in 00 marks the operation and the last two digits mark the
 * outcome, and some groups use the 00 slot itself for a success-style member.
 */
using UnityEngine;

/// <summary>
/// No base type is given, so the members are int, and the span from -999 to 290310 fits. Every
/// member states its value, so moving or inserting a declaration never renumbers another. Numbers
/// with no member, such as 125103, still cast without error; Enum.IsDefined returns false for them
/// and ToString gives the bare digits.
/// </summary>
public enum ENUM_ClientPacketResult
{
	/// <summary>
	/// The three negative members stand apart from the feature codes, which are all positive, so a
	/// test for a value below zero picks out only these. They run -999, -998 and -997 in steps of
	/// one.
	/// </summary>
	ENUM_ClientPacketResult_SessionLose     = -999,
	ENUM_ClientPacketResult_CheckLockTimer  = -998,
	ENUM_ClientPacketResult_SystemDisable   = -997,
	/// <summary>
	/// Zero is default(ENUM_ClientPacketResult), so a field of this type that was never assigned,
	/// or a zeroed value cast to it, reads as Success rather than as any failure.
	/// </summary>
	ENUM_ClientPacketResult_Success         = 0,

	//BASE
	ENUM_AccountRoleDataResult_AssignFail   = 10101,

	/// <summary>
	/// The operation base here is 13100, and outcomes 1 to 4 give 13101 to 13104. The 13501 member
	/// below shares the 13 prefix but has a different hundreds step, so it belongs to a separate
	/// operation.
	/// </summary>
	ENUM_SendMessageResult_TypeError		= 13101,	//数据错误
	ENUM_SendMessageResult_CountLimit		= 13102,	//次数超过上限
	ENUM_SendMessageResult_TargetError		= 13103,	//目标数据错误
	ENUM_SendMessageResult_ServerBusy		= 13104,	//服务器忙

	ENUM_PreviousMessageResult_TypeError	= 13501,	//数据错误

	//LOGIN
	ENUM_LoginResult_ServerShutdown			= 21101,	//服务器停机
	/// <summary>
	/// Login outcomes run without gaps from 21101 to 21117, so a range test from 21101 to 21117
	/// inclusive matches exactly the login members, and 21118 is the next free number in this run.
	/// </summary>
	ENUM_LoginResult_RoleLoading			= 21102,	//角色数据加载中
	ENUM_LoginResult_DoubleFail				= 21103,	//角色无法鉴定
	ENUM_LoginResult_LoadFail				= 21104,	//角色数据加载失败
	ENUM_LoginResult_GetFail				= 21105,	//获取角色数据失败
	ENUM_LoginResult_ConnectionsFull		= 21106,	//服务器连接数已满
	/// <summary>
	/// RoleLock at 21107 and ChatLock at 21116 carry the same note but different numbers, so they
	/// never compare equal, and code reacting to that notice has to test for both values.
	/// </summary>
	ENUM_LoginResult_RoleLock				= 21107,	//禁言和封号提醒
	/// <summary>
	/// A received 21108 cast to this enum gives this member, and casting the member back to int
	/// gives 21108 again. The round trip holds only while the number stays unchanged.
	/// </summary>
	ENUM_LoginResult_PasswordError			= 21108,	//密码错误
	ENUM_LoginResult_CreateFail				= 21109,	//账户创建失败
	ENUM_LoginResult_AppVersionTooOld		= 21110,	//App版本太旧
	ENUM_LoginResult_AppVersionTooNew		= 21111,	//App版本太新
	/// <summary>
	/// The AppVersion and PatchVersion outcomes come in pairs, too old then too new: 21110 and
	/// 21111, then 21112 and 21113.
	/// </summary>
	ENUM_LoginResult_PatchVersionTooOld		= 21112,	//资源版本太旧
	ENUM_LoginResult_PatchVersionTooNew		= 21113,	//资源版本太新
	ENUM_LoginResult_AuthError				= 21114,	//授权验证失败
	ENUM_LoginResult_AuthErrorNotice		= 21115,	//授权验证失败(封禁提示)
	ENUM_LoginResult_ChatLock				= 21116,	//禁言和封号提醒
	ENUM_LoginResult_ChatUnlock				= 21117,	//解除禁言和封号提醒

	//CREATEROLE
	ENUM_CreateRoleResult_AccountError      = 22101,	//账户数据异常
	ENUM_CreateRoleResult_Empty             = 22102,	//不能为空
	/// <summary>
	/// Create-role and the change-name group at 101701 both have empty, over-length and
	/// occupied-name outcomes, but under different numbers. Empty is 22102 here and 101703 there,
	/// so a handler keyed on one group's values does not match the other group.
	/// </summary>
	ENUM_CreateRoleResult_OverLength		= 22103,	//长度超过限定
	ENUM_CreateRoleResult_Occupancy         = 22104,	//名称被占用
	ENUM_CreateRoleResult_DbError           = 22105,	//数据库异常
	/// <summary>
	/// The create-role group ends at 22106, and the next group in this area starts at 22301, so no
	/// member takes the numbers between them.
	/// </summary>
	ENUM_CreateRoleResult_FUll              = 22106,	//角色创建已满

	//ENTERTAIN
	ENUM_EntertainResult_Fail				= 22301,	// 失败
	ENUM_EntertainResult_NotFind			= 22302,
	ENUM_EntertainResult_Self				= 22303,	// 自己进入自己的房间
	ENUM_EntertainResult_Draw				= 22304,	// 摇奖进入房间失败

	//GM
	ENUM_GMCommandResult_Fail				= 22901,	//GM命令执行失败
	ENUM_GMCommandResult_KeyError			= 22902,	//命令Key不正确

	// ResetGifts
	ENUM_ResetGiftsResult_Fail				= 24101,	//重置失败
	/// <summary>
	/// No single code stands for a diamond shortage. Each group has its own LackOfDiamond member,
	/// 24102 here and 24302 for BuySavvyExp, so a general low-diamond check has to list each
	/// group's value.
	/// </summary>
	ENUM_ResetGiftsResult_LackOfDiamond		= 24102,	//钻石不足

	//BUUSAVVYEXP
	ENUM_BuySavvyExpResult_Fail				= 24301,	//购买失败
	ENUM_BuySavvyExpResult_LackOfDiamond	= 24302,	//钻石不足
	ENUM_BuySavvyExpResult_CostDiamond		= 24303,	//购买花费错误
	/// <summary>
	/// The groups at 24101, 24301 and 24501 are 200 apart, the spacing that most operations in this
	/// enum use between their bases.
	/// </summary>
	ENUM_BuySavvyExpResult_Top				= 24304,	//经验池满，经验不增加

	//5.7I_CG_continuous
	ENUM_CGMemoriesUnlockResult_DbfError	= 24501,	//数据库表缺失
	ENUM_CGMemoriesUnlockResult_Unlocked	= 24502,	//已解锁
	ENUM_CGMemoriesUnlockResult_LackOfDiamond = 24503,	//钻石不足

	//WEAR
	ENUM_WearResult_ClothesStorageResult_Fail					= 40101,	//解锁失败
	/// <summary>
	/// Clothes-storage members sit under the 40101, 41301 and 41501 bases. All three sets carry the
	/// WearResult prefix, but the prefix does not put them in one number range with the 40301 wear
	/// outcomes.
	/// </summary>
	ENUM_WearResult_ClothesStorageResult_LackOfMoney			= 40102,	//金币不足
	ENUM_WearResult_ClothesStorageResult_Lock					= 40103,	//未解锁

	ENUM_WearResult_Fail										= 40301,	//失败
	ENUM_WearResult_NotFind										= 40302,	//找不到
	ENUM_WearResult_Sex											= 40303,	//性别不符
	ENUM_WearResult_Level										= 40304,	//等级不足
	ENUM_WearResult_Incompatible								= 40305,	//不兼容
	ENUM_WearResult_NotWhole									= 40306,	//不完整

	/// <summary>
	/// The masters variants reuse the 40301 base with outcomes from 11 upward. Adding 10 maps Fail
	/// through Incompatible, so 40303 Sex becomes 40313. 40316 has no plain counterpart, and the
	/// masters NotWhole lands on 40317, not 40316.
	/// </summary>
	ENUM_WearResult_FailForMasters								= 40311,	//失败(大师)
	ENUM_WearResult_NotFindForMasters							= 40312,	//找不到(大师)
	ENUM_WearResult_SexForMasters								= 40313,	//性别不符(大师)
	ENUM_WearResult_LevelForMasters								= 40314,	//等级不足(大师)
	ENUM_WearResult_IncompatibleForMasters						= 40315,	//不兼容(大师)
	ENUM_WearResult_NotFindEffectForMasters						= 40316,	//效果找不到(大师)
	ENUM_WearResult_NotWholeMasters								= 40317,	//不完整(大师)

	//SALON
	ENUM_SalonResult_Fail										= 40501,	//失败
	ENUM_SalonResult_NotFind									= 40502,	//找不到
	ENUM_SalonResult_Sex										= 40503,	//性别不符
	ENUM_SalonResult_Level										= 40504,	//等级不足
	ENUM_SalonResult_LackOfMoney								= 40505,	//金币不足
	/// <summary>
	/// Salon gives each currency its own lack and cost-error pair, money at 40505 and 40506 and
	/// diamonds at 40508 and 40509, with the salon-level outcome at 40507 between them.
	/// </summary>
	ENUM_SalonResult_CostMoneyError								= 40506,	//花费金币错误
	ENUM_SalonResult_SalonLevel									= 40507,	//沙龙等级不足
	ENUM_SalonResult_LackOfDiamond								= 40508,	//钻石不足
	ENUM_SalonResult_CostDiamondError							= 40509,	//花费钻石错误
	ENUM_SalonResult_SalonError									= 40510,	//外服沙龙解锁失败

	ENUM_SuitRewardResult_Fail									= 40701,	//失败
	ENUM_SuitRewardResult_NotFind								= 40702,	//没有找到
	/// <summary>
	/// SuitReward at 40701 is 200 above the salon base of 40501. The headings are only comments and
	/// play no part in grouping the values.
	/// </summary>
	ENUM_SuitRewardResult_Rewarded								= 40703,	//已升级

	//UPGRADE
	ENUM_UpgradeResult_Fail										= 40901,	//升级失败
	ENUM_UpgradeResult_LackOfMoney								= 40902,	//金币不足
	/// <summary>
	/// Upgrade pairs each resource's shortage with its cost mismatch two offsets later: money at
	/// 40902 and 40904, items at 40903 and 40905.
	/// </summary>
	ENUM_UpgradeResult_LackOfItem								= 40903,	//衣服不足
	ENUM_UpgradeResult_CostMoneyError							= 40904,	//花费的金币错误
	ENUM_UpgradeResult_CostItemError							= 40905,	//花费的衣服错误

	//CLOTHESSTORAGEUNLOCK
	ENUM_WearResult_StorageUnlockResult_Fail					= 41301,	//解锁失败
	ENUM_WearResult_StorageUnlockResult_CostDiamondError		= 41302,	//花费钻石错误
	/// <summary>
	/// The storage-unlock members name diamonds, while the 40101 storage members name money. The
	/// two sets are separate ranges even though both concern storage.
	/// </summary>
	ENUM_WearResult_StorageUnlockResult_LackOfDiamond			= 41303,	//钻石不足


	//CLOTHESSTORAGEName
	ENUM_WearResult_StorageNameResult_Fail						= 41501,	//重命名失败
	ENUM_WearResult_StorageNameResult_NameError					= 41502,	//名称错误
	/// <summary>
	/// Lock here is 41503, and the 40101 storage group has its own Lock at 40103. The two values
	/// differ and never match each other.
	/// </summary>
	ENUM_WearResult_StorageNameResult_Lock						= 41503,	//未解锁

	//MAKESCHEDULES
	ENUM_MakeSchedulesResult_Fail                               = 50101,
	ENUM_MakeSchedulesResult_DbfError							= 50102,	//表格错误
	ENUM_MakeSchedulesResult_LackOfAP                           = 50103,	//AP不足
	/// <summary>
	/// Offsets 03 to 06 each name one shortage, of AP, money, diamonds and ability, in steps of
	/// one. The item shortage sits apart at 50110, after the schedule-specific outcomes.
	/// </summary>
	ENUM_MakeSchedulesResult_LackOfMoney                           = 50104,	//金币不足
	ENUM_MakeSchedulesResult_LackOfDiamond                      = 50105,	//钻石不足
	ENUM_MakeSchedulesResult_LackOfAbility                      = 50106,	//当前技能不足
	ENUM_MakeSchedulesResult_LackOfWageFinishCount              = 50107,
	ENUM_MakeSchedulesResult_Uninitiated						= 50108,	//没有可以执行的任务
	/// <summary>
	/// ClearanceLock also appears at 110307 and 111505, and the battle groups use Clearing members.
	/// Each is a separate number, so handling this state in every feature needs all of them.
	/// </summary>
	ENUM_MakeSchedulesResult_ClearanceLock						= 50109,	//清除禁令
	ENUM_MakeSchedulesResult_LackOfItenm						= 50110,	//道具不足
	ENUM_MakeSchedulesResult_TimesError							= 50111,	//加速次数超出上限

	//ENTERSCENE
	ENUM_EntrySceneResult_Fail									= 50301,	//失败
	ENUM_EntrySceneResult_DbfError								= 50302,	//表格错误
	ENUM_EntrySceneResult_LackOfLevel							= 50303,	//当前等级不足
	/// <summary>
	/// EntryScene and Explore both have LackOfLevel and EventFlag members, at 50303 and 50304 and
	/// at 170103 and 170105. Their offsets differ between the two groups, so the last two digits
	/// alone cannot match them.
	/// </summary>
	ENUM_EntrySceneResult_EventFlag								= 50304,	//无法进入场景

	//SUPPORTCAREERS
	ENUM_FriendSupportCareersResult_NotFind						= 50501,	//好友不存在
	ENUM_FriendSupportCareersResul_LackOfDiamond              	= 50502,	//钻石不足

	//CHANGETITLE
	ENUM_ChangeTitleResult_Fail                                 = 60101,

	//TRIGGEREVENT
	ENUM_TriggerEventResult_Fail                                = 70101,
	/// <summary>
	/// TriggerEvent outcomes 70103 to 70111 each name one condition, one per step, so the exact
	/// number shows which condition was not met.
	/// </summary>
	ENUM_TriggerEventResult_HasTriggered                        = 70102,
	ENUM_TriggerEventResult_LevelError                          = 70103,	//等级不匹配
	ENUM_TriggerEventResult_QuestError                          = 70104,	//目标任务ID不匹配
	ENUM_TriggerEventResult_SceneError                          = 70105,	//场景不匹配
	ENUM_TriggerEventResult_AbilityError                        = 70106,	//技能不匹配
	ENUM_TriggerEventResult_FlagError                           = 70107,	//旗标不匹配
	ENUM_TriggerEventResult_FavorabilityError                   = 70108,	//好感度不匹配
	ENUM_TriggerEventResult_RealDateError                       = 70109,	//真实日期错误
	ENUM_TriggerEventResult_ClothesError                        = 70110,	//服饰错误
	ENUM_TriggerEventResult_ItemError                        	= 70111,	//道具错误

	//DelShortMessage
	ENUM_DelShortMessageResult_Fail					            = 70301,	//删除短消息失败

	//TRIGGEREVENTFLAG
	ENUM_TriggerEventFlagResult_Fail                            = 70501,
	/// <summary>
	/// TriggerEventFlag at 70501 repeats the Fail and HasTriggered pair of the 70101 group, and
	/// TriggerCloseUp at 140101 repeats it again, each under its own numbers.
	/// </summary>
	ENUM_TriggerEventFlagResult_HasTriggered                    = 70502,

	//SEARCH
	ENUM_SearchRoleIDResult_NoPlayer					        = 80101,	//没有该玩家

	//SOCIAL
	ENUM_ApplyForSocialResult_Success                           = 80300,
	/// <summary>
	/// ApplyForSocial puts its success at the base itself, 80300. DeleteSocial at 80500, StoreBuy
	/// at 100100 and Registration at 150100 do the same, and in each of these groups the first
	/// failure is at 01.
	/// </summary>
	ENUM_ApplyForSocialResult_NoPlayer                          = 80301,	//没有该玩家
	ENUM_ApplyForSocialResult_OwnerFull                         = 80302,	//当前人数达到最大
	ENUM_ApplyForSocialResult_TargetFull                        = 80303,	//目标人数达到最大
	ENUM_ApplyForSocialResult_Oneself                           = 80304,	//不能申请自己
	ENUM_ApplyForSocialResult_Apply                             = 80305,	//已经申请过该对象
	ENUM_ApplyForSocialResult_Friend                            = 80306,	//已经是该玩家好友
	ENUM_ApplyForSocialResult_Applyed                           = 80307,	//已经被对方申请(对方又申请会变成好友)

	ENUM_DeleteSocialResult_Success                             = 80500,
	/// <summary>
	/// ApplyForSocial, DeleteSocial and ExamineSocial each have NoPlayer at offset 01 of their own
	/// base: 80301, 80501 and 80701. VisitResult and ComeToVisitReward continue that with 80901 and
	/// 81301.
	/// </summary>
	ENUM_DeleteSocialResult_NoPlayer                            = 80501,	//没有该玩家

	ENUM_ExamineSocialResult_NoPlayer                           = 80701,	//没有该玩家
	ENUM_ExamineSocialResult_OwnerFull                          = 80702,	//当前人数达到最大

	//VISIT
	ENUM_VisitResult_NoPlayer						            = 80901,	//没有该玩家

	//VISITTOPIC
	ENUM_VisitTopicResult_Fail                                  = 81101,	//回话失败
	ENUM_VisitTopicResult_OverCount                             = 81102,	//回话次数已达上限

	//COMETOVISITREWARD
	ENUM_ComeToVisitRewardResult_NoPlayer				        = 81301,	//没有该玩家

	//SETQUEST
	ENUM_SetQuestResult_Fail                                    = 90101,
	ENUM_SetQuestResult_DbfError                                = 90102,
	ENUM_SetQuestResult_LackOfLeve                              = 90103,
	ENUM_SetQuestResult_Missed                                  = 90104,
	ENUM_SetQuestResult_Complete						        = 90105,
	ENUM_SetQuestResult_Unfulfilled                             = 90106,
	ENUM_SetQuestResult_OverCount                               = 90107,

	//QUESTDAILYREWARD
	ENUM_QuestDailyRewardResult_DbfError                        = 90501,
	ENUM_QuestDailyRewardResult_ConditionError                  = 90502,
	ENUM_QuestDailyRewardResult_Dirty                           = 90503,

	//STORE
	ENUM_StoreBuyResultSuccess                                  = 100100,
	/// <summary>
	/// From the store groups on, values have six digits. The leading digits mark the area and the
	/// last four give the base and outcome, so 100101 is base 100100 plus outcome 1.
	/// </summary>
	ENUM_StoreBuyResult_Fail                                    = 100101,
	ENUM_StoreBuyResult_DbfError                                = 100102,
	ENUM_StoreBuyResult_LackOfDiamond                           = 100103,
	ENUM_StoreBuyResult_LackOfMoney                             = 100104,
	ENUM_StoreBuyResult_OverOfClothes					        = 100105,
	ENUM_StoreBuyResult_SexDiscrepancies						= 100106,
	ENUM_StoreBuyResult_LevelDiscrepancies						= 100107,
	ENUM_StoreBuyResult_GiveFail								= 100108,


	//SHOPPINGMALL
	ENUM_ItemMallBuyResultSuccess								= 100300,
	ENUM_ItemMallBuyResult_Fail									= 100301,
	ENUM_ItemMallBuyResult_DbfError								= 100302,
	ENUM_ItemMallBuyResult_LackOfDiamond						= 100303,
	ENUM_ItemMallBuyResult_LackOfMoney							= 100304,
	ENUM_ItemMallBuyResult_OverOfDiamond						= 100305,
	ENUM_ItemMallBuyResult_OverOfMoney							= 100306,
	/// <summary>
	/// ItemMallBuy and LimitedOnSell list the same outcomes in the same order from 01 to 08, Fail
	/// through PaymentError. 100303 and 100503 are both LackOfDiamond, 200 apart, and the two
	/// groups diverge only after offset 08.
	/// </summary>
	ENUM_ItemMallBuyResult_OverOfItem							= 100307,
	ENUM_ItemMallBuyResult_PaymentError							= 100308,
	ENUM_ItemMallBuyResult_HireStylistFail					= 100309,		//雇佣造型师失败
	ENUM_ItemMallBuyResult_SalonLevelUpFail					    = 100310,		//沙龙升级失败
	ENUM_ItemMallBuyResult_BuyApCountFail					    = 100311,		//AP购买次数频繁失败

	//LIMITEDONSELL
	ENUM_LimitedOnSellResult_Success							= 100500,
	ENUM_LimitedOnSellResult_Fail								= 100501,
	ENUM_LimitedOnSellResult_DbfError							= 100502,
	ENUM_LimitedOnSellResult_LackOfDiamond						= 100503,
	ENUM_LimitedOnSellResult_LackOfMoney						= 100504,
	ENUM_LimitedOnSellResult_OverOfDiamond						= 100505,
	ENUM_LimitedOnSellResult_OverOfMoney						= 100506,
	ENUM_LimitedOnSellResult_OverOfItem							= 100507,
	ENUM_LimitedOnSellResult_PaymentError						= 100508,
	ENUM_LimitedOnSellResult_TimesError							= 100509,
	ENUM_LimitedOnSellResult_DateError_1						= 100510, //在设置时间前
	ENUM_LimitedOnSellResult_DateError_2						= 100511, //超过时间范围

	//GOODSSTOREDATA
	ENUM_GoodsStoreDataResult_DbfError							= 100701,
	ENUM_GoodsStoreDataResult_DataError							= 100702,

	//GOODSSTOREBUY
	ENUM_GoodsStoreBuyResult_DbfError							= 100901,
	ENUM_GoodsStoreBuyResult_ListError							= 100902,	//目标列表为空
	ENUM_GoodsStoreBuyResult_SoldOut							= 100903,	//物品已卖完
	ENUM_GoodsStoreBuyResult_IndexError							= 100904,	//索引失败
	ENUM_GoodsStoreBuyResult_CostError							= 100905,	//花费错误
	ENUM_GoodsStoreBuyResult_LackOfDiamond						= 100906,	//钻石不足
	ENUM_GoodsStoreBuyResult_LackOfMoney						= 100907,	//金币不足
	ENUM_GoodsStoreBuyResult_LackOfItem							= 100908,	//道具不足
	ENUM_GoodsStoreBuyResult_UpperLimit							= 100909,	//超出上限
	ENUM_GoodsStoreBuyResult_ClothesDbfError					= 100910,	//账户item找不到
	ENUM_GoodsStoreBuyResult_Have								= 100911,	//物品已拥有
	/// <summary>
	/// Have and HaveFurniture are separate numbers, 100911 and 100912, so a test for goods already
	/// owned must check both.
	/// </summary>
	ENUM_GoodsStoreBuyResult_HaveFurniture						= 100912,	//家具已拥有

	//GOODSSTOREREFRESH
	ENUM_GoodsStoreRefreshResult_DbfError						= 101101,	//需数据库回写
	ENUM_GoodsStoreRefreshResult_CostError						= 101102,	//花费错误
	ENUM_GoodsStoreRefreshResult_LackOfDiamond					= 101103,	//钻石不足
	/// <summary>
	/// Max here, RefreshNoticeList's Max at 111706 and ResetTimes' Max at 210308 all report
	/// reaching a limit, but each belongs to its own group's base and none of them equals another.
	/// </summary>
	ENUM_GoodsStoreRefreshResult_Max							= 101104,	//最大刷新次数

	//STORECART
	ENUM_StoreShoppingCartResultSuccess							= 101500,
	ENUM_StoreShoppingCartResult_Fail							= 101501,
	ENUM_StoreShoppingCartResult_DbfError						= 101502,
	ENUM_StoreShoppingCartResult_LackOfDiamond					= 101503,
	ENUM_StoreShoppingCartResult_LackOfMoney					= 101504,
	/// <summary>
	/// The cart mirrors StoreBuy for offsets 01 to 07, Fail through LevelDiscrepancies, at a base
	/// 1400 higher, so 100101 becomes 101501. At 08 the cart has a diamond cost error where
	/// StoreBuy has GiveFail.
	/// </summary>
	ENUM_StoreShoppingCartResult_OverOfClothes					= 101505,
	ENUM_StoreShoppingCartResult_SexDiscrepancies				= 101506,
	ENUM_StoreShoppingCartResult_LevelDiscrepancies				= 101507,
	ENUM_StoreShoppingCartResult_CostDiamondError				= 101508,
	ENUM_StoreShoppingCartResult_CostMoneErrory					= 101509,

	//CHANGENAME
	ENUM_ChangeNameResult_CostDiamondError						= 101701,	//消费钻套错误
	ENUM_ChangeNameResult_LackOfDiamond							= 101702,	//钻石不足
	ENUM_ChangeNameResult_Empty									= 101703,	//不能为空
	ENUM_ChangeNameResult_OverLength							= 101704,	//长度超过限定
	ENUM_ChangeNameResult_Occupancy								= 101705,	//名称被占用

	//CHANGPORTRAIT
	ENUM_ChangePortraitResult_Fail								= 101901,
	ENUM_ChangePortraitResult_DbfError							= 101902,
	ENUM_ChangePortraitResult_VipLevel							= 101903,
	ENUM_ChangePortraitResult_LackOfDiamond						= 101904,
	ENUM_ChangePortraitResult_LackOfMoney						= 101905,
	ENUM_ChangePortraitResult_CostDiamondError					= 101906,
	ENUM_ChangePortraitResult_CostMoneErrory					= 101907,

	//GetFirstPayReward
	ENUM_GetFirstPayRewardResult_NotPay							= 102401,	//没有首冲记录
	ENUM_GetFirstPayRewardResult_GetReward						= 102402,	//已经领取首冲奖励
	/// <summary>
	/// DbfError or DBFError members sit at different offsets: 03 here, 02 in most store groups and
	/// 01 in GoodsStoreData at 100701. The offset alone does not tell which kind of failure a code
	/// is.
	/// </summary>
	ENUM_GetFirstPayRewardResult_DBFError						= 102403,	//表格错误

	//BuyToWin（贵族活动专属）
	ENUM_BuyToWinResult_DayError								= 102701,	//活动天数超出错误（3.13:02）
	ENUM_BuyToWinResult_OverLimit								= 102702,	//商品购买超出上限
	ENUM_BuyToWinResult_DBFError								= 102703,	//表格错误（3.13:02）

	//Meizu（魅族sdk）
	ENUM_CreatePayOrderForMeizuResult_AccountError				= 102801,	//账号错误
	/// <summary>
	/// The order-creation and payment groups from 102801 to 104401 hold between one and four
	/// members each, each under its own base, so every outcome there is known only by its exact
	/// number.
	/// </summary>
	ENUM_CreatePayOrderForMeizuResult_SignError					= 102802,	//签名错误

	//Vivo_sdk
	ENUM_CreatePayOrderForVivoResult_Fail						= 103001,	//vivo创建订单失败（3.28）

	//Coolpad_sdk
	ENUM_CreatePayOrderForCoolpadResult_Fail					= 103201,	//酷派创建订单失败（3.40）

	//Gionee
	ENUM_CreatePayOrderForGioneeBResult_Fail					= 103601,	//金立创建订单失败（3.51）
	ENUM_CreatePayOrderForGioneeBResult_DBFError				= 103602,	//表格错误（3.51）

	//YSDK
	ENUM_PayForYsdkResult_CancelPaySuccess						= 103800,	//取消支付
	/// <summary>
	/// The name ends in Success and the value takes the 00 slot, 103800, so by number it groups
	/// with the success-style members even though its note reports a cancelled payment.
	/// </summary>
	ENUM_PayForYsdkResult_Fail									= 103801,	//失败（3.64）
	ENUM_PayForYsdkResult_DBFError								= 103802,	//表格错误（3.64）
	ENUM_PayForYsdkResult_SDKTypeError							= 103803,	//渠道类型错误（3.64）

	/// <summary>
	/// GetBalance has the same shape as the group before it: a 00 member at 104000 followed by Fail
	/// at 104001.
	/// </summary>
	ENUM_GetBalanceForYsdkResult_Success						= 104000,	//获取成功（3.78）
	ENUM_GetBalanceForYsdkResult_Fail							= 104001,	//获取失败（3.78）
	
	//开服活动限时商品
	ENUM_LimtedStoreBuyResult_Success							= 104200,	//成功
	ENUM_LimtedStoreBuyResult_Fail								= 104201,	//失败
	ENUM_LimtedStoreBuyResult_DbfError							= 104202,	//数据库回写
	ENUM_LimtedStoreBuyResult_MaxCount							= 104203,	//最大购买次数
	ENUM_LimtedStoreBuyResult_UpperLimit						= 104204,	//超出上限
	ENUM_LimtedStoreBuyResult_ClothesDbfError					= 104205,	//服装接口有问题
	ENUM_LimtedStoreBuyResult_Have								= 104206,	//已拥有
	ENUM_LimtedStoreBuyResult_LackOfDiamond						= 104207,	//钻石不足
	/// <summary>
	/// DateNotYetStarted and DateEnded are consecutive, 104208 and 104209, one for each side of the
	/// activity window.
	/// </summary>
	ENUM_LimtedStoreBuyResult_DateNotYetStarted					= 104208,	//活动未开始
	ENUM_LimtedStoreBuyResult_DateEnded							= 104209,	//活动已结束
	
	//FREEMAN、UC、SDK
	ENUM_CreatePayOrderForUCResult_SignError						= 104401,	//签名错误
	
	//NOTICE
	//SETNOTICE
	ENUM_SetNoticeResult_DbfError                               = 110101,
	ENUM_SetNoticeResult_Missed                                 = 110102,
	ENUM_SetNoticeResult_NotBreach                              = 110103,
	/// <summary>
	/// SetNotice jumps from 110103 to 110114. The two shortage outcomes take offsets 14 and 15, so
	/// offsets 04 to 13 have no member in this group.
	/// </summary>
	ENUM_SetNoticeResult_LackOfDiamond                          = 110114,	//钻石不足
	ENUM_SetNoticeResult_LackOfMoney							= 110115,	//金币不足

	//RUNNOTICE
	ENUM_RunNoticeResult_Fail                                   = 110301,
	ENUM_RunNoticeResult_DbfError                               = 110302,
	ENUM_RunNoticeResult_Missed                                 = 110303,
	ENUM_RunNoticeResult_DayError                               = 110304,
	ENUM_RunNoticeResult_LackOfAP                               = 110305,	//AP不足
	ENUM_RunNoticeResult_LackOfDiamond                          = 110306,	//钻石不足
	ENUM_RunNoticeResult_ClearanceLock 							= 110307,	//清除禁令
	ENUM_RunNoticeResult_LackOfItem 							= 110308,	//道具不足

	//NOTICEGAME
	ENUM_NoticeGameResult_Fail                                  = 110501,

	//NOTICEEXTENDTIMELIMIT
	ENUM_NoticeExtendTimeLimitResult_DbfError                   = 111101,
	ENUM_NoticeExtendTimeLimitResult_DataError					= 111102,
	ENUM_NoticeExtendTimeLimitResult_LackOfDiamond              = 111103,
	ENUM_NoticeExtendTimeLimitResult_LackOfItenm				= 111104,	//道具不足
	ENUM_NoticeExtendTimeLimitResult_CostDiamondError			= 111105,	//花费的钻石错误
	ENUM_NoticeExtendTimeLimitResult_NotBreach              	= 111106,	//没有违约

	//TAKE
	ENUM_GetNoticeInfoResult_DbfError                           = 111301,
	ENUM_GetNoticeInfoResult_DataError							= 111302,

	ENUM_TakeNoticeResult_Fail                                  = 111501,
	ENUM_TakeNoticeResult_DbfError                              = 111502,
	ENUM_TakeNoticeResult_LackOfAP                              = 111503,
	/// <summary>
	/// TakeNotice has CountError at 111508 and CountError2 at 111512, two distinct values, so a
	/// check for count failures in this group has to cover both.
	/// </summary>
	ENUM_TakeNoticeResult_Running                               = 111504,
	ENUM_TakeNoticeResult_ClearanceLock                         = 111505,
	ENUM_TakeNoticeResult_Breach								= 111506,
	ENUM_TakeNoticeResult_Conditions							= 111507,
	ENUM_TakeNoticeResult_CountError							= 111508,
	ENUM_TakeNoticeResult_ItemError								= 111509,
	ENUM_TakeNoticeResult_DiamondError							= 111510,	//花费的钻石错误
	ENUM_TakeNoticeResult_LackOfDiamond							= 111511,	//钻石不足
	ENUM_TakeNoticeResult_CountError2							= 111512,

	//REFRESHNOTICELIST
	ENUM_RefreshNoticeListResult_Fail                           = 111701,
	ENUM_RefreshNoticeListResult_DataError						= 111702,
	ENUM_RefreshNoticeListResult_DBFErrorA                      = 111703,
	/// <summary>
	/// DBFErrorA and DBFErrorB, 111703 and 111704, are two distinct table-failure outcomes of one
	/// operation. The activity groups from 200101 on split their DateError members into A and B the
	/// same way.
	/// </summary>
	ENUM_RefreshNoticeListResult_DBFErrorB                      = 111704,
	ENUM_RefreshNoticeListResult_LackOfDiamond                  = 111705,
	ENUM_RefreshNoticeListResult_Max                            = 111706,
	ENUM_RefreshNoticeListResult_CostError						= 111707,	//花费的钻石错误
	ENUM_RefreshNoticeListResult_None                           = 111708,	//没有刷新权限

	//OPENREWARDUI
	ENUM_OpenRewardUIResult_Fail                                = 120101,

	//REWARD
	ENUM_ReceiveRewardResult_Fail                               = 120301,
	ENUM_ReceiveRewardResult_RewardEmpty                        = 120302,
	ENUM_ReceiveRewardResult_Over                               = 120303,

	//SERIALNUMBER
	ENUM_SerialNumberRewardResult_Fail                          = 120501,
	ENUM_SerialNumberRewardResult_SerialNumberError				= 120502,
	/// <summary>
	/// The two time errors here carry numeric suffixes, 120503 and 120504. The grow-record groups
	/// use the same style at 260102 and 260103 and at 260302 and 260303.
	/// </summary>
	ENUM_SerialNumberRewardResult_TimeError_1                   = 120503,
	ENUM_SerialNumberRewardResult_TimeError_2					= 120504,
	ENUM_SerialNumberRewardResult_Redeemed                      = 120505,
	ENUM_SerialNumberRewardResult_RewardError					= 120506,	//奖励类型错误

	ENUM_AppraisedGameRewardResult_Fail                         = 120701,

	//REQUESTCLEARANCE
	ENUM_RequestClearanceResult_Fail                            = 120901,
	/// <summary>
	/// The clearance groups from 120901 to 121501 and the support groups from 121701 to 122301
	/// follow the same request, return, proc and close order, with bases 800 apart and matching
	/// offsets; Cooldown is 120905 and 121705. CloseSupport adds TimeOut at 122303, which
	/// CloseClearance lacks.
	/// </summary>
	ENUM_RequestClearanceResult_Self                            = 120902,
	ENUM_RequestClearanceResult_Repeat                          = 120903,
	ENUM_RequestClearanceResult_NotFriend                       = 120904,
	ENUM_RequestClearanceResult_Cooldown						= 120905,
	ENUM_RequestClearanceResult_TimeOut                         = 120906,

	//RETURNCLEARANCE
	ENUM_ReturnClearanceResult_Fail                             = 121101,
	ENUM_ReturnClearanceResult_TimeOut                          = 121102,

	//PROCCLEARANCE
	ENUM_ProcClearanceResult_Fail                               = 121301,
	ENUM_ProcClearanceResult_TimeOut                            = 121302,

	//CLOSECLEARANCE
	ENUM_CloseClearanceResult_Fail                              = 121501,
	ENUM_CloseClearanceResult_LackOfDiamond                     = 121502,

	//REQUESTSUPPORT
	ENUM_RequestSupportResult_Fail                              = 121701,
	ENUM_RequestSupportResult_Self                              = 121702,
	ENUM_RequestSupportResult_Repeat                            = 121703,
	ENUM_RequestSupportResult_NotFriend                         = 121704,
	ENUM_RequestSupportResult_Cooldown							= 121705,
	ENUM_RequestSupportResult_TimeOut                           = 121706,

	//RETURNSUPPORT
	ENUM_ReturnSupportResult_Fail                               = 121901,
	ENUM_ReturnSupportResult_TimeOut                            = 121902,

	//PROCSUPPORT
	ENUM_ProcSupportResult_Fail                                 = 122101,
	ENUM_ProcSupportResult_TimeOut                              = 122102,

	//CLOSESUPPORT
	ENUM_CloseSupportResult_Fail                                = 122301,
	ENUM_CloseSupportResult_LackOfDiamond                       = 122302,
	ENUM_CloseSupportResult_TimeOut                     		= 122303,

	//IQIYI - VIP Reward
	ENUM_IqiyiVipRewardResult_NoRights                          = 122501,
	ENUM_IqiyiVipRewardResult_Received                          = 122502,

	//PROVIDEAP
	ENUM_ProvideAPResult_TimeError                              = 123101,
	ENUM_ProvideAPResult_Redeemed                               = 123102,

	//ACTIVITYLOGINREWARD
	ENUM_ReceiveActivityLoginRewardResult_TodayGet              = 123301,
	ENUM_ReceiveActivityLoginRewardResult_Over                  = 123302,
    ENUM_ReceiveActivityLoginRewardResult_DBFError              = 123303,

	//GetOperationalRewardRequest
    ENUM_GetOperationalRewardResult_DbfFail						= 124101,
	ENUM_GetOperationalRewardResult_TimeFail              		= 124102,
	ENUM_GetOperationalRewardResult_NotOpen              		= 124103,
	ENUM_GetOperationalRewardResult_DataFail              		= 124104,
	ENUM_GetOperationalRewardResult_DataFail2              		= 124105,
	ENUM_GetOperationalRewardResult_IsGet              			= 124106,
	ENUM_GetOperationalRewardResult_TypeFail              		= 124107,
	ENUM_GetOperationalRewardResult_ValueFail              		= 124108,
	ENUM_GetOperationalRewardResult_FusionFail              	= 124109,
	//GetVIPRewardRequest
    ENUM_GetVIPRewardResult_DbfFail								= 125101,
	ENUM_GetVIPRewardResult_VIP					              	= 125102,
	//125103 无
	ENUM_GetVIPRewardResult_AlreadyGet              			= 125104,
	/// <summary>
	/// From offset 05 through 09 the VIP group uses the same names at the same offsets as
	/// GetOperationalReward, so DataFail2 is 124105 and 125105. Offsets 02 to 04 differ, and 125103
	/// has no member.
	/// </summary>
	ENUM_GetVIPRewardResult_DataFail2              				= 125105,
	ENUM_GetVIPRewardResult_IsGet              					= 125106,
	ENUM_GetVIPRewardResult_TypeFail              				= 125107,
	ENUM_GetVIPRewardResult_ValueFail              				= 125108,
	ENUM_GetVIPRewardResult_FusionFail              			= 125109,

	//DeleteRewardMessageRequest
	ENUM_DeleteRewardMessageResult_RewardNotFine				= 122701,
	/// <summary>
	/// DeleteRewardMessage is declared after the 125101 group, but only its value counts.
	/// Numerically it falls between CloseSupport at 122301 and the 122501 group.
	/// </summary>
	ENUM_DeleteRewardMessageResult_ItemNotReceived				= 122702,

	//USEITEM
	ENUM_UseItemResult_Fail                                     = 130301,
	ENUM_UseItemResult_DbfError                                 = 130302,
	ENUM_UseItemResult_NoItem                                   = 130303,
	ENUM_UseItemResult_NoUse                                    = 130304,
	ENUM_UseItemResult_Full										= 130305,	//无法获取

	//MIXITEM
	ENUM_MixItemResult_Fail                                     = 130501,
	ENUM_MixItemResult_LackOfSource                             = 130502,	//原材料不足
	/// <summary>
	/// LackOfSource and LackOfMoney at 130502 and 130503 report different missing inputs. NoItem
	/// appears in both item groups, but at offset 03 in UseItem and 05 in MixItem.
	/// </summary>
	ENUM_MixItemResult_LackOfMoney                              = 130503,
	ENUM_MixItemResult_NoMix                                    = 130504,
	ENUM_MixItemResult_NoItem                                   = 130505,
	ENUM_MixItemResult_DbfError                                 = 130506,
	ENUM_MixItemResult_Over 									= 130507,	//无法收取产物

	//TRIGGERCLOSEUP
	ENUM_TriggerCloseUpResult_Fail                              = 140101,
	ENUM_TriggerCloseUpResult_HasTriggered                      = 140102,

	//TAKEPICTURES
	ENUM_TakePicturesResult_Fail                                = 140301,

	//REGISTRATION
	ENUM_RegistrationResult_RegistrationSuccess				   	= 150100,	//成功
	ENUM_RegistrationResult_Fail                                = 150101,	//失败
	ENUM_RegistrationResult_Disable                             = 150102,	//活动关闭
	ENUM_RegistrationResult_LackOfLevel                         = 150102,	//报名级限制
	ENUM_RegistrationResult_TimeError                           = 150103,	//时间错误
	ENUM_RegistrationResult_Registered                          = 150104,	//已经报名
	/// <summary>
	/// ChangeSuccess takes offset 99, the top of this base's range, away from both the 00 success
	/// and the failure offsets that begin at 01.
	/// </summary>
	ENUM_RegistrationResult_ChangeSuccess						= 150199,	//修改别名成功

	ENUM_VoteResult_Fail                                        = 150301,
	/// <summary>
	/// Vote, VoteReward, GetMastersRanking, MastersCanvassing and AskRank have no offset 02 member.
	/// Their TimeError sits at 03 in each group: 150303, 150503, 150703, 151303 and 151503.
	/// </summary>
	ENUM_VoteResult_TimeError                                   = 150303,
	ENUM_VoteResult_RankServerError                             = 150304,
	ENUM_VoteResult_BallotError                                 = 150305,
	ENUM_VoteResult_TooFew                                      = 150306,
	ENUM_VoteResult_NoVote                                      = 150307,

	//VOTEREWARD
	ENUM_VoteRewardResult_Fail                                  = 150501,
	ENUM_VoteRewardResult_TimeError                             = 150503,
	ENUM_VoteRewardResult_DbfError                              = 150504,
	ENUM_VoteRewardResult_CorrectTooFew                         = 150505,
	ENUM_VoteRewardResult_Received                              = 150506,

	//GETMASTERSRANKING
	ENUM_GetMastersRankingResult_Fail                           = 150701,
	ENUM_GetMastersRankingResult_TimeError                      = 150703,
	ENUM_GetMastersRankingResult_NoRefresh                      = 150704,

	//GETMASTERSHISTORY
	ENUM_GetMastersHistoryResult_Fail                           = 150901,

	//GETMASTERSINFORESPONSE
	ENUM_GetMastersInfoResult_Fail                              = 151101,

	//MASTERSCANVASSING
	ENUM_MastersCanvassingResult_RegistrationSuccess        	= 151300, ///拉票报名成功
	/// <summary>
	/// This RegistrationSuccess takes the 00 slot of the canvassing base, 151300, so it never
	/// equals the registration group's success at 150100.
	/// </summary>
	ENUM_MastersCanvassingResult_Fail                           = 151301,
	ENUM_MastersCanvassingResult_TimeError                      = 151303,
	ENUM_MastersCanvassingResult_DbfError                       = 151304,
	ENUM_MastersCanvassingResult_LackOfDiamond                  = 151305,
	ENUM_MastersCanvassingResult_LackOfMoney                    = 151306,
	/// <summary>
	/// RankServerError is 151307 here and 150304 in the vote group. The shared name does not mean a
	/// shared number.
	/// </summary>
	ENUM_MastersCanvassingResult_RankServerError                = 151307, //排行服务器异常

	//ASKRANK
	ENUM_AskRankResult_Fail                                     = 151501,
	ENUM_AskRankResult_TimeError                                = 151503,
	ENUM_AskRankResult_LackOfDiamond                            = 151504,

	//GETFANSINFO
	ENUM_GetFansInfoResult_DataError							= 160301,	//数据错误

	//TAKEFANS
	ENUM_TakeFansResult_Success                                 = 160500,
	/// <summary>
	/// TakeFans has two success-style members, Success at 160500 and FreeSuccess at 160501, so here
	/// offset 01 is a success and not the first failure. RefreshFansList repeats this at 160700 and
	/// 160701.
	/// </summary>
	ENUM_TakeFansResult_FreeSuccess                             = 160501,
	ENUM_TakeFansResult_DbfError                                = 160502,
	ENUM_TakeFansResult_LackOfAP                                = 160503,
	ENUM_TakeFansResult_LackOfItem                              = 160504,
	ENUM_TakeFansResult_LackOfFreeCount                         = 160505,
	ENUM_TakeFansResult_LackOfChargeCount                       = 160506,	//钻石次数不足
	ENUM_TakeFansResult_DiamondError                            = 160507,	//钻石错误
	ENUM_TakeFansResult_LackOfDiamond                           = 160508,	//钻石不足

	//REFRESHFANSLIST
	ENUM_RefreshFansListResult_Success                          = 160700,
	ENUM_RefreshFansListResult_FreeSuccess                      = 160701,
	ENUM_RefreshFansListResult_DbfError                         = 160702,
	ENUM_RefreshFansListResult_LackOfFreeCount                  = 160703,
	ENUM_RefreshFansListResult_LackOfChargeCount                = 160704,	//钻石次数不足
	ENUM_RefreshFansListResult_DiamondError                     = 160705,	//钻石错误
	ENUM_RefreshFansListResult_LackOfDiamond                    = 160706,	//钻石不足
	ENUM_RefreshFansListResult_RandFansDataError                = 160707,	//生成数据错误（没有找到服务器的信物）

	//RUNFANS
	ENUM_RunFansResult_DbfError                                 = 160901,
	/// <summary>
	/// RunFans has no success member and starts with DbfError at 160901. Its DiamondError and
	/// LackOfDiamond pair sits at 06 and 07, where TakeFans uses 07 and 08 and RefreshFansList uses
	/// 05 and 06.
	/// </summary>
	ENUM_RunFansResult_NotTake                                  = 160902,
	ENUM_RunFansResult_LackOfItem                               = 160903,
	ENUM_RunFansResult_LackOfFreeCount                          = 160904,
	ENUM_RunFansResult_LackOfChargeCount                        = 160905,
	ENUM_RunFansResult_DiamondError                             = 160906,	//钻石错误
	ENUM_RunFansResult_LackOfDiamond                            = 160907,	//钻石不足

	//FANSCHARGEREWARD
	ENUM_FansChargeRewardResult_DbfError                        = 161101,
	ENUM_FansChargeRewardResult_LackOfDiamond                   = 161102,

	//EXPLORE
	ENUM_ExploreResult_Fail                                     = 170101,
	ENUM_ExploreResult_DbfError                                 = 170102,
	ENUM_ExploreResult_LackOfLevel                              = 170103,
	ENUM_ExploreResult_LackOfAP                                 = 170104,
	ENUM_ExploreResult_EventFlag                                = 170105,
	ENUM_ExploreResult_TopicError                               = 170106,

	//GIFT
	ENUM_GiftResult_Fail                                        = 170301,
	ENUM_GiftResult_SceneDbfError                               = 170302,
	ENUM_GiftResult_NpcDbfError                                 = 170303,
	ENUM_GiftResult_FavorabilityFull                            = 170304,
	ENUM_GiftResult_ItemError                                   = 170305,
	ENUM_GiftResult_GiftsDateError								= 170306,	//送出礼物的日期错误

	//TOPICANSWER
	ENUM_TopicAnswerResult_Fail                                 = 170501,
	ENUM_TopicAnswerResult_NotFind                              = 170502,

	//OpenAchievement
	ENUM_OpenAchievementResult_Fail                             = 180101,

	//AchievementReward
	ENUM_AchievementRewardResult_Success                        = 180300,
	ENUM_AchievementRewardResult_Fail                           = 180301,
	ENUM_AchievementRewardResult_Condition						= 180302,

	//GetLeaderboard
	ENUM_GetLeaderboardResult_Fail								= 190101,

	//GetLeaderboardChampion
	ENUM_GetLeaderboardChampionResult_Fail						= 190301,

	//ACTIVITYINFO
	ENUM_ActivityInfoResult_Fail								= 200101,	//错误
	/// <summary>
	/// The activity groups from 200101 to 201901 share their first four offsets, Fail, DbfError,
	/// DateErrorA and DateErrorB, so offset 03 is DateErrorA in 200103, 200303, 200503 and each
	/// later group.
	/// </summary>
	ENUM_ActivityInfoResult_DbfError							= 200102,	//时间错误
	ENUM_ActivityInfoResult_DateErrorA							= 200103,	//数据库没找到A
	ENUM_ActivityInfoResult_DateErrorB							= 200104,	//数据库没找到B

	//RESETACTIVITYPOINT
	ENUM_ResetActivityPointResult_Fail							= 200301,	//错误
	ENUM_ResetActivityPointResult_DbfError						= 200302,	//时间错误
	ENUM_ResetActivityPointResult_DateErrorA					= 200303,	//数据库没找到A
	ENUM_ResetActivityPointResult_DateErrorB					= 200304,	//数据库没找到B
	ENUM_ResetActivityPointResult_DiamondError					= 200305,	//钻石错误
	ENUM_ResetActivityPointResult_LackOfDiamond					= 200306,	//钻石不足

	//ACTIVITYGAMECHECK
	ENUM_ActivityGameCheckResult_Fail							= 200501,	//错误
	ENUM_ActivityGameCheckResult_DbfError						= 200502,	//时间错误
	ENUM_ActivityGameCheckResult_DateErrorA						= 200503,	//数据库没找到A
	ENUM_ActivityGameCheckResult_DateErrorB						= 200504,	//数据库没找到B
	ENUM_ActivityGameCheckResult_LackOfPoint					= 200505,	//活动点数不足
	/// <summary>
	/// This group has no member at 200506, and DiamondError takes offset 07.
	/// </summary>
	ENUM_ActivityGameCheckResult_DiamondError					= 200507,	//钻石错误

	//ACTIVITYGAMEEVALUATION
	ENUM_ActivityGameEvaluationResult_Fail						= 200701,	//错误
	ENUM_ActivityGameEvaluationResultt_DbfError					= 200702,	//时间错误
	ENUM_ActivityGameEvaluationResultt_DateErrorA				= 200703,	//数据库没找到A
	ENUM_ActivityGameEvaluationResultt_DateErrorB				= 200704,	//数据库没找到B

	//Lottery01
	ENUM_Lottery01Result_Fail									= 200901,	//错误
	ENUM_Lottery01Result_DbfError								= 200902,	//时间错误
	ENUM_Lottery01Result_DateErrorA								= 200903,	//数据库没找到A
	ENUM_Lottery01Result_DateErrorB								= 200904,	//数据库没找到B
	ENUM_Lottery01Result_LackOfCoupons 							= 200905,	//奖券不足
	ENUM_Lottery01Result_PositionError							= 200906,	//摸彩位置错误

	//WHEELINFO
	ENUM_WheelInfoResult_Fail									= 201101,	//错误
	ENUM_WheelInfoResult_DbfError								= 201102,	//时间错误
	ENUM_WheelInfoResult_DateErrorA								= 201103,	//数据库没找到A
	ENUM_WheelInfoResult_DateErrorB								= 201104,	//数据库没找到B

	//WHEELGAME
	ENUM_WheelGameResult_Fail									= 201301,	//错误
	ENUM_WheelGameResult_DbfError								= 201302,	//时间错误
	ENUM_WheelGameResult_DateErrorA								= 201303,	//数据库没找到A
	ENUM_WheelGameResult_DateErrorB								= 201304,	//数据库没找到B
	ENUM_WheelGameResult_LackOfDiamond							= 201305,	//钻石不足
	ENUM_WheelGameResult_LackOfMoney							= 201306,	//金币不足
	ENUM_WheelGameResult_CostError								= 201307,	//花费数据错误
	ENUM_WheelGameResult_DiamondLimit							= 201308,	//旋转折扣商店中可购买的钻石花费不足

	//DRAWINGBOXINFO
	ENUM_DrawingBoxInfoResult_Fail								= 201701,	//错误
	ENUM_DrawingBoxInfoResult_DbfError							= 201702,	//时间错误
	ENUM_DrawingBoxInfoResult_DateErrorA						= 201703,	//数据库没找到A
	ENUM_DrawingBoxInfoResult_DateErrorB						= 201704,	//数据库没找到B

	//DRAWINGBOXGAME
	ENUM_DrawingBoxGameResult_Fail								= 201901,	//错误
	ENUM_DrawingBoxGameResult_DbfError							= 201902,	//时间错误
	ENUM_DrawingBoxGameResult_DateErrorA						= 201903,	//数据库没找到A
	ENUM_DrawingBoxGameResult_DateErrorB						= 201904,	//数据库没找到B
	ENUM_DrawingBoxGameResult_LackOfDiamond						= 201905,	//钻石不足
	ENUM_DrawingBoxGameResult_LackOfCoupon						= 201906,	//奖券不足
	ENUM_DrawingBoxGameResult_CostError							= 201907,	//花费数据错误
	ENUM_DrawingBoxGameResult_FreeCooldown						= 201908,	//冷却时间不足
	ENUM_DrawingBoxGameResult_NoFree							= 201909,	//没有免费次数

	//BATTLE
	ENUM_BattleOpenUIResult_Fail								= 210101,
	/// <summary>
	/// The battle groups from 210101 to 210901 have no offset 02 member. TimeError and Clearing sit
	/// at 03 and 04 in each, so the time errors are 210103, 210303, 210503, 210703 and 210903.
	/// </summary>
	ENUM_BattleOpenUIResult_TimeError							= 210103,	//错误
	ENUM_BattleOpenUIResult_Clearing							= 210104,	//清除禁令
	ENUM_BattleOpenUIResult_StepError							= 210105,	//阶段错误

	ENUM_ResetTimesResult_Fail									= 210301,
	ENUM_ResetTimesResult_TimeError								= 210303,	//时间错误
	ENUM_ResetTimesResult_Clearing								= 210304,	//清除禁令
	ENUM_ResetTimesResult_Full									= 210305,	//次数重置已满
	ENUM_ResetTimesResult_LackOfDiamond							= 210306,	//钻石不足
	ENUM_ResetTimesResult_Quota									= 210307,	//不能小于最低限额
	ENUM_ResetTimesResult_Max									= 210308,	//超过最大值限额

	ENUM_BattleSelectTargetResult_Fail							= 210501,
	ENUM_BattleSelectTargetResult_TimeError						= 210503,	//错误
	ENUM_BattleSelectTargetResult_Clearing						= 210504,	//清除禁令
	ENUM_BattleSelectTargetResult_LackOfTimes					= 210505,	//错误
	ENUM_BattleSelectTargetResult_TargetError					= 210506,	//错误
	ENUM_BattleSelectTargetResult_TargetLock					= 210507,	//对手已被选中
	ENUM_BattleSelectTargetResult_RankError						= 210508,	//错误
	ENUM_BattleSelectTargetResult_StepError						= 210509,	//阶段错误
	ENUM_BattleSelectTargetResult_SameTarget					= 210510,	//已经是这个对手了
	ENUM_BattleSelectTargetResult_CoolDown						= 210511,	//刷新冷却计时

	ENUM_BattlePlayResult_Fail									= 210701,
	ENUM_BattlePlayResult_TimeError								= 210703,	//错误
	ENUM_BattlePlayResult_Clearing								= 210704,	//清除禁令
	ENUM_BattlePlayResult_LackOfTimes							= 210705,	//次数不足
	/// <summary>
	/// LackOfTimes and TargetError share offsets 05 and 06 with BattleSelectTarget. RankError and
	/// StepError sit one lower here, at 07 and 08, because the select group has TargetLock at 07.
	/// </summary>
	ENUM_BattlePlayResult_TargetError							= 210706,	//对手错误
	ENUM_BattlePlayResult_RankError								= 210707,	//名次错误
	ENUM_BattlePlayResult_StepError								= 210708,	//阶段错误
	ENUM_BattlePlayResult_OverTime								= 210709,	//超时了

	ENUM_BattleRecordResult_Fail								= 210901,
	ENUM_BattleRecordResult_TimeError							= 210903,	//错误
	ENUM_BattleRecordResult_Clearing							= 210904,	//清除禁令

	//DATE
	ENUM_DateEnterResult_Fail									= 220101,
	/// <summary>
	/// The date operations use bases 220100 to 220900 in steps of 200, each opening with Fail at
	/// 01, and MissPunish continues the step at 221101.
	/// </summary>
	ENUM_DateEnterResult_LevelError								= 220102,	//等级不符合
	ENUM_DateEnterResult_NoHero									= 220103,	//还没有这个英雄，没有邀请过
	ENUM_DateEnterResult_DateFinish								= 220104,	//该约会已通关
	ENUM_DateEnterResult_LastDate								= 220105,	//已是完全约会
	ENUM_DateEnterResult_NotifyConsumable						= 220106,	//不在约会消耗宣告时间
	ENUM_DateEnterResult_CostDiamondError						= 220107,	//消耗的钻石不符
	ENUM_DateEnterResult_LackOfDiamond							= 220108,	//钻石不足

	ENUM_DateInvitationResult_Fail								= 220301,
	ENUM_DateInvitationResult_HeroIDError						= 220302,	//错误
	ENUM_DateInvitationResult_SceneIDError						= 220303,	//错误
	ENUM_DateInvitationResult_HeroTypeError						= 220304,	//英雄类型不对
	ENUM_DateInvitationResult_HeroFavorError					= 220305,	//英雄好感度不足
	ENUM_DateInvitationResult_SceneError						= 220306,	//不可邀请的场景
	ENUM_DateInvitationResult_InviteFail						= 220307,	//邀请失败

	ENUM_DatePresentResult_Fail									= 220501,
	ENUM_DatePresentResult_PresentIDError						= 220502,	//错误
	ENUM_DatePresentResult_NotGift								= 220503,	//没有这个道具/服装

	ENUM_DateDatingResult_Fail									= 220701,
	ENUM_DateDatingResult_TimeUp								= 220702,	//时间到了
	ENUM_DateDatingResult_TalkError								= 220703,	//对话选项错误
	ENUM_DateDatingResult_GameError								= 220704,	//错误

	ENUM_DateSettleResult_Fail									= 220901,

	//MISSPUNISH
	ENUM_MissPunishResult_Fail									= 221101,

	//STARAGENCY
	ENUM_JoinStarAgencyResult_DbfError							= 230101,
	/// <summary>
	/// The star-agency operations step through 230101, 230301, 230501, 230701 and 230901, each
	/// starting at offset 01 with a group-specific outcome rather than a plain Fail.
	/// </summary>
	ENUM_JoinStarAgencyResult_NoEnpty							= 230102,	//没有空位
	ENUM_JoinStarAgencyResult_Full								= 230103,	//惠顾达到上限

	ENUM_LiftStarAgencyResult_NoStarAgency						= 230301,	//解约错误，没这个对象
	ENUM_LiftStarAgencyResult_CostDiamondError					= 230302,	//消费的钻石错误
	ENUM_LiftStarAgencyResult_LackOfDiamond						= 230303,	//钻石不足

	ENUM_ViewStarAgencyResult_DataError							= 230501,	//数据错误

	ENUM_StarAgencyInvestResul_DataError						= 230701,	//数据错误
	ENUM_StarAgencyInvestResul_InvestCountError					= 230702,	//投资的次数不足
	ENUM_StarAgencyInvestResul_ItemError						= 230703,	//道具数量不足

	ENUM_GetCompeteRewardResult_AlreadyGet              		= 230901,	//已经领取
	ENUM_GetCompeteRewardResult_Score              				= 230902,	//积分不足
	ENUM_GetCompeteRewardResult_TimeError              			= 230903,	//时间错误，还在积分时间中
	ENUM_GetCompeteRewardResult_SADataError              		= 230904,	//数据错误
	ENUM_GetCompeteRewardResult_DBFError              			= 230905,	//表格错误

	//ATTRACTTIMES
	ENUM_CompleteRaisingResult_Count							= 231501,	//消耗次数
	ENUM_CompleteRaisingResult_Quest                            = 231502,
	ENUM_CompleteRaisingResult_DBFError							= 231503,	//表格错误

	//UPDATERAISING
	ENUM_UpDateRaisingResult_Count								= 231701,	//重置次数
	ENUM_UpDateRaisingResult_ResetRuleDBF						= 231702,	//重置规则服务器错误
	ENUM_UpDateRaisingResult_Diamond							= 231703,	//钻石不足

	//ADDFURNITURE
	ENUM_AddFurnitureResult_NoItem								= 240301,	//没有该物品
	ENUM_AddFurnitureResult_NoItemDBF							= 240302,	//没有该物品表格
	ENUM_AddFurnitureResult_NoFurnitureTypeDBF					= 240303,	//没有该家具类型表格
	ENUM_AddFurnitureResult_DepthError							= 240304,	//上移的层级错误
	/// <summary>
	/// ChangeFurniture's SetError takes 240305, right after the AddFurniture outcomes and inside
	/// their range. RemoveFurniture starts its own base at 240501.
	/// </summary>
	ENUM_ChangeFurnitureResult_SetError							= 240305,	//替换的家具错误
	ENUM_RemoveFurnitureResult_DepthError						= 240501,	//该位置是出入口，且只有一个家具

	//FURNITURESUITREWARD
	ENUM_FurnitureSuitRewardResult_Fail							= 240701,	//失败
	ENUM_FurnitureSuitRewardResult_NotFind						= 240702,	//没有找到
	ENUM_FurnitureSuitRewardResult_Rewarded						= 240703,	//已经领取奖励

	//成长记录
	ENUM_GetGrowDataResult_DbfError								= 260101,	//数据库出问题
	ENUM_GetGrowDataResult_TimeError_1							= 260102,	//时间出问题
	ENUM_GetGrowDataResult_TimeError_2							= 260103,	//时间出问题

	ENUM_SignUpGrowResult_DbfError								= 260301,	//数据库出问题
	ENUM_SignUpGrowResult_TimeError_1							= 260302,	//时间出问题
	ENUM_SignUpGrowResult_TimeError_2							= 260303,	//时间出问题
	ENUM_SignUpGrowResult_Repeat								= 260304,	//重复报名

	ENUM_GrowRewardResult_DbfError								= 260501,	//数据库出问题
	ENUM_GrowRewardResult_Dataerror								= 260502,	//数据错误
	ENUM_GrowRewardResult_Received								= 260503,	//已经领取
	ENUM_GrowRewardResult_CanNotReceive							= 260504,	//此周奖励没有准备好

	ENUM__GetGrowRankingResult_NoRefresh						= 260701,	//还没开启排行

	//CRAFT
	ENUM_CraftResult_DbfError									= 270101,	//数表错误
	/// <summary>
	/// Craft opens at 270101 with DbfError and has no Fail member. Its shortages sit at 03 to 05
	/// and at 07, with OverMax at 06 between them.
	/// </summary>
	ENUM_CraftResult_LevelError									= 270102,	//等级不足
	ENUM_CraftResult_NotMoney									= 270103,	//金币不足
	ENUM_CraftResult_NotDiamond									= 270104,	//钻石不足
	ENUM_CraftResult_NotMaterial								= 270105,	//材料不足（暂时通过扣除金币的方法）
	ENUM_CraftResult_OverMax									= 270106,	//合成次数达到上限
	ENUM_CraftResult_NotAP										= 270107,	//AP不足（暂时未使用）
	ENUM_CraftResult_RecipeNotOpen								= 270108,	//配方未开启（暂时未使用）

	//活动NPG游戏
	ENUM_ActivityNpgPlayResult_DbfError							= 280301,	//数据错误
	ENUM_ActivityNpgPlayResult_PayDiamondError					= 280302,	//花费钻石数量错误
	ENUM_ActivityNpgPlayResult_OverLimit						= 280303,	//超出最大数量限制
	ENUM_ActivityNpgPlayResult_LackOfDiamond					= 280304,	//钻石不足

	//DyeMake
	ENUM_DyeMakeResult_DbfError									= 290101,	//数表错误
	ENUM_DyeMakeResult_RecipeNotOpen							= 290102,	//配方未开启
	ENUM_DyeMakeResult_MeteralZero								= 290103,	//调色料满了（未跟播放的效果同步）

	/// <summary>
	/// After 290103 the dye-make members pair a group error with a count: base at 04 and 05,
	/// neutralizer at 06 and 07, collection at 09 and 10, with ColorCount alone at 08 between the
	/// pairs.
	/// </summary>
	ENUM_DyeMakeResult_BaseGroupError							= 290104,	//基底素材组错误
	ENUM_DyeMakeResult_BaseCount								= 290105,	//基底素材数量不足
	ENUM_DyeMakeResult_NeutralizerGroupError					= 290106,	//中和剂组错误
	ENUM_DyeMakeResult_NeutralizerCount							= 290107,	//中和剂数量不足
	ENUM_DyeMakeResult_ColorCount								= 290108,	//颜色数量不足
	ENUM_DyeMakeResult_CollectionGroupError						= 290109,	//配色组错误
	ENUM_DyeMakeResult_CollectionCount							= 290110,	//配色数量不足

	//DyeHouse
	ENUM_DyeHouseResult_DbfError								= 290301,	//数表错误
	/// <summary>
	/// DyeHouse and Craft share the NotMoney, NotDiamond, NotMaterial and OverMax names. These sit
	/// at 03, 04, 06 and 07 here but at 03, 04, 05 and 06 in Craft, so the offsets match only up to
	/// 04.
	/// </summary>
	ENUM_DyeHouseResult_RecipeNotOpen							= 290302,	//染色方案未开启（暂时未使用）
	ENUM_DyeHouseResult_NotMoney								= 290303,	//金币不足
	ENUM_DyeHouseResult_NotDiamond								= 290304,	//钻石不足
	ENUM_DyeHouseResult_CostTypeError							= 290305,	//金额类型错误
	ENUM_DyeHouseResult_NotMaterial								= 290306,	//调色料不足（已经更改为扣除客户端的衣橱存储和套装存储调色料）
	ENUM_DyeHouseResult_OverMax									= 290307,	//合成次数达到上限（暂时未使用）
	ENUM_DyeHouseResult_OnWear									= 290308,	//衣服穿着中
	ENUM_DyeHouseResult_Outfit									= 290309,	//服装处于衣橱或者是套装中（未跟客户端同步）
	/// <summary>
	/// 290310 is the largest value in the enum, and this group runs from 290301 to 290310 without
	/// gaps.
	/// </summary>
	ENUM_DyeHouseResult_OnStorage								= 290310,	//服装处于衣橱中（未跟客户端同步）
}
