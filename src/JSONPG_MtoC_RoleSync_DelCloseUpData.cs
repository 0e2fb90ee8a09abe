/// <summary>
/// 【消息】新闻特写数据:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelCloseUpData : JSONPG_ResultBase
{
    /// <summary>
    /// ID of the one close-up entry this delete message targets.
    /// </summary>
    public int iDBFID;

    public JSONPG_MtoC_RoleSync_DelCloseUpData()
        : base()
    {

    }
}
