// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_BattleRecordResult : JSONPG_ResultBase
{
	public int iCorrectionTime;

	public JSONPG_MtoC_BattleRecordResult()
	{
	}
}
