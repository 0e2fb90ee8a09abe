/// <summary>
///	報名目前期數美髮大賽
/// </summary>
public class JSONPG_CtoM_Registration : JSONPG_RequestBase
{
	/// <summary>
	///	本週排程資料DBFID，請使用 JSONPG_MtoC_GetMastersInfoResult 提供資料
	/// </summary>	
	public int iWeeklyScheduleDBFID;

	/// <summary>
	///	報名狀態。
	/// </summary>	
	public ENUM_MastersRegistrationState emState;
	
	/// <summary>
	/// Schedule ID and state are set after construction.
	/// </summary>
	public JSONPG_CtoM_Registration(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
}
