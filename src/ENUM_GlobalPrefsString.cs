/// <summary>
/// 全局序列化 (string), 以名稱為鍵
/// </summary>
public enum ENUM_GlobalPrefsString
{
}
