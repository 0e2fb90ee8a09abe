/// <summary>
/// 道具的商城类型
/// </summary>
public enum ENUM_ItemMallType
{
    /// <summary>
    /// Values are explicit and sparse, so casting an int such as 22 gives a value with no name.
    /// </summary>
    ENUM_ItemMallType_0 = 0,//未上架-死类型
    ENUM_ItemMallType_21 = 21,//标签交换
    ENUM_ItemMallType_31 = 31,
    ENUM_ItemMallType_32 = 32,
    ENUM_ItemMallType_41 = 41,
    ENUM_ItemMallType_42 = 42,
    ENUM_ItemMallType_43 = 43,
    ENUM_ItemMallType_51 = 51,
    ENUM_ItemMallType_52 = 52,
    ENUM_ItemMallType_53 = 53,
    ENUM_ItemMallType_99 = 99,
}
