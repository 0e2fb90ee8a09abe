/// <summary>
/// 【消息】事件探索数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateExploreData : JSONPG_ResultBase
{
    /// <summary>
    /// Pairs one exploration entry ID with its value per message.
    /// </summary>
    public int iDBFID;
    public int iValue;  

    public JSONPG_MtoC_RoleSync_UpdateExploreData()
        : base()
    {

    }
}
