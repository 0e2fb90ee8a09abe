/*
 * Selects the selling currency: Money is 0 and Diamond is 1.
 */
using UnityEngine;

//服装出售价出售都类型
public enum ENUM_ClothesSellingPriceType
{
	ENUM_ENUM_ClothesSellingPriceType_Money = 0,	//以金币出售
	ENUM_ENUM_ClothesSellingPriceType_Diamond,		//以钻石出售
};
