/// <summary>
/// 【消息】成长度:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateGrowData : JSONPG_ResultBase
{
    public int iDBFID;
    /// <summary>
    /// Last received day of year, sent with today's and the total scores for this entry.
    /// </summary>
    public int iLastRceivedYearDay;
    public int iTodayScore;
    public int iTotalScore;

    public JSONPG_MtoC_RoleSync_UpdateGrowData()
        : base()
    {

    }
}
