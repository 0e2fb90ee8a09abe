/// <summary>
/// Five savvy types at 0 to 4, with Max at 5 equal to their count; EMPTY at -1 lies outside them.
/// </summary>
public enum ENUM_SavvyType
{
    EMPTY = -1,                 //不限類型
    ENUM_SavvyType_Acting = 0,
    ENUM_SavvyType_Song = 1,
    ENUM_SavvyType_Model = 2,
    ENUM_SavvyType_Host = 3,
    ENUM_SavvyType_Dance = 4,
    ENUM_SavvyType_Max = 5,
}
