/// <summary>
/// 每日任务的完成数量
/// </summary>
public class JSONPG_MtoC_RoleSync_QuestDailyCount : JSONPG_ResultBase
{
    /// <summary>
    /// Each message reports one daily quest type with its completed count. No quest ID is sent.
    /// </summary>
    public ENUM_QuestDailyType emQuestDailyType;//任务的DailyQuestType
    public int iCount;//已完成的次数

    public JSONPG_MtoC_RoleSync_QuestDailyCount()
        : base()
    {

    }
}
