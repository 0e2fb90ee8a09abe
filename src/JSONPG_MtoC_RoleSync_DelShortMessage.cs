/// <summary>
/// 【消息】短信数据:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelShortMessage : JSONPG_ResultBase
{
    /// <summary>
    /// Short messages are deleted by this SMID rather than by a DBFID.
    /// </summary>
    public int iSMID;

    public JSONPG_MtoC_RoleSync_DelShortMessage()
        : base()
    {

    }
}
