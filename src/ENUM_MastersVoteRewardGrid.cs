using UnityEngine;

/// <summary>
/// 投票奖励格子
/// </summary>
public enum ENUM_MastersVoteRewardGrid
{
	/// <summary>
	/// Left, Middle, Right are 0, 1, 2. Max is 3.
	/// </summary>
	ENUM_MastersVoteRewardGrid_Left,//星光投注
	ENUM_MastersVoteRewardGrid_Middle,//新媒体
	ENUM_MastersVoteRewardGrid_Right,//漫唱
	ENUM_MastersVoteRewardGrid_Max,
}
