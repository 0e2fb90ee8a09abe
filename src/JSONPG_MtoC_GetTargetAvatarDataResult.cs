/// <summary>
///	角色資料。
/// </summary>
public class JSONPG_MtoC_GetTargetAvatarDataResult : JSONPG_ResultBase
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
	/// emType decides which system receives a successful reply.
	/// </summary>
	public JSONPG_MtoC_GetTargetAvatarDataResult()
	{
	}
}
