/// <summary>
/// Store subtypes are numbered 10 to 21 without gaps; no member is 0, so a default-initialised
/// value matches no named subtype.
/// </summary>
public enum ENUM_StoreSubType
{
    ENUM_StoreSubType_10 = 10,
    ENUM_StoreSubType_11 = 11,
    ENUM_StoreSubType_12 = 12,
    ENUM_StoreSubType_13 = 13,
    ENUM_StoreSubType_14 = 14,
    ENUM_StoreSubType_15 = 15,
    ENUM_StoreSubType_16 = 16,
    ENUM_StoreSubType_17 = 17,
    ENUM_StoreSubType_18 = 18,
    ENUM_StoreSubType_19 = 19,
    ENUM_StoreSubType_20 = 20,
    ENUM_StoreSubType_21 = 21,
}
