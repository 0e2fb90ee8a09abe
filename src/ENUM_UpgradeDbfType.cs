/// <summary>
/// Upgrade Dbf types: MinWearPosition at 0 and MaxWearPosition at 18 mark a range, followed by
/// groups at 100, 200 to 205, and 300 to 301.
/// </summary>
public enum ENUM_UpgradeDbfType
{
    ENUM_UpgradeDbfType_MinWearPosition = 0,
    ENUM_UpgradeDbfType_MaxWearPosition = 18,
    ENUM_UpgradeDbfType_100 = 100,
    ENUM_UpgradeDbfType_200 = 200,
    ENUM_UpgradeDbfType_201 = 201,
    ENUM_UpgradeDbfType_202 = 202,
    ENUM_UpgradeDbfType_203 = 203,
    ENUM_UpgradeDbfType_204 = 204,
    ENUM_UpgradeDbfType_205 = 205,
    ENUM_UpgradeDbfType_300 = 300,
    ENUM_UpgradeDbfType_301 = 301,
}
