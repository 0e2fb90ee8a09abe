using UnityEngine;

/// <summary>
/// Request carrying only the account guid and token; its result has iAuth and strDesc.
/// </summary>
public class JSONPG_CtoM_LoginAuth : JSONPG_RequestBase
{
	public string strGuid;
	public string strToken;
	public JSONPG_CtoM_LoginAuth ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
