/// <summary>
/// Holds one integer per ability type in an array indexed by the raw enum value. It also turns
/// ability types into display words through SentenceManager system sentences. Set drops, and Get
/// answers 0 for, any type outside Acting up to but not including Max, so an unknown type reads the
/// same as an unset one. The special-conditions lookup reuses the ability lookup for the values it
/// shares with the ability enum and handles its own extra values separately.
/// </summary>
public class S_Ability
{
    /// <summary>
    /// Indexed directly by (int)ENUM_AbilityType; its length equals the numeric value of
    /// ENUM_AbilityType_Max, so every type that passes the bounds check in Set and Get is a valid
    /// index.
    /// </summary>
    public int[] iValue;

    public S_Ability()
    {
        iValue = new int[(int)ENUM_AbilityType.ENUM_AbilityType_Max];
        Init();
    }

    /// <summary>
    /// Zeroes every slot in place, keeping the same array, so references to iValue held elsewhere
    /// still see the reset.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < iValue.Length; i++)
        {
            iValue[i] = 0;
        }
    }

    public void Set(int iSetValue, ENUM_AbilityType emType)
    {
        // Out-of-range types return without writing and without signalling, so a caller cannot
        // tell a dropped write from a stored one.
        if (emType < ENUM_AbilityType.ENUM_AbilityType_Acting || emType >= ENUM_AbilityType.ENUM_AbilityType_Max)
            return;

        iValue[(int)emType] = iSetValue;
    }

    public int Get(ENUM_AbilityType emType)
    {
        if (emType < ENUM_AbilityType.ENUM_AbilityType_Acting || emType >= ENUM_AbilityType.ENUM_AbilityType_Max)
            return 0;

        return iValue[(int)emType];
    }

    public static string GetAbilityWord(ENUM_AbilityType type)
    {
        // Maps the fifteen listed types, Acting through Pressure, to system sentences 101 through
        // 115 in the order listed; for example, Song gives sentence 102.
        switch (type)
        {
            case ENUM_AbilityType.ENUM_AbilityType_Acting:
                return SentenceManager.GetSystemSentence(101);

            case ENUM_AbilityType.ENUM_AbilityType_Song:
                return SentenceManager.GetSystemSentence(102);

            case ENUM_AbilityType.ENUM_AbilityType_Manners:
                return SentenceManager.GetSystemSentence(103);

            case ENUM_AbilityType.ENUM_AbilityType_Eloquence:
                return SentenceManager.GetSystemSentence(104);

            case ENUM_AbilityType.ENUM_AbilityType_Dynamic:
                return SentenceManager.GetSystemSentence(105);

            case ENUM_AbilityType.ENUM_AbilityType_Wit:
                return SentenceManager.GetSystemSentence(106);

            case ENUM_AbilityType.ENUM_AbilityType_Confidence:
                return SentenceManager.GetSystemSentence(107);

            case ENUM_AbilityType.ENUM_AbilityType_Physical:
                return SentenceManager.GetSystemSentence(108);

            case ENUM_AbilityType.ENUM_AbilityType_Sexy:
                return SentenceManager.GetSystemSentence(109);

            case ENUM_AbilityType.ENUM_AbilityType_Rebellion:
                return SentenceManager.GetSystemSentence(110);

            case ENUM_AbilityType.ENUM_AbilityType_Affinity:
                return SentenceManager.GetSystemSentence(111);

            case ENUM_AbilityType.ENUM_AbilityType_Fashion:
                return SentenceManager.GetSystemSentence(112);

            case ENUM_AbilityType.ENUM_AbilityType_Fame:
                return SentenceManager.GetSystemSentence(113);

            case ENUM_AbilityType.ENUM_AbilityType_Views:
                return SentenceManager.GetSystemSentence(114);

            case ENUM_AbilityType.ENUM_AbilityType_Pressure:
                return SentenceManager.GetSystemSentence(115);
        }

        // Any unlisted value, including Max, yields an empty string.
        return string.Empty;
    }

    public static string GetAbilitySpecialConditionsWord(ENUM_AbilitySpecialConditionsType type)
    {
        // Special-condition values from MinAbilityType through MaxAbilityType are cast straight to ability
        // types, so both enums must keep the same numbers over that range.
        if (type >= ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_MinAbilityType && type <= ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_MaxAbilityType)
        {
            return GetAbilityWord((ENUM_AbilityType)type);
        }

        // Only _16 and _17 have their own words here; None and any unlisted value end with an
        // empty string, so the result cannot tell them apart.
        switch (type)
        {
            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_None:
                return string.Empty;

            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_16:
                return SentenceManager.GetSystemSentence(163);

            case ENUM_AbilitySpecialConditionsType.ENUM_AbilitySpecialConditionsType_17:
                return SentenceManager.GetSystemSentence(164);
        }

        return string.Empty;
    }
}
