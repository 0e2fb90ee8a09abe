/// <summary>
/// 探索奖励类型
/// </summary>
public enum ENUM_ExploreRewardType
{
	/// <summary>
	/// None is -1, so Money is 0 and a default value reads as gold.
	/// </summary>
	ENUM_ExploreRewardType_None = -1,
	ENUM_ExploreRewardType_Money,		//金币
	ENUM_ExploreRewardType_Diamond,		//钻石
	ENUM_ExploreRewardType_Item,		//道具
	ENUM_ExploreRewardType_Artis ,      //经纪人
	/// <summary>
	/// Max is 4 and counts Money to Artis.
	/// </summary>
	ENUM_ExploreRewardType_Max,
}
