using UnityEngine;


/// <summary>
/// 大师赛管理报名课程格子类型
/// </summary>
public enum ENUM_MastersRegistrationState
{
	/// <summary>
	/// NoRegistration is 0 and is the default.
	/// </summary>
	ENUM_MastersRegistrationState_NoRegistration,	//该课程没有报名
	ENUM_MastersRegistrationState_Registration,		//该课程已经报名
	ENUM_MastersRegistrationState_Change,			//因为超过每天报名上限该课程将被舍弃		
};
