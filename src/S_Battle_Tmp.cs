// 战斗
public class S_Battle_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;             //人名
    /// <summary>
    /// Key into the NPC tables.
    /// </summary>
    public int NpcGUID;             // 对应npc
    /// <summary>
    /// Coefficient and Rank tune this NPC's battle entry.
    /// </summary>
    public int Coefficient;         // 系数
    public int Rank;                //档次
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
