/// <summary>
/// Three wage earner modes at 0 to 2, with Max at 3 equal to their count.
/// </summary>
public enum ENUM_WageEarnersType
{
    ENUM_WageEarnersType_Wage = 0,
    ENUM_WageEarnersType_Train = 1,
    ENUM_WageEarnersType_Leisurely = 2,
    ENUM_WageEarnersType_Max = 3,
}
