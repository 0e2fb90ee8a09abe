/// <summary>
/// Keys for string preferences, numbered contiguously from 0 to 14, with no Max or negative
/// sentinel.
/// </summary>
public enum ENUM_RolePrefsString
{
    VisitTopicRecord = 0,
    FriendHelpRecord = 1,
    ServerHelpData = 2,
    MessageBoardV2_ = 3,
    PersonMessagesTitle = 4,
    Blacklist = 5,
    SendRemain = 6,
    SendCompnay = 7,
    NoticeEvaluation = 8,
    FansEventLastFreeRefreshTime = 9,
    ItemMixList = 10,
    CraftList = 11,
    FriendRecommend = 12,
    DyeMakeList = 13,
    DyeHouseList = 14,
}
