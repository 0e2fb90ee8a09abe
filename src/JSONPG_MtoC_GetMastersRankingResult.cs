/// <summary>
///	取得現有的美髮師排行回應。
/// </summary>
public class JSONPG_MtoC_GetMastersRankingResult : JSONPG_ResultBase
{
	/// <summary>
	/// Declares no fields; only base result members carry the reply.
	/// </summary>
	public JSONPG_MtoC_GetMastersRankingResult()
	{
	}
}
