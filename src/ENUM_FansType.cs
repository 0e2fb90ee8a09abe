/// <summary>
/// Four fan types with values 0 to 3; Max is 4, their count.
/// </summary>
public enum ENUM_FansType
{
	ENUM_FansType_0,
	ENUM_FansType_1,
    ENUM_FansType_2,
    ENUM_FansType_3,
	ENUM_FansType_Max,
}
