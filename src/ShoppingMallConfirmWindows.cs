/// <summary>
/// Fills and drives the shop confirmation panel. SetBuyConfirmInfo shows the buy section and sets
/// the icon, count and confirm label from the goods template, while SetRefreshConfirmInfo shows the
/// refresh section with a description from the caller. Each setter stores the ids that its matching
/// action sends later: BuyGoods posts the stored goods id and slot index, and RefreshGoods posts
/// the stored store id with the current refresh diamond cost. Each setter therefore has to run
/// before its action.
/// </summary>
public class ShoppingMallConfirmWindows : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject confirmBuy;
    public UnityEngine.GameObject confirmRefresh;

    public UISprite buyItemIcon;
    public UILabel buyitemCount;

    public UILabel refreshDescription;

    public UILabel checkBuy;  //"確認購買"

    /// <summary>
    /// Set only by SetRefreshConfirmInfo; RefreshGoods reads its iDBFID.
    /// </summary>
    private S_GoodsStoreData m_GoodsStoreData;

    private int goodsDBFID;

    private int goodsIndex;

    // Use this for initialization
    void Start()
    {

    }

    public void SetBuyConfirmInfo(int iGoodsDBFID, int iGoodsIndex)
    {
        // Kept for BuyGoods, which sends exactly these two values.
        goodsDBFID = iGoodsDBFID;
        goodsIndex = iGoodsIndex;

        confirmBuy.SetActive(true);
        confirmRefresh.SetActive(false);

        if (checkBuy != null)
        {
            // Default label; only the furniture branch may replace it.
            checkBuy.text = SentenceManager.GetSystemSentence(19002);   //"確認購買"
        }

        S_Goods_Tmp goods = GameDataDB.GoodsDB.GetData(iGoodsDBFID);

        // Item goods show their template icon and the stack size taken from GoodsHeap.
        if (goods.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Item)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(goods.GiveItemGUID);
            UIAtlas goodsIconAtlas = ResourceManager.Instance.GetUI(item.IconAtlas);

            if (goodsIconAtlas != null && item != null)
            {
                buyItemIcon.atlas = goodsIconAtlas;
                buyItemIcon.spriteName = item.IconSprite;
            }

            buyitemCount.text = goods.GoodsHeap.ToString();
        }
        else if (goods.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Clothes)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(goods.GiveClothesGUID);
            UIAtlas goodsIconAtlas = ResourceManager.Instance.GetUI(clothes.IconAtlas);
            if (goodsIconAtlas != null && clothes != null)
            {
                buyItemIcon.atlas = goodsIconAtlas;
                S_GirlClothesType_Tmp positionType = GameDataDB.GirlClothesTypeDB.GetData(clothes.GetGirlClothesTypeGUID());
                // A clothes icon name is the clothes IconPath joined with the position icon name
                // of its clothes type, and the count label is cleared.
                buyItemIcon.spriteName = clothes.IconPath + positionType.PositionIconName;
            }

            buyitemCount.text = string.Empty;
        }
        else if (goods.GoodsType == ENUM_GoodsType.ENUM_GoodsType_Furniture)
        {
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(goods.GiveItemGUID);
            UIAtlas goodsIconAtlas = ResourceManager.Instance.GetUI(item.IconAtlas);
            if (goodsIconAtlas != null && item != null)
            {
                buyItemIcon.atlas = goodsIconAtlas;
                buyItemIcon.spriteName = item.IconSprite;
            }

            buyitemCount.text = goods.GoodsHeap.ToString();

            if (checkBuy != null && item != null)
            {
                // For furniture the confirm label warns when the room level is below the item's
                // required RoomLv; other goods types keep the default label.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iRoomLevel < item.RoomLv)
                {
                    checkBuy.text = SentenceManager.GetSystemSentence(19011); //"等級不足"
                }
                else
                {
                    checkBuy.text = SentenceManager.GetSystemSentence(19002);   //"確認購買"
                }
            }
        }

    }

    public void SetRefreshConfirmInfo(string refreshStr, S_GoodsStoreData goodsStoreData)
    {
        confirmBuy.SetActive(false);
        confirmRefresh.SetActive(true);
        m_GoodsStoreData = goodsStoreData;

        refreshDescription.text = refreshStr;
    }

    public void BuyGoods()
    {
        JsonSlot_Store.GoodsStoreBuy(goodsDBFID, goodsIndex);
        SWDApplication.UniWarningDebug("Buy Goods ID : " + goodsDBFID);
    }

    public void RefreshGoods()
    {
        // The diamond cost is read from the temporary data system when the request is sent, not
        // stored with the window.
        JsonSlot_Store.GoodsStoreRefresh(m_GoodsStoreData.iDBFID, SWDApplication.instance.tempDataSystem.goodsStoreRefreshCostDiamond);

        SWDApplication.UniWarningDebug("RefreshGoods");
    }

}
