/// <summary>
/// Store types come in two pairs: A and B at 10 and 11, and C and D at 100 and 101.
/// </summary>
public enum ENUM_StoreType
{
    ENUM_StoreType_A = 10,
    ENUM_StoreType_B = 11,
    ENUM_StoreType_C = 100,
    ENUM_StoreType_D = 101,
}
