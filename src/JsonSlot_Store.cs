/// <summary>
/// Sends the client's store, goods-shop, payment-order, name, portrait and reward requests to the
/// main server and reacts to the result packets that come back. Static methods build a request, and
/// instance callbacks handle the replies. initServerHandler must run first: it registers each
/// outgoing packet ID and ties each result ID to its typed class and callback. Every request first
/// passes BaseHandler.CheckPacketUnlockTime and is stamped with the RID, SID and role timestamp.
/// Every callback narrows its data with as, calls SetBase(true, 0), then lets Result pick the
/// reaction, which for most order-creation results ends in InAppPurchase_PayButton.instance. The
/// static m_StoreList is the only state kept here.
/// </summary>
public class JsonSlot_Store : BaseHandler
{
    /// <summary>
    /// Item list that is refreshed after a successful ItemMallBuy or LimtedStoreBuy result. It is
    /// only read in this class, so something outside must assign it; while it is null those
    /// refreshes are skipped.
    /// </summary>
    public static Store_SetupItemList m_StoreList = null;

    /// <summary>
    /// Passes both arguments straight to BaseHandler. Registration happens later, in
    /// initServerHandler, not here.
    /// </summary>
    public JsonSlot_Store(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : 
        base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Sets up the packet table for this handler. Without these calls the static senders would send
    /// IDs the service has not registered, and no result callback below would ever run.
    /// </summary>
    protected override void initServerHandler()
    {
        // Outgoing packet IDs: 22 senders, one for each request packet the static methods below
        // construct.
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_StoreBuy, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ItemMallBuy, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_LimitedOnSell, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GoodsStoreData, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GoodsStoreBuy, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GoodsStoreRefresh, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_PaymentDelivery, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_StoreShoppingCart, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ChangeName, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ChangePortrait, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_OpenSpecialTrader, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetFirstPayReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrder, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForMeizu, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForVivo, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForCoolpad, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForGioneeA, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForGioneeB, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_PayForYsdk, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetBalanceForYsdk, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_LimtedStoreBuy, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForUC, 0);
        // Result packet IDs, each paired with the class its JSON is read into and the instance
        // method that receives the object. There are 23 listeners, one more than the senders,
        // because BuyToWinResult is handled here although no method in this class sends a BuyToWin
        // request.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_StoreBuyResult, typeof(JSONPG_MtoC_StoreBuyResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_StoreBuyResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ItemMallBuyResult, typeof(JSONPG_MtoC_ItemMallBuyResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_ItemMallBuyResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_LimitedOnSellResult, typeof(JSONPG_MtoC_LimitedOnSellResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_LimitedOnSellResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GoodsStoreDataResult, typeof(JSONPG_MtoC_GoodsStoreDataResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_GoodsStoreDataResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GoodsStoreBuyResult, typeof(JSONPG_MtoC_GoodsStoreBuyResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_GoodsStoreBuyResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GoodsStoreRefreshResult, typeof(JSONPG_MtoC_GoodsStoreRefreshResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_GoodsStoreRefreshResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_PaymentDeliveryResult, typeof(JSONPG_MtoC_PaymentDeliveryResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_PaymentDeliveryResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_StoreShoppingCartResult, typeof(JSONPG_MtoC_StoreShoppingCartResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_StoreShoppingCartResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ChangeNameResult, typeof(JSONPG_MtoC_ChangeNameResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_ChangeNameResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ChangePortraitResult, typeof(JSONPG_MtoC_ChangePortraitResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_ChangePortraitResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_OpenSpecialTraderResult, typeof(JSONPG_MtoC_OpenSpecialTraderResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_OpenSpecialTraderResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetFirstPayRewardResult, typeof(JSONPG_MtoC_GetFirstPayRewardResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_GetFirstPayRewardResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderResult, typeof(JSONPG_MtoC_CreatePayOrderResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_BuyToWinResult, typeof(JSONPG_MtoC_BuyToWinResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_BuyToWinResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForMeizuResult, typeof(JSONPG_MtoC_CreatePayOrderForMeizuResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForMeizuResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForVivoResult, typeof(JSONPG_MtoC_CreatePayOrderForVivoResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForVivoResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForCoolpadResult, typeof(JSONPG_MtoC_CreatePayOrderForCoolpadResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForCoolpadResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForGioneeAResult, typeof(JSONPG_MtoC_CreatePayOrderForGioneeAResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForGioneeAResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForGioneeBResult, typeof(JSONPG_MtoC_CreatePayOrderForGioneeBResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForGioneeBResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_CreatePayOrderForUCResult, typeof(JSONPG_MtoC_CreatePayOrderForUCResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_CreatePayOrderForUCResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_PayForYsdkResult, typeof(JSONPG_MtoC_PayForYsdkResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_PayForYsdkResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetBalanceForYsdkResult, typeof(JSONPG_MtoC_GetBalanceForYsdkResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_GetBalanceForYsdkResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_LimtedStoreBuyResult, typeof(JSONPG_MtoC_LimtedStoreBuyResult), new SwdServerService.ReceivedDataDelegate(this._JSONPG_MtoC_LimtedStoreBuyResult));
    }

