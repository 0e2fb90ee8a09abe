using UnityEngine;

/// <summary>
/// Request for earlier messages of one type for a target; ui64OldestID is a long written as decimal
/// text.
/// </summary>
public class JSONPG_CtoCH_PreviousMessage : JSONPG_RequestBase
{
	public ENUM_MessageBoardMsg emMsgType;
	public string ui64OldestID;
	public int iTargetID;
	public JSONPG_CtoCH_PreviousMessage ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
