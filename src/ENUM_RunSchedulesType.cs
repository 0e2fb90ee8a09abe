/// <summary>
/// Schedule run modes General, CostDiamond and CostItem, numbered 0 to 2.
/// </summary>
public enum ENUM_RunSchedulesType
{
    ENUM_RunSchedulesType_General = 0,
    ENUM_RunSchedulesType_CostDiamond = 1,
    ENUM_RunSchedulesType_CostItem = 2,
}
