/// <summary>
///	要求給得票與目前的排名。
/// </summary>
public class JSONPG_CtoM_AskRank : JSONPG_RequestBase
{
	/// <summary>
	///	本週排程資料DBFID，請使用 JSONPG_MtoC_GetMastersInfoResult 提供資料
	/// </summary>	
    public int iWeeklyScheduleDBFID;

	/// <summary>
	/// Schedule ID comes from the masters info reply.
	/// </summary>
	public JSONPG_CtoM_AskRank(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
	}
}
