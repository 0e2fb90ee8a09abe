//星座类型
public enum ENUM_ConstellationType
{
    /// <summary>
    /// Numbering starts at 1, so 0, the default value of this enum, matches no sign.
    /// </summary>
    ENUM_ConstellationType_Aquarius = 1,
    ENUM_ConstellationType_Pisces = 2,
    ENUM_ConstellationType_Aries = 3,
    ENUM_ConstellationType_Taurus = 4,
    ENUM_ConstellationType_Gemini = 5,
    ENUM_ConstellationType_Cancer = 6,
    ENUM_ConstellationType_Leo = 7,
    ENUM_ConstellationType_Virgo = 8,
    ENUM_ConstellationType_Libra = 9,
    ENUM_ConstellationType_Scorpio = 10,
    ENUM_ConstellationType_Sagittarius = 11,
    /// <summary>
    /// Capricorn is 12, and there is no Max member, so the count of signs is 12.
    /// </summary>
    ENUM_ConstellationType_Capricorn = 12,
};
