/// <summary>
/// Support event sync actions: Sync at 0, which is the default, and Add at 1.
/// </summary>
public enum ENUM_SyncSupportEventType
{
    ENUM_SyncSupportEventType_Sync = 0,
    ENUM_SyncSupportEventType_Add = 1,
}
