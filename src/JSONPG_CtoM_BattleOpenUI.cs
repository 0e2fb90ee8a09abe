// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_BattleOpenUI : JSONPG_RequestBase
{
	public int iForceReload;

	public JSONPG_CtoM_BattleOpenUI( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
