using UnityEngine;


/// <summary>
/// 试镜情况状态
/// </summary>
public enum ENUM_NoticeState
{
	/// <summary>
	/// Values are set explicitly: 0 means in progress and 1 means done.
	/// </summary>
	ENUM_NoticeState_InProgress	=	0,	//进行中
	ENUM_NoticeState_Breach		=	1,	//达成条件
};
