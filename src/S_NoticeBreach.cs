/// <summary>
/// Keeps one counter per company type in an array indexed by the raw enum value. Add, Set and Get
/// apply the same range check and report a rejected type by returning false or 0 instead of
/// throwing.
/// </summary>
public class S_NoticeBreach
{
    public int[] iCount;

    public S_NoticeBreach()
    {
        iCount = new int[(int)ENUM_CompanyType.ENUM_CompanyType_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_CompanyType emType)
    {
        // The lower bound is the first type, so only values below 0 and Max or above are rejected.
        if (emType < ENUM_CompanyType.ENUM_CompanyType_1 || emType >= ENUM_CompanyType.ENUM_CompanyType_Max)
            return false;

        // Counts one more occurrence; for example, two Add calls after Init make Get return 2.
        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_CompanyType emType, int iValue)
    {
        if (emType < ENUM_CompanyType.ENUM_CompanyType_1 || emType >= ENUM_CompanyType.ENUM_CompanyType_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    /// <summary>
    /// Returns 0 for rejected types, the same as a type never counted.
    /// </summary>
    public int Get(ENUM_CompanyType emType)
    {
        if (emType < ENUM_CompanyType.ENUM_CompanyType_1 || emType >= ENUM_CompanyType.ENUM_CompanyType_Max)
            return 0;

        return iCount[(int)emType];
    }
}
