namespace BaseLib
{
    /// <summary>
    /// 服飾穿戴部位, 值即 sWearData 的索引 (ENUM_WearPosition). Capes 和之前的部位也對應 sSalonData (0 到 6)
    /// </summary>
    public enum ENUM_ClothesType
    {
        ENUM_ClothesType_Capes = 6,
        ENUM_ClothesType_Body = 10,
        ENUM_ClothesType_Pants = 11,
        ENUM_ClothesType_Shoes = 12,
        ENUM_ClothesType_OnePiece = 13,     //連身衣
        ENUM_ClothesType_Particle = 19,     //粒子服飾
    }
}
