/// <summary>
/// 【消息】通告服服务器排行榜数据:资讯
/// </summary>
public class JSONPG_MtoC_RoleSync_GrowRankingCommon : JSONPG_ResultBase
{
    //排行榜资讯
    public int iDBFID;
    /// <summary>
    /// Uses the same DBFID field as GrowRanking rows but carries only refresh timing, not ranking
    /// entries.
    /// </summary>
    public int iLastRefreshTS;      //最后刷新时间
    public int iNextRefreshTime;    //下次刷新时间

    public JSONPG_MtoC_RoleSync_GrowRankingCommon()
        : base()
    {

    }
}
