/// <summary>
/// 【消息】成就数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateAchievementData : JSONPG_ResultBase
{
    /// <summary>
    /// Type, ID, state and progress value together describe one achievement entry per message.
    /// </summary>
    public ENUM_AchievementType emType;
    public int iDBFID;
    public ENUM_AchievementState emState;
    public int iValue;

    public JSONPG_MtoC_RoleSync_UpdateAchievementData()
        : base()
    {

    }
}
