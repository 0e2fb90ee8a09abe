/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_ProcSupport */
using UnityEngine;

/// <summary>
/// Processes support through its offline notice message ID.
/// </summary>
public class JSONPG_CtoM_ProcSupport : JSONPG_RequestBase
{
    /* 離線公告訊息 ID */
    public int iOfflineMessageID;

    /* ===== Constructor ===== */
    public JSONPG_CtoM_ProcSupport(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
        // 0 until the caller sets the message ID.
        iOfflineMessageID = 0;
    }
}
