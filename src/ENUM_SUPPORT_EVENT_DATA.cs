/// <summary>
/// 支援事件的接收者格數: 三人接收即完成 (S_SupportEvent.CheckFinish)
/// </summary>
public enum ENUM_SUPPORT_EVENT_DATA
{
    ENUM_SUPPORT_EVENT_DATA_Max = 3,
}
