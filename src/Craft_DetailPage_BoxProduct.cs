/*
 * Shows a product slot: the output total for the chosen amount and how many of the item the player
 * already holds.
 */
using UnityEngine;

/// <summary>
/// 手工詳細頁面產出道具盒
/// </summary>
public class Craft_DetailPage_BoxProduct : Craft_DetailPage_BoxBase {

    [SerializeField]
    UILabel m_HoldCountLabel = null;

    /// <summary>
    /// 設置數量
    /// </summary>
    /// <param name="count"></param>
    protected override void SetCountUI(int count, int amount, IGroupHandler groupHandler) {
        // For example, 2 per craft × amount 3 shows 6.
        int total = count * amount;
        SetCount(total.ToString());
        m_HoldCountLabel.text = groupHandler.GetHoldCount(awardType, GUID).ToString();
    }
}
