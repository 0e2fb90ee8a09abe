/* 客 -> 戶 -> 端 Request 封包定義
 * 封包 ID : ENUM_JSONPG_CtoM_CloseSupport */
using UnityEngine;

/// <summary>
/// Closes support; the enum type is not set here, so it keeps the enum's default value.
/// </summary>
public class JSONPG_CtoM_CloseSupport : JSONPG_RequestBase
{
    /* 來源類型 */
    public ENUM_CloseSupportType emType;

    /* ===== Constructor ===== */
    public JSONPG_CtoM_CloseSupport(int setPKID, int setRID, int setSID, int setTS)
         : base(setPKID, setRID, setSID, setTS)
    {
    }
}
