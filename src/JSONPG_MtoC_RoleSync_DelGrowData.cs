/// <summary>
/// 【消息】成长度:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelGrowData : JSONPG_ResultBase
{
    /// <summary>
    /// ID of the grow entry to delete, and the message's only field.
    /// </summary>
    public int iDBFID;
    public JSONPG_MtoC_RoleSync_DelGrowData()
        : base()
    {

    }
}
