using UnityEngine;

//多久无法免费
public enum ENUM_DrawingBoxFreeType
{
	/// <summary>
	/// None is 0, and _1 to _4 run from 24 hours up to a year.
	/// </summary>
	ENUM_DrawingBoxFreeType_None,
	ENUM_DrawingBoxFreeType_1,		//24小时
	ENUM_DrawingBoxFreeType_2,		//7天
	ENUM_DrawingBoxFreeType_3,		//1月
	ENUM_DrawingBoxFreeType_4,		//1年
	/// <summary>
	/// Max equals 4, the same value as _4. A switch cannot list both as cases, and ToString on 4
	/// may give either name.
	/// </summary>
	ENUM_DrawingBoxFreeType_Max = 4,
};
