/// <summary>
/// 购买类型ID
/// </summary>
public enum ENUM_PayForYsdkType
{
	/// <summary>
	/// DBFID is 0 and Diamond is 1.
	/// </summary>
	ENUM_PayForYsdkType_DBFID,					//购买储值
	ENUM_PayForYsdkType_Diamond					//购买钻石
}
