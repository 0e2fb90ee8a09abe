/*
 * Ping reply; its handler passes strSerial to the role system without checking Result.
 */
using UnityEngine;

public class JSONPG_CHtoC_PingResult : JSONPG_ResultBase
{
	public string strSerial;
	public int iConnnect;
	public JSONPG_CHtoC_PingResult ()
	{
	}
}
