/// <summary>
/// Declares request and result packet shapes for activity features: activity points and resets, a
/// game check and evaluation, a lottery, money and diamond wheels, and drawing boxes. Each request
/// type forwards packet id, RID, SID and timestamp to JSONPG_RequestBase through its constructor
/// and then carries its own public fields. Each result type extends JSONPG_ResultBase and adds only
/// fields. The achievement handler shows how its own packets are used: a caller fills a request and
/// sends it, and a registered listener receives the matching result as an object.
/// </summary>
public class JSONPG_CtoM_ActivityInfo : JSONPG_RequestBase
{
    /// <summary>
    /// Passes all four arguments to the base unchanged. For its own packets, the achievement
    /// handler passes the PacketID cast to int, then RID, SID and the player timestamp, in that
    /// order.
    /// </summary>
    public JSONPG_CtoM_ActivityInfo(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    /// <summary>
    /// The result type below has a field of the same name, so a reply can be matched to this value.
    /// </summary>
    public int iDBFID;
}

public class JSONPG_MtoC_ActivityInfoResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iActivityPoint;
    public int iActivityResetCount;
    public int iActivityFivefoldRuleCount;
    public int iActivityCoupons;
}

//------------------------------------------
public class JSONPG_CtoM_ResetActivityPoint : JSONPG_RequestBase
{
    public JSONPG_CtoM_ResetActivityPoint(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    /// <summary>
    /// The diamond amount sent with the reset; the result reports point and reset-count values but
    /// no diamond balance.
    /// </summary>
    public int iCostDiamond;
};
public class JSONPG_MtoC_ResetActivityPointResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iActivityPoint;
    public int iActivityResetCount;
}

//------------------------------------------
public class JSONPG_CtoM_ActivityGameCheck : JSONPG_RequestBase
{
    public JSONPG_CtoM_ActivityGameCheck(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public int iCostDiamond;
};
public class JSONPG_MtoC_ActivityGameCheckResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iActivityFivefoldRuleCount;
}

//------------------------------------------
public class JSONPG_CtoM_ActivityGameEvaluation : JSONPG_RequestBase
{
    public JSONPG_CtoM_ActivityGameEvaluation(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public ENUM_GameEvaluation emGameEvaluation;
    /// <summary>
    /// The score sent with the evaluation; the result reports the coupons added plus updated point,
    /// coupon and fivefold-rule counts.
    /// </summary>
    public int iScore;
};
public class JSONPG_MtoC_ActivityGameEvaluationResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iAddCoupons;
    public int iActivityPoint;
    public int iActivityCoupons;
    public int iActivityFivefoldRuleCount;
}

//------------------------------------------
public class JSONPG_CtoM_Lottery01 : JSONPG_RequestBase
{
    public JSONPG_CtoM_Lottery01(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public ENUM_QequestLotteryType emType;
    /// <summary>
    /// The result repeats emType and iPosition next to the reward, so a reply can be related to the
    /// request that produced it.
    /// </summary>
    public int iPosition;
};
public class JSONPG_MtoC_Lottery01Result : JSONPG_ResultBase
{
    public int iDBFID;
    public ENUM_QequestLotteryType emType;
    public int iPosition;
    public int iReward;
    public int iActivityCoupons;
    /// <summary>
    /// Both flag fields are uint arrays, so each element can hold 32 flag bits.
    /// </summary>
    public uint[] sHoleFlag;
    public uint[] sRewardFlag;
}


//------------------------------------------
public class JSONPG_CtoM_WheelInfo : JSONPG_RequestBase
{
    public JSONPG_CtoM_WheelInfo(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
};
public class JSONPG_MtoC_WheelInfoResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iMoneyWheelICount;
    public int iDiamondWheelICount;
    public int iMoneyFreeCount;
    public int iDiamondFreeCount;
}

//------------------------------------------
public class JSONPG_CtoM_WheelGame : JSONPG_RequestBase
{
    public JSONPG_CtoM_WheelGame(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public ENUM_ActivityWheelCostType emType;
    public int iCostValue;
    /// <summary>
    /// iRunning also appears in the result, next to an array of reward GUIDs and a single
    /// iMostRewardGUID.
    /// </summary>
    public int iRunning;
}
public class JSONPG_MtoC_WheelGameResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iMoneyWheelICount;
    public int iDiamondWheelICount;
    public int iMoneyFreeCount;
    public int iDiamondFreeCount;
    public ENUM_ActivityWheelCostType emType;
    public int iRunning;
    public int iMostRewardGUID;
    public int[] sRewardGUID;
}

//------------------------------------------
public class JSONPG_CtoM_WheelRewardBroadcast : JSONPG_RequestBase
{
    public JSONPG_CtoM_WheelRewardBroadcast(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public ENUM_ActivityWheelCostType emType;
    public int iRewardGUID;
}
/// <summary>
/// Adds nothing to JSONPG_ResultBase, so a reply carries only the base fields.
/// </summary>
public class JSONPG_MtoC_WheelRewardBroadcastResult : JSONPG_ResultBase
{
}

//------------------------------------------
public class JSONPG_CtoM_DrawingBoxInfo : JSONPG_RequestBase
{
    /// <summary>
    /// Unlike the other requests here, this one declares no fields and sends only what the base
    /// holds.
    /// </summary>
    public JSONPG_CtoM_DrawingBoxInfo(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
};
public class JSONPG_MtoC_DrawingBoxInfoResult : JSONPG_ResultBase
{
    /// <summary>
    /// An array of next-free times, while the game result returns a single iNextFreeTime.
    /// </summary>
    public int[] iNextFreeTimes;
    public int iTotalPrizePoint;
}

//------------------------------------------
public class JSONPG_CtoM_DrawingBoxGame : JSONPG_RequestBase
{
    public JSONPG_CtoM_DrawingBoxGame(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public ENUM_ActivityDrawingBoxCostType emType;
    public int iCostValue;
    public int iRunning;
}
public class JSONPG_MtoC_DrawingBoxGameResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iTotalPrizePoint;
    public ENUM_ActivityDrawingBoxCostType emType;
    public int iRunning;
    public int[] sDrawingBoxDataGUID;
    /// <summary>
    /// A second int array returned next to sDrawingBoxDataGUID; the broadcast request sends back
    /// only the GUID array.
    /// </summary>
    public int[] sAlternates;
    public int iNextFreeTime;
}

//------------------------------------------
public class JSONPG_CtoM_DrawingBoxRewardBroadcast : JSONPG_RequestBase
{
    public JSONPG_CtoM_DrawingBoxRewardBroadcast(int setPKID, int setRID, int setSID, int setTS)
        :
        base(setPKID, setRID, setSID, setTS)
    {
    }
    public int iDBFID;
    public int[] sDrawingBoxDataGUID;
}
public class JSONPG_MtoC_DrawingBoxRewardBroadcastResult : JSONPG_ResultBase
{
}
