/*
 * Names clothing body-part groups, with two negative special values placed before the indexed
 * groups 0 to 6.
 */
using UnityEngine;

//服装部位
public enum ENUM_ClothesGroup
{
	ENUM_ClothesGroup_All = -2,		//可以穿整个身体的衣服,前端专用, 2021/04/20
	ENUM_ClothesGroup_None = -1,
	ENUM_ClothesGroup_0 = 0,
	ENUM_ClothesGroup_1,
	ENUM_ClothesGroup_2,
	ENUM_ClothesGroup_3,
	ENUM_ClothesGroup_4,
    ENUM_ClothesGroup_5,
    ENUM_ClothesGroup_6,
    /// <summary>
    /// Max is 7, the number of indexed groups.
    /// </summary>
    ENUM_ClothesGroup_Max,
};

//------------------ EOF -------------------
