// 照片赠送对象
public class S_NpcGift_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                // 唯一流水号
    /// <summary>
    /// Item N pairs with bound N; the field names are spelled as is to match the table columns.
    /// </summary>
    public int ItmeGUID_0;          // 礼物GUID_0
    public int Bounds_0;            // 礼物界限_0
    public int ItmeGUID_1;          // 礼物GUID_1
    public int Bounds_1;            // 礼物界限_1
    public int ItmeGUID_2;          // 礼物GUID_2
    public int Bounds_2;            // 礼物界限_2
    public int ItmeGUID_3;          // 礼物GUID_3
    public int Bounds_3;            // 礼物界限_3
    public int ItmeGUID_4;          // 礼物GUID_4
    public int Bounds_4;            // 礼物界限_4
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
