/// <summary>
/// 【消息】奖状数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateAwardsData : JSONPG_ResultBase
{
    public int iDBFID;
    public int iCount;
    /// <summary>
    /// Sync kind for this entry, sent with its ID and count.
    /// </summary>
    public ENUM_SyncAwardsDataType emSyncType;

    public JSONPG_MtoC_RoleSync_UpdateAwardsData()
        : base()
    {

    }
}
