/// <summary>
/// 【消息】兑换道具数据
/// </summary>
public class JSONPG_MtoC_RoleSync_ItemExchange : JSONPG_ResultBase
{
    /// <summary>
    /// ID of the exchanged item, the only field this message adds.
    /// </summary>
    public int iItemDBFID;


    public JSONPG_MtoC_RoleSync_ItemExchange()
        : base()
    {

    }
}
