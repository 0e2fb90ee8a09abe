/// <summary>
/// 【消息】限时礼包数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateLimtedStoreData : JSONPG_ResultBase
{
    /// <summary>
    /// Array of counts. The message sends no item IDs beside them.
    /// </summary>
    public int[] sBuyCount;         //角色持有的限时礼包商品的数量
    public JSONPG_MtoC_RoleSync_UpdateLimtedStoreData()
        : base()
    {

    }
}
