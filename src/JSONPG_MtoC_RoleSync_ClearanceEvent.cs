/// <summary>
/// 【消息】清场事件
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearanceEvent : JSONPG_ResultBase
{
    /// <summary>
    /// Selects the kind of sync that the fields below go with.
    /// </summary>
    public ENUM_SyncClearanceEventType emSyncType;
    public int iDBFID;
    /// <summary>
    /// Sender and receiver role IDs come as two separate int arrays.
    /// </summary>
    public int[] sSendRoleID;
    public int[] sReceiveRoleID;
    public int iCount;
    public int tEndTime;

    public JSONPG_MtoC_RoleSync_ClearanceEvent()
        : base()
    {

    }
}
