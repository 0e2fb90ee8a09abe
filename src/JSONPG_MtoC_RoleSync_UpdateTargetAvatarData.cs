/// <summary>
/// 【消息】竞技场:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateTargetAvatarData : JSONPG_ResultBase
{
    /// <summary>
    /// Role ID on the server side. It is not a table config ID.
    /// </summary>
    public int iRoleID;             //妹子后台DBID

    public int iHairColor;          //发色
    /// <summary>
    /// The appearance arrays may be null when they are omitted.
    /// </summary>
    public int[] sSalonID;        //各发型
    public int[] sWearID;         //穿戴

    /// <summary>
    /// The refresh time is kept in an int.
    /// </summary>
    public int iLastRefreshTS;         //刷新时间

    public JSONPG_MtoC_RoleSync_UpdateTargetAvatarData()
        : base()
    {
    }
}
