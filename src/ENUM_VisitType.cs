/// <summary>
/// Eight visit types numbered 0 to 7 without gaps; Friend at 0 is the default value.
/// </summary>
public enum ENUM_VisitType
{
    ENUM_VisitType_Friend = 0,
    ENUM_VisitType_CompetitionRealTime = 1,
    ENUM_VisitType_HistoryRealTime = 2,
    ENUM_VisitType_Leaderboard = 3,
    ENUM_VisitType_AppearPlayer = 4,
    ENUM_VisitType_Support = 5,
    ENUM_VisitType_Grow = 6,
    ENUM_VisitType_StarAgency = 7,
}
