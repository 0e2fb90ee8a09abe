// Packet:MS->CS
[System.Serializable]
public class JSONPG_MtoC_BattlePlayResult : JSONPG_ResultBase
{
	public int iCountdown;
	public int iOwnerPoint;
	public int iOwnerPower;
	public ENUM_BattleCardType emOwnerCardType;
	public ENUM_BattleCardBonus emOwnerCardBonus;
	public int iOwnerTotaldBonus;
	public ENUM_BattleMoraResult emOwnerMoraResult;
	public int iTargetPoint;
	public int iTargetPower;
	public ENUM_BattleCardType emTargetCardType;
	public ENUM_BattleCardBonus emTargetCardBonus;
	public int iTargetTotaldBonus;
	public ENUM_BattleMoraResult emTargetMoraResult;
	public ENUM_BattleType emBattleType;
	public ENUM_BattleGameResult emeGameResult;
	public int iOldRank;
	public int iNewRank;
	public int iAddViews;

	public JSONPG_MtoC_BattlePlayResult()
	{
	}
}
