/// <summary>
/// Clearance event sync actions: Sync at 0, which is the default, and Add at 1.
/// </summary>
public enum ENUM_SyncClearanceEventType
{
    ENUM_SyncClearanceEventType_Sync = 0,
    ENUM_SyncClearanceEventType_Add = 1,
}
