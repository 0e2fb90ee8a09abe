/* Command Name : JSONPG_MtoC_RequestClearanceResult
 * 主 -> 公 -> 告 Result 回傳封包定義
 * 封包 ID : ENUM_JSONPG_MtoC_RequestClearanceResult */
using UnityEngine;

/// <summary>
/// Reply naming the role ID of the member the request went to.
/// </summary>
public class JSONPG_MtoC_RequestClearanceResult : JSONPG_ResultBase
{
    /* 目標成員 role_id */
    public int iTargetRoleID;
}
