// 名师典藏每周配置
public class S_WeeklySchedule_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    /// <summary>
    /// Validity bounds for which week MastersGUID is featured.
    /// </summary>
    public int Validity_Begin;        // 有效期起
    public int Validity_End;          // 有效期止
    public int MastersGUID;       // 名师GUID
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
