using System;
using UnityEngine;

/// <summary>
/// Server通知異動Int參數
/// </summary>
public class JSONPG_MtoC_RoleSync_SetValueForInt : JSONPG_ResultBase
{
    /// <summary>
    /// 送到client後使用方式
    /// </summary>
    public ENUM_SetRoleValueType_int emType;
    /// <summary>
    /// 異動值
    /// </summary>
    public int iValue;
}


/// <summary>
/// Server通知異動UInt參數
/// </summary>
public class JSONPG_MtoC_RoleSync_SetValueForUINT : JSONPG_ResultBase
{
    /// <summary>
    /// 送到client後使用方式
    /// </summary>
    public ENUM_SetRoleValueType_UINT emType;
    /// <summary>
    /// 異動值
    /// </summary>
    public UInt32 uiValue;
}


/// <summary>
/// 發送角色基本資料
/// </summary>
public class JSONPG_MtoC_RoleSync_BaseRoleData : JSONPG_ResultBase
{
    /// <summary>
    /// 修改資料
    /// </summary>
    public int iTimestamp;
    /// <summary>
    /// 玩家帳號ID
    /// </summary>
    public string strAccountID;
    /// <summary>
    /// 角色名
    /// </summary>
    public string strRoleName;
    /// <summary>
    /// 選秀日密碼
    /// </summary>
    public int iRolePassword;
    /// <summary>
    /// 寶寶名
    /// </summary>
    public string strBabyName;
    /// <summary>
    /// 暱稱
    /// </summary>
    public string strNickName;
    /// <summary>
    /// 藝術學校所在地
    /// </summary>
    public ENUM_ArtsLocationType emArtsLocation;
    /// <summary>
    /// 藝術學校經驗
    /// </summary>
    public int iArtsExp;
    /// <summary>
    /// 經紀主(星梦、SMD)
    /// </summary>
    public ENUM_ArtsStatusType emStatus;
    /// <summary>
    /// 年齡
    /// </summary>
    public int iAge;
    /// <summary>
    /// 生日月份
    /// </summary>
    public int iBirthdayM;
    /// <summary>
    /// 生日日期	
    /// </summary>
    public int iBirthdayD;
    /// <summary>
    /// 星座
    /// </summary>
    public ENUM_ConstellationType emConstellationType;
    /// <summary>
    /// 性別
    /// </summary>
    public ENUM_SexType emSex;
    /// <summary>
    /// 身高		
    /// </summary>
    public int iHeight;
    /// <summary>
    /// 體重
    /// </summary>
    public int iweight;
    /// <summary>
    /// 經紀人
    /// </summary>
    public int iBrokerage;
    /// <summary>
    /// 原始能力
    /// </summary>
    public int[] sAbility;
    /// <summary>
    /// 增幅能力
    /// </summary>
    public int[] sGifts;
    /// <summary>
    /// 經驗累積值
    /// </summary>
    public int[] sExp;
    /// <summary>
    /// 默契值
    /// </summary>
    public int[] sSavvy;
    /// <summary>
    /// 血型
    /// </summary>
    public ENUM_BloodType emBloodType;
    /// <summary>
    /// 頭髮顏色
    /// </summary>
    public int iHairColor;
    /// <summary>
    /// 個人劇情進度標記
    /// </summary>
    public int sRoleProgressFlag;
    /// <summary>
    ///  等級
    /// </summary>
    public int iLevel;
    /// <summary>
    /// 金幣
    /// </summary>
    public int iMoney;
    /// <summary>
    /// 鑽石
    /// </summary>
    public int iDiamond;
    /// <summary>
    /// 體力
    /// </summary>
    public int iAP;
    /// <summary>
    /// 總登入天數
    /// </summary>
    public int iLoginDays;
    /// <summary>
    /// 獎勵數量
    /// </summary>
    public int iRewardDataCount;
    /// <summary>
    /// 好友數量
    /// </summary>
    public int iFriendCount;
    /// <summary>
    /// 申請數量
    /// </summary>
    public int iApplyCount;
    /// <summary>
    /// 稱號
    /// </summary>
    public int iTitle;
    /// <summary>
    /// 稱號等級
    /// </summary>
    public int iTitleLevel;
    /// <summary>
    /// 勇氣履歷表
    /// </summary>
    public int iSavvyTitle_0;
    /// <summary>
    /// 努力履歷表
    /// </summary>
    public int iSavvyTitle_1;
    /// <summary>
    /// 技巧履歷表
    /// </summary>
    public int iSavvyTitle_2;
    /// <summary>
    /// 創意履歷表
    /// </summary>
    public int iSavvyTitle_3;
    /// <summary>
    /// 機靈履歷表
    /// </summary>
    public int iSavvyTitle_4;
    /// <summary>
    /// 服裝數量
    /// </summary>
    public int iClothesCount;
    /// <summary>
    /// 家具數量
    /// </summary>
    public int iFurnitureCount;
    /// <summary>
    /// 服裝總數
    /// </summary>
    public int iMaxClothesCount;
    /// <summary>
    /// 比賽獎盃數目
    /// </summary>
    public int iCupCount;
    /// <summary>
    /// 房間等級
    /// </summary>
    public int iRoomLevel;
    /// <summary>
    /// 能力額外增加值
    /// </summary>
    public int iAppendGifts;
    /// <summary>
    /// 上次通過之關卡(有可能是失敗接回來的)
    /// </summary>
    public int iLastClearanceEvent;
    /// <summary>
    /// 上次通過之通告(有可能是失敗接回來的)
    /// </summary>
    public int iLastSupportEvent;
    /// <summary>
    /// 魔法沙龍等級
    /// </summary>
    public int iSalonLevel;
    /// <summary>
    /// 主線劇情任務
    /// </summary>
    public int iMainQuest;
    /// <summary>
    /// 上次登入的年日, ex: 20140101
    /// </summary>
    public int iLastLoginYearDay;
    /// <summary>
    /// 抽象辦公室任務
    /// </summary>
    public int iAchievementNotifyCount;
    /// <summary>
    /// 星梦生涯轉職次數
    /// </summary>
    public int iCareersResetCount;
    /// <summary>
    /// 可用肖像標記
    /// </summary>
    public uint[] sPortraitFlag;
    /// <summary>
    /// CG回想標記
    /// </summary>
    public uint[] sCGMemoriesFlag;
    /// <summary>
    /// 套裝獎勵標記
    /// </summary>
    public uint[] sSuitRewardFlag;
    /// <summary>
    /// 家具套裝獎勵標記
    /// </summary>
    public uint[] sFurnitureRewardFlag;
    /// <summary>
    /// 通告剩餘次數
    /// </summary>
    public int iTakeNoticeCount;
    /// <summary>
    /// 通告重置次數
    /// </summary>
    public int iResetTakeNoticeCount;
    /// <summary>
    /// 商城購買體力的次數
    /// </summary>
    public int iItemMallBuyApCount;
    /// <summary>
    /// 伺服器今日年日
    /// </summary>
    public int iSystemYearDay;
    /// <summary>
    /// 上次領取免費體力的時刻
    /// </summary>
    public int iLastProvideAP;
    /// <summary>
    /// VIP等級
    /// </summary>
    public int iVipLevel;
    /// <summary>
    /// VIP積分
    /// </summary>
    public int iVipExp;
    /// <summary>
    /// 目前使用肖像
    /// </summary>
    public int iPortrait;
    /// <summary>
    /// 星夢經紀公司
    /// </summary>
    public int iStarAgency;
    /// <summary>
    /// 商城購買金幣的次數
    /// </summary>
    public int iItemMallBuyMoneyResetCount;
    /// <summary>
    /// 商城購買物品的次數
    /// </summary>
    public int iItemMallBuyItemResetCount;
    /// <summary>
    /// 商城購買體力的次數
    /// </summary>
    public int iItemMallBuyApResetCount;
    /// <summary>
    /// 星夢打工重置次數
    /// </summary>
    public int iStarAgencyTakeNoticeCount;
    /// <summary>
    /// 星夢經營次數
    /// </summary>
    public int iStarAgencyInvestCount;
    /// <summary>
    /// 角色貢獻
    /// </summary>
    public int iContribution;
    /// <summary>
    /// 進入衣服商店的圖片來源
    /// </summary>
    public ENUM_ClothesImage emClothesImage;
    /// <summary>
    /// 基礎衣櫥容量
    /// </summary>
    public int iOutfitStorageUnlock;
    /// <summary>
    /// 基礎試穿容量
    /// </summary>
    public int iWearStorageUnlock;
    /// <summary>
    /// 已使用衣櫥容量
    /// </summary>
    public int iOutfitStorageUse;
    /// <summary>
    /// 已使用試穿容量
    /// </summary>
    public int iWearStorageUse;
    /// <summary>
    /// 額外衣櫥容量
    /// </summary>
    public int iOutfitSlot;
    /// <summary>
    /// 額外試穿容量
    /// </summary>
    public int iWearSlot;
    /// <summary>
    /// 免費接取餵養管理的次數
    /// </summary>
    public int iFreeTakeFansCount;
    /// <summary>
    /// 付費接取餵養管理的次數
    /// </summary>
    public int iChargeTakeFansCount;
    /// <summary>
    /// 免費刷新餵養管理的次數
    /// </summary>
    public int iFreeRefreshFansCount;
    /// <summary>
    /// 付費刷新餵養管理的次數
    /// </summary>
    public int iChargeRefreshFansCount;
    /// <summary>
    /// 關閉限時出現的珍稀商人的時間戳
    /// </summary>
    public int iCloseSpecialTraderTime;
    /// <summary>
    /// 服裝工坊等級
    /// </summary>
    public int iCraftLevel;
    /// <summary>
    /// 服裝工坊經驗
    /// </summary>
    public int iCraftExp;
    /// <summary>
    /// 目前可購買體力次數總上限
    /// </summary>
    public int iMaxBuyApCount;
    /// <summary>
    /// 目前可通告次數總上限
    /// </summary>
    public int iMaxBattleTimes;
    /// <summary>
    /// 目前可接受的額外訪問獎勵次數總上限
    /// </summary>
    public int iMaxVisitRewardTimes;
    /// <summary>
    /// 目前可進行打工次數
    /// </summary>
    public int iMaxTakeNoticeTimes;
    /// <summary>
    /// 目前可重置通告次數總上限
    /// </summary>
    public int iMaxResetBattle;
    /// <summary>
    /// 目前可重置金幣狀態商品次數總上限
    /// </summary>
    public int iMaxResetGoods;
    /// <summary>
    /// 目前可重置鑽石狀態商品次數總上限
    /// </summary>
    public int iMaxResetGoods2;
    /// <summary>
    /// 目前可重置打工次數總上限
    /// </summary>
    public int iMaxResetTakeNotice;
    /// <summary>
    /// 目前可重置餵養管理次數總上限
    /// </summary>
    public int iMaxResetTakeFans;
    /// <summary>
    /// 目前好友總上限
    /// </summary>
    public int iMaxFriendCount;
    /// <summary>
    /// 最大體力值
    /// </summary>
    public int iMaxAP;
    /// <summary>
    /// 練習量加成
    /// </summary>
    public int iBattleBonus;
    /// <summary>
    /// 酬勞設置加成
    /// </summary>
    public int iWageBonus;
    /// <summary>
    /// 服裝倉庫最大數量
    /// </summary>
    public int iMaxOutfitStorage;
    /// <summary>
    /// 試穿間最大數量
    /// </summary>
    public int iMaxWearStorage;
    /// <summary>
    /// 當前活動登入獎勵的GUID
    /// </summary>
    public int iNowActivityLoginRewardGUID;
    /// <summary>
    /// 當前活動登入獎勵的獎勵獲得天數區分
    /// </summary>
    public int iActivityLoginRewardGUIDPart;
    /// <summary>
    /// 當前活動登入獎勵最後有登入的時間
    /// </summary>
    public int iLastActivityLoginRewardDay;
    /// <summary>
    /// 累儲額(手機月儲值累積數值)
    /// </summary>
    public int iMonthly;
    /// <summary>
    /// 已領取的累儲額(手機月儲值累積數值)
    /// </summary>
    public int iMonthlyGet;
    /// <summary>
    /// 累儲額天數(手機月儲值起算當天)年日
    /// </summary>
    public int iMonthlyCount;
    /// <summary>
    /// 點數兌換標記
    /// </summary>
    public uint[] sPayDoubleFlag;
    /// <summary>
    /// 無料道具發售次數
    /// </summary>
    public int iBuyToWinCount;
    /// <summary>
    /// 點數兌換GUID
    /// </summary>
    public int iActivityNpg_LastGUID;
    /// <summary>
    /// 點數兌換數量
    /// </summary>
    public int iActivityNpg_LastCount;
    /// <summary>
    /// 可點擊訪問次數
    /// </summary>
    public int iVisitRewardTimes;
    /// <summary>
    /// 可點擊訪問場景
    /// </summary>
    public int iSceneID;
    /// <summary>
    /// 最近連續答對次數
    /// </summary>
    public int iCorrectCount;
    /// <summary>
    /// 星夢學院進度
    /// </summary>
    public ENUM_MastersRegistrationState emMastersState;
    /// <summary>
    /// 勸說次數
    /// </summary>
    public int iCanvassingCount;
    /// <summary>
    /// 每日任務獎勵標記
    /// </summary>
    public uint uiQuestDailyRewardFlag;
    /// <summary>
    /// 每日任務統計資訊
    /// </summary>
    public int[] sQuestDailyCount;
    /// <summary>
    /// 每日任務完成次數
    /// </summary>
    public int iQuestDailyCount;
    /// <summary>
    /// 目前對話ID
    /// </summary>
    public int iNowDialogueID;
    /// <summary>
    /// 目前帶教ID
    /// </summary>
    public int iNowTeachID;
    /// <summary>
    /// VIP每日領取紀錄
    /// </summary>
    public uint sVIPRewardFlag;
    /// <summary>
    /// 創角至今鑽石花費數
    /// </summary>
    public int  iDayDiamondCount;
    /// <summary>
    /// 奇藝VIP領取時間
    /// </summary>
    public int iIqiyiVipRewardYearDay;
}


