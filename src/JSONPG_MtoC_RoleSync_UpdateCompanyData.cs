/// <summary>
/// 【消息】通告服务器接待次数:更新
/// </summary> 
public class JSONPG_MtoC_RoleSync_UpdateCompanyData : JSONPG_ResultBase
{
    public int iDBFID;                  //通告服务器DBID
    public int iResetCount;             //通告服务器接待次数
    /// <summary>
    /// The flag is unsigned, so all 32 bits can be used as markers.
    /// </summary>
    public uint uiFlag;                 //通告完成标记
    /// <summary>
    /// Array of notice types, sent with the flag and the reset count.
    /// </summary>
    public int[] sNotice;      //通告类型

    public JSONPG_MtoC_RoleSync_UpdateCompanyData()
        : base()
    {

    }
}
