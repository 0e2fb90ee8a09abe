/// <summary>
/// 休闲事件类型
/// </summary>
public enum ENUM_LeisureEventType
{
	/// <summary>
	/// Null is -1. Quest, LoveDate and FansEvent are 0, 1 and 2.
	/// </summary>
	ENUM_LeisureEventType_Null			=	-1,		//无
	ENUM_LeisureEventType_Quest			=	0,		//任务
	ENUM_LeisureEventType_LoveDate		=	1,		//约会
    ENUM_LeisureEventType_FansEvent     =   2,      //粉丝事件
}
