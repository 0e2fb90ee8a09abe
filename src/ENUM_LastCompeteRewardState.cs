/// <summary>
/// 上期比赛奖励状态
/// </summary>
public enum ENUM_LastCompeteRewardState
{
    /// <summary>
    /// CanGet is 0 explicitly, so a default value reads as claimable.
    /// </summary>
    ENUM_LastCompeteRewardState_CanGet =0,//可以领取
	ENUM_LastCompeteRewardState_AlreadyGet,//领过
	ENUM_LastCompeteRewardState_Score,//分数不够
	ENUM_LastCompeteRewardState_NoData,//没数据
	ENUM_LastCompeteRewardState_TimeError,//规则改变
	/// <summary>
	/// RoleError is 5.
	/// </summary>
	ENUM_LastCompeteRewardState_RoleError,//角色改变
}
