using UnityEngine;


/// <summary>
/// UI类型
/// </summary>
public enum ENUM_MessageBoardUI
{
    /// <summary>
    /// Init is -1, so WorldMsg is 0.
    /// </summary>
    ENUM_MessageBoardUI_Init = -1,                  //初始值
	ENUM_MessageBoardUI_WorldMsg,					//世界消息
	ENUM_MessageBoardUI_PersonList,					//私信列表
	ENUM_MessageBoardUI_PersonMsg,					//私信
	ENUM_MessageBoardUI_StarAgencyMsg,				//经纪人微博
	/// <summary>
	/// Blacklist is 4.
	/// </summary>
	ENUM_MessageBoardUI_Blacklist,					//黑名单
}
