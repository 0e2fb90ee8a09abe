// 【消息】动态通告
public class JSONPG_MtoC_RoleSync_Notify : JSONPG_ResultBase
{
	/// <summary>
	/// 提示类型
	/// </summary>
	public ENUM_NotifyType emType; 

	/// <summary>
	/// 动态通告
	/// </summary>
	public string strMsg;

	// 句子DBID
	public int iSentenceDBFID;

	// 参数值
	public string[] sArgs;
	
    /// <summary>
    /// Either strMsg holds the text directly, or iSentenceDBFID names a sentence filled in from
    /// sArgs. Both may arrive.
    /// </summary>
    public JSONPG_MtoC_RoleSync_Notify()
        : base()
    {

    }
}
