using UnityEngine;

/// <summary>
/// 微博socket返回
/// </summary>
public enum ENUM_MessageBoardMsg
{
    /// <summary>
    /// Init is -1, so World starts at 0.
    /// </summary>
    ENUM_MessageBoardMsg_Init = -1,                 //初始值
	ENUM_MessageBoardMsg_World,						//世界消息
	ENUM_MessageBoardMsg_Person,					//私信消息
	ENUM_MessageBoardMsg_StarAgency,				//经纪人微博
}
