/// <summary>
/// 收費重置規則 (ResetRuleDB 的 GUID)
/// </summary>
public enum ENUM_ChargeResetType
{
    ENUM_ChargeResetType_OutfitStorage = 8,
    ENUM_ChargeResetType_WearStorage = 9,
}
