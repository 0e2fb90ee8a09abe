using UnityEngine;


/// <summary>
/// 好友拜访奖励类型
/// </summary>
public enum ENUM_FriendVisitRewardType
{
	/// <summary>
	/// None is -1, so a default value reads as Money.
	/// </summary>
	ENUM_FriendVisitRewardType_None = -1,
	ENUM_FriendVisitRewardType_Money,				//金币
	ENUM_FriendVisitRewardType_Diamond,				//钻石
	ENUM_FriendVisitRewardType_Item,				//道具
	/// <summary>
	/// Max is 3 and counts Money, Diamond and Item.
	/// </summary>
	ENUM_FriendVisitRewardType_Max,
};
