// Packet:CS->MS
[System.Serializable]
public class JSONPG_CtoM_OpenAchievement : JSONPG_RequestBase
{
	public int iLastRefreshTS;

	public JSONPG_CtoM_OpenAchievement( int setPKID, int setRID, int setSID, int setTS
	) : base( setPKID, setRID, setSID, setTS )
	{
	}
}
