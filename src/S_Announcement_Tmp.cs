// 公告列表
public class S_Announcement_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID; // 唯一流水号
    public string Name; // 标题
    public string Content; // 内容
    /// <summary>
    /// Jump target for the announcement.
    /// </summary>
    public string WebUrl; // 跳转地址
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
