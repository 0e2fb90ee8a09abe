// 艺美颁奖分组
public class S_ArtsAwardsGroup_Tmp : I_BaseDBF
{
    #region 表头


    public int GUID;              // 唯一流水号

    /// <summary>
    /// Display name for an awards group.
    /// </summary>
    public string AwardsGroupName;             //分组名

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
