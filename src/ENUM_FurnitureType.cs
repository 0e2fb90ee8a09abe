using UnityEngine;

/// <summary>
/// 家具类型
/// </summary>
public enum ENUM_FurnitureType
{
	/// <summary>
	/// Type 0 is ordinary furniture. Types 1 to 4 are office pieces.
	/// </summary>
	ENUM_FurnitureType_0,       //普通
	ENUM_FurnitureType_1,		//经纪人办公室(办公桌上的小物品)
	ENUM_FurnitureType_2,		//经纪人办公室(落地小物品)
	ENUM_FurnitureType_3,		//经纪人办公室(挂墙装饰品)
	ENUM_FurnitureType_4,		//经纪人办公室(窗帘)
	ENUM_FurnitureType_5,		//奖状(挂墙装饰品)
	ENUM_FurnitureType_6,		//奖状(立式装饰品)
	ENUM_FurnitureType_7,		//特征交换(卧室床/厨房餐桌)
	ENUM_FurnitureType_8,		//通用特效
	ENUM_FurnitureType_9,		//上墙墙纸贴纸
	/// <summary>
	/// Max is 10, one past type 9.
	/// </summary>
	ENUM_FurnitureType_Max,
};
