/* Command Name : JSONPG_MtoC_CloseSupportResult
 * 主 -> 公 -> 告 Result 回傳封包定義
 * 封包 ID : ENUM_JSONPG_MtoC_CloseSupportResult */
using UnityEngine;

/// <summary>
/// Reply carrying the number of viewers added when support is closed.
/// </summary>
public class JSONPG_MtoC_CloseSupportResult : JSONPG_ResultBase
{
    /* 增加觀眾數 */
    public int iAddViews;
}
