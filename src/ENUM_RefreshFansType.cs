/// <summary>
/// Two ways to refresh fans: Free at 0, which is also the default, and CostDiamond at 1.
/// </summary>
public enum ENUM_RefreshFansType
{
    ENUM_RefreshFansType_Free = 0,
    ENUM_RefreshFansType_CostDiamond = 1,
}
