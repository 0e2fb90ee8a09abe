/// <summary>
/// 【消息】个人工作捞钱达到历史最高点
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest : JSONPG_ResultBase
{
    /// <summary>
    /// Same layout as NoticePersonalBest: a type and its new best score.
    /// </summary>
    public ENUM_WorkPersonalBestType emType;
    public int iScore;

    public JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest()
        : base()
    {

    }
}
