using UnityEngine;

//家具类型
public enum ENUM_FurnitureGroup
{
	/// <summary>
	/// Groups run 0 to 12 in declaration order. New groups belong before Max.
	/// </summary>
	ENUM_FurnitureGroup_0,		//家具
	ENUM_FurnitureGroup_1,		//家装
	ENUM_FurnitureGroup_2,		//上墙
	ENUM_FurnitureGroup_3,		//墙纸
	ENUM_FurnitureGroup_4,		//地板
	ENUM_FurnitureGroup_5,		//沙发
	ENUM_FurnitureGroup_6,		//桌子
	ENUM_FurnitureGroup_7,		//地毯
	ENUM_FurnitureGroup_8,		//桌布
	ENUM_FurnitureGroup_9,		//其他
	ENUM_FurnitureGroup_10,		//椅子
	/// <summary>
	/// Groups 11 and 12 are the office stickers for wallpaper and carpet.
	/// </summary>
	ENUM_FurnitureGroup_11,		//办公室墙纸		//墙纸贴纸(办公室)
	ENUM_FurnitureGroup_12,		//办公室地毯		//地毯贴纸(办公室)
	/// <summary>
	/// Max is 13 and also serves as "no such type".
	/// </summary>
	ENUM_FurnitureGroup_Max,	//无此类型
};
