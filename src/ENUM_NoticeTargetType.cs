using UnityEngine;


/// <summary>
/// 要求状态类型
/// </summary>
public enum ENUM_NoticeTargetType
{
	/// <summary>
	/// Type n has the value n. ENUM_CloseUpCameraCondition repeats these at an offset of 6.
	/// </summary>
	ENUM_NoticeTargetType_0,	//气质大于等于多少
	ENUM_NoticeTargetType_1,	//觉悟大于等于多少
	ENUM_NoticeTargetType_2,	//上镜大于等于多少
	ENUM_NoticeTargetType_3,	//智商大于等于多少
	ENUM_NoticeTargetType_4,	//颜值大于等于多少
	ENUM_NoticeTargetType_5,	//模特值大于等于多少
	ENUM_NoticeTargetType_6,	//爱的魅力大于等于多少
	ENUM_NoticeTargetType_7,	//时尚值大于等于多少
	ENUM_NoticeTargetType_8,	//音乐素养大于等于多少
	ENUM_NoticeTargetType_9,	//礼仪素养大于等于多少
	ENUM_NoticeTargetType_10,	//舞蹈素养大于等于多少
	ENUM_NoticeTargetType_11,	//演技素养大于等于多少
	ENUM_NoticeTargetType_12,	//销售力大于等于多少
	ENUM_NoticeTargetType_13,	//演讲素养大于等于多少
	/// <summary>
	/// Max is 14 and counts types 0 to 13.
	/// </summary>
	ENUM_NoticeTargetType_Max
};
