// 粉丝随机事件
public class S_FansEvent_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;               // 事件名
    public int EventLevel;            // 事件等级
    public int SceneGUID;             // 场景GUID
    public int EventMinute;           // 花费时长 
    public int ViewsCondition;        // 人气条件 
    public int LevelCondition;        // 等级条件 
    public int CostAP;                // AP 
    public int QuickDiamond;            // 钻石 

    /// <summary>
    /// Item GUID and count pairs, A to C, are what the event costs.
    /// </summary>
    public int CostItemGUID_A;        // 道具A 
    public int CostItemCount_A;       // 数量A 
    public int CostItemGUID_B;        // 道具B 
    public int CostItemCount_B;       // 数量B 
    public int CostItemGUID_C;        // 道具C 
    public int CostItemCount_C;       // 数量C 

    /// <summary>
    /// Up to three optional sentence choices.
    /// </summary>
    public int SentenceGUID_0;        // 可选文本0 
    public int SentenceGUID_1;        // 可选文本1 
    public int SentenceGUID_2;        // 可选文本2 

    public int DialogueGUID;          // 对话GUID 
    public int RewardViews;           // 奖励人气 

    /// <summary>
    /// Reward item and count pairs, 0 to 3.
    /// </summary>
    public int ItemGUID_0;            // 道具_0 
    public int ItemCount_0;           // 数量_0 
    public int ItemGUID_1;            // 道具_1 
    public int ItemCount_1;           // 数量_1 
    public int ItemGUID_2;            // 道具_2 
    public int ItemCount_2;           // 数量_2 
    public int ItemGUID_3;            // 道具_3 
    public int ItemCount_3;           // 数量_3
    /// <summary>
    /// Dates are ints in the same form as other date columns.
    /// </summary>
    public int Begin_Date;            // 开始日期
    public int End_Date;            // 结束日期
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
