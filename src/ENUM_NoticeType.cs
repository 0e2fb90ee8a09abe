/// <summary>
/// 试镜通知条件
/// </summary>
public enum ENUM_NoticeType
{
    /// <summary>
    /// Other is -2 and Unconditional is -1. Conditions 0 to 9 are set explicitly.
    /// </summary>
    ENUM_RewardGiveCond_Other = -2,					//其他
    ENUM_RewardGiveCond_Unconditional = -1,			//无条件
    ENUM_RewardGiveCond_0 = 0,						//多少条件
    ENUM_RewardGiveCond_1 = 1,						//不能多少条件
    ENUM_RewardGiveCond_2 = 2,						//日期限制
    ENUM_RewardGiveCond_3 = 3,						//在多少里面
    ENUM_RewardGiveCond_4 = 4,						//非榜上有名
    ENUM_RewardGiveCond_5 = 5,						//榜上有名
    /// <summary>
    /// Conditions 6 and 7, and 8 and 9, are opposite pairs.
    /// </summary>
    ENUM_RewardGiveCond_6 = 6,						//多文档判断非有名
    ENUM_RewardGiveCond_7 = 7,						//多文档判断有名
    ENUM_RewardGiveCond_8 = 8,						//多文档判断attend
    ENUM_RewardGiveCond_9 = 9,						//多文档判断non-attend
}
