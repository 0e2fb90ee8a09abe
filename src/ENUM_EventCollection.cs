/// <summary>
/// 以道具編號表示的貨幣, 值同 shoppingMallSystem.CheckCostItem: -1 鑽石, -2 金錢, -3 體力
/// </summary>
public enum ENUM_EventCollection
{
    ENUM_EventCollection_Diamond = -1,
    ENUM_EventCollection_Money = -2,
    ENUM_EventCollection_AP = -3,
}
