/// <summary>
/// Work model types GreatDress, NormalDress and LeisureDress, numbered 0 to 2.
/// </summary>
public enum ENUM_WorkModelType
{
    ENUM_WorkModelType_GreatDress = 0,
    ENUM_WorkModelType_NormalDress = 1,
    ENUM_WorkModelType_LeisureDress = 2,
}
