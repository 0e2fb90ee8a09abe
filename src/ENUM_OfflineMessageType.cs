using UnityEngine;


/// <summary>
/// 离线消息通知类型
/// </summary>
public enum ENUM_OfflineMessageType
{
	/// <summary>
	/// None is 0. Request and Return alternate for clearance and for support.
	/// </summary>
	ENUM_OfflineMessageType_None,//无
	ENUM_OfflineMessageType_RequestClearance,//请求花钻解除
	ENUM_OfflineMessageType_ReturnClearance,//花钻解除结果被通知
	ENUM_OfflineMessageType_RequestSupport,//请求花钻支援
	ENUM_OfflineMessageType_ReturnSupport,//花钻支援结果被通知
};
