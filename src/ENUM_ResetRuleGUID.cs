/// <summary>
/// Reset rules are numbered 1 to 10 with no zero member, so a default-initialised value matches no
/// named rule; Max stands apart at 100.
/// </summary>
public enum ENUM_ResetRuleGUID
{
    ENUM_ResetRuleGUID_Battle = 1,
    ENUM_ResetRuleGUID_Helper = 2,
    ENUM_ResetRuleGUID_GoodsStore = 3,
    ENUM_ResetRuleGUID_RefreshNoticeLise = 4,
    ENUM_ResetRuleGUID_TakeNotice = 5,
    ENUM_ResetRuleGUID_RefreshFansLise = 6,
    ENUM_ResetRuleGUID_TakeFans = 7,
    ENUM_ResetRuleGUID_OutfitStorageUnlock = 8,
    ENUM_ResetRuleGUID_WearStorageUnlock = 9,
    ENUM_ResetRuleGUID_GoodsStore2 = 10,
    ENUM_ResetRuleGUID_Max = 100,
}
