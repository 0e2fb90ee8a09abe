/*
 * Enumerates nine company types. Numbering starts at 0, so ENUM_CompanyType_1 is 0 and Max is 9.
 */
using UnityEngine;

/// <summary>
/// 经纪公司类型
/// </summary>
public enum ENUM_CompanyType
{
	ENUM_CompanyType_1,
	ENUM_CompanyType_2,
	ENUM_CompanyType_3,
	ENUM_CompanyType_4,
	ENUM_CompanyType_5,
	ENUM_CompanyType_6,
	ENUM_CompanyType_7,
	ENUM_CompanyType_8,
	ENUM_CompanyType_9,
	ENUM_CompanyType_Max
}
