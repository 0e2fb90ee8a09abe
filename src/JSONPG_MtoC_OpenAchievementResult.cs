// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_OpenAchievementResult : JSONPG_ResultBase
{
	public int iLastRefreshTS;

	public JSONPG_MtoC_OpenAchievementResult()
	{
	}
}
