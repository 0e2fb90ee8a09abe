/// <summary>
///	取得美髮大賽的情報資訊。
/// </summary>
public class JSONPG_MtoC_GetMastersInfoResult : JSONPG_ResultBase
{
	/// <summary>
	///	最小本週排程資料DBFID。
	/// </summary>	
	public int		iMinWeeklyScheduleDBFID;
	
	/// <summary>
	/// iMinWeeklyScheduleDBFID gives the schedule ID that the other contest requests refer to.
	/// </summary>
	public JSONPG_MtoC_GetMastersInfoResult()
	{
	}
}