    /// <summary>
    /// Requests a store purchase of the entry identified by iDBFID; the outcome arrives in
    /// _JSONPG_MtoC_StoreBuyResult.
    /// </summary>
    public static void StoreBuy(int iDBFID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_StoreBuy;
        // When the unlock-time check fails, nothing is sent and no result callback follows. The
        // same gate opens every request method below.
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        // The constructor takes the packet ID as an int and identifies the sender by the RID, the
        // SID and the role data's current timestamp. Every request method below builds its packet
        // from the same four values.
        JSONPG_CtoM_StoreBuy jSONPG_CtoM_StoreBuy = new JSONPG_CtoM_StoreBuy((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_StoreBuy.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_StoreBuy);
        SWDApplication.UniWarningDebug("Store buy : " + iDBFID);
    }

    /// <summary>
    /// Handles a store purchase reply by refreshing the map table, fitting and wardrobe state. The
    /// same three steps run after a successful shopping-cart purchase.
    /// </summary>
    private void _JSONPG_MtoC_StoreBuyResult(object data)
    {
        JSONPG_MtoC_StoreBuyResult jSONPG_MtoC_StoreBuyResult = data as JSONPG_MtoC_StoreBuyResult;
        // SetBase(true, 0) runs before Result is read, and every result callback in this class
        // does the same.
        jSONPG_MtoC_StoreBuyResult.SetBase(true, 0);
        // Result 100100 takes the success path just like 0. Any other code is ignored with no
        // message.
        if (jSONPG_MtoC_StoreBuyResult.Result == 0 || jSONPG_MtoC_StoreBuyResult.Result == 100100)
        {
            SWDApplication.UniWarningDebug("Store buy Success");
            // MapSystem may not exist in the current scene, so the map reset is skipped rather
            // than dereferencing null. The mastersSystem and wardrobeSystem calls that follow are
            // made unconditionally.
            if (MapSystem.instance != null)
            {
                MapSystem.instance.mapTableSystem.ResetValue();
            }
            SWDApplication.instance.mastersSystem.OnFittingBuySuccess();
            SWDApplication.instance.wardrobeSystem.RefreshShoppingCar();
        }
    }

    /// <summary>
    /// Requests an item-mall purchase with the cost-item count and the buy count. All three values
    /// are sent exactly as given, so no check on them happens on this side.
    /// </summary>
    public static void ItemMallBuy(int iDBFID, int iCostItemCount, int iBuyCount)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ItemMallBuy;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_ItemMallBuy jSONPG_CtoM_ItemMallBuy = new JSONPG_CtoM_ItemMallBuy((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_ItemMallBuy.iDBFID = iDBFID;
        jSONPG_CtoM_ItemMallBuy.iCostItemCount = iCostItemCount;
        jSONPG_CtoM_ItemMallBuy.iBuyCount = iBuyCount;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_ItemMallBuy);
        SWDApplication.UniWarningDebug("ItemMall buy : " + iDBFID + "   iCostItemCount : " + iCostItemCount + "   iBuyCount : " + iBuyCount);
    }

    /// <summary>
    /// Handles an item-mall purchase reply by notifying the strengthen system first and then
    /// refreshing the shared store list.
    /// </summary>
    private void _JSONPG_MtoC_ItemMallBuyResult(object data)
    {
        JSONPG_MtoC_ItemMallBuyResult jSONPG_MtoC_ItemMallBuyResult = data as JSONPG_MtoC_ItemMallBuyResult;
        jSONPG_MtoC_ItemMallBuyResult.SetBase(true, 0);
        // Result 100300 is treated the same as 0.
        if (jSONPG_MtoC_ItemMallBuyResult.Result == 0 || jSONPG_MtoC_ItemMallBuyResult.Result == 100300)
        {
            SWDApplication.instance.strengthenSystem.OnStrengthenSuccess();
            SWDApplication.UniWarningDebug("ItemMall buy Success");
            // m_StoreList is refreshed only when something has assigned it.
            if (JsonSlot_Store.m_StoreList != null)
            {
                JsonSlot_Store.m_StoreList.RefreshItemInfo();
            }
        }
    }

    /// <summary>
    /// Requests the limited-sale item iDBFID.
    /// </summary>
    public static void LimitedOnSell(int iDBFID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_LimitedOnSell;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_LimitedOnSell jSONPG_CtoM_LimitedOnSell = new JSONPG_CtoM_LimitedOnSell((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_LimitedOnSell.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_LimitedOnSell);
        SWDApplication.UniWarningDebug("LimitedOnSell buy : " + iDBFID);
    }

    /// <summary>
    /// On result 0 or 100500 this only writes a debug line, so no game state changes here.
    /// </summary>
    private void _JSONPG_MtoC_LimitedOnSellResult(object data)
    {
        JSONPG_MtoC_LimitedOnSellResult jSONPG_MtoC_LimitedOnSellResult = data as JSONPG_MtoC_LimitedOnSellResult;
        jSONPG_MtoC_LimitedOnSellResult.SetBase(true, 0);
        if (jSONPG_MtoC_LimitedOnSellResult.Result == 0 || jSONPG_MtoC_LimitedOnSellResult.Result == 100500)
        {
            SWDApplication.UniWarningDebug("LimitedOnSell buy Success");
        }
    }

    /// <summary>
    /// Asks for the contents of the goods store iGoodsStoreDBFID, together with its store type. The
    /// reply's type and GUID decide which screen is opened.
    /// </summary>
    public static void GoodsStoreData(int iGoodsStoreDBFID, ENUM_GoodsStoreType emGoodsStoreType)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_GoodsStoreData;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_GoodsStoreData jSONPG_CtoM_GoodsStoreData = new JSONPG_CtoM_GoodsStoreData((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_GoodsStoreData.iGoodsStoreDBFID = iGoodsStoreDBFID;
        jSONPG_CtoM_GoodsStoreData.emGoodsStoreType = emGoodsStoreType;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_GoodsStoreData);
    }

    /// <summary>
    /// Opens the UI that matches the store data which came back. Any nonzero Result stops here.
    /// </summary>
    private void _JSONPG_MtoC_GoodsStoreDataResult(object data)
    {
        JSONPG_MtoC_GoodsStoreDataResult jSONPG_MtoC_GoodsStoreDataResult = data as JSONPG_MtoC_GoodsStoreDataResult;
        jSONPG_MtoC_GoodsStoreDataResult.SetBase(true, 0);
        if (jSONPG_MtoC_GoodsStoreDataResult.Result != 0)
        {
            return;
        }
        // The StarAgency store type takes precedence over any GUID check. Otherwise the GUID is
        // checked: GUID 1 goes to OnOpenShoppingMallSuccess and GUID 2 to OnSpecialTraderSuccess,
        // and both also need Leisure_EntryScene.instance. Any other GUID, or a missing scene, does
        // nothing.
        if (jSONPG_MtoC_GoodsStoreDataResult.emGoodsStoreType == ENUM_GoodsStoreType.ENUM_ENUM_GoodsStoreType_StarAgency)
        {
            SWDApplication.instance.starAgencySystem.m_StarAgencyManager.ShowShoppingMallList();
        }
        else if (Leisure_EntryScene.instance != null && jSONPG_MtoC_GoodsStoreDataResult.iGoodsStoreGUID == 1)
        {
            Leisure_EntryScene.instance.OnOpenShoppingMallSuccess(true);
        }
        else if (Leisure_EntryScene.instance != null && jSONPG_MtoC_GoodsStoreDataResult.iGoodsStoreGUID == 2)
        {
            Leisure_EntryScene.instance.OnSpecialTraderSuccess(true);
        }
    }

    /// <summary>
    /// Buys the goods at position iGoodsIndex of the goods entry iGoodsDBFID.
    /// </summary>
    public static void GoodsStoreBuy(int iGoodsDBFID, int iGoodsIndex)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_GoodsStoreBuy;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_GoodsStoreBuy jSONPG_CtoM_GoodsStoreBuy = new JSONPG_CtoM_GoodsStoreBuy((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_GoodsStoreBuy.iGoodsDBFID = iGoodsDBFID;
        jSONPG_CtoM_GoodsStoreBuy.iGoodsIndex = iGoodsIndex;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_GoodsStoreBuy);
    }

    /// <summary>
    /// On Result 0 the shopping mall system refreshes its sold-out markers. There is no local
    /// bookkeeping of the purchase.
    /// </summary>
    private void _JSONPG_MtoC_GoodsStoreBuyResult(object data)
    {
        JSONPG_MtoC_GoodsStoreBuyResult jSONPG_MtoC_GoodsStoreBuyResult = data as JSONPG_MtoC_GoodsStoreBuyResult;
        jSONPG_MtoC_GoodsStoreBuyResult.SetBase(true, 0);
        if (jSONPG_MtoC_GoodsStoreBuyResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.shoppingMallSystem.RefreshGoodsSoldOutStatus();
    }

    /// <summary>
    /// Asks the server to refresh a goods store at the stated diamond cost. The cost is sent as
    /// given, so the server response decides whether it applies.
    /// </summary>
    public static void GoodsStoreRefresh(int iGoodsStoreDBFID, int iCostDiamond)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_GoodsStoreRefresh;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_GoodsStoreRefresh jSONPG_CtoM_GoodsStoreRefresh = new JSONPG_CtoM_GoodsStoreRefresh((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_GoodsStoreRefresh.iGoodsStoreDBFID = iGoodsStoreDBFID;
        jSONPG_CtoM_GoodsStoreRefresh.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_GoodsStoreRefresh);
    }

    /// <summary>
    /// A successful refresh makes the shopping mall system reload its goods list.
    /// </summary>
    private void _JSONPG_MtoC_GoodsStoreRefreshResult(object data)
    {
        JSONPG_MtoC_GoodsStoreRefreshResult jSONPG_MtoC_GoodsStoreRefreshResult = data as JSONPG_MtoC_GoodsStoreRefreshResult;
        jSONPG_MtoC_GoodsStoreRefreshResult.SetBase(true, 0);
        if (jSONPG_MtoC_GoodsStoreRefreshResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.shoppingMallSystem.RefreshGoodsList();
    }

    /// <summary>
    /// Sends a bare payment-delivery request that carries only the common header fields.
    /// </summary>
    public static void PaymentDelivery()
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_PaymentDelivery;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        SWDApplication.instance.mainServerService.send(new JSONPG_CtoM_PaymentDelivery((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()));
    }

    /// <summary>
    /// Reads the reply only far enough to call SetBase and check Result, so no other state changes.
    /// </summary>
    private void _JSONPG_MtoC_PaymentDeliveryResult(object data)
    {
        JSONPG_MtoC_PaymentDeliveryResult jSONPG_MtoC_PaymentDeliveryResult = data as JSONPG_MtoC_PaymentDeliveryResult;
        jSONPG_MtoC_PaymentDeliveryResult.SetBase(true, 0);
        if (jSONPG_MtoC_PaymentDeliveryResult.Result != 0)
        {
            return;
        }
    }

    /// <summary>
    /// Buys several store entries at once. The array and both totals are placed into the packet as
    /// given.
    /// </summary>
    public static void StoreShoppingCart(int[] sStoreDBFID, int iTotalCostDiamond, int iTotalCostMoney)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_StoreShoppingCart;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_StoreShoppingCart jSONPG_CtoM_StoreShoppingCart = new JSONPG_CtoM_StoreShoppingCart((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_StoreShoppingCart.sStoreDBFID = sStoreDBFID;
        jSONPG_CtoM_StoreShoppingCart.iTotalCostDiamond = iTotalCostDiamond;
        jSONPG_CtoM_StoreShoppingCart.iTotalCostMoney = iTotalCostMoney;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_StoreShoppingCart);
    }

    /// <summary>
    /// Shares the success handling of _JSONPG_MtoC_StoreBuyResult. Here 101500 counts as success
    /// alongside 0.
    /// </summary>
    private void _JSONPG_MtoC_StoreShoppingCartResult(object data)
    {
        JSONPG_MtoC_StoreShoppingCartResult jSONPG_MtoC_StoreShoppingCartResult = data as JSONPG_MtoC_StoreShoppingCartResult;
        jSONPG_MtoC_StoreShoppingCartResult.SetBase(true, 0);
        // Every code other than 0 and 101500 returns without any message.
        if (jSONPG_MtoC_StoreShoppingCartResult.Result != 0 && jSONPG_MtoC_StoreShoppingCartResult.Result != 101500)
        {
            return;
        }
        SWDApplication.UniWarningDebug("StoreShoppingCartResult Success");
        if (MapSystem.instance != null)
        {
            MapSystem.instance.mapTableSystem.ResetValue();
        }
        SWDApplication.instance.mastersSystem.OnFittingBuySuccess();
        SWDApplication.instance.wardrobeSystem.RefreshShoppingCar();
    }

    /// <summary>
    /// Requests a rename with its diamond cost. Only the reply confirms the change.
    /// </summary>
    public static void ChangeName(string strRoleName, int iCostDiamond)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ChangeName;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_ChangeName jSONPG_CtoM_ChangeName = new JSONPG_CtoM_ChangeName((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_ChangeName.strRoleName = strRoleName;
        jSONPG_CtoM_ChangeName.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_ChangeName);
    }

    /// <summary>
    /// On Result 0 roleInforSystem.OnChangeNameSuccess runs. Other codes do nothing here.
    /// </summary>
    private void _JSONPG_MtoC_ChangeNameResult(object data)
    {
        JSONPG_MtoC_ChangeNameResult jSONPG_MtoC_ChangeNameResult = data as JSONPG_MtoC_ChangeNameResult;
        jSONPG_MtoC_ChangeNameResult.SetBase(true, 0);
        if (jSONPG_MtoC_ChangeNameResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.roleInforSystem.OnChangeNameSuccess();
    }

    /// <summary>
    /// Requests a new portrait with separate diamond and money costs.
    /// </summary>
    public static void ChangePortrait(int iPortraitDBFID, int iCostDiamond, int iCostMoney)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ChangePortrait;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_ChangePortrait jSONPG_CtoM_ChangePortrait = new JSONPG_CtoM_ChangePortrait((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        jSONPG_CtoM_ChangePortrait.iPortraitDBFID = iPortraitDBFID;
        jSONPG_CtoM_ChangePortrait.iCostDiamond = iCostDiamond;
        jSONPG_CtoM_ChangePortrait.iCostMoney = iCostMoney;
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_ChangePortrait);
    }

    /// <summary>
    /// On Result 0 roleInforSystem.OnChangeHeadSuccess runs.
    /// </summary>
    private void _JSONPG_MtoC_ChangePortraitResult(object data)
    {
        JSONPG_MtoC_ChangePortraitResult jSONPG_MtoC_ChangePortraitResult = data as JSONPG_MtoC_ChangePortraitResult;
        jSONPG_MtoC_ChangePortraitResult.SetBase(true, 0);
        if (jSONPG_MtoC_ChangePortraitResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.roleInforSystem.OnChangeHeadSuccess();
    }

    /// <summary>
    /// Sends a bare request carrying only the header fields.
    /// </summary>
    public static void OpenSpecialTrader()
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_OpenSpecialTrader;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        SWDApplication.instance.mainServerService.send(new JSONPG_CtoM_OpenSpecialTrader((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()));
    }

    /// <summary>
    /// Reads only Result after SetBase, and nothing else follows.
    /// </summary>
    private void _JSONPG_MtoC_OpenSpecialTraderResult(object data)
    {
        JSONPG_MtoC_OpenSpecialTraderResult jSONPG_MtoC_OpenSpecialTraderResult = data as JSONPG_MtoC_OpenSpecialTraderResult;
        jSONPG_MtoC_OpenSpecialTraderResult.SetBase(true, 0);
        if (jSONPG_MtoC_OpenSpecialTraderResult.Result != 0)
        {
            return;
        }
    }

    /// <summary>
    /// Claims the first-pay reward with a header-only packet.
    /// </summary>
    public static void GetFirstPayReward()
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_GetFirstPayReward;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        SWDApplication.instance.mainServerService.send(new JSONPG_CtoM_GetFirstPayReward((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()));
    }

    /// <summary>
    /// On Result 0 the activity system is told through OnBeReward.
    /// </summary>
    private void _JSONPG_MtoC_GetFirstPayRewardResult(object data)
    {
        JSONPG_MtoC_GetFirstPayRewardResult jSONPG_MtoC_GetFirstPayRewardResult = data as JSONPG_MtoC_GetFirstPayRewardResult;
        jSONPG_MtoC_GetFirstPayRewardResult.SetBase(true, 0);
        if (jSONPG_MtoC_GetFirstPayRewardResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.activitySystem.OnBeReward();
    }

    /// <summary>
    /// Requests a generic pay order. The reply is routed by SDK type in
    /// _JSONPG_MtoC_CreatePayOrderResult.
    /// </summary>
    public static void CreatePayOrder()
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrder;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrder data = new JSONPG_CtoM_CreatePayOrder((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Forwards the server's order string to the payment button in the way the current SDK type
    /// expects.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderResult jSONPG_MtoC_CreatePayOrderResult = data as JSONPG_MtoC_CreatePayOrderResult;
        jSONPG_MtoC_CreatePayOrderResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderResult.Result != 0)
        {
            return;
        }
        // Only the SDK types listed here act on the order. Any other sdkType value leaves the
        // switch with the order unused.
        switch (SWDApplication.instance.sdkType)
        {
            // The quicksdk type goes through QuickSDKPay instead of PayAfterGetOrderID.
            case ENUM_SDKType.ENUM_SDKType_quicksdk:
                InAppPurchase_PayButton.instance.QuickSDKPay(jSONPG_MtoC_CreatePayOrderResult.strOrder);
                return;

            // These six types share one path, which passes strOrder with a null second argument.
            case ENUM_SDKType.ENUM_SDKType_huawei:
            case ENUM_SDKType.ENUM_SDKType_gionee:
            case ENUM_SDKType.ENUM_SDKType_lenovo:
            case ENUM_SDKType.ENUM_SDKType_coolpad:
            case ENUM_SDKType.ENUM_SDKType_guopan:
            case ENUM_SDKType.ENUM_SDKType_360:
                InAppPurchase_PayButton.instance.PayAfterGetOrderID(jSONPG_MtoC_CreatePayOrderResult.strOrder, null);
                return;
        }
    }

    /// <summary>
    /// On Result 0 buyToWinSystem.ServerReturnResult is called. No request for this result is built
    /// in this class.
    /// </summary>
    private void _JSONPG_MtoC_BuyToWinResult(object data)
    {
        JSONPG_MtoC_BuyToWinResult jSONPG_MtoC_BuyToWinResult = data as JSONPG_MtoC_BuyToWinResult;
        jSONPG_MtoC_BuyToWinResult.SetBase(true, 0);
        if (jSONPG_MtoC_BuyToWinResult.Result != 0)
        {
            return;
        }
        SWDApplication.instance.buyToWinSystem.ServerReturnResult();
    }

    /// <summary>
    /// Builds a CreatePayOrderForMeizu order from a pay-list row. Most fields are copied from the
    /// row, and the reply is reassembled into a comma list for the payment button.
    /// </summary>
    public static void CreatePayOrderForMeizu(S_PayListInGame_Tmp product)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForMeizu;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForMeizu data = new JSONPG_CtoM_CreatePayOrderForMeizu((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // One unit is bought at pay_type "0", so total_price and product_per_price are both
        // CostCash.
        data.buy_amount = "1";
        data.pay_type = "0";
        data.product_body = product.PurchaseNote;
        data.product_id = product.GUID.ToString();
        data.product_per_price = product.CostCash;
        // The subject joins sentence 25, the row's GiveDiamond value and sentence 5 in that order.
        // The sentences are looked up by fixed index in SentenceDB.
        string subject = GameDataDB.SentenceDB.GetData(25).Sentence + product.GiveDiamond + GameDataDB.SentenceDB.GetData(5).Sentence;
        data.product_subject = subject;
        data.product_unit = GameDataDB.SentenceDB.GetData(27).Sentence;
        data.total_price = product.CostCash;
        // The uid and the tail of user_info are both the account ID from the role base data.
        data.uid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
        S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
        // user_info joins four values with underscores: the product GUID, the world's ServerID,
        // the role ID and the account ID. For example GUID 1203, server 7 and role 55 give
        // 1203_7_55 followed by _ and the account ID. WorldListDB must return a row, because
        // ServerID is read without a check.
        string userInfo = product.GUID + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() + "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
        data.user_info = userInfo;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Turns a successful order reply into one comma-separated string for PayAfterGetOrderID. Any
    /// nonzero Result stops silently.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForMeizuResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForMeizuResult jSONPG_MtoC_CreatePayOrderForMeizuResult = data as JSONPG_MtoC_CreatePayOrderForMeizuResult;
        jSONPG_MtoC_CreatePayOrderForMeizuResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForMeizuResult.Result != 0)
        {
            return;
        }
        // There are 13 fields in fixed order, and the literal md5 sits third, right after the
        // sign. The receiver depends on these positions, and a comma inside any field, such as
        // product_body, shifts every later position.
        string strOrder = jSONPG_MtoC_CreatePayOrderForMeizuResult.cp_order_id + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.sign + ",md5," + jSONPG_MtoC_CreatePayOrderForMeizuResult.buy_amount + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.user_info + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.total_price + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.product_id + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.product_subject + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.product_body + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.product_unit + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.product_per_price + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.create_time + "," + jSONPG_MtoC_CreatePayOrderForMeizuResult.pay_type;
        SWDApplication.UniWarningDebug("OrderMessage : " + strOrder);
        InAppPurchase_PayButton.instance.PayAfterGetOrderID(strOrder, null);
    }

    /// <summary>
    /// Builds a CreatePayOrderForVivo order. Ownership details go in extInfo, the callback URL
    /// comes from a binding-table row, and the price is scaled by 100 into a whole-number string.
    /// </summary>
    public static void CreatePayOrderForVivo(S_PayListInGame_Tmp product)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForVivo;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForVivo jSONPG_CtoM_CreatePayOrderForVivo = new JSONPG_CtoM_CreatePayOrderForVivo((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // extInfo uses the same GUID_ServerID_RoleID_AccountID layout as the
        // CreatePayOrderForMeizu user_info.
        S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
        string extInfo = product.GUID.ToString() + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() + "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
        jSONPG_CtoM_CreatePayOrderForVivo.extInfo = extInfo;
        // The notify URL is the PaymentCheck of BindingAccountTypeDB row 90104. If that row is
        // missing, an empty string is sent instead.
        S_BindingAccountType_Tmp bindingData = GameDataDB.BindingAccountTypeDB.GetData(90104);
        string paymentCheck = string.Empty;
        if (bindingData != null)
        {
            paymentCheck = bindingData.PaymentCheck;
        }
        jSONPG_CtoM_CreatePayOrderForVivo.notifyUrl = paymentCheck;
        // CostCash is a string and must parse as a double, or double.Parse throws before anything
        // is sent. Scaling by 100 gives, for example, "6" to 600 and "12.5" to 1250, and ToString
        // then yields "600" or "1250".
        double amount = double.Parse(product.CostCash) * 100.0;
        string orderAmount = amount.ToString();
        jSONPG_CtoM_CreatePayOrderForVivo.orderAmount = orderAmount;
        jSONPG_CtoM_CreatePayOrderForVivo.orderDesc = product.PurchaseNote;
        jSONPG_CtoM_CreatePayOrderForVivo.orderTitle = product.PurchaseName;
        SWDApplication.UniDebug("vivo notifyUrl : " + paymentCheck);
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_CreatePayOrderForVivo);
    }

    /// <summary>
    /// Result 0 sends the order on to the payment button. 103001 with a non-empty orespMsg shows
    /// that message, and every other code is dropped.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForVivoResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForVivoResult jSONPG_MtoC_CreatePayOrderForVivoResult = data as JSONPG_MtoC_CreatePayOrderForVivoResult;
        jSONPG_MtoC_CreatePayOrderForVivoResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForVivoResult.Result == 0)
        {
            // The payment button gets two fields, orderNumber and accessKey, joined by a single
            // comma.
            string strOrder = jSONPG_MtoC_CreatePayOrderForVivoResult.orderNumber + "," + jSONPG_MtoC_CreatePayOrderForVivoResult.accessKey;
            SWDApplication.UniDebug("OrderNumber : " + jSONPG_MtoC_CreatePayOrderForVivoResult.orderNumber);
            InAppPurchase_PayButton.instance.PayAfterGetOrderID(strOrder, null);
        }
        else if (jSONPG_MtoC_CreatePayOrderForVivoResult.Result == 103001 && jSONPG_MtoC_CreatePayOrderForVivoResult.orespMsg != null && jSONPG_MtoC_CreatePayOrderForVivoResult.orespMsg.Length > 0)
        {
            // The server's own text is shown as is, and the null and length checks above keep an
            // empty dialog from appearing.
            SWDApplication.instance.ShowConfirmWindow(jSONPG_MtoC_CreatePayOrderForVivoResult.orespMsg);
        }
    }

    /// <summary>
    /// Builds a CreatePayOrderForCoolpad order. It carries a short ware ID, a formatted price, the
    /// ownership string and a callback URL from binding row 90111.
    /// </summary>
    public static void CreatePayOrderForCoolpad(S_PayListInGame_Tmp product)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForCoolpad;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForCoolpad jSONPG_CtoM_CreatePayOrderForCoolpad = new JSONPG_CtoM_CreatePayOrderForCoolpad((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // The ware ID is the last two decimal digits of the product GUID, so 1203 gives 3 and 1250
        // gives 50. Two GUIDs that differ only above the hundreds produce the same ID.
        int waresId = product.GUID % 100;
        jSONPG_CtoM_CreatePayOrderForCoolpad.waresid = waresId.ToString();
        jSONPG_CtoM_CreatePayOrderForCoolpad.waresname = product.PurchaseName;
        double price = double.Parse(product.CostCash);
        // The N format gives two decimals plus group separators under the current culture, so 6
        // becomes "6.00" and 1234.5 becomes "1,234.50" in a culture that groups with commas.
        string priceText = string.Format("{0:N}", price);
        jSONPG_CtoM_CreatePayOrderForCoolpad.price = priceText;
        S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
        // Same GUID_ServerID_RoleID_AccountID layout as the other order builders.
        string privateInfo = product.GUID.ToString() + "_" + worldData.ServerID.ToString() + "_" + SWDApplication.instance.roleSystem.GetRoleID().ToString() + "_" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID;
        jSONPG_CtoM_CreatePayOrderForCoolpad.cpprivateinfo = privateInfo;
        // If binding row 90111 is missing, notifyurl is left empty.
        S_BindingAccountType_Tmp bindingData = GameDataDB.BindingAccountTypeDB.GetData(90111);
        string paymentCheck = string.Empty;
        if (bindingData != null)
        {
            paymentCheck = bindingData.PaymentCheck;
        }
        jSONPG_CtoM_CreatePayOrderForCoolpad.notifyurl = paymentCheck;
        SWDApplication.UniDebug("[酷派]要求產生充值訂單 : " + jSONPG_CtoM_CreatePayOrderForCoolpad.price);
        SWDApplication.instance.mainServerService.send(jSONPG_CtoM_CreatePayOrderForCoolpad);
    }

    /// <summary>
    /// Result 0 hands only transid to the payment button. 103201 shows orespMsg, or just logs when
    /// the message is empty.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForCoolpadResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForCoolpadResult jSONPG_MtoC_CreatePayOrderForCoolpadResult = data as JSONPG_MtoC_CreatePayOrderForCoolpadResult;
        jSONPG_MtoC_CreatePayOrderForCoolpadResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForCoolpadResult.Result == 0)
        {
            InAppPurchase_PayButton.instance.PayAfterGetOrderID(jSONPG_MtoC_CreatePayOrderForCoolpadResult.transid, null);
            SWDApplication.UniDebug("ENUM_ClientPacketResult_Success");
        }
        else if (jSONPG_MtoC_CreatePayOrderForCoolpadResult.Result == 103201)
        {
            // A non-empty orespMsg is shown to the player, and without one the failure only
            // reaches the debug log.
            if ((jSONPG_MtoC_CreatePayOrderForCoolpadResult.orespMsg != null) && (jSONPG_MtoC_CreatePayOrderForCoolpadResult.orespMsg.Length > 0))
            {
                SWDApplication.instance.ShowConfirmWindow(jSONPG_MtoC_CreatePayOrderForCoolpadResult.orespMsg);
            }
            else
            {
                SWDApplication.UniDebug("ENUM_CreatePayOrderForCoolpadResult_Fail");
            }
        }
    }

    /// <summary>
    /// Starts the two-step CreatePayOrderForGioneeA and CreatePayOrderForGioneeB flow. It sends
    /// only the pay-list row ID, and its reply supplies the key, the order number and the order
    /// time that step B needs.
    /// </summary>
    public static void CreatePayOrderForGioneeA(int iDBFID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForGioneeA;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForGioneeA data = new JSONPG_CtoM_CreatePayOrderForGioneeA((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Finishes step A locally: signs the order fields and, without user input, sends step B.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForGioneeAResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForGioneeAResult jSONPG_MtoC_CreatePayOrderForGioneeAResult = data as JSONPG_MtoC_CreatePayOrderForGioneeAResult;
        jSONPG_MtoC_CreatePayOrderForGioneeAResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForGioneeAResult.Result != 0)
        {
            return;
        }
        // If the pay-list row, or the world row below, is missing, the flow stops here with no
        // message and step B is never sent.
        S_PayListInGame_Tmp payData = GameDataDB.PayListInGameDB.GetData(jSONPG_MtoC_CreatePayOrderForGioneeAResult.iDBFID);
        if (payData == null)
        {
            return;
        }
        S_WorldList_Tmp worldData = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID());
        if (worldData == null)
        {
            return;
        }
        // notify_url becomes the PaymentCheck of binding row 90109 plus ?param= and the
        // GUID_ServerID_RoleID_AccountID string. For example, GUID 1203, server 7 and role 55 give
        // ?param=1203_7_55 followed by _ and the account ID. Without the row the URL stays empty
        // and is still signed and sent.
        S_BindingAccountType_Tmp bindingData = GameDataDB.BindingAccountTypeDB.GetData(90109);
        string notify_url = string.Empty;
        if (bindingData != null)
        {
            object[] notifyParts = new object[] { bindingData.PaymentCheck, "?param=", payData.GUID, "_", worldData.ServerID.ToString(), "_", SWDApplication.instance.roleSystem.GetRoleID(), "_", SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.strAccountID };
            notify_url = string.Concat(notifyParts);
        }
        // RsaSign is given the server key strPK and the exact price, URL, order number, subject
        // and time that go into step B. Changing any of these values after signing would make them
        // differ from what the signature covers.
        string sign = AppAmigo.InitOrder.RsaSign(jSONPG_MtoC_CreatePayOrderForGioneeAResult.strPK, payData.CostCash, notify_url, jSONPG_MtoC_CreatePayOrderForGioneeAResult.strOrder, payData.PurchaseName, jSONPG_MtoC_CreatePayOrderForGioneeAResult.strOrderTime);
        // Step B is sent straight from this callback, so it passes its own unlock-time check right
        // after step A's.
        CreatePayOrderForGioneeB(jSONPG_MtoC_CreatePayOrderForGioneeAResult.iDBFID, payData.CostCash, notify_url, jSONPG_MtoC_CreatePayOrderForGioneeAResult.strOrder, payData.PurchaseName, jSONPG_MtoC_CreatePayOrderForGioneeAResult.strOrderTime, sign);
    }

    /// <summary>
    /// Sends the signed order fields from step A as they are. It is public, but its normal caller
    /// is _JSONPG_MtoC_CreatePayOrderForGioneeAResult.
    /// </summary>
    public static void CreatePayOrderForGioneeB(int iDBFID, string deal_price, string notify_url, string out_order_no, string subject, string submit_time, string sign)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForGioneeB;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForGioneeB data = new JSONPG_CtoM_CreatePayOrderForGioneeB((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.deal_price = deal_price;
        data.notify_url = notify_url;
        data.out_order_no = out_order_no;
        data.subject = subject;
        data.submit_time = submit_time;
        data.sign = sign;
        data.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Result 0 passes the joined order string to the payment button. 103601 with a non-empty
    /// orespMsg shows that message.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForGioneeBResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForGioneeBResult jSONPG_MtoC_CreatePayOrderForGioneeBResult = data as JSONPG_MtoC_CreatePayOrderForGioneeBResult;
        jSONPG_MtoC_CreatePayOrderForGioneeBResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForGioneeBResult.Result == 0)
        {
            // The payment button gets three comma-separated fields in this order: out_order_no,
            // api_key and submit_time.
            string strOrder = ((jSONPG_MtoC_CreatePayOrderForGioneeBResult.out_order_no + ",") + jSONPG_MtoC_CreatePayOrderForGioneeBResult.api_key + ",") + jSONPG_MtoC_CreatePayOrderForGioneeBResult.submit_time;
            InAppPurchase_PayButton.instance.PayAfterGetOrderID(strOrder, null);
        }
        else if (jSONPG_MtoC_CreatePayOrderForGioneeBResult.Result == 103601 && jSONPG_MtoC_CreatePayOrderForGioneeBResult.orespMsg != null && jSONPG_MtoC_CreatePayOrderForGioneeBResult.orespMsg.Length > 0)
        {
            SWDApplication.instance.ShowConfirmWindow(jSONPG_MtoC_CreatePayOrderForGioneeBResult.orespMsg);
        }
    }

    /// <summary>
    /// Sends a CreatePayOrderForUC order whose four string fields are all prepared by the caller.
    /// </summary>
    public static void CreatePayOrderForUC(string amount, string callbackInfo, string notifyUrl, string serverId)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_CreatePayOrderForUC;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_CreatePayOrderForUC data = new JSONPG_CtoM_CreatePayOrderForUC((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.amount = amount;
        data.callbackInfo = callbackInfo;
        data.notifyUrl = notifyUrl;
        data.serverId = serverId;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// On Result 0 the order ID and its signature are passed to the payment button. Other codes
    /// produce no reaction.
    /// </summary>
    private void _JSONPG_MtoC_CreatePayOrderForUCResult(object data)
    {
        JSONPG_MtoC_CreatePayOrderForUCResult jSONPG_MtoC_CreatePayOrderForUCResult = data as JSONPG_MtoC_CreatePayOrderForUCResult;
        jSONPG_MtoC_CreatePayOrderForUCResult.SetBase(true, 0);
        if (jSONPG_MtoC_CreatePayOrderForUCResult.Result == 0)
        {
            // This is the only PayAfterGetOrderID call in the class that passes a non-null second
            // argument.
            InAppPurchase_PayButton.instance.PayAfterGetOrderID(jSONPG_MtoC_CreatePayOrderForUCResult.sOrderID, jSONPG_MtoC_CreatePayOrderForUCResult.sSign);
        }
    }

    /// <summary>
    /// Sends a PayForYsdk request carrying the pay type, row ID, diamond amount and four session
    /// strings from the caller.
    /// </summary>
    public static void PayForYsdk(ENUM_PayForYsdkType emPayForYsdkType, int iDBFID, int iDiamond, string openid, string openkey, string pf, string pfkey)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_PayForYsdk;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_PayForYsdk data = new JSONPG_CtoM_PayForYsdk((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.emPayForYsdkType = emPayForYsdkType;
        data.iDBFID = iDBFID;
        data.iDiamond = iDiamond;
        data.openid = openid;
        data.openkey = openkey;
        data.pf = pf;
        data.pfkey = pfkey;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Result 0 brings no client-side action. 103801 with a non-empty orespMsg shows that message.
    /// </summary>
    private void _JSONPG_MtoC_PayForYsdkResult(object data)
    {
        JSONPG_MtoC_PayForYsdkResult jSONPG_MtoC_PayForYsdkResult = data as JSONPG_MtoC_PayForYsdkResult;
        jSONPG_MtoC_PayForYsdkResult.SetBase(true, 0);
        if (jSONPG_MtoC_PayForYsdkResult.Result == 0)
        {
        }
        else if (jSONPG_MtoC_PayForYsdkResult.Result == 103801 && jSONPG_MtoC_PayForYsdkResult.orespMsg != null && jSONPG_MtoC_PayForYsdkResult.orespMsg.Length > 0)
        {
            SWDApplication.instance.ShowConfirmWindow(jSONPG_MtoC_PayForYsdkResult.orespMsg);
        }
    }

    /// <summary>
    /// Asks for the account balance using the four session strings from the caller.
    /// </summary>
    public static void GetBalanceForYsdk(string openid, string openkey, string pf, string pfkey)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_GetBalanceForYsdk;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_GetBalanceForYsdk data = new JSONPG_CtoM_GetBalanceForYsdk((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.openid = openid;
        data.openkey = openkey;
        data.pf = pf;
        data.pfkey = pfkey;
        SWDApplication.UniDebug("GetBalanceForYsdk");
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// Reacts to codes 104000 and 104001, and any other Result, 0 included, does nothing.
    /// </summary>
    private void _JSONPG_MtoC_GetBalanceForYsdkResult(object data)
    {
        JSONPG_MtoC_GetBalanceForYsdkResult jSONPG_MtoC_GetBalanceForYsdkResult = data as JSONPG_MtoC_GetBalanceForYsdkResult;
        jSONPG_MtoC_GetBalanceForYsdkResult.SetBase(true, 0);
        // The 104000 branch only logs save_amt and does not store the balance anywhere.
        if (jSONPG_MtoC_GetBalanceForYsdkResult.Result == 104000)
        {
            string balance = " 游戏币余额 : " + jSONPG_MtoC_GetBalanceForYsdkResult.save_amt;
            SWDApplication.UniDebug("GetBalanceForYsdk : " + balance);
        }
        else if (jSONPG_MtoC_GetBalanceForYsdkResult.Result == 104001)
        {
            // On 104001 any server message is shown first, and the failure is logged either way.
            if ((jSONPG_MtoC_GetBalanceForYsdkResult.orespMsg != null) && (jSONPG_MtoC_GetBalanceForYsdkResult.orespMsg.Length > 0))
            {
                SWDApplication.instance.ShowConfirmWindow(jSONPG_MtoC_GetBalanceForYsdkResult.orespMsg);
            }
            SWDApplication.UniDebug("GetBalanceForYsdk 失敗");
        }
    }

    /// <summary>
    /// Buys from a limited store at array slot iStoreArrayIndex, with the given cost-item count.
    /// </summary>
    public static void LimtedStoreBuy(int iDBFID, int iStoreArrayIndex, int iCostItemCount)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_LimtedStoreBuy;
        if (!BaseHandler.CheckPacketUnlockTime(id))
        {
            return;
        }
        JSONPG_CtoM_LimtedStoreBuy data = new JSONPG_CtoM_LimtedStoreBuy((int) id, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        data.iDBFID = iDBFID;
        data.iStoreArrayIndex = iStoreArrayIndex;
        data.iCostItemCount = iCostItemCount;
        SWDApplication.instance.mainServerService.send(data);
    }

    /// <summary>
    /// A successful reply refreshes m_StoreList, the same way _JSONPG_MtoC_ItemMallBuyResult does.
    /// </summary>
    private void _JSONPG_MtoC_LimtedStoreBuyResult(object data)
    {
        JSONPG_MtoC_LimtedStoreBuyResult jSONPG_MtoC_LimtedStoreBuyResult = data as JSONPG_MtoC_LimtedStoreBuyResult;
        jSONPG_MtoC_LimtedStoreBuyResult.SetBase(true, 0);
        // Result 104200 is treated the same as 0, and the refresh is skipped while m_StoreList is
        // null.
        if (jSONPG_MtoC_LimtedStoreBuyResult.Result == 0 || jSONPG_MtoC_LimtedStoreBuyResult.Result == 104200)
        {
            if (JsonSlot_Store.m_StoreList != null)
            {
                JsonSlot_Store.m_StoreList.RefreshItemInfo();
            }
        }
    }
}
