/// <summary>
///	美髮大賽拉票結果回傳
/// </summary>
public class JSONPG_MtoC_MastersCanvassingResult : JSONPG_ResultBase
{
	/// <summary>
	/// Declares no fields; only base result members carry the outcome.
	/// </summary>
	public JSONPG_MtoC_MastersCanvassingResult()
	{
	}
}
