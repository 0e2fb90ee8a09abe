/*
 * Store entry showing an item's price, new badge and level requirement, used in two modes.
 * SetItemPrice binds it to a store record and enables buy detection only when that record names
 * clothes. In Update, a shopping-cart entry shows its buy icon while it is the wardrobe's selected
 * item; any other entry shows the icon when the cart contains it. Clicks act only on cart entries:
 * the first selects the item, and a click while the buy icon shows checks costs and opens the buy
 * window.
 */
using UnityEngine;

public class Shop_StoreItemInfo : MonoBehaviour
{
    //UI	
    #region UI
    public UISprite priceIcon;
    public UILabel priceLabel;
    public GameObject buyIcon;
    public UISprite newIcon;
    public UISprite levelNotEnough;
    public UILabel levelNeed;
    public int itemID;
    public GameObject buyItemWindows;
    #endregion UI

    /// <summary>
    /// Set only when SetItemPrice finds clothes; OnClick reads the clothes record by this ID.
    /// </summary>
    private int clothesID;

    //Item Buy Detect
    private bool detectBuy = false;

    /// <summary>
    /// Set by IsShoppingCarItem; it changes what Update shows and is the only way clicks do
    /// anything.
    /// </summary>
    private bool shoppingCarItem = false;

    private S_Store_Tmp storeTmp;

    void Update()
    {
        if (detectBuy)
        {
            if (Time.frameCount % 5 == 0)
            {
                if (shoppingCarItem)
                {
                    // Only the selected cart entry shows its buy icon at any time.
                    if (SWDApplication.instance.wardrobeSystem.currentSelectStoreItem != itemID)
                    {
                        buyIcon.SetActive(false);
                    }
                    else
                    {
                        buyIcon.SetActive(true);
                    }
                }
                else
                {
                    if (SWDApplication.instance.wardrobeSystem.GetShoppingCarStoreIDs().Contains(itemID))
                    {
                        buyIcon.SetActive(true);
                    }
                    else
                    {
                        buyIcon.SetActive(false);
                    }
                }
            }
        }
    }

    void OnClick()
    {
        // SetItemPrice must have found the clothes, since this record is used without a null
        // check. A role below the clothes level cannot click.
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesID);
        if (clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
            return;

        // Entries outside the shopping cart ignore clicks.
        if (!shoppingCarItem)
            return;

        if (buyIcon.activeSelf)
        {
            if (storeTmp != null)
            {
                // Diamonds are checked first, and money is checked only if that passes.
                bool check = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, storeTmp.CostDiamond);

                if (check)
                    check = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, storeTmp.CostMoney);

                if (!check)
                    return;

                Shop_CheckBuyItem checkBuy = buyItemWindows.GetComponent<Shop_CheckBuyItem>();
                if (checkBuy != null)
                {
                    checkBuy.SetBuyOneItemContent(itemID);
                }

                // The window opens even when it has no Shop_CheckBuyItem to fill.
                buyItemWindows.SetActive(true);

                // Quest 110 is marked accomplished only while it is in progress.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(110))
                {
                    ENUM_QuestState state = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[110].emState;

                    if (state == ENUM_QuestState.ENUM_QuestState_InProgress)
                    {
                        JsonSlot_Quest.SetQuest(110, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
                    }
                }
            }
        }
        else
        {
            // First click: marks this item as selected. Update then shows its buy icon within five
            // frames, so the next click buys.
            SWDApplication.instance.wardrobeSystem.currentSelectStoreItem = itemID;
        }
    }

    /// <summary>
    /// Icon and Price
    /// </summary>
    /// <param name='icon'>
    /// Icon.
    /// </param>
    /// <param name='price'>
    /// Price.
    /// </param>
    public void SetItemPrice(string icon, int price, int storeID)
    {
        priceIcon.spriteName = icon;
        priceLabel.text = price.ToString();
        itemID = storeID;
        // With no store record, or no clothes behind it, only the price is shown and buy detection
        // stays off.
        storeTmp = GameDataDB.StoreDB.GetData(itemID);

        if (storeTmp != null)
        {
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(storeTmp.BuyClothes);

            if (tmp != null)
            {
                clothesID = storeTmp.BuyClothes;
                buyIcon.SetActive(false);
                detectBuy = true;

                // The key joins the role-specific StoreNewItem_ key with the store ID. The badge
                // shows only the first time the item is seen, because the key is saved then.
                if (PlayerPrefs.HasKey(SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.StoreNewItem_.ToString()) + itemID.ToString()))
                {
                    newIcon.enabled = false;
                }
                else
                {
                    newIcon.enabled = true;
                    SWDApplication.instance.gsScript.SaveUserPrefInt(SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.StoreNewItem_.ToString()) + itemID.ToString(), 0);
                }

                //Level Limit
                levelNeed.text = SentenceManager.GetSystemSentence(152) + tmp.ClothesLv.ToString();
                // A role below the required level sees the required level instead of the price;
                // otherwise it sees the price.
                if (SWDApplication.instance.roleSystem.GetRole_Level() < tmp.ClothesLv)
                {
                    priceIcon.enabled = false;
                    priceLabel.enabled = false;
                    levelNeed.enabled = true;
                    levelNotEnough.enabled = true;
                }
                else
                {
                    priceIcon.enabled = true;
                    priceLabel.enabled = true;
                    levelNeed.enabled = false;
                    levelNotEnough.enabled = false;
                }
            }
        }
    }

    public void IsShoppingCarItem()
    {
        shoppingCarItem = true;
    }
}
