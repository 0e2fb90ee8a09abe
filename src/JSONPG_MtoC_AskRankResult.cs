/// <summary>
///	要求給得票與目前的排名回應。
/// </summary>
public class JSONPG_MtoC_AskRankResult : JSONPG_ResultBase
{        
	/// <summary>
	///	排名。
	/// </summary>	
	public int      iRank;
	
	/// <summary>
	///	總票數。
	/// </summary>	
	public int		iVotes;
	
	/// <summary>
	/// Rank and total votes for the requested period.
	/// </summary>
	public JSONPG_MtoC_AskRankResult()
	{
	}
}
