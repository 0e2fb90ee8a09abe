/*
 * Three lottery reward types, valued 0 to 2 even though their names end in 1 to 3.
 */
using UnityEngine;

/// <summary>
/// 摇钱枪礼品类型
/// </summary>
public enum ENUM_LotteryRewardType
{
	ENUM_LotteryRewardType_1,
	ENUM_LotteryRewardType_2,
	ENUM_LotteryRewardType_3,
}
