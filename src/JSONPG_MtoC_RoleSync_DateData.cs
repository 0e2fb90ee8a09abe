/// <summary>
///  同步约会状态数据
/// </summary>
public class JSONPG_MtoC_RoleSync_DateData : JSONPG_ResultBase
{
    /// <summary>
    /// Together these fields describe one date session.
    /// </summary>
    public int iHeroID;                 //约会女主ID

    public int iSceneID;                //发起约会的场景ID

    public int iPresentItem;            //约会女主赠送的道具

    public ENUM_DateStateType emState;  //约会状态

    /// <summary>
    /// Seconds left. iTimestamp marks the start, so the two values overlap.
    /// </summary>
    public int iSecond;                 //这里表示约会剩余时间

    /// <summary>
    /// An int timestamp.
    /// </summary>
    public int iTimestamp;              //表示开始约会的时间戳

    public JSONPG_MtoC_RoleSync_DateData()
        : base()
    {

    }
}
