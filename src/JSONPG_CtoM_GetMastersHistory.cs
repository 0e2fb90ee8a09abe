/// <summary>
///	抓取美髮大賽的冠亞季軍。
/// </summary>
public class JSONPG_CtoM_GetMastersHistory : JSONPG_RequestBase
{
	/// <summary>
	///	請求排行類型。
	/// </summary>	
	public ENUM_GetMastersHistoryType emType;
	
	/// <summary>
	///	請求某期的冠亞季軍資訊。
	/// </summary>	
	public int iWeeklyScheduleDBFID;
	
	/// <summary>
	///	請求本週該玩家的排行結果。
	/// </summary>	
	public int iRoleID;
	
	/// <summary>
	/// Which field the server reads depends on emType.
	/// </summary>
	public JSONPG_CtoM_GetMastersHistory(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
	}
}
