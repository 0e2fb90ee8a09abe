using UnityEngine;

/// <summary>
/// Request carrying a raw Command string; the matching result returns a strMsg.
/// </summary>
public class JSONPG_CtoM_GMCommand : JSONPG_RequestBase
{
	public string Command;
	public JSONPG_CtoM_GMCommand ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
