/// <summary>
/// 引导GUID
/// </summary>
public enum ENUM_GuideGUID
{
    /// <summary>
    /// None is 0. The other IDs are set explicitly and are not in numeric order (for example _7 is
    /// 122 and _8 is 116).
    /// </summary>
    UserGuide_None = 0,						//"无引导"
	UserGuide_1 = 100,						//"引导冲塔1"
	UserGuide_2 = 101,						//"引导冲塔2"
	UserGuide_3 = 102,						//"引导点击活动"
	UserGuide_4 = 103,						//"引导点击游戏"
	UserGuide_5 = 104,						//"引导拉祝福"
	UserGuide_6 = 114,						//"引导1"
	UserGuide_7 = 122,						//"引导2"
	UserGuide_8 = 116,						//"引导3"
	UserGuide_9 = 130,						//"引导4"
    UserGuide_10 = 118,						//"引导5"
	UserGuide_11 = 131,						//"打赏引导"
	UserGuide_12 = 105,						//"引导拉经纪队友"
	UserGuide_13 = 117,						//"引导6"
	/// <summary>
	/// _14 is 99999, far outside the 100 to 135 band of the others.
	/// </summary>
	UserGuide_14 = 99999,					//"引导7"
	UserGuide_15 = 110,						//"引导8"
	UserGuide_16 = 135,						//引导点击告白
	UserGuide_17 = 108,                     //引导点击文件夹 //Leisure为web页面
};
