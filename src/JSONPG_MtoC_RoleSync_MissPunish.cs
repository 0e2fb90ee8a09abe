/// <summary>
///  同步约会miss惩罚
/// </summary>
public class JSONPG_MtoC_RoleSync_MissPunish : JSONPG_ResultBase
{
    /// <summary>
    /// A single int. The message carries no hero or date identifier.
    /// </summary>
    public int iSubtractFavorability;   //剩余减少的好感度，每次赠送礼物或者触发剧情统一处理这个惩罚

    public JSONPG_MtoC_RoleSync_MissPunish()
        : base()
    {

    }
}
