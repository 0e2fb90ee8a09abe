/// <summary>
///	請求美髮大賽的情報資訊。
/// </summary>
public class JSONPG_CtoM_GetMastersInfo : JSONPG_RequestBase
{
	/// <summary>
	/// Declares no fields of its own; the base constructor receives all four values.
	/// </summary>
	public JSONPG_CtoM_GetMastersInfo(int setPKID, int setRID, int setSID, int setTS) : base(setPKID, setRID, setSID, setTS)
	{
	}
}
