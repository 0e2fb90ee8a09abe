/// <summary>
/// 【消息】通告服服务器投票数:角色选票数据
/// </summary>
public class JSONPG_MtoC_RoleSync_MastersBallot : JSONPG_ResultBase
{
    //角色选票数据
    public int iIndex;          //椅子编号
    public int iRoleID;         //角色ID
    public int iVotes;          //角色选票数
    //角色外观信息
	/// <summary>
    /// 发色
    /// </summary>
    public int iHairColor;      
	/// <summary>
	/// 发型左，发型右
	/// </summary>
    public int[] sSalonID;   
    /// <summary>
    /// May be null when the JSON omits it.
    /// </summary>
    public int[] sWearID;       //穿戴ID

    
    /// <summary>
    /// Required by LitJson, which creates the object before it fills the fields.
    /// </summary>
    public JSONPG_MtoC_RoleSync_MastersBallot()
        : base()
    {

    }
}
