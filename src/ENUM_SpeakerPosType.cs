/// <summary>
/// Speaker positions: None at 0, which is the default, then Left, Center, Right and All at 1 to 4.
/// </summary>
public enum ENUM_SpeakerPosType
{
    ENUM_SpeakerPosType_None = 0,
    ENUM_SpeakerPosType_Left = 1,
    ENUM_SpeakerPosType_Center = 2,
    ENUM_SpeakerPosType_Right = 3,
    ENUM_SpeakerPosType_All = 4,
}
