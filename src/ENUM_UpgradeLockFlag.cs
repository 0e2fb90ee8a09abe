/// <summary>
/// Four upgrade lock flags at 0 to 3, with Max at 4 equal to their count.
/// </summary>
public enum ENUM_UpgradeLockFlag
{
    ENUM_UpgradeLockFlag_Type1 = 0,
    ENUM_UpgradeLockFlag_Type2 = 1,
    ENUM_UpgradeLockFlag_Type3 = 2,
    ENUM_UpgradeLockFlag_Type4 = 3,
    ENUM_UpgradeLockFlag_Max = 4,
}
