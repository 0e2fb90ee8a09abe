using UnityEngine;

/// <summary>
/// 排行榜类型
/// </summary>
public enum ENUM_LeaderboardType
{
	/// <summary>
	/// Type 0 is total attributes. Types 1 to 10 are single attributes.
	/// </summary>
	ENUM_LeaderboardType_0,//总属性
	ENUM_LeaderboardType_1,//歌唱属性
	ENUM_LeaderboardType_2,//演技属性
	ENUM_LeaderboardType_3,//礼仪属性
	ENUM_LeaderboardType_4,//口才属性
	ENUM_LeaderboardType_5,//舞蹈属性
	ENUM_LeaderboardType_6,//魅力属性
	ENUM_LeaderboardType_7,//上镜
	ENUM_LeaderboardType_8,//智力
	ENUM_LeaderboardType_9,//时尚
	ENUM_LeaderboardType_10,//模特
	/// <summary>
	/// Max is 11, the number of boards.
	/// </summary>
	ENUM_LeaderboardType_Max,
};
