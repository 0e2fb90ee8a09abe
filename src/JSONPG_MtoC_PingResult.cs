using UnityEngine;

/// <summary>
/// Ping reply with strSerial, a main server ID, iConnnect and iCCU.
/// </summary>
public class JSONPG_MtoC_PingResult : JSONPG_ResultBase
{
	public string strSerial;
	public int iMainServerID;
	public int iConnnect;
	public int iCCU;
	public JSONPG_MtoC_PingResult ()
	{
	}
}
