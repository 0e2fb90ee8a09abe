/*
 * Request sending a file name together with the client's count for that file.
 */
using UnityEngine;

public class JSONPG_CtoCH_CheckDbfCount : JSONPG_RequestBase
{
	public string strFileName;
	public int iClientCount;
	public JSONPG_CtoCH_CheckDbfCount ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
