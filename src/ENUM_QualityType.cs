/*
 * Five quality tiers with values 0 to 4; Max is 5, their count.
 */
using UnityEngine;
//品质类型
public enum ENUM_QualityType
{
	ENUM_QualityType_0,
	ENUM_QualityType_1,
	ENUM_QualityType_2,
	ENUM_QualityType_3,
	ENUM_QualityType_4,
	ENUM_QualityType_Max,
};
