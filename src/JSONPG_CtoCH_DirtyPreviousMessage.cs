/*
 * Request carrying only a target ID; its reply has no fields of its own.
 */
using UnityEngine;

public class JSONPG_CtoCH_DirtyPreviousMessage : JSONPG_RequestBase
{
	public int iTargetID;
	public JSONPG_CtoCH_DirtyPreviousMessage ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
