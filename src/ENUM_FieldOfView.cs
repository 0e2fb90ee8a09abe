/*
 * Shot distances ordered Far 0, Middle 1, Close 2.
 */
using UnityEngine;


/// <summary>
/// 景别类型
/// </summary>
public enum ENUM_FieldOfView
{
	ENUM_FieldOfView_Far,
	ENUM_FieldOfView_Middle,
	ENUM_FieldOfView_Close,
};
