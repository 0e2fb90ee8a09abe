/// <summary>
/// 付費方式, 值即 shoppingMallSystem.CheckCostItem 的貨幣編號
/// </summary>
public enum StoreType
{
    NormalStore = -1,   //鑽石
    SpStore = -2,       //金錢
}
