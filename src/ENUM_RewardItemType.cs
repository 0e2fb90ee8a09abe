/// <summary>
/// Six reward item kinds, numbered contiguously from Clothes at 0 to Item at 5.
/// </summary>
public enum ENUM_RewardItemType
{
    ENUM_RewardItemType_Clothes = 0,
    ENUM_RewardItemType_Money = 1,
    ENUM_RewardItemType_Diamond = 2,
    ENUM_RewardItemType_AP = 3,
    ENUM_RewardItemType_Exp = 4,
    ENUM_RewardItemType_Item = 5,
}
