/*
 * Request sending a file name, an iGUID and one JSON text line, each taken as given by the sender.
 */
using UnityEngine;

public class JSONPG_CtoCH_CheckDbfDetail : JSONPG_RequestBase
{
	public string strFileName;
	public int iGUID;
	public string strJsonCodeLine;
	public JSONPG_CtoCH_CheckDbfDetail ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
