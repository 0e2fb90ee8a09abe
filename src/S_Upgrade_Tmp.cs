/*
 * Holds one row of the upgrade config with five quality values. GetQualityValue maps
 * ENUM_QualityType_0 through _4 to the field with the same suffix, so ENUM_QualityType_2 returns
 * Quality_2.
 */
using UnityEngine;

/// <summary>
/// 升级配置表
/// </summary>
public class S_Upgrade_Tmp : I_BaseDBF
{
    #region 表头
    public int GUID;                   // 唯一流水号
    public int Quality_0;               // 品质0
    public int Quality_1;               // 品质1
    public int Quality_2;               // 品质2
    public int Quality_3;               // 品质3
    public int Quality_4;               // 品质4
    #endregion

    public int GetGUID()
    {
        return GUID;
    }

    /// <summary>
    /// Json解析
    /// </summary>
    /// <param name="JsonString"></param>
    public void ParseJson(string JsonString, I_BaseDBF Record)
    {

    }

    public int GetQualityValue(ENUM_QualityType type)
    {

        switch (type)
        {
            case ENUM_QualityType.ENUM_QualityType_0:
                return this.Quality_0;
            case ENUM_QualityType.ENUM_QualityType_1:
                return this.Quality_1;
            case ENUM_QualityType.ENUM_QualityType_2:
                return this.Quality_2;
            case ENUM_QualityType.ENUM_QualityType_3:
                return this.Quality_3;
            case ENUM_QualityType.ENUM_QualityType_4:
                return this.Quality_4;
        }

        // Any other enum value, such as one cast from an out-of-range int, falls out of the switch
        // and returns 0, which looks the same as a configured quality of 0.
        return 0;
    }
}
