/*
 * Fills the item detail panel for one goods entry and starts a purchase from it.
 * ShowItemDescription resets the web-shop fields, reads the goods template and fills icon, name,
 * level and description from the item or clothes template by goods type, then remembers the goods
 * id and slot index. BuyGoods and BuyGoodsDepartment turn those remembered values into a template
 * and pass it to OpenConfirmWindows. That method enforces ownership limits and the cost check,
 * then swaps the shop panel for the confirm panel and hands over the id and index. For clothes
 * that have a network store name and site, a button opens that site.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購物商城介面
/// </summary>
public class ShoppingMallItemDescription : MonoBehaviour
{
    // 道具介面
    public GameObject item;

    // 道具圖示
    public UISprite itemIcon;
    // 道具名稱
    public UILabel itemName;
    // 道具等級
    public UILabel itemLevel;
    // 道具屬性值
    public UILabel itemDescription;
    // 網站介面說明
    public UILabel shopDescription;
    // 網站介面按鈕文字
    public UILabel shopButtonName;
    // 網站介面
    public GameObject shopSiteButton;
    // 購買確認
    public UnityEngine.GameObject buyButton;

    /// <summary>
    /// Set by ShowItemDescription. BuyGoods may overwrite it with the id at goodsIndex in the
    /// current store, and OpenConfirmWindows passes it on to the confirm window.
    /// </summary>
    private int goodsGUID;
    /// <summary>
    /// Slot of the goods in the current store; used for the sold-out check and sent with the
    /// purchase.
    /// </summary>
    private int goodsIndex;

    /// <summary>
    /// Filled only by the clothes branch when both a network store name and a site exist;
    /// OpenShopURL opens it.
    /// </summary>
    private string shopURL = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    public void ShowItemDescription(int iGoodsGUID, int iGoodsIndex)
    {
        // 先還原預設值
        if (shopDescription != null)
            shopDescription.text = string.Empty;
        if (shopSiteButton != null)
            shopSiteButton.SetActive(false);

        goodsGUID = iGoodsGUID;
        S_Goods_Tmp goodsTmp = GameDataDB.GoodsDB.GetData(goodsGUID);

        // Item goods have no level, so the level label is cleared and the item note becomes the
        // description.
        if (goodsTmp.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Item)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(goodsTmp.GiveItemGUID);

            UIAtlas itemIconAtlas = ResourceManager.Instance.GetUI(item.IconAtlas);
            if (itemIconAtlas != null)
            {
                itemIcon.atlas = itemIconAtlas;
                itemIcon.spriteName = item.IconSprite;
            }

            itemName.text = item.Name;
            if (itemLevel != null)
                itemLevel.text = string.Empty;
            itemDescription.text = item.Note;
        }
        else if (goodsTmp.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Clothes)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(goodsTmp.GiveClothesGUID);

            UIAtlas itemIconAtlas = ResourceManager.Instance.GetUI(clothes.IconAtlas);
            if (itemIconAtlas != null)
            {
                itemIcon.atlas = itemIconAtlas;
                S_GirlClothesType_Tmp positionType = GameDataDB.GirlClothesTypeDB.GetData(clothes.GetGirlClothesTypeGUID());
                itemIcon.spriteName = clothes.IconPath + positionType.PositionIconName;
            }

            itemName.text = clothes.Name;
            // Clothes level text is a system sentence prefix followed by ClothesLv.
            if (itemLevel != null)
                itemLevel.text = SentenceManager.GetSystemSentence(152) + clothes.ClothesLv.ToString();
            List<string> addAbilityList = clothes.GetAddAbilityWord();

            string addAbilityStr = string.Empty;
            // Every ability word gets a trailing separator: a newline after the second word and a
            // space after the others. For example, [A, B, C] becomes "A B\nC " and [A] becomes "A
            // ".
            for (int i = 0; i < addAbilityList.Count; i++)
            {
                addAbilityStr += addAbilityList[i];

                if (i == 1 && addAbilityList.Count >= 2)
                {
                    addAbilityStr += "\n";
                }
                else
                {
                    addAbilityStr += " ";
                }
            }

            itemDescription.text = addAbilityStr;

            // The web-shop button and its description appear only when both store fields are
            // non-empty; otherwise they keep the values reset at the top.
            if (!string.IsNullOrEmpty(goodsTmp.NetworkStoreName) && !string.IsNullOrEmpty(goodsTmp.StoreSite))
            {
                if (shopButtonName != null)
                {
                    shopButtonName.text = goodsTmp.NetworkStoreName;
                }
                if (shopDescription != null)
                {
                    shopDescription.text = clothes.Note;
                }
                shopURL = goodsTmp.StoreSite;
                if (shopSiteButton != null)
                {
                    shopSiteButton.SetActive(true);
                }
            }
        }

        // Furniture is described from its item template in the same way as plain items.
        if (goodsTmp.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Furniture)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(goodsTmp.GiveItemGUID);

            UIAtlas itemIconAtlas = ResourceManager.Instance.GetUI(item.IconAtlas);
            if (itemIconAtlas != null)
            {
                itemIcon.atlas = itemIconAtlas;
                itemIcon.spriteName = item.IconSprite;
            }

            itemName.text = item.Name;
            if (itemLevel != null)
                itemLevel.text = string.Empty;
            itemDescription.text = item.Note;
        }

        // Goods of any other type set no fields, so the panel is shown with whatever it held
        // before.
        goodsIndex = iGoodsIndex;

        item.SetActive(true);
        buyButton.SetActive(true);
    }

    public void HideItemDescription()
    {
        item.SetActive(false);
        buyButton.SetActive(false);
        // 先還原預設值
        if (shopDescription != null)
            shopDescription.text = string.Empty;
        if (shopSiteButton != null)
            shopSiteButton.SetActive(false);
        SWDApplication.UniWarningDebug(" 清空商品資訊 ");
    }

    /// <summary>
    /// 購買
    /// </summary>
    public void BuyGoods()
    {
        S_GoodsStoreData currentGoodsStore = SWDApplication.instance.shoppingMallSystem.GetGoodsStoreData(SWDApplication.instance.shoppingMallSystem.CurrentGoodsStore);
        if (currentGoodsStore == null)
        {
            return;
        }

        // Sold-out status is checked by slot index in the current store before any lookup; a
        // sold-out slot only shows a message.
        bool isGoodsSoldOut = currentGoodsStore.CheckSoldOut(goodsIndex);

        if (isGoodsSoldOut)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(19004));
            return;
        }

        // When the index lies inside the store's goods array, the id is taken from the store so
        // the purchase uses what the slot holds now; an out-of-range index keeps the id from
        // ShowItemDescription.
        if (goodsIndex >= 0 && goodsIndex < currentGoodsStore.sGoods.Length)
        {
            goodsGUID = currentGoodsStore.sGoods[goodsIndex];
        }


        S_Goods_Tmp goodsTmp = GameDataDB.GoodsDB.GetData(goodsGUID);

        if (goodsTmp == null)
        {
            return;
        }

        OpenConfirmWindows(goodsTmp);
    }

    /// <summary>
    /// Unlike BuyGoods, this path skips the store lookup and the sold-out check and uses the id
    /// from ShowItemDescription as it is.
    /// </summary>
    public void BuyGoodsDepartment()
    {
        S_Goods_Tmp goodsTmp = GameDataDB.GoodsDB.GetData(goodsGUID);
        if (goodsTmp == null)
        {
            return;
        }

        OpenConfirmWindows(goodsTmp);
    }

    private void OpenConfirmWindows(S_Goods_Tmp goodsTmp)
    {
        S_Item_Tmp goodsItem = null;
        S_Clothes_Tmp goodsClothes = null;

        switch (goodsTmp.GoodsType)
        {
            case ENUM_GoodsType.ENUM_GoodsType_Item:
                goodsItem = GameDataDB.ItemDB.GetData(goodsTmp.GiveItemGUID);
                // Items are blocked once the owned count reaches the value of define-value entry
                // 5. With a value of 99, owning 99 shows message 100909 and stops.
                if (goodsItem != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(goodsItem.GetGUID()) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[goodsItem.GetGUID()].iCount >= GameDataDB.DefineValueIntDB.GetData(5).ValueInt)
                {
                    SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(100909).Name);
                    return;
                }
                break;

            case ENUM_GoodsType.ENUM_GoodsType_Clothes:
                goodsClothes = GameDataDB.ClothesDB.GetData(goodsTmp.GiveClothesGUID);
                // Clothes that are already owned stop the purchase without any message.
                if (goodsClothes != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(goodsClothes.GetGUID()))
                {
                    return;
                }
                break;

            case ENUM_GoodsType.ENUM_GoodsType_Furniture:
                goodsItem = GameDataDB.ItemDB.GetData(goodsTmp.GiveItemGUID);
                // Furniture is blocked if the player owns it at all, whatever the count.
                if (goodsItem != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(goodsItem.GetGUID()))
                {
                    SWDApplication.instance.ShowConfirmWindow(GameDataDB.StringTablePacketDB.GetData(100912).Name);
                    return;
                }
                break;

            default:
                break;
        }

        // A failed cost check stops the purchase before the goods data is checked for existence.
        if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(goodsTmp.CostItemGUID, goodsTmp.CostItemCount))
        {
            return;
        }

        // Reached for goods types outside the three cases, or when the referenced item or clothes
        // template is missing.
        if (goodsItem == null && goodsClothes == null)
        {
            // 查無商品資訊！
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(36355));
            return;
        }


        // Hides the shop panel and shows the confirm panel, then fills the confirm window with
        // goodsGUID and goodsIndex as stored in this component.
        SWDApplication.instance.shoppingMallSystem.m_Manager.shopPanel.SetActive(false);
        SWDApplication.instance.shoppingMallSystem.m_Manager.confirmPanel.SetActive(true);
        ShoppingMallConfirmWindows shoppingMallConfirmWindows = SWDApplication.instance.shoppingMallSystem.m_Manager.confirmPanel.GetComponent<ShoppingMallConfirmWindows>();
        shoppingMallConfirmWindows.SetBuyConfirmInfo(goodsGUID, goodsIndex);
    }

    /// <summary>
    /// 開啟網路商店介面
    /// </summary>
    public void OpenShopURL()
    {
        if (!string.IsNullOrEmpty(shopURL))
        {
            Application.OpenURL(shopURL);
        }
    }
}
