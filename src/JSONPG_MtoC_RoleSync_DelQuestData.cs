/// <summary>
/// 【消息】任务数据:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelQuestData : JSONPG_ResultBase
{
    /// <summary>
    /// ID of the quest entry to delete. Nothing else is sent.
    /// </summary>
    public int iDBFID;

    public JSONPG_MtoC_RoleSync_DelQuestData()
        : base()
    {

    }
}
