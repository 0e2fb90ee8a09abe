using UnityEngine;

/// <summary>
/// Login request carrying the account guid and token, SDK and login types, iTime and strSign, iA1,
/// iA2 and iP1, a role password, the device type and further integer flags. emBindingAccount is an
/// int rather than an enum.
/// </summary>
public class JSONPG_CtoM_Login : JSONPG_RequestBase
{
	public string strGuid;
	public string strToken;
	public ENUM_SDKType emSDKType;
	public ENUM_YSDKLoginType emYSDKLoginType;
	public int emBindingAccount;
	public int iTime;
	public string strSign;
	public int iA1;
	public int iA2;
	public int iP1;
	public int iRolePassword;
	public ENUM_DeviceType emDeviceType;
	public int bIqiyiVip;
	public int iIqiyiVipLevel;
	public JSONPG_CtoM_Login ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
