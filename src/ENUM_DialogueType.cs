/*
 * Lists ways a dialogue is presented, from News at 0 through ConcertMode at 7, with no Max member.
 */
using UnityEngine;


/// <summary>
/// 对话的方式
/// </summary>
public enum ENUM_DialogueType
{
	ENUM_DialogueType_News,
	ENUM_DialogueType_Speak,	
	ENUM_DialogueType_Options,
	ENUM_DialogueType_Story,
	ENUM_DialogueType_ShakeHorizon,
	ENUM_DialogueType_ShakeVertical,
    ENUM_DialogueType_AllView,     //全屏图片
    ENUM_DialogueType_ConcertMode, //演唱会模式
};
