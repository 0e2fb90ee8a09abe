using UnityEngine;

//特征事件展示类型
public enum ENUM_EventDisplay
{
	/// <summary>
	/// Speak is 0 and is the default display.
	/// </summary>
	ENUM_EventDisplay_Speak,		//对话框
	ENUM_EventDisplay_News,			//新闻
	ENUM_EventDisplay_ShortMessage,	//小红点
	ENUM_EventDisplay_ArtsAwards,	//艺术赛
};
