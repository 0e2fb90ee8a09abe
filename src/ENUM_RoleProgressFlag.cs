/// <summary>
/// Ten role progress flags, numbered contiguously from NewRole at 0 to bFirstUpdateRaising at 9,
/// with no sentinel value.
/// </summary>
public enum ENUM_RoleProgressFlag
{
    ENUM_RoleProgressFlag_NewRole = 0,
    ENUM_RoleProgressFlag_Appraised = 1,
    ENUM_RoleProgressFlag_Entertain = 2,
    ENUM_RoleProgressFlag_bPressure = 3,
    ENUM_RoleProgressFlag_bExplore = 4,
    ENUM_RoleProgressFlag_bDate = 5,
    ENUM_RoleProgressFlag_bPay = 6,
    ENUM_RoleProgressFlag_bLoginAuth = 7,
    ENUM_RoleProgressFlag_bFirstPayReward = 8,
    ENUM_RoleProgressFlag_bFirstUpdateRaising = 9,
}
