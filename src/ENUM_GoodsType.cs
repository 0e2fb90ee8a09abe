using UnityEngine;

//商品类型
public enum ENUM_GoodsType
{
	/// <summary>
	/// Item is 0, Clothes 1, Furniture 2.
	/// </summary>
	ENUM_GoodsType_Item,					//道具
	ENUM_GoodsType_Clothes,					//服装
	ENUM_GoodsType_Furniture,				//家具
}
