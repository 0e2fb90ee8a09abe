/// <summary>
///	投票給目前期數美髮大賽。
/// </summary>
public class JSONPG_CtoM_Vote : JSONPG_RequestBase
{
	/// <summary>
	///	本週排程資料DBFID，請使用 JSONPG_MtoC_GetMastersInfoResult 提供資料
	/// </summary>	
    public int iWeeklyScheduleDBFID;

	/// <summary>
	///	投票類型。
	/// </summary>
	public ENUM_MastersVoteType     emType;
    
    /// <summary>
    ///	使用的投票格。
    /// </summary>
    public ENUM_MastersBallotGrid   emBallotGrid;

	/// <summary>
	///	玩家圈選的對應RoleID。
	/// </summary>                      
	public int                      iSelectRoleID;
	
	/// <summary>
	/// Schedule, vote type, grid and the chosen role are set after construction; the schedule ID
	/// comes from the masters info reply.
	/// </summary>
	public JSONPG_CtoM_Vote(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
	}
}
