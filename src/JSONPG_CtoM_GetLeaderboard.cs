/// <summary>
///	請求排行版資料。
/// </summary>
public class JSONPG_CtoM_GetLeaderboard : JSONPG_RequestBase
{
	/// <summary>
	///	排行榜類型。
	/// </summary>	
	public ENUM_LeaderboardType			emType;
	
	/// <summary>
	///	最後刷新時間。
	/// </summary>	
	public int iLastRefreshTS;
	
	/// <summary>
	/// The type and refresh time are set after construction by the caller.
	/// </summary>
	public JSONPG_CtoM_GetLeaderboard(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
}
