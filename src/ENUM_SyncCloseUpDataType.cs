/// <summary>
/// CloseUp data sync actions Sync, Add and Finish, numbered 0 to 2.
/// </summary>
public enum ENUM_SyncCloseUpDataType
{
    ENUM_SyncCloseUpDataType_Sync = 0,
    ENUM_SyncCloseUpDataType_Add = 1,
    ENUM_SyncCloseUpDataType_Finish = 2,
}
