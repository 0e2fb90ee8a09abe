/*
 * Lists four event triggers: Working is 0, Quest is 1, EntryScene is 2 and Gift is 3.
 */
using UnityEngine;

/// <summary>
/// 触发事件类型ID
/// </summary>
public enum ENUM_EventTriggerType
{
	ENUM_EventTriggerType_Working, 
	ENUM_EventTriggerType_Quest,
	ENUM_EventTriggerType_EntryScene,
	ENUM_EventTriggerType_Gift,
};
