// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_BattleSelectTargetResult : JSONPG_ResultBase
{
	public int iCountdown;

	public JSONPG_MtoC_BattleSelectTargetResult()
	{
	}
}
