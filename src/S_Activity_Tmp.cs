// 活动
public class S_Activity_Tmp : I_BaseDBF
{
    #region 表头


    public int GUID;              // 唯一流水号

    public string Name;               // 名称

    public string Note;               // 物语提示
    public string IconAtlas;          // 图集

    public string BulletinAtlas;          // 公告图集

    public string BulletinPic;          // 公告图片

    public string ActivityMusic;          // 活动点播BGM



    /// <summary>
    /// Date columns are ints. Per the note, the activity goes live the day before and opens after
    /// the new version is pushed.
    /// </summary>
    public int Begin_Date;            // 开始日期(活动开始前一天上线，到7点会推送新的游戏版本之后开放)

    public int End_Date;              // 结束日期

    public int StageID;               // 关卡ID

    public int ActivityPoint;         // 活动点

    /// <summary>
    /// The reset rule selects one of three tiers.
    /// </summary>
    public int ResetRuleGUID;         // 活动点每日清空有1.2.3三个挡
    public int FivefoldRuleGUID;      // 活动点满倍1.2.3对应活动迷奇屋任务

    public string JobsBase;       // 活动基础工作名
    public string JobsAct;            // 表现工作名

    /// <summary>
    /// The lottery pool ID is read by LotteryType.
    /// </summary>
    public ENUM_ActivityLotteryType LotteryType;         // 抽奖类型
    public ENUM_ActivityLotteryShowType LotteryShowType;     // 抽奖展示方式
    public int LotteryID;             // 抽奖池ID
    public int CostCoupons;           // 花费充值点



    /// <summary>
    /// Ten clothes slots and six reward slots are listed separately.
    /// </summary>
    public int ClothesID_1;           // 衣服ID1

    public int ClothesID_2;           // 衣服ID2

    public int ClothesID_3;           // 衣服ID3

    public int ClothesID_4;           // 衣服ID4

    public int ClothesID_5;           // 衣服ID5

    public int ClothesID_6;           // 衣服ID6

    public int ClothesID_7;           // 衣服ID7

    public int ClothesID_8;           // 衣服ID8

    public int ClothesID_9;           // 衣服ID9

    public int ClothesID_10;          // 衣服ID10



    public int RewardID_1;           // 奖励ID1

    public int RewardID_2;           // 奖励ID2

    public int RewardID_3;           // 奖励ID3

    public int RewardID_4;           // 奖励ID4

    public int RewardID_5;           // 奖励ID5

    public int RewardID_6;          // 奖励ID6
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
