/// <summary>
/// 【消息】离线消息:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateOfflineMessage : JSONPG_ResultBase
{
    /// <summary>
    /// Message ID, the same field DelOfflineMessage sends to remove an entry.
    /// </summary>
    public int iID;
    public int iSenderRoleID;
    public string strSenderRoleName;
    public int iReceiverRoleID;
    public string strReceiverRoleName;
    public ENUM_OfflineMessageType emType;

    /// <summary>
    /// Entry ID and end time, sent along with the message type.
    /// </summary>
    public int iDBFID;
    public int tEndTime;

    public JSONPG_MtoC_RoleSync_UpdateOfflineMessage()
        : base()
    {
    }
}
