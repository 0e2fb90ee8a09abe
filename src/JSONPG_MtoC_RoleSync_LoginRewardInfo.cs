/// <summary>
/// 【消息】每日登陆奖励
/// </summary>
public class JSONPG_MtoC_RoleSync_LoginRewardInfo : JSONPG_ResultBase
{
    /// <summary>
    /// The key spelling "iRewarDBFID" must stay as it is to match the JSON.
    /// </summary>
    public int iRewarDBFID;  //领取的奖励ID(Prop/dailyreward.txt)

    public int iAddViews;    //增加的人气值

    /// <summary>
    /// Parallel to sItemCount, so the same index gives one item and its amount. Check both arrays
    /// for null and for equal length.
    /// </summary>
    public int[] sItemDBFID; //领取的道具ID

    public int[] sItemCount;   //每个道具的数量

    public JSONPG_MtoC_RoleSync_LoginRewardInfo()
        : base()
    {

    }
}
