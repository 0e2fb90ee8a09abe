using UnityEngine;

/// <summary>
/// Request carrying a device type and three device identifier strings, with no logic of its own.
/// </summary>
public class JSONPG_CtoM_ADNotice : JSONPG_RequestBase
{
	public ENUM_DeviceType emDeviceType;
	public string strIdfa;
	public string strMac;
	public string strImei;
	public JSONPG_CtoM_ADNotice ( int setPKID, int setRID, int setSID, int setTS ) : base ( setPKID, setRID, setSID, setTS )
	{
	}
}
