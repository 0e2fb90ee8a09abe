using UnityEngine;


/// <summary>
/// 要求状态群类型
/// </summary>
public enum ENUM_NoticeTargetGroup
{
	/// <summary>
	/// None is -1. Groups 0 to 5 are set explicitly.
	/// </summary>
	ENUM_NoticeTargetGroup_None = -1,
	ENUM_NoticeTargetGroup_0	=	0,	//执行分数(角色属性)
	ENUM_NoticeTargetGroup_1	=	1,	//持续时间
	ENUM_NoticeTargetGroup_2	=	2,	//一次限制注入时间
	ENUM_NoticeTargetGroup_3	=	3,	//回忆度
	ENUM_NoticeTargetGroup_4	=	4,	//游戏连击数量
	ENUM_NoticeTargetGroup_5	=	5,	//生命回复
};
