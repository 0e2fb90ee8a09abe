/*
 * Request and result packet types for the date feature: enter, invitation, present, dating, settle
 * and miss-punish. Each request extends JSONPG_RequestBase and only forwards the packet ID, RID,
 * SID and timestamp to it. Each result extends JSONPG_ResultBase and adds the values the server
 * returns. None of these classes sends packets or handles replies.
 */
using LitJson;
using UnityEngine;

public class JSONPG_CtoM_DateEnter : JSONPG_RequestBase
{
    /// <summary>
    /// The diamond cost for entering, sent as the request's only payload field.
    /// </summary>
    public int iCostDiamond;

    public JSONPG_CtoM_DateEnter(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DateEnterResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_DateEnterResult() { }
}

public class JSONPG_CtoM_DateInvitation : JSONPG_RequestBase
{
    public int iHeroDBFID;
    /// <summary>
    /// Pairs the hero ID with a scene ID in one invitation request.
    /// </summary>
    public int iSceneDBFID;

    public JSONPG_CtoM_DateInvitation(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DateInvitationResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_DateInvitationResult() { }
}

public class JSONPG_CtoM_DatePresent : JSONPG_RequestBase
{
    public int iPresentItem;

    public JSONPG_CtoM_DatePresent(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DatePresentResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_DatePresentResult() { }
}

public class JSONPG_CtoM_DateDating : JSONPG_RequestBase
{
    public int iGuid;
    public int iParam;

    public JSONPG_CtoM_DateDating(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DateDatingResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_DateDatingResult() { }
}

public class JSONPG_CtoM_DateSettle : JSONPG_RequestBase
{
    /// <summary>
    /// Carries no payload beyond the base fields.
    /// </summary>
    public JSONPG_CtoM_DateSettle(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DateSettleResult : JSONPG_ResultBase
{
    /// <summary>
    /// The settle result reports two separate favor values: one for the date and one for presents.
    /// </summary>
    public int iDateFavor;
    public int iPresentFavor;
    public JSONPG_MtoC_DateSettleResult() { }
}


public class JSONPG_CtoM_MissPunish : JSONPG_RequestBase
{
    public ENUM_MissReply emMissReply;

    public JSONPG_CtoM_MissPunish(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_MissPunishResult : JSONPG_ResultBase
{
    public ENUM_MissReply emMissReply;
    /// <summary>
    /// The miss-punish result carries its own emMissReply together with the favorability amount to
    /// add.
    /// </summary>
    public int iAddFavorability;

    public JSONPG_MtoC_MissPunishResult() { }
}
