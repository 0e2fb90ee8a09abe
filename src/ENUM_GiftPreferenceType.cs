/*
 * Three gift preference types, valued 0 to 2 even though their names end in 1 to 3.
 */
using UnityEngine;

/// <summary>
/// 礼物喜好类型
/// </summary>
public enum ENUM_GiftPreferenceType
{
	ENUM_GiftPreferenceType_1,
	ENUM_GiftPreferenceType_2,
	ENUM_GiftPreferenceType_3,
}
