/// <summary>
/// 【消息】兑换新衣道具
/// </summary>
public class JSONPG_MtoC_RoleSync_ClothesExchange : JSONPG_ResultBase
{
    /// <summary>
    /// ID of the exchanged clothes item, the only field sent.
    /// </summary>
    public int iClothesDBFID;


    public JSONPG_MtoC_RoleSync_ClothesExchange()
        : base()
    {

    }
}
