/*
 * Reply giving a file name, iDiffGUID and iDiffPos, which are forwarded unchanged to
 * messageBoardSystem.
 */
using UnityEngine;

public class JSONPG_CHtoC_CheckDbfDetailResult : JSONPG_ResultBase
{
	public string strFileName;
	public int iDiffGUID;
	public int iDiffPos;
	public JSONPG_CHtoC_CheckDbfDetailResult ()
	{
	}
}
