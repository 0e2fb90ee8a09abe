/*
 * Lists four craft groups, from Item at 0 to Activity at 3, with MAX at 4.
 */
using UnityEngine;


/// <summary>
/// 卡牌组
/// </summary>
public enum ENUM_CraftGroup
{
	ENUM_CraftGroup_Item, 
	ENUM_CraftGroup_Clothes,
	ENUM_CraftGroup_Furniture,
	ENUM_CraftGroup_Activity,
	MAX,
}
