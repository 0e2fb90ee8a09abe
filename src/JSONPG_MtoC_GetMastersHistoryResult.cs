/// <summary>
///	抓取美髮大賽的冠亞季軍的回應。
/// </summary>
public class JSONPG_MtoC_GetMastersHistoryResult : JSONPG_ResultBase
{
	/// <summary>
	///	請求排行類型。
	/// </summary>	
	public ENUM_GetMastersHistoryType 	emType;
	
	/// <summary>
	///	最後刷新時間。
	/// </summary>	
	public int 				iLastTime;
				
	/// <summary>
	///	請求某期的冠亞季軍資訊。
	/// </summary>	
	public int				iWeeklyScheduleDBFID;
	
	/// <summary>
	///	總票數。
	/// </summary>	
	public int				iVotes;

	/// <summary>
	///	排名。
	/// </summary>	
	public int				iRank;
		
	/// <summary>
	///	美髮師報名ID。
	/// </summary>	
	public int				iRegisterID;
		
	/// <summary>
	///	美髮師RoleID。
	/// </summary>	
	public int				iRoleID;
	
	/// <summary>
	///	美髮師Nickname。
	/// </summary>	
	public string			strRoleName;
	
	/// <summary>
	///	頭髮顏色DBID
	/// </summary>                                  
	public int				iHairColor;
	
	/// <summary>
	///	護髮是DBID，則為沒有更換
	/// </summary>                              
	public int[]			sSalonID;
	
	/// <summary>
	///	穿著DBID。
	/// </summary>	
	public int[]			sWearID;
	
	
	/// <summary>
	/// Holds one stylist's result: rank, votes, role, hair colour, salon and wear IDs for one
	/// schedule period.
	/// </summary>
	public JSONPG_MtoC_GetMastersHistoryResult()
	{
	}
}
