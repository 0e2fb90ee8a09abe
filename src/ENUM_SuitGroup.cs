/// <summary>
/// Five suit groups at 0 to 4, with Max at 5 equal to their count.
/// </summary>
public enum ENUM_SuitGroup
{
    ENUM_SuitGroup_Festival = 0,
    ENUM_SuitGroup_FairyTale = 1,
    ENUM_SuitGroup_Banquet = 2,
    ENUM_SuitGroup_Delight = 3,
    ENUM_SuitGroup_Leisure = 4,
    ENUM_SuitGroup_Max = 5,
}
