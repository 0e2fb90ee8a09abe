/// <summary>
/// Two target avatar types at 0 and 1, with Max at 2 equal to their count.
/// </summary>
public enum ENUM_TargetAvatarType
{
    ENUM_ENUM_TargetAvatarType_Leaderboard = 0,
    ENUM_ENUM_TargetAvatarType_GrowRanking = 1,
    ENUM_TargetAvatarType_Max = 2,
}
