/// <summary>
/// Two ways to run fans: GoToScene at 0, which is the default, and Quick at 1.
/// </summary>
public enum ENUM_RunFansType
{
    ENUM_RunFansType_GoToScene = 0,
    ENUM_RunFansType_Quick = 1,
}
