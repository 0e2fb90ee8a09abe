// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_AchievementReward : JSONPG_RequestBase
{
	public ENUM_AchievementType emType;

	public JSONPG_CtoM_AchievementReward( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
