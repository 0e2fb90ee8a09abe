/// <summary>
/// 是否得到经纪公司天台
/// </summary>
public enum ENUM_ExamineSocialType
{
    /// <summary>
    /// Yes is 0 and No is 1, which is the reverse of a bool cast.
    /// </summary>
    ENUM_ExamineSocialType_Yes,
    ENUM_ExamineSocialType_No,
};
