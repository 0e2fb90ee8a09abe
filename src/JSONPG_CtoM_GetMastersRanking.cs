/// <summary>
///	取得現有的美髮師排行。
/// </summary>
public class JSONPG_CtoM_GetMastersRanking : JSONPG_RequestBase
{
	/// <summary>
	///	本週排程資料DBFID，請使用 JSONPG_MtoC_GetMastersInfoResult 提供資料
	/// </summary>	
    public int iWeeklyScheduleDBFID;
    
    /// <summary>
    ///	客戶端最後刷新時間。
    /// </summary>
    public int iLastRefreshTS;

	
	/// <summary>
	/// Sends the client's last refresh time together with the schedule ID.
	/// </summary>
	public JSONPG_CtoM_GetMastersRanking(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
	}
}
