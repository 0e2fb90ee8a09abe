// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_BattleSelectTarget : JSONPG_RequestBase
{
	public ENUM_BattleType emType;
	public int iTargerRoleID;

	public JSONPG_CtoM_BattleSelectTarget( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
