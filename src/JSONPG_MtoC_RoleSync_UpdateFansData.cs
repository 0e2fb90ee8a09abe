/// <summary>
/// 【消息】粉丝事件:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateFansData : JSONPG_ResultBase
{

    /// <summary>
    /// Unlike the company and store updates, no DBFID is sent with these fan fields.
    /// </summary>
    public int iResetCount;             //粉丝接待次数
    public uint uiFlag;                 //粉丝事件完成标志
    public int[] sFansEvent;          //粉丝事件类型

    public JSONPG_MtoC_RoleSync_UpdateFansData()
        : base()
    {

    }
}
