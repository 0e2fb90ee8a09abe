// 关卡表
public class S_Stage_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;              // 唯一流水号
    public string Name;               // 关卡名
    public string BallAtlas;          // 背景图片
    public string Music;
    public string Stopwatch;
    /// <summary>
    /// Skill requirements for the stage, with Score and Time as its targets.
    /// </summary>
    public int Acting;            // 演技
    public int Song;              // 唱跳
    public int Manners;               // 礼仪
    public int Eloquence;             // 口才
    public int Dynamic;               // 魄力
    public int Wit;               // 机智
    public int Confidence;            // 自信
    public int Physical;          // 体力
    public int Score;             // 分数
    public int Time;              // 时间
    /// <summary>
    /// Difficulty tier.
    /// </summary>
    public int Level;             // 难度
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
