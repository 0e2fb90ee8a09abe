/// <summary>
/// 我的请求类型
/// </summary>
public enum ENUM_ORRequestType
{
    /// <summary>
    /// None is -1 and Bulletin is 0.
    /// </summary>
    ENUM_ORRequestType_None = -1,
    ENUM_ORRequestType_Bulletin = 0,    //大喇叭
}
