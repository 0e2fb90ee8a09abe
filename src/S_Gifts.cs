/// <summary>
/// Holds one integer per gift type in an array sized by ENUM_GiftsType_Max and indexed by the raw
/// enum value; Init zeroes it in place.
/// </summary>
public class S_Gifts
{
    public int[] iValue;

    public S_Gifts()
    {
        iValue = new int[(int)ENUM_GiftsType.ENUM_GiftsType_Max];
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < iValue.Length; i++)
        {
            iValue[i] = 0;
        }
    }

    public void Set(int iSetValue, ENUM_GiftsType emType)
    {
        // Writes outside Acting to Max are dropped without notice.
        if (emType < ENUM_GiftsType.ENUM_GiftsType_Acting || emType >= ENUM_GiftsType.ENUM_GiftsType_Max)
            return;

        iValue[(int)emType] = iSetValue;
    }

    public int Get(ENUM_GiftsType emType)
    {
        // Out-of-range types read as 0, the same as an unset gift.
        if (emType < ENUM_GiftsType.ENUM_GiftsType_Acting || emType >= ENUM_GiftsType.ENUM_GiftsType_Max)
            return 0;

        return iValue[(int)emType];
    }
}
