/// <summary>
/// Two sex values: Woman at 0, which is the default, and Man at 1.
/// </summary>
public enum ENUM_SexType
{
    ENUM_SexType_Woman = 0,
    ENUM_SexType_Man = 1,
}
