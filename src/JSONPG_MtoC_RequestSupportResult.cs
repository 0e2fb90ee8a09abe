/* Command Name : JSONPG_MtoC_RequestSupportResult
 * 主 -> 公 -> 告 Result 回傳封包定義
 * 封包 ID : ENUM_JSONPG_MtoC_RequestSupportResult */
using UnityEngine;

/// <summary>
/// Reply naming the role ID of the member the support request went to.
/// </summary>
public class JSONPG_MtoC_RequestSupportResult : JSONPG_ResultBase
{
    /* 目標成員 role_id */
    public int iTargetRoleID;
}
