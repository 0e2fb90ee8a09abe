/// <summary>
/// Declares ten parallel enums: a WorkTrain family and a WorkWage family, each split into levels
/// Lv1 to Lv5. Every enum has eight members with explicit values 0 to 7, then a Max member equal to
/// 8. The number in each member name is only part of the identifier, and the stored value is the
/// member's position, so casting ENUM_WorkTrainLv3Type_2305 to int gives 5, not 2305.
/// </summary>
public enum ENUM_WorkTrainLv1Type
{
    /// <summary>
    /// Values start at 0, so an uninitialised field of this type holds this first member.
    /// </summary>
    ENUM_WorkTrainLv1Type_2100 = 0,
    ENUM_WorkTrainLv1Type_2101 = 1,
    ENUM_WorkTrainLv1Type_2102 = 2,
    ENUM_WorkTrainLv1Type_2103 = 3,
    ENUM_WorkTrainLv1Type_2104 = 4,
    ENUM_WorkTrainLv1Type_2105 = 5,
    ENUM_WorkTrainLv1Type_2106 = 6,
    ENUM_WorkTrainLv1Type_2107 = 7,
    /// <summary>
    /// Max equals the count of real members, so it can size an array indexed by them or bound a
    /// loop over them, but it is not one of the eight entries.
    /// </summary>
    ENUM_WorkTrainLv1Type_Max = 8
}

/// <summary>
/// This enum has the same layout as Lv1, so values from different levels overlap and only their
/// enum type tells them apart.
/// </summary>
public enum ENUM_WorkTrainLv2Type
{
    ENUM_WorkTrainLv2Type_2200 = 0,
    ENUM_WorkTrainLv2Type_2201 = 1,
    ENUM_WorkTrainLv2Type_2202 = 2,
    ENUM_WorkTrainLv2Type_2203 = 3,
    ENUM_WorkTrainLv2Type_2204 = 4,
    ENUM_WorkTrainLv2Type_2205 = 5,
    ENUM_WorkTrainLv2Type_2206 = 6,
    ENUM_WorkTrainLv2Type_2207 = 7,
    ENUM_WorkTrainLv2Type_Max = 8
}

public enum ENUM_WorkTrainLv3Type
{
    ENUM_WorkTrainLv3Type_2300 = 0,
    ENUM_WorkTrainLv3Type_2301 = 1,
    ENUM_WorkTrainLv3Type_2302 = 2,
    ENUM_WorkTrainLv3Type_2303 = 3,
    ENUM_WorkTrainLv3Type_2304 = 4,
    ENUM_WorkTrainLv3Type_2305 = 5,
    ENUM_WorkTrainLv3Type_2306 = 6,
    ENUM_WorkTrainLv3Type_2307 = 7,
    ENUM_WorkTrainLv3Type_Max = 8
}

public enum ENUM_WorkTrainLv4Type
{
    ENUM_WorkTrainLv4Type_2400 = 0,
    ENUM_WorkTrainLv4Type_2401 = 1,
    ENUM_WorkTrainLv4Type_2402 = 2,
    ENUM_WorkTrainLv4Type_2403 = 3,
    ENUM_WorkTrainLv4Type_2404 = 4,
    ENUM_WorkTrainLv4Type_2405 = 5,
    ENUM_WorkTrainLv4Type_2406 = 6,
    ENUM_WorkTrainLv4Type_2407 = 7,
    ENUM_WorkTrainLv4Type_Max = 8
}

public enum ENUM_WorkTrainLv5Type
{
    ENUM_WorkTrainLv5Type_2500 = 0,
    ENUM_WorkTrainLv5Type_2501 = 1,
    ENUM_WorkTrainLv5Type_2502 = 2,
    ENUM_WorkTrainLv5Type_2503 = 3,
    ENUM_WorkTrainLv5Type_2504 = 4,
    ENUM_WorkTrainLv5Type_2505 = 5,
    ENUM_WorkTrainLv5Type_2506 = 6,
    ENUM_WorkTrainLv5Type_2507 = 7,
    ENUM_WorkTrainLv5Type_Max = 8
}

/// <summary>
/// The WorkWage family mirrors WorkTrain level by level: ENUM_WorkWageLv1Type_1103 and
/// ENUM_WorkTrainLv1Type_2103 both hold 3.
/// </summary>
public enum ENUM_WorkWageLv1Type
{
    ENUM_WorkWageLv1Type_1100 = 0,
    ENUM_WorkWageLv1Type_1101 = 1,
    ENUM_WorkWageLv1Type_1102 = 2,
    ENUM_WorkWageLv1Type_1103 = 3,
    ENUM_WorkWageLv1Type_1104 = 4,
    ENUM_WorkWageLv1Type_1105 = 5,
    ENUM_WorkWageLv1Type_1106 = 6,
    ENUM_WorkWageLv1Type_1107 = 7,
    ENUM_WorkWageLv1Type_Max = 8
}

public enum ENUM_WorkWageLv2Type
{
    ENUM_WorkWageLv2Type_1200 = 0,
    ENUM_WorkWageLv2Type_1201 = 1,
    ENUM_WorkWageLv2Type_1202 = 2,
    ENUM_WorkWageLv2Type_1203 = 3,
    ENUM_WorkWageLv2Type_1204 = 4,
    ENUM_WorkWageLv2Type_1205 = 5,
    ENUM_WorkWageLv2Type_1206 = 6,
    ENUM_WorkWageLv2Type_1207 = 7,
    ENUM_WorkWageLv2Type_Max = 8
}

public enum ENUM_WorkWageLv3Type
{
    ENUM_WorkWageLv3Type_1300 = 0,
    ENUM_WorkWageLv3Type_1301 = 1,
    ENUM_WorkWageLv3Type_1302 = 2,
    ENUM_WorkWageLv3Type_1303 = 3,
    ENUM_WorkWageLv3Type_1304 = 4,
    ENUM_WorkWageLv3Type_1305 = 5,
    ENUM_WorkWageLv3Type_1306 = 6,
    ENUM_WorkWageLv3Type_1307 = 7,
    ENUM_WorkWageLv3Type_Max = 8
}

public enum ENUM_WorkWageLv4Type
{
    ENUM_WorkWageLv4Type_1400 = 0,
    ENUM_WorkWageLv4Type_1401 = 1,
    ENUM_WorkWageLv4Type_1402 = 2,
    ENUM_WorkWageLv4Type_1403 = 3,
    ENUM_WorkWageLv4Type_1404 = 4,
    ENUM_WorkWageLv4Type_1405 = 5,
    ENUM_WorkWageLv4Type_1406 = 6,
    ENUM_WorkWageLv4Type_1407 = 7,
    ENUM_WorkWageLv4Type_Max = 8
}

public enum ENUM_WorkWageLv5Type
{
    ENUM_WorkWageLv5Type_1500 = 0,
    ENUM_WorkWageLv5Type_1501 = 1,
    ENUM_WorkWageLv5Type_1502 = 2,
    ENUM_WorkWageLv5Type_1503 = 3,
    ENUM_WorkWageLv5Type_1504 = 4,
    ENUM_WorkWageLv5Type_1505 = 5,
    ENUM_WorkWageLv5Type_1506 = 6,
    ENUM_WorkWageLv5Type_1507 = 7,
    /// <summary>
    /// Max is written as a literal here as in every enum above, so adding a member before it means
    /// raising Max by hand to keep it equal to the count.
    /// </summary>
    ENUM_WorkWageLv5Type_Max = 8
}
