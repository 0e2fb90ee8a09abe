/// <summary>
/// 【消息】商店数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateGoodsStoreData : JSONPG_ResultBase
{
    public int iDBFID;                  //商店配置ID
    public int iResetCount;             //商店接待次数
    /// <summary>
    /// Unsigned 32-bit flag sent next to the goods array, the same layout as the company data.
    /// </summary>
    public uint uiFlag;                 //商店供应标志
    public int[] sGoods;         //商品列表

    public JSONPG_MtoC_RoleSync_UpdateGoodsStoreData()
        : base()
    {

    }
}
