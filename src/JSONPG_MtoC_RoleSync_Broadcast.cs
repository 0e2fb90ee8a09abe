// 【消息】服务器广播
public class JSONPG_MtoC_RoleSync_Broadcast : JSONPG_ResultBase
{
	/// <summary>
	/// 广播类型
	/// </summary>
	public ENUM_SystemMessagesType emType;

	/// <summary>
	/// Day, hour and minute are sent as three separate ints.
	/// </summary>
	public int iDay;

    public int iHour;

	public int iMinute;
	
	/// <summary>
	/// 广播内容
	/// </summary>
	public string strContents;

    /// <summary>
    /// Kept apart from the day, hour and minute fields above.
    /// </summary>
    public int iTime;

    public JSONPG_MtoC_RoleSync_Broadcast()
        : base()
    {

    }
}
