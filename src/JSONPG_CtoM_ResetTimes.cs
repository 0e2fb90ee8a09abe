// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_ResetTimes : JSONPG_RequestBase
{
	public JSONPG_CtoM_ResetTimes( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
