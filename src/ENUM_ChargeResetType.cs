/// <summary>
/// 收費重置規則 (ResetRuleDB 的 GUID)
/// </summary>
public enum ENUM_ChargeResetType
{
    ENUM_ChargeResetType_OutfitStorage,
    ENUM_ChargeResetType_WearStorage,
}
