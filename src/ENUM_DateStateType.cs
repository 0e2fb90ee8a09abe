/*
 * Lists date states from Wait at 0 to Rejected at 8. Max is 9, a count, not a state.
 */
using UnityEngine;


/// <summary>
/// 约会状态
/// </summary>
public enum ENUM_DateStateType
{
	ENUM_DateStateType_Wait,
	ENUM_DateStateType_Present,
	ENUM_DateStateType_Go,
	ENUM_DateStateType_Dating,
	ENUM_DateStateType_DatingTalk,
	ENUM_DateStateType_DatingGame,
	ENUM_DateStateType_Finish,
	ENUM_DateStateType_Miss,
	ENUM_DateStateType_Rejected,
	ENUM_DateStateType_Max,
};
