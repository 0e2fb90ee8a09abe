/// <summary>
///	進行美髮大賽拉票。
/// </summary>
public class JSONPG_CtoM_MastersCanvassing : JSONPG_RequestBase
{
	/// <summary>
	/// Weekly schedule DBFID, the same kind of field the other masters requests carry.
	/// </summary>
	public int 				iWeeklyScheduleDBFID;

	/// <summary>
	///	拉抽結果表DBFID。
	/// </summary>	                                                            
	public int				iMastersCanvassingDBFID;
	
	/// <summary>
	/// Passes the four header values to the base constructor unchanged.
	/// </summary>
	public JSONPG_CtoM_MastersCanvassing(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
}
