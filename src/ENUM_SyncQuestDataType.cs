/// <summary>
/// Quest data sync actions Sync, Add and Update, numbered 0 to 2, the same as the awards sync
/// values.
/// </summary>
public enum ENUM_SyncQuestDataType
{
    ENUM_SyncQuestDataType_Sync = 0,
    ENUM_SyncQuestDataType_Add = 1,
    ENUM_SyncQuestDataType_Update = 2,
}