/// <summary>
/// 設置角色值結束
/// </summary>
public class JSONPG_MtoC_RoleSync_SyncFinish : JSONPG_ResultBase
{
}


/// <summary>
/// 更改衣服資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateClothesData : JSONPG_ResultBase
{
    /// <summary>
    /// 異動類型
    /// </summary>
    public ENUM_ClothesLogType emType;
    /// <summary>
    /// 衣服類型
    /// </summary>
    public ENUM_ClothesGroup emGroup;
    /// <summary>
    /// 衣服GUID
    /// </summary>
    public int iDBFID;
    /// <summary>
    /// 取得時間
    /// </summary>
    public int iTime;
    /// <summary>
    /// 強化次數
    /// </summary>
    public int iUpgradeCount;
    /// <summary>
    /// 強化鎖定暨果
    /// </summary>
    public int iUpgradeLockFlag;
    /// <summary>
    /// 增幅參數1
    /// </summary>
    public int iAddValue1;
    /// <summary>
    /// 增幅參數2
    /// </summary>
    public int iAddValue2;
    /// <summary>
    /// 增幅參數3
    /// </summary>
    public int iAddValue3;
    /// <summary>
    /// 增幅參數4
    /// </summary>
    public int iAddValue4;
}


/// <summary>
/// 刪除衣服資料
/// </summary>
public class JSONPG_MtoC_RoleSync_DelClothesData : JSONPG_ResultBase
{
    /// <summary>
    /// 異動類型
    /// </summary>
    public ENUM_ClothesLogType emType;
    /// <summary>
    /// 衣服類型
    /// </summary>
    public ENUM_ClothesGroup emGroup;
    /// <summary>
    /// 衣服GUID
    /// </summary>
    public int iDBFID;
}


