// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_ResetTimesResult : JSONPG_ResultBase
{
	public int iTimes;
	public int iDailyResetCount;

	public JSONPG_MtoC_ResetTimesResult()
	{
	}
}
