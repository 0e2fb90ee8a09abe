/// <summary>
/// 角色縮放模式 (Avatar_WearZoom)
/// </summary>
public enum WearMode
{
    Normal,
    CreateRole,
    ScrollMode,     //滑動切換四種視角
    WearShoes,
    Magnifier,      //點擊循環四種視角
}
