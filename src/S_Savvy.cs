/// <summary>
/// Holds one integer per savvy type, indexed by the raw enum value, with range-checked Set and Get,
/// and maps savvy types to display words through SentenceManager.
/// </summary>
public class S_Savvy
{
    public int[] iValue;

    public S_Savvy()
    {
        iValue = new int[(int)ENUM_SavvyType.ENUM_SavvyType_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iValue.Length; i++)
        {
            iValue[i] = 0;
        }
    }

    public void Set(int iSetValue, ENUM_SavvyType emType)
    {
        // Out-of-range writes are skipped without signalling, and Get answers 0 for the same
        // range.
        if (emType < ENUM_SavvyType.ENUM_SavvyType_Acting || emType >= ENUM_SavvyType.ENUM_SavvyType_Max)
            return;

        iValue[(int)emType] = iSetValue;
    }

    public int Get(ENUM_SavvyType emType)
    {
        if (emType < ENUM_SavvyType.ENUM_SavvyType_Acting || emType >= ENUM_SavvyType.ENUM_SavvyType_Max)
            return 0;

        return iValue[(int)emType];
    }

    public static string GetSavvyWord(ENUM_SavvyType type)
    {
        // Acting, Song, Model, Host and Dance map to system sentences 91 through 95 in that order.
        switch (type)
        {
            case ENUM_SavvyType.ENUM_SavvyType_Acting:
                return SentenceManager.GetSystemSentence(91);

            case ENUM_SavvyType.ENUM_SavvyType_Song:
                return SentenceManager.GetSystemSentence(92);

            case ENUM_SavvyType.ENUM_SavvyType_Model:
                return SentenceManager.GetSystemSentence(93);

            case ENUM_SavvyType.ENUM_SavvyType_Host:
                return SentenceManager.GetSystemSentence(94);

            case ENUM_SavvyType.ENUM_SavvyType_Dance:
                return SentenceManager.GetSystemSentence(95);

            // Max also has a word, sentence 96, even though Set and Get reject it; any other value
            // gives an empty string.
            case ENUM_SavvyType.ENUM_SavvyType_Max:
                return SentenceManager.GetSystemSentence(96);
        }

        return string.Empty;
    }
}
