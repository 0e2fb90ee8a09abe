/// <summary>
///	請求目標角色資料
/// </summary>
public class JSONPG_CtoM_GetTargetAvatarData : JSONPG_RequestBase
{
	/// <summary>
	///	目標角色RoleID
	/// </summary>	
	public int						iRoleID;
	
	/// <summary>
	///	用途別。
	/// </summary>	
	public ENUM_TargetAvatarType	emType;

	/// <summary>
	///	最後一次刷新時間
	/// </summary>	
	public int iLastRefreshTS;

	/// <summary>
	/// Role ID, purpose and refresh time are set after construction.
	/// </summary>
	public JSONPG_CtoM_GetTargetAvatarData(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
		
	}
}
