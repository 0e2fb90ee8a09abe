/// <summary>
/// 后台数据类型
/// </summary>
public enum ENUM_OperationalRewardType
{
    /// <summary>
    /// Null is -1. Types 0 to 8 are set explicitly.
    /// </summary>
    ENUM_OperationalRewardType_Null = -1,				//未定义
    ENUM_OperationalRewardType_StoredTotal = 0,			//累计储值
    ENUM_OperationalRewardType_Diamond = 1,				//累计钻石
    ENUM_OperationalRewardType_CreateRoleDeposit = 2,	//创角入金
    ENUM_OperationalRewardType_CreateRoleConsume = 3,	//创角出金
    ENUM_OperationalRewardType_ActiveDeposit = 4,		//活动入金
    ENUM_OperationalRewardType_ActiveConsume = 5,		//活动出金
    ENUM_OperationalRewardType_StorePay = 6,			//商店金
    ENUM_OperationalRewardType_Quest = 7,				//特殊任务
    ENUM_OperationalRewardType_LoginDay = 8,			//累计登入天数
    /// <summary>
    /// Max is 9 and counts the types.
    /// </summary>
    ENUM_OperationalRewardType_Max,
}
