/// <summary>
/// 【消息】支持事件
/// </summary>
public class JSONPG_MtoC_RoleSync_SupportEvent : JSONPG_ResultBase
{
    /// <summary>
    /// Selects the sync kind. Unlike ClearanceEvent there is no count field, but iLessenViews
    /// instead.
    /// </summary>
    public ENUM_SyncSupportEventType emSyncType;
    public int iDBFID;
    /// <summary>
    /// Sender and receiver role IDs come as separate arrays.
    /// </summary>
    public int[] sSendRoleID;
    public int[] sReceiveRoleID;
    public int tEndTime;
    public int iLessenViews;

   
    public JSONPG_MtoC_RoleSync_SupportEvent()
        : base()
    {

    }
}
