/// <summary>
/// 【消息】任务数据:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearQuestData : JSONPG_ResultBase
{
    /// <summary>
    /// No fields of its own: receiving this type is the clear request.
    /// </summary>
    public JSONPG_MtoC_RoleSync_ClearQuestData()
        : base()
    {

    }
}
