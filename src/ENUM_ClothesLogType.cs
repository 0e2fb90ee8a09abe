using UnityEngine;

//服装日志类型
public enum ENUM_ClothesLogType
{
	/// <summary>
	/// NoNeedLog is -1, which puts Sync at 0, so a default value reads as Sync.
	/// </summary>
	ENUM_ClothesLogType_NoNeedLog =-1	,			//无须记录日志
	ENUM_ClothesLogType_Sync,						//获得道具 - 由于前后端同步产生
	ENUM_ClothesLogType_GM_Give,					//获得道具 - GM发放道具
	ENUM_ClothesLogType_GM_Del,						//消耗道具 - GM删除道具
	ENUM_ClothesLogType_CreateRole,					//获得道具 - 捏脸初始化
};
