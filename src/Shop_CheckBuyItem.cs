/*
 * Fills the purchase confirmation window in one of two modes and sends the purchase request.
 * SetBuyOneItemContent shows a single store entry with its price, clothes icon and ability info,
 * and keeps the store record that BuyOne later checks and sends. SetBuyAllItemContent shows the
 * cart totals and keeps them for BuyAll. Each setup call shows its own panel and hides the other,
 * so the window reflects whichever call came last.
 */
using UnityEngine;

/// <summary>
/// Shop_CheckBuyItem.cs
/// 購買清單項目
/// </summary>
public class Shop_CheckBuyItem : MonoBehaviour {

    public GameObject buyOneUI;                     //單一物件購買
    public GameObject buyAllUI;                     //全部物件購買

    public UISprite itemIcon;                       //單一物件圖示
    public UISprite itemCostDiamond;                //單一物件貨幣圖示 - 鑽石
    public UISprite itemCostMoney;                  //單一物件貨幣圖示 - 金錢
    public UILabel itemCostValue;                   //單一物件貨幣花費

    public Avatar_ClothesAbilityInfo clothesAbilityInfo;

    public UILabel totalBuy;                        //購買衣物件數
    public UILabel totalMoney;
    public UILabel totalDiamond;

    /// <summary>
    /// Store record from the last SetBuyOneItemContent. BuyOne reads its costs, so that call must
    /// come first and must find the ID in StoreDB.
    /// </summary>
    private S_Store_Tmp storeTmp;
    private int buyItemID;
    /// <summary>
    /// Totals cached by SetBuyAllItemContent and sent by BuyAll as shown, while BuyAll reads the
    /// store IDs fresh at send time.
    /// </summary>
    private int iMoney;
    private int iDiamond;

    void Start()
    {
    }

    /// <summary>
    /// 設定單一物件購買圖示與資訊
    /// </summary>
    /// <param name="itemID"></param>
    public void SetBuyOneItemContent(int itemID)
    {
        //取得物件資訊
        buyItemID = itemID;

        //設定單一衣物購買
        buyAllUI.SetActive(false);
        buyOneUI.SetActive(true);

        //取得圖片資訊        
        storeTmp = GameDataDB.StoreDB.GetData(itemID);
        // On a missing store record, the panel has already been switched, so it keeps showing the
        // previous icon and price.
        if (storeTmp == null)
        {
            SWDApplication.UniWarningDebug("S_Store_Tmp : " + itemID + " Null");
            return;
        }

        //是否為金錢購買項目
        if (storeTmp.CostDiamond > 0)
        {
            // A diamond price takes precedence over a money price. When both are 0, neither branch
            // runs and the currency icons and price text keep their earlier state.
            itemCostDiamond.enabled = true;
            itemCostMoney.enabled = false;

            itemCostValue.text = storeTmp.CostDiamond.ToString();
        }
        else if (storeTmp.CostMoney > 0)
        {
            itemCostDiamond.enabled = false;
            itemCostMoney.enabled = true;

            itemCostValue.text = storeTmp.CostMoney.ToString(); ;
        }

        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(storeTmp.BuyClothes);
        if (clothesTmp != null)
        {
            S_GirlClothesType_Tmp girlClothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
            if (girlClothesTypeTmp != null)
            {
                //載入圖示
                string atlasPath = clothesTmp.IconAtlas;
                // The sprite name joins the clothes icon path with the position suffix from the
                // clothes type.
                string spriteName = clothesTmp.IconPath + girlClothesTypeTmp.PositionIconName;

                UIAtlas atlas = ResourceManager.Instance.GetUI(atlasPath);
                itemIcon.atlas = atlas;
                itemIcon.spriteName = spriteName;
                SWDApplication.UniWarningDebug("Atlas : " + atlasPath + " : Sprite : " + spriteName);

                //載入衣物能力介紹
                if (clothesAbilityInfo != null)
                {
                    // The panel is reset before filling so it shows only this item's abilities.
                    clothesAbilityInfo.ResetClothesAbilityInfo();
                    clothesAbilityInfo.SetAbilityInformationShopMode(storeTmp.BuyClothes);
                }
            }
            else 
            {
                SWDApplication.UniWarningDebug("S_GirlClothesType_Tmp : " + clothesTmp.GetGirlClothesTypeGUID() + " Null");
            }
        }
        else 
        {
            SWDApplication.UniWarningDebug("S_Clothes_Tmp : " + storeTmp.BuyClothes + " Null");
        }
        
    }

    /// <summary>
    /// 設定購物車購買圖示與資訊
    /// </summary>
    /// <param name="totalStr"></param>
    /// <param name="money"></param>
    /// <param name="diamond"></param>
    public void SetBuyAllItemContent(string totalStr, int money, int diamond)
    {
        //取得全部衣物購買總額
        buyAllUI.SetActive(true);
        buyOneUI.SetActive(false);

        iMoney = money;
        iDiamond = diamond;

        //總額物件
        totalBuy.text = totalStr;
        totalMoney.text = money.ToString();
        totalDiamond.text = diamond.ToString();
    }

    /// <summary>
    /// 購買單一衣物
    /// </summary>
    public void BuyOne()
    {
        //檢查鑽石與金錢是否足夠
        bool noAbilityLimited = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, storeTmp.CostDiamond);
        // The money check runs only when the diamond check passes. Either check failing stops the
        // purchase before any request is sent.
        if (noAbilityLimited)
        {
            noAbilityLimited = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, storeTmp.CostMoney);
        }

        if (!noAbilityLimited)
        {
            return;
        }
        //傳送購買衣物清單
        JsonSlot_Store.StoreBuy(buyItemID);
    }

    /// <summary>
    /// 購買全部衣物
    /// </summary>
    public void BuyAll()
    {
        // Store IDs are taken from the wardrobe cart at the moment of sending, alongside the
        // totals cached earlier.
        int[] buyAll = SWDApplication.instance.wardrobeSystem.GetShoppingCarStoreIDs().ToArray();
        //傳送購買衣物清單
        JsonSlot_Store.StoreShoppingCart(buyAll, iDiamond, iMoney);
    }
}
