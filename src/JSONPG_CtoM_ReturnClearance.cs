/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_ReturnClearance */
using UnityEngine;

/// <summary>
/// Sends back a clearance confirmation, found by its offline message record ID.
/// </summary>
public class JSONPG_CtoM_ReturnClearance : JSONPG_RequestBase
{
    /* 通關確認記錄id */
    public int iOfflineMessageID;
    /* ===== Constructor ===== */
    public JSONPG_CtoM_ReturnClearance(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
        // 0 means no record, so the caller must set the real ID before sending.
        iOfflineMessageID = 0;
    }
}
