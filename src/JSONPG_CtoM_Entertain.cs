using UnityEngine;

/// <summary>
/// Request naming a single target role ID, with no other fields.
/// </summary>
public class JSONPG_CtoM_Entertain : JSONPG_RequestBase
{
	public int iTargetRoleID;
	public JSONPG_CtoM_Entertain ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
