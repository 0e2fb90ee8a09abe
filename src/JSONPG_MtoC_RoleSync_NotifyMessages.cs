/// <summary>
/// 【消息】系统消息消重：新消息
/// </summary>
public class JSONPG_MtoC_RoleSync_NotifyMessages : JSONPG_ResultBase
{
    /// <summary>
    /// The sender comes as role ID, name and portrait, together with an unread count and an event
    /// time.
    /// </summary>
    public int iRoleID;
    public string strRoleName;
    public int iPortrait;
    public int iUnreadCount;
    public int iEventTime;

    public JSONPG_MtoC_RoleSync_NotifyMessages()
        : base()
    {

    }
}