/// <summary>
/// 更改獎勵資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateRewardData : JSONPG_ResultBase
{
    /// <summary>
    /// 異動類型
    /// </summary>
    public ENUM_RewardLogType emType;
    /// <summary>
    /// 獎勵唯一碼
    /// </summary>
    public string ui64Serial;
    /// <summary>
    /// 獎勵類型
    /// </summary>
    public int iRewardGUID;
    /// <summary>
    /// 獎勵物品類型
    /// </summary>
    public ENUM_RewardItemType emItemType;
    /// <summary>
    /// 獎勵物品編號
    /// </summary>
    public int iItemGUID;
    /// <summary>
    /// 獎勵物品數量
    /// </summary>
    public int iItemCount;
    /// <summary>
    /// 寄件人名稱
    /// </summary>
    public string strName;
    /// <summary>
    /// 內文GUID
    /// </summary>
    public int iRewardMessageGUID;
    /// <summary>
    /// 內文資訊
    /// </summary>
    public string strContent;
    /// <summary>
    /// 官方發放的序號
    /// </summary>
    public string strActivationCode;
    /// <summary>
    /// 是否主動通知玩家
    /// </summary>
    public int iNotify;
}


/// <summary>
/// 刪除獎勵資料
/// </summary>
public class JSONPG_MtoC_RoleSync_DelRewardData : JSONPG_ResultBase
{
    /// <summary>
    /// 異動類型
    /// </summary>
    public ENUM_RewardLogType emType;
    /// <summary>
    /// 獎勵唯一碼
    /// </summary>
    public string ui64Serial;
}


