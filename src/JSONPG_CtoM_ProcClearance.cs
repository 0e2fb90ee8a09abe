/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_ProcClearance */
using UnityEngine;

/// <summary>
/// Processes a clearance through its offline notice message ID.
/// </summary>
public class JSONPG_CtoM_ProcClearance : JSONPG_RequestBase
{
    /* 離線公告訊息 ID */
    public int iOfflineMessageID;

    /* ===== Constructor ===== */
    public JSONPG_CtoM_ProcClearance(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
        // 0 until the caller sets the message ID.
        iOfflineMessageID = 0;
    }
}
