/// <summary>
/// Two goods store reset rules, numbered 1 and 2; zero, the default value, has no name.
/// </summary>
public enum ENUM_ResetRuleGoodsStore
{
    ENUM_ResetRuleGoodsStore_1 = 1,
    ENUM_ResetRuleGoodsStore_2 = 2,
}
