/// <summary>
/// Short message kinds Phone, CloseUp and Hospital, numbered 0 to 2.
/// </summary>
public enum ENUM_ShortMessageType
{
    ENUM_ShortMessageType_Phone = 0,
    ENUM_ShortMessageType_CloseUp = 1,
    ENUM_ShortMessageType_Hospital = 2,
}
