/// <summary>
/// 【消息】通告服服务器排行榜数据:排名数据
/// </summary>
public class JSONPG_MtoC_RoleSync_MastersRanking : JSONPG_ResultBase
{

    //角色基础信息
    public int iRoleID;         //角色ID
    /// <summary>
    /// A string field may arrive null. Guard it before display.
    /// </summary>
    public string strRoleName;
    //角色性能信息
    public int iVotes;              //选票
    public int iRank;               //排名
    public int iLevel;              //等级
    //角色外观信息
	/// <summary>
	/// 发色
	/// </summary>
    public int iHairColor;          
    /// <summary>
    /// May be null. Unlike MastersBallot, this message carries no sWearID.
    /// </summary>
    public int[] sSalonID;        //发型

    public JSONPG_MtoC_RoleSync_MastersRanking()
        : base()
    {

    }
}
