/// <summary>
/// 【消息】通告服服务器排行榜数据:排名数据
/// </summary>
public class JSONPG_MtoC_RoleSync_GrowRanking : JSONPG_ResultBase
{
    /// <summary>
    /// One ranking row per message, identified by this DBFID alongside the ranked role's data.
    /// </summary>
    public int iDBFID;
    public int iRoleID;         //角色ID
    /// <summary>
    /// The role's name travels with the row.
    /// </summary>
    public string strRoleName;
    public int iLevel;              //等级
    public int iScore;              //成长度
    public int iRank;               //排名


    public JSONPG_MtoC_RoleSync_GrowRanking()
        : base()
    {

    }
}
