using UnityEngine;

/// <summary>
/// 大师赛投币类型
/// </summary>
public enum ENUM_MastersVoteType
{
	/// <summary>
	/// Values are set explicitly from 0 to 3.
	/// </summary>
	ENUM_MastersVoteType_Ballot = 0,					//投币
	ENUM_MastersVoteType_Vote = 1,						//拉票
	ENUM_MastersVoteType_Approval = 2,					//点赞
	ENUM_MastersVoteType_Oppose = 3,					//反对
}
