// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_BattleOpenUIResult : JSONPG_ResultBase
{
	public int iCountdown;
	public int iListEmpty;

	public JSONPG_MtoC_BattleOpenUIResult()
	{
	}
}
