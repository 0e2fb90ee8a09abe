/// <summary>
/// Per-notice-type counters, with 14 slots from type 0 through 13.
/// </summary>
public class S_NoticeTarget
{
    /// <summary>
    /// Indexed directly by (int)ENUM_NoticeTargetType; its length is the numeric value of Max.
    /// </summary>
    public int[] iCount;

    public S_NoticeTarget()
    {
        iCount = new int[(int)ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_NoticeTargetType emType)
    {
        // Returns false without counting for types outside _0 up to Max, so a caller can detect a
        // dropped increment.
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_0 || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_NoticeTargetType emType, int iValue)
    {
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_0 || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return false;

        // Overwrites the count outright, and a later Add continues from iValue; for example, Set
        // to 5 then Add gives 6.
        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_NoticeTargetType emType)
    {
        // Out-of-range types read as 0.
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_0 || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return 0;

        return iCount[(int)emType];
    }
}