/// <summary>
/// 更改社交資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateSocialData : JSONPG_ResultBase
{
    /// <summary>
    /// 改變的ID
    /// </summary>
    public int iID;
    /// <summary>
    /// 資料型態
    /// </summary>
    public ENUM_SocialState emSocialState;
    /// <summary>
    /// 資料時間
    /// </summary>
    public int iTimestamp;
    /// <summary>
    /// 對方ID
    /// </summary>
    public int iTargetRoleID;
    /// <summary>
    /// 對方區號
    /// </summary>
    public int iServerDBFID;
    /// <summary>
    /// 對方名稱
    /// </summary>
    public string strRoleName;
    /// <summary>
    /// 對方等級
    /// </summary>
    public int iLevel;
    /// <summary>
    /// 對方頭銜
    /// </summary>
    public int iTitle;
    /// <summary>
    /// 對方上次登入日期
    /// </summary>
    public int iLastLoginYearDay;
    /// <summary>
    /// 是否好友已滿
    /// </summary>
    public int iFriendFull;
    /// <summary>
    /// 對方頭髮顏色
    /// </summary>
    public int iHairColor;
    /// <summary>
    /// 前3名對方星夢相簿
    /// </summary>
    public int[] sSalonID;
}


/// <summary>
/// 刪除好友的表如
/// </summary>
public class JSONPG_MtoC_RoleSync_DelFriendData : JSONPG_ResultBase
{
    /// <summary>
    /// 資料型態
    /// </summary>
    public ENUM_SocialState emSocialState;
    /// <summary>
    /// 對方ID
    /// </summary>
    public int iTargetRoleID;
}


