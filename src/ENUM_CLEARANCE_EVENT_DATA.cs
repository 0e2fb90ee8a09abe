/// <summary>
/// 通關事件的接收者格數: 三人接收即完成 (S_ClearanceEvent.CheckFinish)
/// </summary>
public enum ENUM_CLEARANCE_EVENT_DATA
{
    ENUM_CLEARANCE_EVENT_DATA_Max = 3,
}
