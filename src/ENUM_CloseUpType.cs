/*
 * Two close-up states: Hide at 0, which is also the default value, and Display at 1.
 */
using UnityEngine;


//来自guide状态的类型
public enum ENUM_CloseUpType
{
	ENUM_CloseUpType_Hide,
	ENUM_CloseUpType_Display,
};
