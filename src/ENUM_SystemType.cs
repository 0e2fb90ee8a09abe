/// <summary>
/// System types: None is -1, so a zero-initialised value reads as Master.
/// </summary>
public enum ENUM_SystemType
{
    ENUM_SystemType_None = -1,
    ENUM_SystemType_Master = 0,
    ENUM_SystemType_Battle = 1,
}
