/// <summary>
/// Selectors for unsigned role values: QuestDailyRewardFlag is 0 and VIPRewardFlag is 1.
/// </summary>
public enum ENUM_SetRoleValueType_UINT
{
    ENUM_SetRoleValueType_UINT_QuestDailyRewardFlag = 0,
    ENUM_SetRoleValueType_UINT_VIPRewardFlag = 1,
}
