/// <summary>
/// Wear clothes results: Fail at -1, None at 0 as the default, and outcomes from Success at 1 to 5.
/// </summary>
public enum ENUM_WearClothesResult
{
    ENUM_WearClothesResult_Fail = -1,
    ENUM_WearClothesResult_None = 0,
    ENUM_WearClothesResult_Success = 1,
    ENUM_WearClothesResult_OutfitOrWear = 2,
    ENUM_WearClothesResult_WaitingLoad = 3,
    ENUM_WearClothesResult_WearButNotStorage = 4,
    ENUM_WearClothesResult_FinishWearButNotStorage = 5,
}
