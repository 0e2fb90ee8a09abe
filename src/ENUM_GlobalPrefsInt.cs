using UnityEngine;
/// <summary>
/// 整数全局序列化
/// </summary>
public enum ENUM_GlobalPrefsInt
{
	//上次选择的城市
	GlobalSelectWorldGUID,
	//BGM开关
	SystemSoundBGM,
	//SE开关
	SystemSoundSE,
    //是否已好评过
    SystemRateApp,
    //已进入游戏教程
    SystemWearInitialDone,
};
