using UnityEngine;

/// <summary>
/// 通知类型
/// </summary>
public enum ENUM_NotifyType
{
	/// <summary>
	/// GmDebug is 0 and is the default.
	/// </summary>
	ENUM_NotifyType_GmDebug,					//GM调试
	ENUM_NotifyType_OK,							//确认
	ENUM_NotifyType_SpecialTrader,				//特殊商人
    ENUM_NotifyType_RestartApp,                 //重启程序
}
