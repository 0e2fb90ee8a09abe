/// <summary>
/// Integer role value types, grouped into numbered blocks with gaps between them. Base attributes
/// sit at 0 to 14, gifts at 20 to 27, savvy at 30 to 34 and experience at 40 to 44. General role
/// fields follow in runs from 50 to 93, 101 to 111, 113 to 143 and 145 to 147. The gifts, savvy and
/// experience blocks line up with other values by a fixed offset, as noted at their first members.
/// </summary>
public enum ENUM_SetRoleValueType_int
{
    /// <summary>
    /// Base attributes run from 0 to 14 without gaps, and 15 to 19 stay unused before the gifts
    /// block.
    /// </summary>
    ENUM_SetRoleValueType_int_Acting = 0,
    ENUM_SetRoleValueType_int_Song = 1,
    ENUM_SetRoleValueType_int_Manners = 2,
    ENUM_SetRoleValueType_int_Eloquence = 3,
    ENUM_SetRoleValueType_int_Dynamic = 4,
    ENUM_SetRoleValueType_int_Wit = 5,
    ENUM_SetRoleValueType_int_Confidence = 6,
    ENUM_SetRoleValueType_int_Physical = 7,
    ENUM_SetRoleValueType_int_Sexy = 8,
    ENUM_SetRoleValueType_int_Rebellion = 9,
    ENUM_SetRoleValueType_int_Affinity = 10,
    ENUM_SetRoleValueType_int_Fashion = 11,
    ENUM_SetRoleValueType_int_Fame = 12,
    ENUM_SetRoleValueType_int_Views = 13,
    ENUM_SetRoleValueType_int_Pressure = 14,
    /// <summary>
    /// Each gifts value is one of the first eight attributes shifted by 20: Acting at 0 becomes 20
    /// and Physical at 7 becomes 27. The order matches 0 to 7 above, and 28 to 29 stay unused.
    /// </summary>
    ENUM_SetRoleValueType_int_Gifts_Acting = 20,
    ENUM_SetRoleValueType_int_Gifts_Song = 21,
    ENUM_SetRoleValueType_int_Gifts_Manners = 22,
    ENUM_SetRoleValueType_int_Gifts_Eloquence = 23,
    ENUM_SetRoleValueType_int_Gifts_Dynamic = 24,
    ENUM_SetRoleValueType_int_Gifts_Wit = 25,
    ENUM_SetRoleValueType_int_Gifts_Confidence = 26,
    ENUM_SetRoleValueType_int_Gifts_Physical = 27,
    /// <summary>
    /// Each savvy value equals ENUM_SavvyType plus 30; for example, Model is 2 there, and 2 plus 30
    /// gives 32. The five members match that enum's Max of 5.
    /// </summary>
    ENUM_SetRoleValueType_int_Savvy_Acting = 30,
    ENUM_SetRoleValueType_int_Savvy_Song = 31,
    ENUM_SetRoleValueType_int_Savvy_Model = 32,
    ENUM_SetRoleValueType_int_Savvy_Host = 33,
    ENUM_SetRoleValueType_int_Savvy_Dance = 34,
    /// <summary>
    /// Each experience value uses the same pattern with an offset of 40; for example,
    /// ENUM_SavvyType Dance is 4, and 4 plus 40 gives 44. The order matches the savvy block, so
    /// both offsets map the same kind.
    /// </summary>
    ENUM_SetRoleValueType_int_Exp_Acting = 40,
    ENUM_SetRoleValueType_int_Exp_Song = 41,
    ENUM_SetRoleValueType_int_Exp_Model = 42,
    ENUM_SetRoleValueType_int_Exp_Host = 43,
    ENUM_SetRoleValueType_int_Exp_Dance = 44,
    /// <summary>
    /// Values 45 to 49 are unused; from Status at 50 the values run contiguously up to 93.
    /// </summary>
    ENUM_SetRoleValueType_int_Status = 50,
    ENUM_SetRoleValueType_int_Brokerage = 51,
    ENUM_SetRoleValueType_int_LastLoginYearDay = 52,
    ENUM_SetRoleValueType_int_Level = 53,
    ENUM_SetRoleValueType_int_Money = 54,
    ENUM_SetRoleValueType_int_Diamond = 55,
    ENUM_SetRoleValueType_int_AP = 56,
    ENUM_SetRoleValueType_int_AchievementNotifyCount = 57,
    ENUM_SetRoleValueType_int_LoginDays = 58,
    ENUM_SetRoleValueType_int_LastProvideAP = 59,
    ENUM_SetRoleValueType_int_MaxClothesCount = 60,
    ENUM_SetRoleValueType_int_CupCount = 61,
    ENUM_SetRoleValueType_int_ArtsExp = 62,
    ENUM_SetRoleValueType_int_AppendGifts = 63,
    ENUM_SetRoleValueType_int_LastClearanceEvent = 64,
    ENUM_SetRoleValueType_int_LastSupportEvent = 65,
    ENUM_SetRoleValueType_int_ResetTakeNoticeCount = 66,
    ENUM_SetRoleValueType_int_SalonLevel = 67,
    ENUM_SetRoleValueType_int_TakeNoticeCount = 68,
    ENUM_SetRoleValueType_int_ItemMallBuyApCount = 69,
    ENUM_SetRoleValueType_int_VipLevel = 70,
    ENUM_SetRoleValueType_int_VipExp = 71,
    ENUM_SetRoleValueType_int_Portrait = 72,
    ENUM_SetRoleValueType_int_StarAgency = 73,
    ENUM_SetRoleValueType_int_ItemMallBuyMoneyResetCount = 74,
    ENUM_SetRoleValueType_int_ItemMallBuyItemResetCount = 75,
    ENUM_SetRoleValueType_int_ItemMallBuyApResetCount = 76,
    ENUM_SetRoleValueType_int_StarAgencyTakeNoticeCount = 77,
    ENUM_SetRoleValueType_int_StarAgencyInvestCount = 78,
    ENUM_SetRoleValueType_int_Contribution = 79,
    ENUM_SetRoleValueType_int_OutfitStorageUnlock = 80,
    ENUM_SetRoleValueType_int_WearStorageUnlock = 81,
    ENUM_SetRoleValueType_int_OutfitStorageUse = 82,
    ENUM_SetRoleValueType_int_WearStorageUse = 83,
    ENUM_SetRoleValueType_int_OutfitSlot = 84,
    ENUM_SetRoleValueType_int_WearSlot = 85,
    ENUM_SetRoleValueType_int_FreeTakeFansCount = 86,
    ENUM_SetRoleValueType_int_ChargeTakeFansCount = 87,
    ENUM_SetRoleValueType_int_FreeRefreshFansCount = 88,
    ENUM_SetRoleValueType_int_ChargeRefreshFansCount = 89,
    ENUM_SetRoleValueType_int_DayDiamondCount = 90,
    ENUM_SetRoleValueType_int_IqiyiVipRewardYearDay = 91,
    ENUM_SetRoleValueType_int_IsIqiyiVip = 92,
    ENUM_SetRoleValueType_int_VisitRewardTimes = 93,
    /// <summary>
    /// Numbering jumps from 93 to 101, leaving 94 to 100 free; 101 to 111 then run without gaps.
    /// </summary>
    ENUM_SetRoleValueType_int_CareersResetCount = 101,
    ENUM_SetRoleValueType_int_RewardDataCount = 102,
    ENUM_SetRoleValueType_int_FriendCount = 103,
    ENUM_SetRoleValueType_int_ApplyCount = 104,
    ENUM_SetRoleValueType_int_LastAPRevertTime = 105,
    ENUM_SetRoleValueType_int_Title = 106,
    ENUM_SetRoleValueType_int_TitleLevel = 107,
    ENUM_SetRoleValueType_int_ClothesCount = 108,
    ENUM_SetRoleValueType_int_RoomLevel = 109,
    ENUM_SetRoleValueType_int_ClothesImage = 110,
    ENUM_SetRoleValueType_int_FurnitureCount = 111,
    /// <summary>
    /// No member takes 112, so ProgressFlag at 113 does not directly follow FurnitureCount; from
    /// here the run stays contiguous up to 143.
    /// </summary>
    ENUM_SetRoleValueType_int_ProgressFlag = 113,
    ENUM_SetRoleValueType_int_CorrectCount = 114,
    ENUM_SetRoleValueType_int_MastersState = 115,
    ENUM_SetRoleValueType_int_CanvassingCount = 116,
    ENUM_SetRoleValueType_int_MainQuest = 117,
    ENUM_SetRoleValueType_int_SystemYearDay = 118,
    /// <summary>
    /// Values 119 to 134 mostly carry Max in their names, with BattleBonus at 128, WageBonus at 129
    /// and CloseSpecialTraderTime at 133 placed among them.
    /// </summary>
    ENUM_SetRoleValueType_int_MaxBuyApCount = 119,
    ENUM_SetRoleValueType_int_MaxBattleTimes = 120,
    ENUM_SetRoleValueType_int_MaxVisitRewardTimes = 121,
    ENUM_SetRoleValueType_int_MaxTakeNoticeTimes = 122,
    ENUM_SetRoleValueType_int_MaxResetBattle = 123,
    ENUM_SetRoleValueType_int_MaxResetGoods = 124,
    ENUM_SetRoleValueType_int_MaxResetTakeNotice = 125,
    ENUM_SetRoleValueType_int_MaxFriendCount = 126,
    ENUM_SetRoleValueType_int_MaxAP = 127,
    ENUM_SetRoleValueType_int_BattleBonus = 128,
    ENUM_SetRoleValueType_int_WageBonus = 129,
    ENUM_SetRoleValueType_int_MaxOutfitStorage = 130,
    ENUM_SetRoleValueType_int_MaxWearStorage = 131,
    ENUM_SetRoleValueType_int_MaxResetTakeFans = 132,
    ENUM_SetRoleValueType_int_CloseSpecialTraderTime = 133,
    ENUM_SetRoleValueType_int_MaxResetGoods2 = 134,
    ENUM_SetRoleValueType_int_CraftLevel = 135,
    ENUM_SetRoleValueType_int_CraftExp = 136,
    ENUM_SetRoleValueType_int_NowActivityLoginRewardGUID = 137,
    ENUM_SetRoleValueType_int_ActivityLoginRewardGUIDPart = 138,
    ENUM_SetRoleValueType_int_LastActivityLoginRewardDay = 139,
    ENUM_SetRoleValueType_int_iMonthly = 140,
    ENUM_SetRoleValueType_int_iMonthlyGet = 141,
    ENUM_SetRoleValueType_int_iMonthlyCount = 142,
    ENUM_SetRoleValueType_int_iBuyToWinCount = 143,
    /// <summary>
    /// No member takes 144, so the last run starts at 145 and ends with iQuestDailyCount at 147.
    /// </summary>
    ENUM_SetRoleValueType_int_ActivityNpg_LastGUID = 145,
    ENUM_SetRoleValueType_int_ActivityNpg_LastCount = 146,
    ENUM_SetRoleValueType_int_iQuestDailyCount = 147,
}
