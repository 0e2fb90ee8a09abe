/*
 * Distinguishes drawing-box awards that are items (0) from awards that are clothes (1).
 */
using UnityEngine;

//抽奖宝箱类型
public enum ENUM_DrawingBoxDataAwardType
{
	ENUM_DrawingBoxDataAwardType_Item,
	ENUM_DrawingBoxDataAwardType_Clothes,
};
