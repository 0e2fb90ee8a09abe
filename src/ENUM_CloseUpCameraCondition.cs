/*
 * Lists the kinds of condition that can gate a close-up camera. Values run from None at 0, through
 * the skill and stat thresholds, to EventFlag at 24, and Max is 25.
 */
using UnityEngine;

public enum ENUM_CloseUpCameraCondition
{
	ENUM_CloseUpCameraCondition_None,
	ENUM_CloseUpCameraCondition_Acting,						//演技
	ENUM_CloseUpCameraCondition_Song,						//歌唱
	ENUM_CloseUpCameraCondition_Manners,					//礼仪
	ENUM_CloseUpCameraCondition_Eloquence,					//口才
	ENUM_CloseUpCameraCondition_Dynamic,					//舞蹈
	/// <summary>
	/// The fourteen NoticeTargetType members take values 6 to 19. Each one therefore equals its
	/// ENUM_NoticeTargetType counterpart plus 6, and inserting a member above this line would shift
	/// that offset.
	/// </summary>
	ENUM_CloseUpCameraCondition_NoticeTargetType_0,			//气质大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_1,			//觉悟大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_2,			//上镜大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_3,			//智商大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_4,			//颜值大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_5,			//模特值大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_6,			//爱的魅力大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_7,			//时尚值大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_8,			//音乐素养大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_9,			//礼仪素养大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_10,		//舞蹈素养大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_11,		//演技素养大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_12,		//销售力大于等于多少
	ENUM_CloseUpCameraCondition_NoticeTargetType_13,		//演讲素养大于等于多少
	ENUM_CloseUpCameraCondition_ArtsAwardsType,				//多媒体大赛某个奖 (无用)
	ENUM_CloseUpCameraCondition_ArtsAwardsTotal,			//多媒体大赛总奖
	ENUM_CloseUpCameraCondition_PVP,						//评委战胜利
	ENUM_CloseUpCameraCondition_Money,						//A MILLION DOLLARS

	/// <summary>
	/// EventFlag is 24. A condition added here pushes Max up by one, so Max stays one past the last
	/// real condition.
	/// </summary>
	ENUM_CloseUpCameraCondition_EventFlag,			//完成事件特征

	/// <summary>
	/// Max is 25, one past EventFlag, and is a bound rather than a condition.
	/// </summary>
	ENUM_CloseUpCameraCondition_Max,
};
