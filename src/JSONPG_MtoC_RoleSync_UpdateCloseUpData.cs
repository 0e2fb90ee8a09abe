/// <summary>
/// 【消息】新闻特写数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateCloseUpData : JSONPG_ResultBase
{
    /// <summary>
    /// Close-up entry ID with pose, hair color, style and wear arrays.
    /// </summary>
    public int iDBFID;
    public int iPoser;
    public int iHairColor;
    public int[] sSalonID;
    public int[] sWearID;
    /// <summary>
    /// Sync kind for this entry, held in a field named Item.
    /// </summary>
    public ENUM_SyncCloseUpDataType Item;

    public JSONPG_MtoC_RoleSync_UpdateCloseUpData()
        : base()
    {

    }
}
