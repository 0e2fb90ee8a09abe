/// <summary>
/// Notice data sync actions Sync, Add, Breach and Extend, numbered 0 to 3.
/// </summary>
public enum ENUM_SyncNoticeDataType
{
    ENUM_SyncNoticeDataType_Sync = 0,
    ENUM_SyncNoticeDataType_Add = 1,
    ENUM_SyncNoticeDataType_Breach = 2,
    ENUM_SyncNoticeDataType_Extend = 3,
}
