/// <summary>
/// 【消息】竞技场:更新
/// </summary>
public class JSONPG_MtoC_RoleSync_UpdateBattleTarget : JSONPG_ResultBase
{
    /// <summary>
    /// One target per message, with role ID, rank and power sent alongside hair color and styles.
    /// </summary>
    public ENUM_BattleTargetLevelType emType;          //类型

    public int iRoleID;             //妹子后台DBID
    public int iRank;               //排名
    public int iPower;              //战力
    public string strRoleName;

    public int iHairColor;          //发色
    /// <summary>
    /// Array of hair style IDs. No wear IDs are sent here, unlike UpdateTargetAvatarData.
    /// </summary>
    public int[] sSalonID;        //各发型

    public JSONPG_MtoC_RoleSync_UpdateBattleTarget()
        : base()
    {
    }
}
