using UnityEngine;

/// <summary>
/// 商店购买类型ID
/// </summary>
public enum ENUM_GoodsStoreType
{
	/// <summary>
	/// Daily is 0 and is the default store.
	/// </summary>
	ENUM_ENUM_GoodsStoreType_Daily,				//每日商店
	ENUM_ENUM_GoodsStoreType_Permanent,			//商店
	ENUM_ENUM_GoodsStoreType_StarAgency,		//经纪公司商店
	ENUM_ENUM_GoodsStoreType_DrawingBox,		//抽奖商店
};
