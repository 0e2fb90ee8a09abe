using UnityEngine;

/// <summary>
/// Role-creation request carrying the account guid and token, iA1, iA2, iP1, an array of clothes
/// DBF IDs, hair color, birth month and day, blood type, role name, and device and SDK types.
/// emBindingAccount is held as an int, not as an enum.
/// </summary>
public class JSONPG_CtoM_CreateRole : JSONPG_RequestBase
{
	public string strGuid;
	public string strToken;
	public int iA1;
	public int iA2;
	public int iP1;
	public int[] sClothesDBFID;
	public int iHairColor;
	public int iBirthdayM;
	public int iBirthdayD;
	public ENUM_BloodType emBloodType;
	public string strRoleName;
	public ENUM_DeviceType emDeviceType;
	public ENUM_SDKType emSDKType;
	public int emBindingAccount;
	public JSONPG_CtoM_CreateRole ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
