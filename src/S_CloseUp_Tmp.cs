// 特写
public class S_CloseUp_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;            // 唯一流水号
    public string Name;         // 特写姓名
    public string Note;         // 描述
    /// <summary>
    /// Condition N is read together with Value N.
    /// </summary>
    public ENUM_CloseUpType Type;   // 特写类型，1：特写，2：照片
    /// <summary>
    /// Controls where a close-up is placed and how large it is.
    /// </summary>
    public ENUM_FieldOfView FieldOfView; // 视角，用于控制特写位置，大小
    public string PicName;      // 图片名
    public ENUM_CloseUpCameraCondition Condition_1;    // 镜头内容条件
    public int Value_1;         // 数值1
    public ENUM_CloseUpCameraCondition Condition_2;        // 镜头内容条件
    public int Value_2;         // 数值2
    public ENUM_CloseUpCameraCondition Condition_3;        // 镜头内容条件
    public int Value_3;         // 数值3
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
