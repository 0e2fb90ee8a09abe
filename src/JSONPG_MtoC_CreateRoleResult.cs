using UnityEngine;

/// <summary>
/// Reply with the new role's ID and a role password integer.
/// </summary>
public class JSONPG_MtoC_CreateRoleResult : JSONPG_ResultBase
{
	public int iRoleID;
	public int iRolePassword;
	public JSONPG_MtoC_CreateRoleResult ()
	{
	}
}
