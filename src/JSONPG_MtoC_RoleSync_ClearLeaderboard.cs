/// <summary>
/// 【消息】排行榜数据:清除
/// </summary>
public class JSONPG_MtoC_RoleSync_ClearLeaderboard : JSONPG_ResultBase
{
    /// <summary>
    /// Selects which leaderboard to clear. It is the only field this message adds.
    /// </summary>
    public ENUM_LeaderboardType emType;

    public JSONPG_MtoC_RoleSync_ClearLeaderboard()
        : base()
    {
    }
}
