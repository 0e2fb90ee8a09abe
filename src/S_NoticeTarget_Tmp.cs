// 通告对象类型表
public class S_NoticeTarget_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                    // 唯一流水号
    public string TargetName;           // 对象表
    /// <summary>
    /// Group used by award tables to match notice targets.
    /// </summary>
    public ENUM_NoticeTargetGroup TargetGroup; // 对象分组
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }
}
