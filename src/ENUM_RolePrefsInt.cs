/// <summary>
/// Keys run contiguously from 0 to 27. Names are kept exactly as written, including the trailing
/// underscores, since they may form part of a stored key name.
/// </summary>
public enum ENUM_RolePrefsInt
{
    RoleSessionID = 0,
    NoticeLastRandTime = 1,
    NoticeLastRandGUID_ = 2,
    StoreNewItem_ = 3,
    QuestGUID_ = 4,
    DialogueNewRole = 5,
    UserGuide_ = 6,
    LoginShowFlag = 7,
    LoginBlessing = 8,
    MastersChampion = 9,
    CloseUp_ = 10,
    ReadOfflineMessage = 11,
    AchieveTotalCount = 12,
    FriendTotalCount = 13,
    RoleFbBinded = 14,
    GameFirstFlag_ = 15,
    LimitedOnSaleDate = 16,
    GetNewItem_ = 17,
    LoveDateNpcInviteScene_ = 18,
    LoginVIPItem = 19,
    LoginVIPItemCount = 20,
    LoginBuyToWin = 21,
    BuyToWinOpenTimes = 22,
    EnforceExcuteTip = 23,
    NPG_DBFID = 24,
    BonusLimitedTimes = 25,
    RolePrefs_InteractivePointer_104 = 26,
    BonusLimitedDate = 27,
}
