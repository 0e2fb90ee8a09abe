using UnityEngine;

/// <summary>
/// Reply to the gift reset request, carrying one integer, iAddAppendGifts.
/// </summary>
public class JSONPG_MtoC_ResetGiftsResult : JSONPG_ResultBase
{
	public int iAddAppendGifts;
	public JSONPG_MtoC_ResetGiftsResult ()
	{
	}
}
