/// <summary>
///	廣播物品抽中的獎勵。
/// </summary>
public class JSONPG_MtoC_ItemLotterRewardBroadcastResult : JSONPG_ResultBase
{
        
    /// <summary>
    /// JsonSlot_Item's handler only calls SetBase(true) on this result.
    /// </summary>
    public JSONPG_MtoC_ItemLotterRewardBroadcastResult()
    {
    }
}
