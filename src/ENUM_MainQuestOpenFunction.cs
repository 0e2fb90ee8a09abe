/// <summary>
/// 主线任务解锁的功能
/// </summary>
public enum ENUM_MainQuestOpenFunction
{
	/// <summary>
	/// Function _n has the value n.
	/// </summary>
	ENUM_MainQuestOpenFunction_0,//玩具
	ENUM_MainQuestOpenFunction_1,//特征交换
	ENUM_MainQuestOpenFunction_2,//特征交换
	ENUM_MainQuestOpenFunction_3,//礼物
	ENUM_MainQuestOpenFunction_4,//邀约快消
	ENUM_MainQuestOpenFunction_5,//礼物喜欢
	/// <summary>
	/// Functions 6 to 11 share one note but are separate values.
	/// </summary>
	ENUM_MainQuestOpenFunction_6,//抵抗律士
	ENUM_MainQuestOpenFunction_7,//抵抗律士
	ENUM_MainQuestOpenFunction_8,//抵抗律士
	ENUM_MainQuestOpenFunction_9,//抵抗律士
	ENUM_MainQuestOpenFunction_10,//抵抗律士
	ENUM_MainQuestOpenFunction_11,//抵抗律士
}
