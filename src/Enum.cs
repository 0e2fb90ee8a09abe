/// <summary>
/// Declares the integer-valued enumerations shared across the program; it holds no logic of its
/// own. Many of them end in a _Max member one past their highest real value, which can bound a loop
/// or size an array. Several reserve -1 for a None or Empty member that lies outside that range. A
/// few sets line up numerically with one another, so casting between them through the integer keeps
/// the meaning: the ability bounds in ENUM_AbilitySpecialConditionsType, and the Win, Lose and
/// Deuce values of the two battle result enums.
/// </summary>
public enum ENUM_BloodType
{
    ENUM_BloodType_AB = 0,
    ENUM_BloodType_A = 1,
    ENUM_BloodType_B = 2,
    ENUM_BloodType_O = 3,
    ENUM_BloodType_Max = 4,
}

/// <summary>
/// Empty is -1, so it falls outside the real range 0 to 14. Max 15 equals the count of real
/// abilities, so an array of length (int)ENUM_AbilityType_Max has one slot per ability, with index
/// 14 holding Pressure.
/// </summary>
public enum ENUM_AbilityType
{
    ENUM_AbilityType_Empty = -1,
    ENUM_AbilityType_Acting = 0,
    ENUM_AbilityType_Song = 1,
    ENUM_AbilityType_Manners = 2,
    ENUM_AbilityType_Eloquence = 3,
    ENUM_AbilityType_Dynamic = 4,
    ENUM_AbilityType_Wit = 5,
    ENUM_AbilityType_Confidence = 6,
    ENUM_AbilityType_Physical = 7,
    ENUM_AbilityType_Sexy = 8,
    ENUM_AbilityType_Rebellion = 9,
    ENUM_AbilityType_Affinity = 10,
    ENUM_AbilityType_Fashion = 11,
    ENUM_AbilityType_Fame = 12,
    ENUM_AbilityType_Views = 13,
    ENUM_AbilityType_Pressure = 14,
    ENUM_AbilityType_Max = 15,
}
/// <summary>
/// MinAbilityType 0 and MaxAbilityType 14 equal Acting and Pressure in ENUM_AbilityType, so
/// together they frame the same ability range. No member has the value 15; 16 and 17 sit above the
/// range and None sits below it at -1.
/// </summary>
public enum ENUM_AbilitySpecialConditionsType
{
    ENUM_AbilitySpecialConditionsType_None = -1,
    ENUM_AbilitySpecialConditionsType_MinAbilityType = 0,
    ENUM_AbilitySpecialConditionsType_MaxAbilityType = 14,
    ENUM_AbilitySpecialConditionsType_16 = 16,
    ENUM_AbilitySpecialConditionsType_17 = 17,
}

/// <summary>
/// Max 4 equals the count of the real types, whose values run from 0 to 3.
/// </summary>
public enum ENUM_ArtistType
{
    ENUM_ArtistType_Self = 0,
    ENUM_ArtistType_Employ = 1,
    ENUM_ArtistType_NonEmploy = 2,
    ENUM_ArtistType_NPC = 3,
    ENUM_ArtistType_Max = 4,
}
/// <summary>
/// Unread is 0, so a default-initialized status reads as Unread; the values rise from Unread to
/// Read to Replied.
/// </summary>
public enum EIncidentStatus {

    Unread = 0,
    Read = 1,
    Replied = 2,

}

public enum ENUM_ArtsStatusType
{
    ENUM_ArtsStatusType_Healthy = 0,
    ENUM_ArtsStatusType_Sick = 1,
    ENUM_ArtsStatusType_Max = 2,
}

public enum EIncidentType {

    Clearance = 0,
    Support = 1,
    Other = 2,

}

public enum ENUM_ArtsLocationType
{
    ENUM_ArtsLocationType_0 = 0,
    ENUM_ArtsLocationType_Max = 1,
}

/// <summary>
/// Its only member is 1356 and there is no zero member, so a default value of this type matches no
/// named member.
/// </summary>
public enum ENUM_BotCommandType
{
    ENUM_BotCommandType_MoneyFull = 1356,
}

/// <summary>
/// The values are not contiguous (-1, 0, 33, then 90101 through 90114), so they cannot serve as
/// array indexes or be looped over from None to the last member.
/// </summary>
public enum ENUM_BindingAccountType
{
    ENUM_BindingAccountType_None = -1,
    ENUM_BindingAccountType_ZALRANEX = 0,
    ENUM_BindingAccountType_iqiyi = 33,
    ENUM_BindingAccountType_360 = 90101,
    ENUM_BindingAccountType_oppo = 90102,
    ENUM_BindingAccountType_uc = 90103,
    ENUM_BindingAccountType_vivo = 90104,
    ENUM_BindingAccountType_ysdk = 90105,
    ENUM_BindingAccountType_mi = 90106,
    ENUM_BindingAccountType_huawei = 90107,
    ENUM_BindingAccountType_baidu = 90108,
    ENUM_BindingAccountType_gionee = 90109,
    ENUM_BindingAccountType_lenovo = 90110,
    ENUM_BindingAccountType_coolpad = 90111,
    ENUM_BindingAccountType_meizu = 90112,
    ENUM_BindingAccountType_zq = 90113,
    ENUM_BindingAccountType_guopan = 90114,
}

