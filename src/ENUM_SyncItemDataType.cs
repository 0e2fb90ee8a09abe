/// <summary>
/// Item data sync actions: Sync at 0, which is the default, and Update at 1.
/// </summary>
public enum ENUM_SyncItemDataType
{
    ENUM_SyncItemDataType_Sync = 0,
    ENUM_SyncItemDataType_Update = 1,
}
