/// <summary>
/// 不足視窗的種類, 對應 Store_OpenItemMallUI.OpenStoreType 的商店頁
/// </summary>
public enum ShortageWindowType
{
    DiamondStore,
    MoneyStore,
    StrengthItemStore,
    ActionPointStore,
}
