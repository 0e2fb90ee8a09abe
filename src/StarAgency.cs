/*
 * Message classes for the star agency features exchanged with the main server. Each CtoM request
 * derives from JSONPG_RequestBase and passes its packet ID, RID, SID and timestamp straight to the
 * base constructor, the same four values the social handler reads from SWDApplication; callers
 * then set the public fields before sending. Each MtoC class derives from JSONPG_ResultBase, has
 * an empty parameterless constructor and exposes its reply data as public fields. Every request
 * has a matching result class, and the last three MtoC classes have no request of their own.
 */
#region JSONPG_CtoM_JoinStarAgency

public class JSONPG_CtoM_JoinStarAgency : JSONPG_RequestBase
{
    public int iDBFID;

    public JSONPG_CtoM_JoinStarAgency(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_JoinStarAgencyResult

/// <summary>
/// Carries nothing beyond JSONPG_ResultBase, as do JSONPG_MtoC_LiftStarAgencyResult and
/// JSONPG_MtoC_GetCompeteRewardResult.
/// </summary>
public class JSONPG_MtoC_JoinStarAgencyResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_JoinStarAgencyResult()
    {

    }
}
#endregion

#region JSONPG_CtoM_LiftStarAgency

public class JSONPG_CtoM_LiftStarAgency : JSONPG_RequestBase
{

    public int iCostDiamond;

    public JSONPG_CtoM_LiftStarAgency(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_LiftStarAgencyResult

public class JSONPG_MtoC_LiftStarAgencyResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_LiftStarAgencyResult()
    {

    }
}
#endregion

#region JSONPG_CtoM_ViewStarAgency

public class JSONPG_CtoM_ViewStarAgency : JSONPG_RequestBase
{
    public int iDBFID;

    public JSONPG_CtoM_ViewStarAgency(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_ViewStarAgencyResult

/// <summary>
/// iRank and iLastRank arrive side by side in one reply, together with iID, iViews and the emState
/// value.
/// </summary>
public class JSONPG_MtoC_ViewStarAgencyResult : JSONPG_ResultBase
{
    public int iID;

    public int iViews;

    public int iRank;

    public int iLastRank;

    public ENUM_LastCompeteRewardState emState;

    public JSONPG_MtoC_ViewStarAgencyResult()
    {

    }
}
#endregion

#region JSONPG_CtoM_StarAgencyInvest

public class JSONPG_CtoM_StarAgencyInvest : JSONPG_RequestBase
{

    public int iStarAgencyInvestDBFID;

    public JSONPG_CtoM_StarAgencyInvest(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_StarAgencyInvestResult

/// <summary>
/// Returns iStarAgencyInvestDBFID under the same name as the request field, so a reply can be
/// matched to the investment it answers.
/// </summary>
public class JSONPG_MtoC_StarAgencyInvestResult : JSONPG_ResultBase
{
    public int iStarAgencyInvestDBFID;

    public JSONPG_MtoC_StarAgencyInvestResult()
    {

    }
}

#endregion

#region JSONPG_CtoM_GetCompeteReward

/// <summary>
/// Carries only the base header, as do the GetRaisingData and CompleteRaising requests.
/// </summary>
public class JSONPG_CtoM_GetCompeteReward : JSONPG_RequestBase
{

    public JSONPG_CtoM_GetCompeteReward(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_GetCompeteRewardResult

public class JSONPG_MtoC_GetCompeteRewardResult : JSONPG_ResultBase
{
    public JSONPG_MtoC_GetCompeteRewardResult()
    {

    }
}

#endregion

#region JSONPG_CtoM_GetSACompeteRankingData

public class JSONPG_CtoM_GetSACompeteRankingData : JSONPG_RequestBase
{

    public ENUM_CompeteRankingDataType emType;

    public JSONPG_CtoM_GetSACompeteRankingData(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_GetSACompeteRankingDataResult

/// <summary>
/// emType appears in both this result and its request; SARank and SAScore are arrays whose lengths
/// come from the reply, delivered with iNextUpdateTime.
/// </summary>
public class JSONPG_MtoC_GetSACompeteRankingDataResult : JSONPG_ResultBase
{
    public ENUM_CompeteRankingDataType emType;

    public int[] SARank;

    public int[] SAScore;

    public int iNextUpdateTime;

    public JSONPG_MtoC_GetSACompeteRankingDataResult()
    {

    }
}

#endregion

#region JSONPG_CtoM_GetRaisingData

public class JSONPG_CtoM_GetRaisingData : JSONPG_RequestBase
{

    public JSONPG_CtoM_GetRaisingData(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_GetRaisingDataResult

/// <summary>
/// Has the same two counters as JSONPG_MtoC_UpDateRaisingResult, and
/// JSONPG_MtoC_CompleteRaisingResult also returns iRaisingCount.
/// </summary>
public class JSONPG_MtoC_GetRaisingDataResult : JSONPG_ResultBase
{

    public int iRaisingCount;

    public int iUpdateRaisingCount;

    public JSONPG_MtoC_GetRaisingDataResult()
    {

    }
}

#endregion

#region JSONPG_CtoM_CompleteRaising

public class JSONPG_CtoM_CompleteRaising : JSONPG_RequestBase
{

    public JSONPG_CtoM_CompleteRaising(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_CompleteRaisingResult

public class JSONPG_MtoC_CompleteRaisingResult : JSONPG_ResultBase
{

    public int iSAMoney;

    public int iSASCore;

    public int iRaisingCount;


    public JSONPG_MtoC_CompleteRaisingResult()
    {

    }
}

#endregion

#region JSONPG_CtoM_UpDateRaising

/// <summary>
/// iSpendDiamond is sent as the caller sets it; this class does no checking of the value.
/// </summary>
public class JSONPG_CtoM_UpDateRaising : JSONPG_RequestBase
{
    public int iSpendDiamond;

    public JSONPG_CtoM_UpDateRaising(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
    {

    }
}

#endregion

#region JSONPG_MtoC_UpDateRaisingResult

public class JSONPG_MtoC_UpDateRaisingResult : JSONPG_ResultBase
{

    public int iRaisingCount;

    public int iUpdateRaisingCount;

    public JSONPG_MtoC_UpDateRaisingResult()
    {

    }
}

#endregion

#region JSONPG_MtoC_CompeteRewardData

public class JSONPG_MtoC_CompeteRewardData : JSONPG_ResultBase
{

	public int iRoleRank;

	public int iScore;

	public int sSARank;

	public JSONPG_MtoC_CompeteRewardData()
	{

	}
}

#endregion

#region JSONPG_MtoC_RaisingData

public class JSONPG_MtoC_RaisingData : JSONPG_ResultBase
{

	public int iRaisingID;

	public int iScore;

	public JSONPG_MtoC_RaisingData()
	{

	}
}

#endregion

#region JSONPG_MtoC_RankingData

/// <summary>
/// Carries one ranking entry, role name, role ID, rank and score, tagged with the same
/// ENUM_CompeteRankingDataType used by the ranking request.
/// </summary>
public class JSONPG_MtoC_RankingData : JSONPG_ResultBase
{
	public ENUM_CompeteRankingDataType emType;

	public string strRoleName;

	public int iRoleID;

	public int iRank;

	public int iScore;

	public JSONPG_MtoC_RankingData()
	{

	}
}

#endregion
