// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_BattleRecord : JSONPG_RequestBase
{
	public int iLastID;

	public JSONPG_CtoM_BattleRecord( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
