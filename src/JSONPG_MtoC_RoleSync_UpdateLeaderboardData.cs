/// <summary>
/// 【消息】排行榜数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateLeaderboardData : JSONPG_ResultBase
{
    /// <summary>
    /// One leaderboard row per message. The type picks the board, as in ClearLeaderboard.
    /// </summary>
    public ENUM_LeaderboardType emType;
    public int iRank;
    public int iRoleID;
    public string strRoleName;
    public int iValue;
    public int iLevel;

    public JSONPG_MtoC_RoleSync_UpdateLeaderboardData()
        : base()
    {
    }
}
