/*
 * Reply that echoes a file name with a client count and a server count.
 */
using UnityEngine;

public class JSONPG_CHtoC_CheckDbfCountResult : JSONPG_ResultBase
{
	public string strFileName;
	public int iClientCount;
	public int iServerCount;
	public JSONPG_CHtoC_CheckDbfCountResult ()
	{
	}
}