public enum ENUM_AwardsLevel
{
    ENUM_AwardsLevel_None = -1,
    ENUM_AwardsLevel_0 = 0,
    ENUM_AwardsLevel_1 = 1,
    ENUM_AwardsLevel_2 = 2,
    ENUM_AwardsLevel_3 = 3,
    ENUM_AwardsLevel_4 = 4,
    ENUM_AwardsLevel_5 = 5,
}
public enum ENUM_ActivityDrawingBoxCostType
{
    ENUM_ActivityDrawingBoxCostType_Item = 0,
    ENUM_ActivityDrawingBoxCostType_Diamond = 1,
    ENUM_ActivityDrawingBoxCostType_Free = 2,
}

public enum ENUM_ActivityWheelCostType
{
    ENUM_ActivityWheelCostType_Money = 0,
    ENUM_ActivityWheelCostType_Diamond = 1,
}

public enum ENUM_CheckTriggerCloseUpType
{
    ENUM_CheckTriggerCloseUpType_Ability = 0,
    ENUM_CheckTriggerCloseUpType_NoticeTargetType = 1,
    ENUM_CheckTriggerCloseUpType_ArtsAwards = 2,
    ENUM_CheckTriggerCloseUpType_Money = 3,
    ENUM_CheckTriggerCloseUpType_EventFlag = 4,
}

/// <summary>
/// The experience members start at 10, so Max 16 is one past the last value rather than a count. A
/// loop over them runs from 10 to 15, and None 0 is the default value.
/// </summary>
public enum ENUM_AddExpType
{
    ENUM_AddExpType_None = 0,
    ENUM_AddExpType_ActingExp = 10,
    ENUM_AddExpType_SongExp = 11,
    ENUM_AddExpType_ModelExp = 12,
    ENUM_AddExpType_HostExp = 13,
    ENUM_AddExpType_DanceExp = 14,
    ENUM_AddExpType_ArtsExp = 15,
    ENUM_AddExpType_Max = 16,
}
public enum ENUM_ArtsAwardListSwitchType
{
    ENUM_ArtsAwardListSwitchType_Or = 0,
    ENUM_ArtsAwardListSwitchType_And = 1,
}
/// <summary>
/// None is 0 even though it is listed last, so it is the default value; the other bonuses step by
/// 10.
/// </summary>
public enum ENUM_BattleCardBonus
{
    ENUM_BattleCardBonus_A = 10,
    ENUM_BattleCardBonus_B = 20,
    ENUM_BattleCardBonus_C = 30,
    ENUM_BattleCardBonus_None = 0,
}

public enum ENUM_ActivityLotteryType
{
    ENUM_ActivityLotteryType_1 = 1,
    ENUM_ActivityLotteryType_2 = 2,
    ENUM_ActivityLotteryType_3 = 3,
    ENUM_ActivityLotteryType_4 = 4,
    ENUM_ActivityLotteryType_5 = 5,
}
public enum ENUM_ActivityType
{
    ENUM_ActivityType_0 = 0,
    ENUM_ActivityType_1 = 1,
    ENUM_ActivityType_2 = 2,
    ENUM_ActivityType_3 = 3,
    ENUM_ActivityType_4 = 4,
    ENUM_ActivityType_5 = 5,
    ENUM_ActivityType_6 = 6,
    ENUM_ActivityType_7 = 7,
    ENUM_ActivityType_8 = 8,
    ENUM_ActivityType_9 = 9,
    ENUM_ActivityType_10 = 10,
    ENUM_ActivityType_11 = 11,
    ENUM_ActivityType_12 = 12,
    ENUM_ActivityType_13 = 13,
    ENUM_ActivityType_14 = 14,
    ENUM_ActivityType_15 = 15,
    ENUM_ActivityType_16 = 16,
    ENUM_ActivityType_17 = 17,
    ENUM_ActivityType_18 = 18,
    ENUM_ActivityType_19 = 19,
    ENUM_ActivityType_20 = 20,
    ENUM_ActivityType_Max = 21,
}

