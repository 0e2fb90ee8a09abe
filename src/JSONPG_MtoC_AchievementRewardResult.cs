// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_AchievementRewardResult : JSONPG_ResultBase
{
	public JSONPG_MtoC_AchievementRewardResult()
	{
	}
}
