/// <summary>
/// 【消息】通告服服务器排行榜数据:资讯
/// </summary>
public class JSONPG_MtoC_RoleSync_MastersRankingCommon : JSONPG_ResultBase
{
    //排行榜资讯
    public int iLastRefreshTS;      //最后刷新时间
    /// <summary>
    /// Next refresh time, kept in an int like the other time fields.
    /// </summary>
    public int iNextRefreshTime;        //下次刷新时间
    public int iOwnerRank;              //玩家自身排名

    /// <summary>
    /// The page this ranking header belongs to. Pair it with the MastersRanking rows.
    /// </summary>
    public int iPage;               //第几页

    public JSONPG_MtoC_RoleSync_MastersRankingCommon()
        : base()
    {

    }
}
