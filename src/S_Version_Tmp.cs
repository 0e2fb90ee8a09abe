// 版本
public class S_Version_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public int Local;             // 文字库
    /// <summary>
    /// A and P columns are kept per company, matching CompanyGUID 1 and 2 in the notice table.
    /// </summary>
    public int A1;            // A公司资源库-主包版本变更
    public int A2;            // A公司资源库-资源版本变更
    public int P1;            // P公司资源库-主包版本变更
    public int P2;            // P公司资源库-资源版本变更
    public string Integration;    // 策划信息综合索引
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
