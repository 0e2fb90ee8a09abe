/*
 * Request to switch the message board UI; its sender writes ui64MaxID as a long formatted as
 * decimal text.
 */
using UnityEngine;

public class JSONPG_CtoCH_ChangeMessageUI : JSONPG_RequestBase
{
	public ENUM_MessageBoardUI emUIType;
	public string ui64MaxID;
	public int iTargetID;
	public JSONPG_CtoCH_ChangeMessageUI ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
