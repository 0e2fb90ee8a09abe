/// <summary>
/// Scene types numbered 0 to 8, with 6 left unassigned, so the values are not contiguous.
/// </summary>
public enum ENUM_SceneType
{
    ENUM_SceneType_Home = 0,
    ENUM_SceneType_Contact = 1,
    ENUM_SceneType_Appointment = 2,
    ENUM_SceneType_Special = 3,
    ENUM_SceneType_Masters = 4,
    ENUM_SceneType_Advertising = 5,
    ENUM_SceneType_ExploreButton = 7,
    ENUM_SceneType_Arena = 8,
}
