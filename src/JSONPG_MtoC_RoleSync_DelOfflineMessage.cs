/// <summary>
/// 【消息】离线消息:删除
/// </summary>
public class JSONPG_MtoC_RoleSync_DelOfflineMessage : JSONPG_ResultBase
{
    /// <summary>
    /// Offline messages are deleted by this ID, not by a DBFID.
    /// </summary>
    public int iID;

    public JSONPG_MtoC_RoleSync_DelOfflineMessage()
        : base()
    {
    }
}
