// 抽奖 - 金币抽奖
public class S_Lottery01_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Note;               // 备注
    public string Atlas;              // 图集图片

    /// <summary>
    /// Reward N pairs with Probability N, for 48 slots from 00 to 47; both lists must stay the same
    /// length.
    /// </summary>
    public int RewardGUID_00;//报酬GUID
    public int RewardGUID_01;//报酬GUID
    public int RewardGUID_02;//报酬GUID
    public int RewardGUID_03;//报酬GUID
    public int RewardGUID_04;//报酬GUID
    public int RewardGUID_05;//报酬GUID
    public int RewardGUID_06;//报酬GUID
    public int RewardGUID_07;//报酬GUID
    public int RewardGUID_08;//报酬GUID
    public int RewardGUID_09;//报酬GUID
    public int RewardGUID_10;//报酬GUID
    public int RewardGUID_11;//报酬GUID
    public int RewardGUID_12;//报酬GUID
    public int RewardGUID_13;//报酬GUID
    public int RewardGUID_14;//报酬GUID
    public int RewardGUID_15;//报酬GUID
    public int RewardGUID_16;//报酬GUID
    public int RewardGUID_17;//报酬GUID
    public int RewardGUID_18;//报酬GUID
    public int RewardGUID_19;//报酬GUID
    public int RewardGUID_20;//报酬GUID
    public int RewardGUID_21;//报酬GUID
    public int RewardGUID_22;//报酬GUID
    public int RewardGUID_23;//报酬GUID
    public int RewardGUID_24;//报酬GUID
    public int RewardGUID_25;//报酬GUID
    public int RewardGUID_26;//报酬GUID
    public int RewardGUID_27;//报酬GUID
    public int RewardGUID_28;//报酬GUID
    public int RewardGUID_29;//报酬GUID
    public int RewardGUID_30;//报酬GUID
    public int RewardGUID_31;//报酬GUID
    public int RewardGUID_32;//报酬GUID
    public int RewardGUID_33;//报酬GUID
    public int RewardGUID_34;//报酬GUID
    public int RewardGUID_35;//报酬GUID
    public int RewardGUID_36;//报酬GUID
    public int RewardGUID_37;//报酬GUID
    public int RewardGUID_38;//报酬GUID
    public int RewardGUID_39;//报酬GUID
    public int RewardGUID_40;//报酬GUID
    public int RewardGUID_41;//报酬GUID
    public int RewardGUID_42;//报酬GUID
    public int RewardGUID_43;//报酬GUID
    public int RewardGUID_44;//报酬GUID
    public int RewardGUID_45;//报酬GUID
    public int RewardGUID_46;//报酬GUID
    public int RewardGUID_47;//报酬GUID

    /// <summary>
    /// Weights are raw ints, and this table does not check that they add up to any total.
    /// </summary>
    public int Probability_00;     // 概率0
    public int Probability_01;     // 概率1
    public int Probability_02;     // 概率2
    public int Probability_03;     // 概率3
    public int Probability_04;     // 概率4
    public int Probability_05;     // 概率5
    public int Probability_06;     // 概率6
    public int Probability_07;     // 概率7
    public int Probability_08;     // 概率8
    public int Probability_09;     // 概率9
    public int Probability_10;     // 概率10
    public int Probability_11;     // 概率11
    public int Probability_12;     // 概率12
    public int Probability_13;     // 概率13
    public int Probability_14;     // 概率14
    public int Probability_15;     // 概率15
    public int Probability_16;     // 概率16
    public int Probability_17;     // 概率17
    public int Probability_18;     // 概率18
    public int Probability_19;     // 概率19
    public int Probability_20;     // 概率20
    public int Probability_21;     // 概率21
    public int Probability_22;     // 概率22
    public int Probability_23;     // 概率23
    public int Probability_24;     // 概率24
    public int Probability_25;     // 概率25
    public int Probability_26;     // 概率26
    public int Probability_27;     // 概率27
    public int Probability_28;     // 概率28
    public int Probability_29;     // 概率29
    public int Probability_30;     // 概率30
    public int Probability_31;     // 概率31
    public int Probability_32;     // 概率32
    public int Probability_33;     // 概率33
    public int Probability_34;     // 概率34
    public int Probability_35;     // 概率35
    public int Probability_36;     // 概率36
    public int Probability_37;     // 概率37
    public int Probability_38;     // 概率38
    public int Probability_39;     // 概率39
    public int Probability_40;     // 概率40
    public int Probability_41;     // 概率41
    public int Probability_42;     // 概率42
    public int Probability_43;     // 概率43
    public int Probability_44;     // 概率44
    public int Probability_45;     // 概率45
    public int Probability_46;     // 概率46
    public int Probability_47;     // 概率47

    /// <summary>
    /// There are only ten big-prize flags (00 to 09) against 48 reward slots, and the field notes
    /// number them 01 to 10, one higher than the field names.
    /// </summary>
    public ENUM_LotteryRewardType BigPrize_00;     // 大奖判定01
    public ENUM_LotteryRewardType BigPrize_01;     // 大奖判定02
    public ENUM_LotteryRewardType BigPrize_02;     // 大奖判定03
    public ENUM_LotteryRewardType BigPrize_03;     // 大奖判定04
    public ENUM_LotteryRewardType BigPrize_04;     // 大奖判定05
    public ENUM_LotteryRewardType BigPrize_05;     // 大奖判定06
    public ENUM_LotteryRewardType BigPrize_06;     // 大奖判定07
    public ENUM_LotteryRewardType BigPrize_07;     // 大奖判定08
    public ENUM_LotteryRewardType BigPrize_08;     // 大奖判定09
    public ENUM_LotteryRewardType BigPrize_09;     // 大奖判定10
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
