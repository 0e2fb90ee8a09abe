using UnityEngine;


/// <summary>
/// 抽签请求额友方或敌方的请求
/// </summary>
public enum ENUM_QequestLotteryType
{
	/// <summary>
	/// OnlyInfo is 0 and is the default.
	/// </summary>
	ENUM_QequestLotteryType_OnlyInfo,		//只获取信息
	ENUM_QequestLotteryType_Play,			//获取信息然后播放表演
};
