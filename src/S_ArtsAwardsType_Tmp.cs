// 艺美颁奖类型
public class S_ArtsAwardsType_Tmp : I_BaseDBF
{
    #region 表头


    public int GUID;              // 序号

    public string AwardsName;             //名字

    /// <summary>
    /// Key into the awards group table.
    /// </summary>
    public int AwardsGroup;             //关联分组

    public ENUM_NoticeTargetGroup TargetGroup;  //目标对象类型 

    #endregion

    #region 颁奖逻辑
    //奖项级别,1:普通用户；2：普通玩家；3：专属用户；4：专属玩家 ； 5. 顶级用户    ENUM_AwardsLevel
    public ENUM_AwardsLevel AwardsLevel;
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
