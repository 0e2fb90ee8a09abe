/// <summary>
/// Awards data sync actions Sync, Add and Update, numbered 0 to 2.
/// </summary>
public enum ENUM_SyncAwardsDataType
{
    ENUM_SyncAwardsDataType_Sync = 0,
    ENUM_SyncAwardsDataType_Add = 1,
    ENUM_SyncAwardsDataType_Update = 2,
}
