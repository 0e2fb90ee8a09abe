using UnityEngine;


/// <summary>
/// 大的经纪公司类型
/// </summary>
public enum ENUM_CompanyGroupType
{
	/// <summary>
	/// Values run from 0 to 2. MAX is 3 and counts the groups.
	/// </summary>
	ENUM_CompanyGroupType_0,//暂时复用
	ENUM_CompanyGroupType_1,//暂时复用
	ENUM_CompanyGroupType_2,//暂时复用
	ENUM_CompanyGroupType_MAX
}
