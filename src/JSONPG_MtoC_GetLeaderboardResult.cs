/// <summary>
///	回傳排行資料。
/// </summary>
public class JSONPG_MtoC_GetLeaderboardResult : JSONPG_ResultBase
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
	///	玩家當時的分數。
	/// </summary>	
	public int iOwnerScore;
	
	/// <summary>
	/// Filled by the JSON reader; the handler uses emType and iLastRefreshTS.
	/// </summary>
	public JSONPG_MtoC_GetLeaderboardResult()
	{
	}
}
