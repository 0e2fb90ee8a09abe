using UnityEngine;

/// <summary>
/// Ping request holding strSerial; its result adds a server ID and two counts.
/// </summary>
public class JSONPG_CtoM_Ping : JSONPG_RequestBase
{
	public string strSerial;
	public JSONPG_CtoM_Ping ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
