/// <summary>
/// 【消息】个人企划捞钱达到历史最高点
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest : JSONPG_ResultBase
{
    /// <summary>
    /// The type selects the best record, and the score is its new highest value.
    /// </summary>
    public ENUM_NoticePersonalBestType emType;
    public int iScore;
    public JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest()
        : base()
    {

    }
}
