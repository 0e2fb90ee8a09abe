/// <summary>
/// Values index S_NoticeTarget.iCount, so members must stay sequential from 0 and Max must stay
/// last.
/// </summary>
public enum ENUM_NoticeTargetType
{
    ENUM_NoticeTargetType_Bulletin = 0,
    ENUM_NoticeTargetType_Promised,
    ENUM_NoticeTargetType_Contract,
    ENUM_NoticeTargetType_BusinessMan,
    ENUM_NoticeTargetType_Virtue,
    ENUM_NoticeTargetType_Cinema,
    ENUM_NoticeTargetType_TV,
    ENUM_NoticeTargetType_Candid,
    ENUM_NoticeTargetType_Evaluate,
    ENUM_NoticeTargetType_Knew,
    ENUM_NoticeTargetType_Hurt,
    ENUM_NoticeTargetType_Clothes,
    ENUM_NoticeTargetType_Clearance,
    ENUM_NoticeTargetType_Support,
    /// <summary>
    /// Max sizes the counter array and is not itself a valid notice type.
    /// </summary>
    ENUM_NoticeTargetType_Max,
};

/// <summary>
/// Per-notice-type counters, with 14 slots from Bulletin through Support.
/// </summary>
public class S_NoticeTarget
{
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

    /// <summary>
    /// Returns false instead of throwing when the type is out of range; the count itself has no
    /// cap.
    /// </summary>
    public bool Add(ENUM_NoticeTargetType emType)
    {
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_Bulletin || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_NoticeTargetType emType, int iValue)
    {
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_Bulletin || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_NoticeTargetType emType)
    {
        if (emType < ENUM_NoticeTargetType.ENUM_NoticeTargetType_Bulletin || emType >= ENUM_NoticeTargetType.ENUM_NoticeTargetType_Max)
            return 0;

        return iCount[(int)emType];
    }
}
