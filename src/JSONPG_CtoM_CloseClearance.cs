/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_CloseClearance */
using UnityEngine;

/// <summary>
/// Closes clearance; the enum type is not set here, so it keeps the enum's default value.
/// </summary>
public class JSONPG_CtoM_CloseClearance : JSONPG_RequestBase
{
    /* 來源類型 */
    public ENUM_CloseClearanceType emType;

    /* ===== Constructor ===== */
    public JSONPG_CtoM_CloseClearance(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
    }
}
