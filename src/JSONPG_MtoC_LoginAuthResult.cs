using UnityEngine;

/// <summary>
/// Reply to the guid-and-token request, carrying an iAuth integer and strDesc text.
/// </summary>
public class JSONPG_MtoC_LoginAuthResult : JSONPG_ResultBase
{
	public int iAuth;
	public string strDesc;
	public JSONPG_MtoC_LoginAuthResult ()
	{
	}
}
