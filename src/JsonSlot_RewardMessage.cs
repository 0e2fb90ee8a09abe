///////////////////////////////////////////////////////////////////////////////////////////////////
//功能：封包 - 獎勵訊息
/////////////////////////////////////////////////////////////////////////////////////////////////// 

public class JSONPG_CtoM_OpenRewardUI : JSONPG_RequestBase
{
	/// <summary>
	/// Carries only the four base values (packet ID, RID, SID, timestamp) that JSONPG_RequestBase
	/// takes; this request adds no payload field.
	/// </summary>
	public JSONPG_CtoM_OpenRewardUI(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_OpenRewardUIResult : JSONPG_ResultBase
{
    /// <summary>
    /// Result types here take no constructor arguments, unlike the request types; this one adds
    /// nothing to JSONPG_ResultBase.
    /// </summary>
    public JSONPG_MtoC_OpenRewardUIResult()
	{
    }
}

public class JSONPG_CtoM_ReceiveReward : JSONPG_RequestBase
{
    /// <summary>
    /// The serial is held as a string, and the matching result returns an array of strings rather
    /// than one value.
    /// </summary>
    public string ui64Serial;
    public JSONPG_CtoM_ReceiveReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_ReceiveRewardResult : JSONPG_ResultBase
{
    public string[] sSerial;
    public JSONPG_MtoC_ReceiveRewardResult()
	{
    }
}

public class JSONPG_CtoM_SerialNumberReward : JSONPG_RequestBase
{
    public string strSerial;
    public JSONPG_CtoM_SerialNumberReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_SerialNumberRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_SerialNumberRewardResult()
	{
    }
}

public class JSONPG_CtoM_AppraisedGameReward : JSONPG_RequestBase
{
    public JSONPG_CtoM_AppraisedGameReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_AppraisedGameRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_AppraisedGameRewardResult()
	{
    }
}

public class JSONPG_CtoM_ProvideAP : JSONPG_RequestBase
{
    public JSONPG_CtoM_ProvideAP(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_ProvideAPResult : JSONPG_ResultBase
{
    /// <summary>
    /// iAddAP is the only field this result adds to the base result.
    /// </summary>
    public int iAddAP;
    public JSONPG_MtoC_ProvideAPResult()
	{
    }
}

public class JSONPG_CtoM_ReceiveActivityLoginReward : JSONPG_RequestBase
{
    public JSONPG_CtoM_ReceiveActivityLoginReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_ReceiveActivityLoginRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_ReceiveActivityLoginRewardResult()
	{
    }
}

public class JSONPG_CtoM_GetOperationalRewardData : JSONPG_RequestBase
{
    public int iORID;
    public JSONPG_CtoM_GetOperationalRewardData(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_GetOperationalRewardDataResult : JSONPG_ResultBase
{
    /// <summary>
    /// The data result repeats the requested iORID. tCreateTime is kept as a string, so any date
    /// handling is left to whoever reads it.
    /// </summary>
    public int iORID;
    public string tCreateTime;
    public JSONPG_MtoC_GetOperationalRewardDataResult()
	{
    }
}

public class JSONPG_CtoM_GetOperationalReward : JSONPG_RequestBase
{
    public int iORID;
    public JSONPG_CtoM_GetOperationalReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_GetOperationalRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetOperationalRewardResult()
	{
    }
}

public class JSONPG_CtoM_GetVIPReward : JSONPG_RequestBase
{
    public int iVIPLevel;
    public JSONPG_CtoM_GetVIPReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_GetVIPRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetVIPRewardResult()
	{
    }
}

public class JSONPG_CtoM_IqiyiVipReward : JSONPG_RequestBase
{
    /// <summary>
    /// Both VIP values are strings, unlike the int iVIPLevel used by the VIP reward request.
    /// </summary>
    public string strPPSVipType;
    public string strPPSVipLevel;
    public JSONPG_CtoM_IqiyiVipReward(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_IqiyiVipRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_IqiyiVipRewardResult()
	{
    }
}

public class JSONPG_CtoM_DeleteRewardMessage : JSONPG_RequestBase
{
    public string ui64Serial;
    public JSONPG_CtoM_DeleteRewardMessage(int setPKID, int setRID, int setSID, int setTS)
		: base(setPKID, setRID, setSID, setTS) { }
}

public class JSONPG_MtoC_DeleteRewardMessageResult : JSONPG_ResultBase
{
    /// <summary>
    /// The result carries the same ui64Serial field as the request, so a reply can be tied to the
    /// message it names.
    /// </summary>
    public string ui64Serial;
    public JSONPG_MtoC_DeleteRewardMessageResult()
	{
    }
}
