/// <summary>
/// 礼物类型
/// </summary>
public enum ENUM_GiftsType
{
	ENUM_GiftsType_Acting,
	ENUM_GiftsType_Song,
	ENUM_GiftsType_Manners,
	ENUM_GiftsType_Eloquence,
	ENUM_GiftsType_Dynamic,
	ENUM_GiftsType_Wit,
    ENUM_GiftsType_Confidence,
    ENUM_GiftsType_Physical,
	/// <summary>
	/// Max is 8, the count of gift types from Acting at 0 to Physical at 7.
	/// </summary>
	ENUM_GiftsType_Max,
}
