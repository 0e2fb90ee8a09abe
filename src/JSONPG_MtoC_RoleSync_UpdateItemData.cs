/// <summary>
/// 【消息】道具数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateItemData : JSONPG_ResultBase
{
    public int iDBFID;
    public int iCount;
    /// <summary>
    /// Sync kind for the item ID and count sent with it.
    /// </summary>
    public ENUM_SyncItemDataType emSyncType;

    public JSONPG_MtoC_RoleSync_UpdateItemData()
        : base()
    {

    }
}
