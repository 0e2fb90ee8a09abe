/// <summary>
/// 运行时DB
/// </summary>
public enum ENUM_GameDB_Lv
{
	/// <summary>
	/// AvatarUT is 0 and MagicUT is 1. All is 2.
	/// </summary>
	AvatarUT,       //后台脚本_角色
	MagicUT,        //后台脚本_魔法卡
	All,            //后台脚本_所有
}
