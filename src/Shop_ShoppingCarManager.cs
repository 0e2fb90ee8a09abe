/*
 * Shows the shopping cart's item count and its money and diamond totals, and marks any total the
 * player cannot pay. The buy-all button is enabled only when the cart is non-empty and both totals
 * are affordable. Start registers the manager with the wardrobe system, and OnEnable clears the
 * ability panel and recomputes the totals. ExcuteBuyAll passes the last computed totals to the
 * confirmation window, opens it, and marks quest 110 as accomplished when it is in progress.
 */
using UnityEngine;

/// <summary>
/// Shop_ShoppingCarManager.cs
/// 購物車衣物管理
/// 
/// </summary>
public class Shop_ShoppingCarManager : MonoBehaviour 
{

    public UILabel clothesTotal;
    public UILabel moneyTotal;
    public UILabel diamondTotal;

    public GameObject buyAllBtn;

    public Avatar_ClothesAbilityInfo clothesAbilityInfo;

    public GameObject buyItemWindows;

    /// <summary>
    /// Cart entry count from the last CalculateTotalCost, including entries that have no store
    /// record.
    /// </summary>
    private int totalBuy;

    /// <summary>
    /// Totals from the last CalculateTotalCost. ExcuteBuyAll reuses them without recomputing.
    /// </summary>
    private int totalMoneyCost = 0;
    private int totalDiamondCost = 0;

    void Start()
    {
        SWDApplication.instance.wardrobeSystem.m_ShoppingCarManager = this;        
    }
    void OnEnable() 
    {
        if (clothesAbilityInfo != null)
        {
            clothesAbilityInfo.ResetClothesAbilityInfo();
        }

        CalculateTotalCost();
    }

    /// <summary>
    /// 購買衣物總計
    /// </summary>
    public void CalculateTotalCost()
    {
        totalMoneyCost = 0;
        totalDiamondCost = 0;

        System.Collections.Generic.List<int> storeList = SWDApplication.instance.wardrobeSystem.GetShoppingCarStoreIDs();

        // Every cart entry is counted, but missing store records add nothing to the sums. For
        // example, two entries costing 100 money and 5 diamonds in total show 2 items, 100 money
        // and 5 diamonds.
        totalBuy = storeList.Count;
        clothesTotal.text = string.Format(SentenceManager.GetSystemSentence(3219), totalBuy);

        for (int i = 0; i < storeList.Count; i++)
        {
            S_Store_Tmp storeTmp = GameDataDB.StoreDB.GetData(storeList[i]);
            if (storeTmp == null) { continue; }
            totalMoneyCost += storeTmp.CostMoney;
            totalDiamondCost += storeTmp.CostDiamond;
        }

        //紅字
        bool haveMoney = SWDApplication.instance.roleSystem.GetRole_Money() >= totalMoneyCost;
        bool haveDiamond = SWDApplication.instance.roleSystem.GetRole_Diamond() >= totalDiamondCost;

        // The first colour-tag prefix marks a total above what the player holds; the other is used
        // otherwise. Each currency is judged on its own.
        if (!haveMoney)
        {
            moneyTotal.text = "[FF2D2D]" + totalMoneyCost.ToString();
        }
        else 
        {
            moneyTotal.text = "[464646]" + totalMoneyCost.ToString();
        }

        if (!haveDiamond)
        {
            diamondTotal.text = "[FF2D2D]" + totalDiamondCost.ToString();
        }
        else
        {
            diamondTotal.text = "[464646]" + totalDiamondCost.ToString();
        }

        UIButton button = buyAllBtn.GetComponent<UIButton>();
        BoxCollider boxCollider = buyAllBtn.GetComponent<BoxCollider>();

        // The collider is turned off so the button cannot be clicked, and the state change sets
        // its look. An empty cart disables the button even though both totals are then 0.
        if (!haveMoney || !haveDiamond || storeList.Count == 0)
        {
            button.SetState(UIButtonColor.State.Disabled, true);
            boxCollider.enabled = false;
        }
        else 
        {
            button.SetState(UIButtonColor.State.Normal, true);
            boxCollider.enabled = true;
        }
    }

    /// <summary>
    /// 購買全部內容物
    /// </summary>
    public void ExcuteBuyAll()
    {
        Shop_CheckBuyItem buyItemTemp = buyItemWindows.GetComponent<Shop_CheckBuyItem>();
        if (buyItemTemp != null)
        {
            // The count shown is the one from the last CalculateTotalCost, formatted through
            // sentence 3220.
            string sTotal = string.Format(SentenceManager.GetSystemSentence(3220), totalBuy);
            buyItemTemp.SetBuyAllItemContent(sTotal, totalMoneyCost, totalDiamondCost);
        }

        buyItemWindows.SetActive(true);

        //是否有進行任務
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(110))
        {
            // Quest 110 is set to accomplished as soon as the window opens, before any purchase is
            // confirmed.
            ENUM_QuestState emState = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[110].emState;
            if (emState == ENUM_QuestState.ENUM_QuestState_InProgress)
            {
                JsonSlot_Quest.SetQuest(110, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
            }
        }
    }
}
