/// <summary>
/// Two support kinds: Clearance at 0, which is the default, and Support at 1.
/// </summary>
public enum ENUM_SupportType
{
    ENUM_SupportType_Clearance = 0,
    ENUM_SupportType_Support = 1,
}
