using UnityEngine;

/// <summary>
/// 道具类型
/// </summary>
public enum ENUM_ItemType
{
	/// <summary>
	/// Virtual is -1, so Use is 0 and a default value reads as Use.
	/// </summary>
	ENUM_ItemType_Virtual = -1,                    //虚拟道具(不存在于玩家背包)
	ENUM_ItemType_Use,							   //使用特技道具(家具)
	ENUM_AbilityType_Mix,						   //综合施放特技道具(胶片)
	ENUM_AbilityType_Other,						   //其他类道具
	ENUM_AbilityType_Furniture,					   //家具类道具
	/// <summary>
	/// Lottery is 4. The middle members carry an Ability prefix but are still item types 1 to 3.
	/// </summary>
	ENUM_ItemType_Lottery,						   //彩票
};
