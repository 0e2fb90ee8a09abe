using UnityEngine;

// 房间场景
public class S_SceneExplore_Tmp : I_BaseDBF
{
    #region 表头
    /// <summary>
    /// Only the key is read from this table.
    /// </summary>
    public int GUID;              // 唯一流水号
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
