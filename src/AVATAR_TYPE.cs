/// <summary>
/// avatarSystem.SetAvatarPosition 的位置軸: 0 為水平, 1 為高度
/// </summary>
public static class AVATAR_TYPE
{
    public const int ROLE_AVATAR = 0;
    public const int CONCUBINE_AVATAR = 1;
}
