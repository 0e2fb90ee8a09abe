using UnityEngine;

/// <summary>
/// Pushed message board entry with a 64-bit ID kept as a string. On Result 0, six of its fields are
/// copied into S_MessagesData and the rest are passed separately.
/// </summary>
public class JSONPG_CHtoC_SyncMessage : JSONPG_ResultBase
{
	public string ui64ID;
	public ENUM_MessageBoardMsg emMsgType;
	public int iRoleID;
	public string strRoleName;
	public int iPortrait;
	public string strContents;
	public string strTime;
	public int iTargetID;
	public int iEventTime;
	public JSONPG_CHtoC_SyncMessage ()
	{
	}
}
