/// <summary>
/// Defines ten counter tables, five wage levels and five training levels. Each is an int array
/// sized by its own enum's Max value and indexed by the raw enum value. Every class accepts only
/// values from the lower bound named in its checks, such as ENUM_WorkWageLv1Type_1100, up to but
/// not including Max. Add increments and Set overwrites, each returning false when a type is
/// rejected, and Get returns 0 when a type is rejected. Init zeroes the counts in place, so the
/// array reference stays the same across resets.
/// </summary>
public class S_WorkWageLv1
{
    /// <summary>
    /// Its length equals the numeric value of ENUM_WorkWageLv1Type_Max, so the upper check in each
    /// method keeps indexes inside the array; any slots numbered below _1100 are allocated but
    /// never reached here.
    /// </summary>
    public int[] iCount;

    public S_WorkWageLv1()
    {
        iCount = new int[(int)ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkWageLv1Type emType)
    {
        if (emType < ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100 || emType >= ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_Max)
            return false;

        // For example, after Init, two Add calls on the same type make Get return 2.
        iCount[(int)emType]++;

        return true;
    }

    /// <summary>
    /// Unlike Add, Set ignores the previous count.
    /// </summary>
    public bool Set(ENUM_WorkWageLv1Type emType, int iValue)
    {
        if (emType < ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100 || emType >= ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkWageLv1Type emType)
    {
        if (emType < ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_1100 || emType >= ENUM_WorkWageLv1Type.ENUM_WorkWageLv1Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

/// <summary>
/// Same layout as the level-one wage table, bounded below by _1200 instead.
/// </summary>
public class S_WorkWageLv2
{
    public int[] iCount;

    public S_WorkWageLv2()
    {
        iCount = new int[(int)ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkWageLv2Type emType)
    {
        // A rejected type returns false before touching the array, so the counts are unchanged.
        if (emType < ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200 || emType >= ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkWageLv2Type emType, int iValue)
    {
        if (emType < ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200 || emType >= ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_Max)
            return false;

        // Set accepts any int, including negative values, and a later Add counts on from it: Set
        // to 5, then Add, gives 6.
        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkWageLv2Type emType)
    {
        if (emType < ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_1200 || emType >= ENUM_WorkWageLv2Type.ENUM_WorkWageLv2Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

public class S_WorkWageLv3
{
    public int[] iCount;

    public S_WorkWageLv3()
    {
        // Init runs after the array exists, since it loops over iCount.Length.
        iCount = new int[(int)ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkWageLv3Type emType)
    {
        // Each accepted call raises the count by exactly one.
        if (emType < ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300 || emType >= ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkWageLv3Type emType, int iValue)
    {
        if (emType < ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300 || emType >= ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkWageLv3Type emType)
    {
        // Returns 0 for rejected types, so an unknown type cannot be told apart from a counted
        // type that is still 0.
        if (emType < ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_1300 || emType >= ENUM_WorkWageLv3Type.ENUM_WorkWageLv3Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

public class S_WorkWageLv4
{
    public int[] iCount;

    public S_WorkWageLv4()
    {
        iCount = new int[(int)ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_Max];
        Init();
    }

    public void Init()
    {
        // Zeroes each slot rather than allocating a new array, so code holding this iCount
        // reference sees the reset.
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkWageLv4Type emType)
    {
        // Same range as Set and Get: from _1400 up to but not including Max.
        if (emType < ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400 || emType >= ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkWageLv4Type emType, int iValue)
    {
        if (emType < ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400 || emType >= ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkWageLv4Type emType)
    {
        if (emType < ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_1400 || emType >= ENUM_WorkWageLv4Type.ENUM_WorkWageLv4Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

public class S_WorkWageLv5
{
    public int[] iCount;

    public S_WorkWageLv5()
    {
        iCount = new int[(int)ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkWageLv5Type emType)
    {
        // The value Max itself is rejected with false.
        if (emType < ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500 || emType >= ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkWageLv5Type emType, int iValue)
    {
        if (emType < ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500 || emType >= ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_Max)
            return false;

        // Overwrites rather than adds, so Set(type, 0) clears a single count without a full Init.
        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkWageLv5Type emType)
    {
        if (emType < ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_1500 || emType >= ENUM_WorkWageLv5Type.ENUM_WorkWageLv5Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

/// <summary>
/// The training tables mirror the wage tables, with lower bounds _2100 through _2500.
/// </summary>
public class S_WorkTrainLv1
{
    public int[] iCount;

    public S_WorkTrainLv1()
    {
        // Sized by ENUM_WorkTrainLv1Type_Max, independently of the wage tables, so each table has
        // its own length.
        iCount = new int[(int)ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkTrainLv1Type emType)
    {
        if (emType < ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2100 || emType >= ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_Max)
            return false;

        // For example, three Add calls followed by Get return 3.
        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkTrainLv1Type emType, int iValue)
    {
        if (emType < ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2100 || emType >= ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkTrainLv1Type emType)
    {
        if (emType < ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_2100 || emType >= ENUM_WorkTrainLv1Type.ENUM_WorkTrainLv1Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

public class S_WorkTrainLv2
{
    public int[] iCount;

    public S_WorkTrainLv2()
    {
        iCount = new int[(int)ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkTrainLv2Type emType)
    {
        // Rejected types leave every count unchanged and return false.
        if (emType < ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2200 || emType >= ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkTrainLv2Type emType, int iValue)
    {
        if (emType < ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2200 || emType >= ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkTrainLv2Type emType)
    {
        if (emType < ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_2200 || emType >= ENUM_WorkTrainLv2Type.ENUM_WorkTrainLv2Type_Max)
            return 0;

        // Reads the raw stored value, which may be negative if Set stored one.
        return iCount[(int)emType];
    }
}

public class S_WorkTrainLv3
{
    public int[] iCount;

    public S_WorkTrainLv3()
    {
        iCount = new int[(int)ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkTrainLv3Type emType)
    {
        // The lower bound is _2300; Add returns true only after the increment has been stored.
        if (emType < ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2300 || emType >= ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkTrainLv3Type emType, int iValue)
    {
        if (emType < ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2300 || emType >= ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkTrainLv3Type emType)
    {
        if (emType < ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_2300 || emType >= ENUM_WorkTrainLv3Type.ENUM_WorkTrainLv3Type_Max)
            return 0;

        // For example, Set(type, 4) then Get(type) returns 4, and a rejected type reads 0.
        return iCount[(int)emType];
    }
}

public class S_WorkTrainLv4
{
    public int[] iCount;

    public S_WorkTrainLv4()
    {
        iCount = new int[(int)ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_Max];
        Init();
    }

    public void Init()
    {
        // Resets all counts to 0, including any slots below _2400 that the methods never reach.
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkTrainLv4Type emType)
    {
        if (emType < ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2400 || emType >= ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_Max)
            return false;

        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkTrainLv4Type emType, int iValue)
    {
        if (emType < ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2400 || emType >= ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_Max)
            return false;

        // Replaces the count, and returns true only for types from _2400 up to but not including
        // Max.
        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkTrainLv4Type emType)
    {
        if (emType < ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_2400 || emType >= ENUM_WorkTrainLv4Type.ENUM_WorkTrainLv4Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}

public class S_WorkTrainLv5
{
    public int[] iCount;

    public S_WorkTrainLv5()
    {
        iCount = new int[(int)ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iCount.Length; i++)
        {
            iCount[i] = 0;
        }
    }

    public bool Add(ENUM_WorkTrainLv5Type emType)
    {
        if (emType < ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2500 || emType >= ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_Max)
            return false;

        // For example, Set to 9 then Add makes Get return 10.
        iCount[(int)emType]++;

        return true;
    }

    public bool Set(ENUM_WorkTrainLv5Type emType, int iValue)
    {
        if (emType < ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2500 || emType >= ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_Max)
            return false;

        iCount[(int)emType] = iValue;

        return true;
    }

    public int Get(ENUM_WorkTrainLv5Type emType)
    {
        // Rejected types return 0 rather than throwing, matching the false returned by Add and
        // Set.
        if (emType < ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_2500 || emType >= ENUM_WorkTrainLv5Type.ENUM_WorkTrainLv5Type_Max)
            return 0;

        return iCount[(int)emType];
    }
}
