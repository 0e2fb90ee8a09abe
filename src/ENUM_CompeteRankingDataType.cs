using UnityEngine;

/// <summary>
/// 拿哪些数据
/// </summary>
public enum ENUM_CompeteRankingDataType
{
	/// <summary>
	/// Friends and all-player views for this month come first (0, 1), last month's follow (2, 3).
	/// </summary>
	ENUM_CompeteRankingDataType_Now,	 //我的朋友里的你这月
	ENUM_CompeteRankingDataType_NowAll,	 //全部玩家里的你这月
	ENUM_CompeteRankingDataType_Last,	 //我的朋友里的你上月
	ENUM_CompeteRankingDataType_LastAll, //全部玩家里的你上月
}
