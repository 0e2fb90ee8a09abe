/// <summary>
/// System message kinds: NoTime at 0, which is the default, and Time at 1.
/// </summary>
public enum ENUM_SystemMessagesType
{
    ENUM_SystemMessagesType_NoTime = 0,
    ENUM_SystemMessagesType_Time = 1,
}
