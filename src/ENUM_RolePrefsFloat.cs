/// <summary>
/// 角色序列化 (float), 以名稱為鍵
/// </summary>
public enum ENUM_RolePrefsFloat
{
}
