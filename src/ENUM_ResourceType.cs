/// <summary>
/// Two resource modes: Developer at 0, which is the default, and RunTime at 1.
/// </summary>
public enum ENUM_ResourceType
{
    Developer = 0,
    RunTime = 1,
}
