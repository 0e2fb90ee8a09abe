/// <summary>
/// Short message sync actions: Sync at 0, which is the default, and Add at 1.
/// </summary>
public enum ENUM_SyncShortMessageType
{
    ENUM_SyncShortMessageType_Sync = 0,
    ENUM_SyncShortMessageType_Add = 1,
}
