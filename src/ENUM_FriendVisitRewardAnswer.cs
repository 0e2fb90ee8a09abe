/*
 * Answer results start at 1, so the default value 0 is neither correct nor wrong.
 */
using UnityEngine;


/// <summary>
/// 答案类型
/// </summary>
public enum ENUM_FriendVisitRewardAnswer
{
	ENUM_FriendVisitRewardAnswer_Correct	=  1,
	ENUM_FriendVisitRewardAnswer_Wrong		=  2,
};
