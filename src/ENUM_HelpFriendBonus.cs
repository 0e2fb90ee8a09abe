/// <summary>
/// 帮助奖励
/// </summary>
public enum ENUM_HelpFriendBonus
{
	/// <summary>
	/// Each value is also the bonus amount: 15, 10, 5 or 0.
	/// </summary>
	ENUM_HelpFriendBonus_Best		= 15,		//完美
	ENUM_HelpFriendBonus_Good		= 10,		//优秀
	ENUM_HelpFriendBonus_General	= 5,		//普通
	ENUM_HelpFriendBonus_Fail		= 0,		//失败
}
