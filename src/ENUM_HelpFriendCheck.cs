/// <summary>
/// 好友检查
/// </summary>
public enum ENUM_HelpFriendCheck
{
	/// <summary>
	/// Solo is 0 and the checks rise in order. Careers needs at least one suitable friend.
	/// </summary>
	ENUM_HelpFriendCheck_Solo		,		// 无好友
	ENUM_HelpFriendCheck_Friend		,		// 只有朋友
	ENUM_HelpFriendCheck_Careers	,		// 适合经纪 >0
}
