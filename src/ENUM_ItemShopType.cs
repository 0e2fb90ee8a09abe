using UnityEngine;

/// <summary>
/// 道具商店类型
/// </summary>
public enum ENUM_ItemShopType
{
	/// <summary>
	/// ShoppingMall is 0. SpecialTrader is 3.
	/// </summary>
	ENUM_ItemShopType_ShoppingMall,		//商城
	ENUM_ItemShopType_Department,		//百货
	ENUM_ItemShopType_StarAgnecy,		//经纪公司
    ENUM_ItemShopType_SpecialTrader,    //特殊商人
}
