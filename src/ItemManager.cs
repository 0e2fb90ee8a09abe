/// <summary>
/// 道具相關的編號
/// </summary>
public class ItemManager
{
    /// <summary>
    /// 重置規則 (ResetRuleDB 的 GUID)
    /// </summary>
    public enum ResetType
    {
        Notice = 4,
    }

    /// <summary>
    /// 消耗的貨幣, 值同 shoppingMallSystem.CheckCostItem: -1 鑽石
    /// </summary>
    public enum ConsumptionType
    {
        Diamond = -1,
    }
}
