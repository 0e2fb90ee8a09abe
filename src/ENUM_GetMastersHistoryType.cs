using UnityEngine;

/// <summary>
/// 往期类型
/// </summary>
public enum ENUM_GetMastersHistoryType
{
	/// <summary>
	/// History is 0 and is the default.
	/// </summary>
	ENUM_GetMastersHistoryType_History,
	ENUM_GetMastersHistoryType_Now,
	ENUM_GetMastersHistoryType_Canvassing,	//拉票
}
