// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_BattlePlay : JSONPG_RequestBase
{
	public ENUM_BattleCardType emType;

	public JSONPG_CtoM_BattlePlay( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
