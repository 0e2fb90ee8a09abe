/// <summary>
/// 好友助陣資料,由 JSONPG_MtoC_FriendSupportCareersResult 填入
/// </summary>
public class HelpFriendData
{
	public ENUM_HelpFriendBonus	emType;						// 好友類型
	public int			        iTargetRoleID;				// 目標使用者編號
	public string		        strRoleName;				// 使用者暱稱
	public int			        iHairColor;					// 髮色
	public int[]		        sSalonID;					// 換裝沙龍ID
	public bool			        bFriendFull;				// 好友數量是否已滿
}
