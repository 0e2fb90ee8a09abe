/// <summary>
/// Rules are contiguous from 0 to 13.
/// </summary>
public enum ENUM_VipRuleType
{
    /// <summary>
    /// BuyApCount is 0, which is also the default value.
    /// </summary>
    BuyApCount = 0,
    BattleTimes = 1,
    VisitRewardTimes = 2,
    TakeNoticeTimes = 3,
    /// <summary>
    /// ResetRule members sit at 4 to 8, and ResetRule_RefreshFans sits apart from them at 13, after
    /// WageBonus.
    /// </summary>
    ResetRule_Battle = 4,
    ResetRule_Goods = 5,
    ResetRule_Goods2 = 6,
    ResetRule_TakeNotice = 7,
    ResetRule_TakeFans = 8,
    RoleLevel_MaxFriend = 9,
    RoleLevel_MaxAP = 10,
    BattleBonus = 11,
    WageBonus = 12,
    ResetRule_RefreshFans = 13,
}
