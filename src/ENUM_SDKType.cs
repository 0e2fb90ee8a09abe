/// <summary>
/// SDK identifiers: None at -1, a first group at 0 to 2, then a second group running contiguously
/// from 101 to 114; 3 to 100 are unassigned.
/// </summary>
public enum ENUM_SDKType
{
    ENUM_SDKType_None = -1,
    ENUM_SDKType_ZALRANEX = 0,
    ENUM_SDKType_iqiyi = 1,
    ENUM_SDKType_quicksdk = 2,
    ENUM_SDKType_360 = 101,
    ENUM_SDKType_oppo = 102,
    ENUM_SDKType_uc = 103,
    ENUM_SDKType_vivo = 104,
    ENUM_SDKType_ysdk = 105,
    ENUM_SDKType_mi = 106,
    ENUM_SDKType_huawei = 107,
    ENUM_SDKType_baidu = 108,
    ENUM_SDKType_gionee = 109,
    ENUM_SDKType_lenovo = 110,
    ENUM_SDKType_coolpad = 111,
    ENUM_SDKType_meizu = 112,
    ENUM_SDKType_zq = 113,
    ENUM_SDKType_guopan = 114,
}
