/// <summary>
/// 试镜最大记录类型
/// </summary>
public enum ENUM_NoticePersonalBestType
{
	/// <summary>
	/// Each value matches the number in its note, from 0 to 9.
	/// </summary>
	ENUM_NoticePersonalBestType_Score,	//0 积分
	ENUM_NoticePersonalBestType_Jelly,	//1 果冻
    ENUM_NoticePersonalBestType_Brick, //2 方块
	ENUM_NoticePersonalBestType_Color,	//3 颜色
    ENUM_NoticePersonalBestType_Drop,	//4 横版过山车
	ENUM_NoticePersonalBestType_Musical,	//5 唱歌
    ENUM_NoticePersonalBestType_Pose,	//6 摆姿势
    ENUM_NoticePersonalBestType_Crossword, //7 纵横填字
    ENUM_NoticePersonalBestType_8,	//8 答题
    ENUM_NoticePersonalBestType_9,	//9 连连看
    /// <summary>
    /// Max is 10 and counts the record types.
    /// </summary>
    ENUM_NoticePersonalBestType_Max
}
