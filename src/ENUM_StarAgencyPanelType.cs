/// <summary>
/// Panels are contiguous from 0 to 10.
/// </summary>
public enum ENUM_StarAgencyPanelType
{
    /// <summary>
    /// Zero, the default value, selects StarAgencyList.
    /// </summary>
    StarAgencyList = 0,
    StarAgencyLobby = 1,
    StarAgencyInfo = 2,
    StarAgencyNotice = 3,
    StarAgencyInvest = 4,
    StarAgencyShoppingMall = 5,
    StarAgencyMember = 6,
    StarAgencyGVG = 7,
    StarAgencyRank = 8,
    StarAgencyReward = 9,
    /// <summary>
    /// Raise at 10 is the last panel, and no Max sentinel follows it.
    /// </summary>
    StarAgencyRaise = 10,
}
