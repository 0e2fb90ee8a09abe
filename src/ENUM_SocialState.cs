/// <summary>
/// Social states: Init is -1, so a zero-initialised value reads as Friend rather than Init.
/// </summary>
public enum ENUM_SocialState
{
    ENUM_SocialState_Init = -1,
    ENUM_SocialState_Friend = 0,
    ENUM_SocialState_Apply = 1,
    ENUM_SocialState_Visit = 2,
    ENUM_SocialState_DeleteFriend = 3,
}
