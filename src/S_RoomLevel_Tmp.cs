// 房间等级表
public class S_RoomLevel_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                    // 唯一流水号
    public int RoleLevel;               // 玩家等级
    /// <summary>
    /// Clothes capacity for the player level in RoleLevel.
    /// </summary>
    public int ClothesCount;            // 衣服数量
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
