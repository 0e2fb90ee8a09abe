/// <summary>
/// 【消息】好感度数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateFavorabilityData : JSONPG_ResultBase
{
    /// <summary>
    /// One favorability entry per message, with level, value and an invite-date field.
    /// </summary>
    public int iDBFID;
    public int iLevel;
    public int iValue;
    public int iInviteDate;

    public JSONPG_MtoC_RoleSync_UpdateFavorabilityData()
        : base()
    {

    }
}
