/// <summary>
/// Reward log entry kinds. NoNeedLog at -1 sits outside the numbered values, which form two blocks:
/// 0 to 18, and 100 to 107.
/// </summary>
public enum ENUM_RewardLogType
{
    ENUM_RewardLogType_NoNeedLog = -1,
    ENUM_RewardLogType_Sync = 0,
    ENUM_RewardLogType_GM_Give = 1,
    ENUM_RewardLogType_GM_Del = 2,
    ENUM_RewardLogType_ReceiveReward = 3,
    ENUM_RewardLogType_Over = 4,
    ENUM_RewardLogType_LevelUp = 5,
    ENUM_RewardLogType_Login = 6,
    ENUM_RewardLogType_EnterTainOwner = 7,
    ENUM_RewardLogType_EnterTainTarget = 8,
    ENUM_RewardLogType_Appraised = 9,
    ENUM_RewardLogType_SnReward = 10,
    ENUM_RewardLogType_NewRole = 11,
    ENUM_RewardLogType_MasertsRankReward = 12,
    ENUM_RewardLogType_MasertsVoteReward = 13,
    ENUM_RewardLogType_SceneReward = 14,
    ENUM_RewardLogType_BattlePass = 15,
    ENUM_RewardLogType_BattleDaily = 16,
    ENUM_RewardLogType_EveryoneReward = 17,
    ENUM_RewardLogType_VipLogin = 18,
    /// <summary>
    /// The second block starts at 100 and leaves 19 to 99 unused, so either block can grow without
    /// renumbering the other.
    /// </summary>
    ENUM_RewardLogType_LimitedOnSell = 100,
    ENUM_RewardLogType_TriggerEvent = 101,
    ENUM_RewardLogType_Fans = 102,
    ENUM_RewardLogType_AchievementReward = 103,
    ENUM_RewardLogType_ActivityReward = 104,
    ENUM_RewardLogType_ActivityWheel = 105,
    ENUM_RewardLogType_SuitReward = 106,
    ENUM_RewardLogType_QuestDailyReward = 107,
}
