/*
 * Ping request whose only field of its own is the strSerial string passed to Ping.
 */
using UnityEngine;

public class JSONPG_CtoCH_Ping : JSONPG_RequestBase
{
	public string strSerial;
	public JSONPG_CtoCH_Ping ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
