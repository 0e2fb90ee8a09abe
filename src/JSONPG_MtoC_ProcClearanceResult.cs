/* Command Name : JSONPG_MtoC_ProcClearanceResult
 * 主 -> 公 -> 告 Result 回傳封包定義
 * 封包 ID : ENUM_JSONPG_MtoC_ProcClearanceResult */
using UnityEngine;

/// <summary>
/// Carries only the base result code.
/// </summary>
public class JSONPG_MtoC_ProcClearanceResult : JSONPG_ResultBase
{
}
