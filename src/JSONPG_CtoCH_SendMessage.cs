using UnityEngine;

/// <summary>
/// Outgoing message holding type, sender role ID, name, portrait, text, target ID and target name.
/// All seven fields are filled from SendMessage's seven arguments in that order.
/// </summary>
public class JSONPG_CtoCH_SendMessage : JSONPG_RequestBase
{
	public ENUM_MessageBoardMsg emMsgType;
	public int iRoleID;
	public string strRoleName;
	public int iPortrait;
	public string strContents;
	public int iTargetID;
	public string strTargetName;
	public JSONPG_CtoCH_SendMessage ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
