/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_RequestSupport */
using UnityEngine;

/// <summary>
/// Asks for support on a source item, sent to the listed member role IDs.
/// </summary>
public class JSONPG_CtoM_RequestSupport : JSONPG_RequestBase
{
    /* 來源類型 */
    public int iDBFID;

    /* 目標成員 role_id */
    public int[] sTargetRoleID;
    /* ===== Constructor ===== */
    public JSONPG_CtoM_RequestSupport(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
        iDBFID = 0;

        // Starts as null, so a caller has to set the target list before sending.
        sTargetRoleID = null;
    }
}
