namespace JsonSlot_Package
{
    /// <summary>
    /// 角色動作編號 (CloseUpManager 的第一到第六個動作), avatarSystem.ChangeAnimation 播放 "poser" + 編號
    /// </summary>
    public static class ENUM_AvatarPose
    {
        public const int ENUM_AvatarPose_Smile = 1;
        public const int ENUM_AvatarPose_ShowGift = 2;
        public const int ENUM_AvatarPose_Sitting = 3;
        public const int ENUM_AvatarPose_CloseEye = 4;
        public const int ENUM_AvatarPose_Elbow = 5;
        public const int ENUM_AvatarPose_Clap = 6;
    }
}