/// <summary>
/// Its member names repeat those of ENUM_ActivityLotteryType with the same values 1 and 2. Enum
/// member names are scoped to their type, so they do not clash, but converting between the two
/// enums goes through the integer.
/// </summary>
public enum ENUM_ActivityLotteryShowType
{
    ENUM_ActivityLotteryType_1 = 1,
    ENUM_ActivityLotteryType_2 = 2,
}
/// <summary>
/// Win, Lose and Deuce share the values 1 to 3 with ENUM_BattleMoraResult. This enum adds
/// InProgress at 0, which is also its default value.
/// </summary>
public enum ENUM_BattleGameResult
{
    ENUM_BattleGameResult_InProgress = 0,
    ENUM_BattleGameResult_Win = 1,
    ENUM_BattleGameResult_Lose = 2,
    ENUM_BattleGameResult_Deuce = 3,
}
/// <summary>
/// There is no zero member, so a default-initialized value is none of these results.
/// </summary>
public enum ENUM_BattleMoraResult
{
    ENUM_BattleMoraResult_Win = 1,
    ENUM_BattleMoraResult_Lose = 2,
    ENUM_BattleMoraResult_Deuce = 3,
}

public enum ENUM_BattleCardType
{
    ENUM_BattleType_BattleCardType_0 = 0,
    ENUM_BattleType_BattleCardType_1 = 1,
    ENUM_BattleType_BattleCardType_2 = 2,
    ENUM_BattleType_BattleCardType_Max = 3,
}

/// <summary>
/// Each role has a win value and a lose value as an adjacent pair: even values are wins and odd
/// values are losses, for example DefendWin 2 and DefendLose 3.
/// </summary>
public enum ENUM_BattleRecord
{
    ENUM_BattleRecord_AttackWin = 0,
    ENUM_BattleRecord_AttackLose = 1,
    ENUM_BattleRecord_DefendWin = 2,
    ENUM_BattleRecord_DefendLose = 3,
    ENUM_BattleRecord_NpcWin = 4,
    ENUM_BattleRecord_NpcLose = 5,
    ENUM_BattleRecord_SelfWin = 6,
    ENUM_BattleRecord_SelfLose = 7,
}
/// <summary>
/// NullStateID is 0, so a default-initialized state ID is the null state.
/// </summary>
public enum EGiftNPCStateID {

    NullStateID = 0,
    FindTarget = 1,
    Approaching = 2,
    Wait = 3,

}

/// <summary>
/// NullTransition is 0, so a default-initialized transition is the null one.
/// </summary>
public enum EGiftNPCTransition {

    NullTransition = 0,
    NullTarget = 1,
    FarAway = 2,
    Bottom = 3,

}
public enum ENUM_BattleType
{
    ENUM_BattleType_Qualifying = 0,
    ENUM_BattleType_Challenge = 1,
}
public enum ENUM_BattleTargetLevelType
{
    ENUM_BattleTargetLevelType_Strong = 0,
    ENUM_BattleTargetLevelType_General = 1,
    ENUM_BattleTargetLevelType_Weak = 2,
    ENUM_BattleTargetLevelType_Max = 3,
}

/// <summary>
/// The values are grouped by hundreds in steps of 10, with gaps such as 150 and 290, so they cannot
/// be used as contiguous indexes.
/// </summary>
public enum ENUM_AchievementType
{
    ENUM_AchievementType_0 = 0,
    ENUM_AchievementType_100 = 100,
    ENUM_AchievementType_110 = 110,
    ENUM_AchievementType_120 = 120,
    ENUM_AchievementType_130 = 130,
    ENUM_AchievementType_140 = 140,
    ENUM_AchievementType_200 = 200,
    ENUM_AchievementType_210 = 210,
    ENUM_AchievementType_220 = 220,
    ENUM_AchievementType_230 = 230,
    ENUM_AchievementType_240 = 240,
    ENUM_AchievementType_250 = 250,
    ENUM_AchievementType_260 = 260,
    ENUM_AchievementType_270 = 270,
    ENUM_AchievementType_280 = 280,
    ENUM_AchievementType_300 = 300,
    ENUM_AchievementType_310 = 310,
    ENUM_AchievementType_320 = 320,
    ENUM_AchievementType_330 = 330,
    ENUM_AchievementType_340 = 340,
    ENUM_AchievementType_400 = 400,
    ENUM_AchievementType_410 = 410,
    ENUM_AchievementType_420 = 420,
    ENUM_AchievementType_500 = 500,
    ENUM_AchievementType_510 = 510,
    ENUM_AchievementType_520 = 520,
    ENUM_AchievementType_530 = 530,
    ENUM_AchievementType_540 = 540,
    ENUM_AchievementType_550 = 550,
}
/// <summary>
/// InProgress is 0 and is therefore the default state.
/// </summary>
public enum ENUM_AchievementState
{
    ENUM_AchievementState_InProgress = 0,
    ENUM_AchievementState_Accomplish = 1,
    ENUM_AchievementState_Received = 2,
}
