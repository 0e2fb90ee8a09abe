/// <summary>
///	投票給目前期數美髮大賽的回應。
/// </summary>
public class JSONPG_MtoC_VoteResult : JSONPG_ResultBase
{ 
	/// <summary>
	///	是否中獎。
	/// </summary>                                  
	public int iBingo;
	
	/// <summary>
	/// iBingo is an int flag from the server.
	/// </summary>
	public JSONPG_MtoC_VoteResult()
	{
	}
}
