/// <summary>
///	請求領取投票獎勵。
/// </summary>
public class JSONPG_CtoM_VoteReward : JSONPG_RequestBase
{
	/// <summary>
	///	本週排程資料DBFID，請使用 JSONPG_MtoC_GetMastersInfoResult 提供資料
	/// </summary>	
    public int iWeeklyScheduleDBFID;
    
    /// <summary>
    ///	領取的投票格。
    /// </summary>
    public ENUM_MastersVoteRewardGrid		emGrid;
	
	/// <summary>
	/// Schedule ID and reward grid are set after construction.
	/// </summary>
	public JSONPG_CtoM_VoteReward(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
}