/// <summary>
/// 刪除申請的表如
/// </summary>
public class JSONPG_MtoC_RoleSync_DelApplyData : JSONPG_ResultBase
{
    /// <summary>
    /// 資料型態
    /// </summary>
    public ENUM_SocialState emSocialState;
    /// <summary>
    /// 對方ID
    /// </summary>
    public int iID;
}


/// <summary>
/// 更改娛樂次數
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateEntertain : JSONPG_ResultBase
{
    /// <summary>
    /// 娛樂次數
    /// </summary>
    public int iEntertainCount;
}


/// <summary>
/// 清除衣服資料
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearClothesData : JSONPG_ResultBase
{
    /// <summary>
    /// 衣服類型
    /// </summary>
    public ENUM_ClothesGroup emGroup;
}


/// <summary>
/// 清除獎勵資料
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearRewardData : JSONPG_ResultBase
{
}


/// <summary>
/// 清除社交資料
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearSocialData : JSONPG_ResultBase
{
}


/// <summary>
/// 更改穿著資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateWearData : JSONPG_ResultBase
{
    /// <summary>
    /// 穿著類型
    /// </summary>
    public ENUM_WearPosition emPosition;
    /// <summary>
    /// 服裝GUID
    /// </summary>
    public int iDBFID;
}


/// <summary>
/// 更改搭配資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateSalonData : JSONPG_ResultBase
{
    /// <summary>
    /// 穿著類型
    /// </summary>
    public ENUM_SalonPosition emPosition;
    /// <summary>
    /// 服裝GUID
    /// </summary>
    public int iDBFID;
}


/// <summary>
/// 更改穿著資料
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateOutfitData : JSONPG_ResultBase
{
    /// <summary>
    /// 穿著類型
    /// </summary>
    public ENUM_WearPosition emPosition;
    /// <summary>
    /// 服裝GUID
    /// </summary>
    public int iDBFID;
}


