/// <summary>
/// Two wear request kinds: Home at 0, which is the default, and Masters at 1.
/// </summary>
public enum ENUM_RequestWearType
{
    ENUM_RequestWearType_Home = 0,
    ENUM_RequestWearType_Masters = 1,
}
