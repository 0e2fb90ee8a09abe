/// <summary>
/// 【消息】竞技场数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateBattleData : JSONPG_ResultBase
{
    /// <summary>
    /// Rank, times and daily reset count describe one battle record identified by this DBFID.
    /// </summary>
    public int iDBFID;
    public int iRank;
    public int iTimes;
    public int iDailyResetCount;

    /// <summary>
    /// Two separate power values are sent.
    /// </summary>
    public int iPower;              //妹子cs存储的主角战力
    public int iNpcPower;           //妹子cs存储的主角竞技场NPC战力

    public JSONPG_MtoC_RoleSync_UpdateBattleData()
        : base()
    {

    }
}
