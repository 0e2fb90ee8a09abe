/// <summary>
/// 平台
/// </summary>
public enum ENUM_DeviceType
{
	/// <summary>
	/// Android is 0, so a platform that was never set reads as Android.
	/// </summary>
	ENUM_DeviceType_Android,
	ENUM_DeviceType_IOS,
}
