/* Command Name : JSONPG_MtoC_ProcSupportResult
 * 主 -> 公 -> 告 Result 回傳封包定義
 * 封包 ID : ENUM_JSONPG_MtoC_ProcSupportResult */
using UnityEngine;

/// <summary>
/// Carries only the base result code.
/// </summary>
public class JSONPG_MtoC_ProcSupportResult : JSONPG_ResultBase
{
}
