// 粉丝互动
public class S_Fans_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public int Times;                 // 次数 
    public int ViewsCondition;        // 人气条件 
    public int LevelCondition;        // 等级条件 
    public int CostAP;                // AP 
    public int CostMoney;             // 金钱 
    public int CostItemGUID_A;        // 道具A 
    public int CostItemCount_A;       // 数量A 
    public int CostItemGUID_B;        // 道具B 
    public int CostItemCount_B;       // 数量B 
    public int RewardViews;           // 奖励人气 
    /// <summary>
    /// RewardGUID_n and Probability_n are read as pairs: GetRewardGUIDs and GetProbabilitys list
    /// them in the same order, so index n of one array belongs with index n of the other.
    /// </summary>
    public int RewardGUID_0;      // 报酬GUID_0 
    public int Probability_0;     // 概率0 
    public int RewardGUID_1;      // 报酬GUID_1 
    public int Probability_1;     // 概率1 
    public int RewardGUID_2;      // 报酬GUID_2 
    public int Probability_2;     // 概率2 
    public int RewardGUID_3;      // 报酬GUID_3 
    public int Probability_3;     // 概率3 
    public int RewardGUID_4;      // 报酬GUID_4 
    public int Probability_4;     // 概率4 
    public int RewardGUID_5;      // 报酬GUID_5 
    public int Probability_5;     // 概率5 
    public int RewardGUID_6;      // 报酬GUID_6 
    public int Probability_6;     // 概率6 
    public int RewardGUID_7;      // 报酬GUID_7 
    public int Probability_7;     // 概率7 
    public int RewardGUID_8;      // 报酬GUID_8 
    public int Probability_8;     // 概率8 
    public int RewardGUID_9;      // 报酬GUID_9 
    public int Probability_9;     // 概率9 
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

    /// <summary>
    /// Builds a new ten-element array on each call, so callers may modify it without changing this
    /// record; slot n holds RewardGUID_n, zeros included.
    /// </summary>
    public int[] GetRewardGUIDs()
    {
        int[] targetArray = new int[10] {
            RewardGUID_0, RewardGUID_1, RewardGUID_2, RewardGUID_3, RewardGUID_4,
            RewardGUID_5, RewardGUID_6, RewardGUID_7, RewardGUID_8, RewardGUID_9
        };
        return targetArray;
    }

    /// <summary>
    /// Same layout as GetRewardGUIDs, with slot n holding Probability_n; nothing here checks that
    /// the values add up to any particular total.
    /// </summary>
    public int[] GetProbabilitys()
    {
        int[] targetArray = new int[10] {
            Probability_0, Probability_1, Probability_2, Probability_3, Probability_4,
            Probability_5, Probability_6, Probability_7, Probability_8, Probability_9
        };
        return targetArray;
    }
}
