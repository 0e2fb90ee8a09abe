/// <summary>
/// 【消息】短信数据:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateShortMessage : JSONPG_ResultBase
{

    /// <summary>
    /// Carries both an SMID, matching DelShortMessage, and a separate DBFID with a message type.
    /// </summary>
    public ENUM_SyncShortMessageType emSyncType;
    public int iSMID;
    public int iDBFID;
    public ENUM_ShortMessageType emType;

    public JSONPG_MtoC_RoleSync_UpdateShortMessage()
        : base()
    {

    }
}
