/// <summary>
/// 【消息】同步好友人脉满通知：不会累计人气值了
/// </summary>
public class JSONPG_MtoC_RoleSync_ConnectionsFull : JSONPG_ResultBase
{

    /// <summary>
    /// No fields, so receiving this message type is the whole notification.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ConnectionsFull()
        : base()
    {

    }
}
