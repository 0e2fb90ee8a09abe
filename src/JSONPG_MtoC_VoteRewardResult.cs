/// <summary>
///	投票獎勵領取結果。
/// </summary>
public class JSONPG_MtoC_VoteRewardResult : JSONPG_ResultBase
{
	/// <summary>
	///	領取的投票格。
	/// </summary>
	public ENUM_MastersVoteRewardGrid		emGrid;

	/// <summary>
	///	獲的的道具GUID。
	/// </summary>                             
	public int[]							sRewardGUID;
	
	/// <summary>
	/// sRewardGUID lists the reward items granted for emGrid.
	/// </summary>
	public JSONPG_MtoC_VoteRewardResult()
	{
	}
}