/// <summary>
/// 更改服裝收藏櫃數量
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateClothesStorage : JSONPG_ResultBase
{
    /// <summary>
    /// 衣服產生器類型
    /// </summary>
    public ENUM_ClothesImage emClothesImage;
    /// <summary>
    /// 衣櫥收藏格數
    /// </summary>
    public int iSlot;
    /// <summary>
    /// GUID資料
    /// </summary>
    public int[] sClothesDBFID;
    /// <summary>
    /// 檔名
    /// </summary>
    public string strName;
}


/// <summary>
/// Client來自衣服的能力資料
/// </summary>
public class JSONPG_MtoC_RoleSync_WearAbilityData : JSONPG_ResultBase
{
    /// <summary>
    /// 原始能力
    /// </summary>
    public int[] sAbility;
}


/// <summary>
/// Client來自套裝的能力資料
/// </summary>
public class JSONPG_MtoC_RoleSync_SuitAbilityData : JSONPG_ResultBase
{
    /// <summary>
    /// 原始能力
    /// </summary>
    public int[] sAbility;
}


/// <summary>
/// Client來自家具的能力資料
/// </summary>
public class JSONPG_MtoC_RoleSync_FurnitureAbilityData : JSONPG_ResultBase
{
    /// <summary>
    /// 原始能力
    /// </summary>
    public int[] sAbility;
}


/// <summary>
/// 更新已經進行過的劇情關卡旗標
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateEventFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}


/// <summary>
/// 更新已經進行過的通告旗標
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateNoticeFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}


/// <summary>
/// 更新打工時的關卡金錢
/// </summary>
public class JSONPG_MtoC_RoleSync_WorkFinishRecord : JSONPG_ResultBase
{
    /// <summary>
    /// 打工等級1++
    /// </summary>
    public int[] sWorkWageLv1;
    /// <summary>
    /// 打工等級2++
    /// </summary>
    public int[] sWorkWageLv2;
    /// <summary>
    /// 打工等級3++
    /// </summary>
    public int[] sWorkWageLv3;
    /// <summary>
    /// 打工等級4++
    /// </summary>
    public int[] sWorkWageLv4;
    /// <summary>
    /// 打工等級5++
    /// </summary>
    public int[] sWorkWageLv5;
    /// <summary>
    /// 次數1++
    /// </summary>
    public int[] sWorkTrainLv1;
    /// <summary>
    /// 次數2++
    /// </summary>
    public int[] sWorkTrainLv2;
    /// <summary>
    /// 次數3++
    /// </summary>
    public int[] sWorkTrainLv3;
    /// <summary>
    /// 次數4++
    /// </summary>
    public int[] sWorkTrainLv4;
    /// <summary>
    /// 次數5++
    /// </summary>
    public int[] sWorkTrainLv5;
    /// <summary>
    ///  打工等級1++︰{數值}[-:{數值}]
    /// </summary>
    public int[] sWorkWageLv1_Star;
    /// <summary>
    ///  打工等級2++︰{數值}[-:{數值}]
    /// </summary>
    public int[] sWorkWageLv2_Star;
    /// <summary>
    /// 打工等級3++︰{數值}[-:{數值}]
    /// </summary>
    public int[] sWorkWageLv3_Star;
    /// <summary>
    /// 打工等級4++︰{數值}[-:{數值}]
    /// </summary>
    public int[] sWorkWageLv4_Star;
    /// <summary>
    /// 打工等級5++︰{數值}[-:{數值}]
    /// </summary>
    public int[] sWorkWageLv5_Star;
}


/// <summary>
/// 劇情任務進度
/// </summary>
public class JSONPG_MtoC_RoleSync_NoticeFinishRecord : JSONPG_ResultBase
{
    /// <summary>
    /// 進度值
    /// </summary>
    public int[] sNoticeTarget;
}


/// <summary>
/// 劇情任務紀錄
/// </summary>
public class JSONPG_MtoC_RoleSync_NoticeBreachRecord : JSONPG_ResultBase
{
    /// <summary>
    /// 進度值
    /// </summary>
    public int[] sNoticeBreach;
}


/// <summary>
/// 更新可用肖像旗標
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdatePortraitFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}


/// <summary>
/// 更新CG回想旗標
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}


/// <summary>
/// 已經領取過的獎勵
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}


/// <summary>
/// 已經領取過的獎勵
/// </summary>
public class JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag : JSONPG_ResultBase
{
    /// <summary>
    /// 進行過的旗標
    /// </summary>
    public uint[] sFlag;
}
