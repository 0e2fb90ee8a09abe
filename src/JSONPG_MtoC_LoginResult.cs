using UnityEngine;

/// <summary>
/// Login reply made up entirely of integers: a session ID, a GM flag, several timeouts and times, a
/// load level, a message board password, a ban time and a device-data flag.
/// </summary>
public class JSONPG_MtoC_LoginResult : JSONPG_ResultBase
{
	public int iSessionID;
	public int iIsGM;
	public int iAutoDisconnectTime;
	public int iRequestTmeOut;
	public int iLoadLevel;
	public int iMessageBoardPassword;
	public int iAutoDisconnectTimeForChat;
	public int iBanRoleTime;
	public int iSendDeviceData;
	public JSONPG_MtoC_LoginResult ()
	{
	}
}
