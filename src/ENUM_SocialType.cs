/// <summary>
/// Three social types at 0 to 2, with None at -1 and Max at 3.
/// </summary>
public enum ENUM_SocialType
{
    ENUM_SocialType_None = -1,
    ENUM_SocialType_WeiXin = 0,
    ENUM_SocialType_Weibo = 1,
    ENUM_SocialType_QQ = 2,
    ENUM_SocialType_Max = 3,
}
