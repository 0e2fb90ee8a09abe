/// <summary>
/// 【消息】离线消息:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearOfflineMessage : JSONPG_ResultBase
{
    /// <summary>
    /// Declares no fields, so the message type itself signals the clear.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ClearOfflineMessage()
        : base()
    {
    }
}
