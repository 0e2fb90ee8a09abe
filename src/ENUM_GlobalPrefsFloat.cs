using UnityEngine;


/// <summary>
/// 全局序列化
/// </summary>
public enum ENUM_GlobalPrefsFloat
{
	//系统脚部鞋子位置计算误差
	SystemShoesAvatarPositionYSub,
	//系统BGM
	SystemSoundBGMVolume,
	//系统SE
	SystemSoundSEVolume,
	//系统声音
	SystemSound,
};
