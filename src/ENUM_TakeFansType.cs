/// <summary>
/// Two ways to take fans: Free at 0, which is the default, and CostDiamond at 1.
/// </summary>
public enum ENUM_TakeFansType
{
    ENUM_TakeFansType_Free = 0,
    ENUM_TakeFansType_CostDiamond = 1,
}
