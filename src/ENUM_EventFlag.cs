/// <summary>
/// 事件旗標編號; 大於 NULL 的才是真正的旗標
/// </summary>
public static class ENUM_EventFlag
{
    public const int ENUM_EventFlag_NULL = 0;
}
