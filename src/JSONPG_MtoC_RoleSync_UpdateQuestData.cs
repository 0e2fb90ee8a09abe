/// <summary>
/// 【消息】任务数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateQuestData : JSONPG_ResultBase
{
    /// <summary>
    /// Quest ID with its state and sync kind. DelQuestData removes entries by the same ID field.
    /// </summary>
    public int iDBFID;
    public ENUM_QuestState emState;
    public ENUM_SyncQuestDataType emSyncType;

    public JSONPG_MtoC_RoleSync_UpdateQuestData()
        : base()
    {

    }
}
