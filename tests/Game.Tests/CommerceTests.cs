using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using quicksdk;
using UnityEngine;
using Xunit;

/// <summary>
/// Commerce jobs (shops, in-app purchase, VIP, backpack lottery, drawing box, mail and serial codes)
/// through the game's own code against the server stand-in.
/// </summary>
public class CommerceTests : IDisposable
{
    LoginScene scene = new LoginScene();

    public CommerceTests()
    {
        scene.LogIn("Amy");
        // The confirm window prefab, so the messages the game shows can be read.
        LoginScene.BuildConfirmWindow();
    }

    public void Dispose()
    {
        QuickSDK.payAnswersPaid = false;
        scene.Dispose();
    }

    /// <summary>The texts of the confirm windows on screen.</summary>
    static string[] Messages()
    {
        return UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>().Select(w => w.label.text).ToArray();
    }

    static SWDApplication app { get { return SWDApplication.instance; } }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>Steps frames for a while (for things that must NOT happen).</summary>
    static void StepFor(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
    }

    /// <summary>Sets a field the prefab holds (also the private [SerializeField] ones).</summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // ---------- Backpack / item lottery ----------

    /// <summary>A lobby button of that function, with the panel it opens.</summary>
    static UI_FunctionButtonEvent LobbyButton(UI_FunctionButtonEvent.ButtonFunction function)
    {
        GameObject lobby = new GameObject("StardomMain");
        UI_FunctionButtonEvent button = Child(lobby, function.ToString()).AddComponent<UI_FunctionButtonEvent>();
        button.buttonFunction = function;
        button.targetObject = Child(lobby, function + "Root");
        button.buttons = new GameObject[0];
        return button;
    }

    [Fact]
    public void NewRoleWalksTheMainQuestsFromTheLobbyButtonsToWork()
    {
        S_RoleBaseData role = app.roleSystem.m_PlayerRoleData.sRoleBaseData;
        LoginScene.StepUntil(() => role.iMainQuest == 94 && app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(94));
        UI_FunctionButtonEvent backpack = LobbyButton(UI_FunctionButtonEvent.ButtonFunction.Backpack);
        UI_FunctionButtonEvent fans = LobbyButton(UI_FunctionButtonEvent.ButtonFunction.Fans);
        // The leisurely job's run button, which function 3 opens.
        Work_ExcuteWorkOnClick work = new GameObject("ExcuteButton").AddComponent<Work_ExcuteWorkOnClick>();
        work.type = Work_ExcuteWorkOnClick.ExcuteType.Excute;
        work.workListObjects = new GameObject[0];
        work.detectResultObject = new GameObject("WorkPanel").AddComponent<Work_ShowResult>();
        new GameObject("FriendHelpUI").AddComponent<Work_FriendHelpUI>();
        app.roleSystem.m_PlayerRoleData.sWearData[13] = 9302;
        app.tempDataSystem.selectedWorkGUID = 9700;

        // On 94 the backpack stays shut with 94's urge; the fans board opens and accomplishes 94.
        backpack.OnClick();
        Assert.Null(app.wardrobeSystem.m_BackpackUI);
        Assert.Contains("Look at the fans board first.", Messages());
        fans.OnClick();
        Assert.True(fans.targetObject.activeSelf);
        LoginScene.StepUntil(() => role.iMainQuest == 95 && app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(95));

        // On 95 work is refused with 95's urge; the backpack opens and accomplishes 95, and again 100.
        Work_PressureDetect.serverResult = false;
        work.SendMessage("OnClick");
        Assert.Contains("Open the backpack first.", Messages());
        backpack.OnClick();
        Assert.NotNull(app.wardrobeSystem.m_BackpackUI);
        LoginScene.StepUntil(() => role.iMainQuest == 100 && app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100));
        Assert.Equal(ENUM_QuestState.ENUM_QuestState_Accomplish, app.roleSystem.m_PlayerRoleData.sQuestData[95].emState);
        backpack.OnClick();
        LoginScene.StepUntil(() => role.iMainQuest == 118);

        // The chain's end opens every function: the job runs.
        StepFor(0.6);
        Assert.False(Work_PressureDetect.serverResult);
        work.SendMessage("OnClick");
        LoginScene.StepUntil(() => Work_PressureDetect.serverResult);
        StepFor(0.5);   // the button's click lock runs out
    }

    /// <summary>The lottery box page of the backpack as its prefab holds it.</summary>
    static Backpack_LotteryItemInfo LotteryPage()
    {
        GameObject backpack = new GameObject("UIBackpack");
        backpack.SetActive(false);
        app.wardrobeSystem.m_BackpackManager = backpack.AddComponent<Backpack_Manager>();
        GameObject info = Child(backpack, "ItemInfo");
        app.wardrobeSystem.m_BackpackManager.itemInfo = info;
        Backpack_LotteryItemInfo page = info.AddComponent<Backpack_LotteryItemInfo>();
        foreach (string label in new[] { "m_UseOneBtnLabel", "m_UseTenBtnLabel", "m_OwnCountLabel", "m_ItemNameLabel" })
            Set(page, label, Child(info, label).AddComponent<UILabel>());
        Set(page, "m_ItemSprite", Child(info, "Icon").AddComponent<UISprite>());
        foreach (string name in new[] { "m_UseOneButton", "m_UseTenButton" })
        {
            GameObject button = Child(info, name);
            button.AddComponent<BoxCollider>();
            Set(page, name, button.AddComponent<UIButton>());
        }
        return page;
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void TenPullsAreUsedOnlyWithTenBoxes(int owned, bool used)
    {
        scene.server.GiveItem("Amy", 9401, owned);
        LoginScene.StepUntil(() => app.roleSystem.GetItemCount(9401) == owned);
        JsonSlot_Item.USE_ITEM_SUCCESS = false;
        Backpack_LotteryItemInfo page = LotteryPage();
        page.OpenUI(GameDataDB.ItemDB.GetData(9401));

        Assert.Equal(owned.ToString(), page.transform.Find("m_OwnCountLabel").GetComponent<UILabel>().text);
        Assert.Equal(used, page.transform.Find("m_UseTenButton").GetComponent<BoxCollider>().enabled);
        page.ClickTenTimes();

        if (used)
            LoginScene.StepUntil(() => JsonSlot_Item.USE_ITEM_SUCCESS);
        else
        {
            StepFor(0.5);
            Assert.False(JsonSlot_Item.USE_ITEM_SUCCESS);
        }
    }

    [Fact]
    public void LuckyBoxOpensToAPrizeOfItsLotteryGroup()
    {
        scene.server.GiveItem("Amy", 9401, 1);
        LoginScene.StepUntil(() => app.roleSystem.GetItemCount(9401) == 1);
        Backpack_LotteryItemInfo page = LotteryPage();
        // The result window prefab: its single-pull view with the prize slot.
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/ItemLotteryResult");
        GameObject one = Child(prefab, "OneResult");
        one.SetActive(false);
        GameObject slot = Child(one, "Reward");
        Backpack_LotteryResultInfo prize = slot.AddComponent<Backpack_LotteryResultInfo>();
        Set(prize, "m_IconSprite", Child(slot, "Icon").AddComponent<UISprite>());
        Set(prize, "m_NameLabel", Child(slot, "Name").AddComponent<UILabel>());
        Set(prize, "m_CountLabel", Child(slot, "Count").AddComponent<UILabel>());
        Set(prize, "m_HasItemLabel", Child(slot, "Owned"));
        Set(one.AddComponent<Backpack_LotteryOneResultUI>(), "m_RewardObj", prize);
        Set(prefab.AddComponent<Backpack_LotteryResult>(), "m_OneResultUI", one.GetComponent<Backpack_LotteryOneResultUI>());
        page.OpenUI(GameDataDB.ItemDB.GetData(9401));

        page.ClickOneTimes();

        LoginScene.StepUntil(() => page.transform.Find("m_OwnCountLabel").GetComponent<UILabel>().text == "0");
        Transform shown = page.transform.parent.GetComponentsInChildren<Backpack_LotteryOneResultUI>(true).Single().transform;
        // One prize of the box's group: one energy drink or five.
        int won = app.roleSystem.GetItemCount(1);
        Assert.Contains(won, new[] { 1, 5 });
        Assert.Equal("Energy Drink", shown.Find("Reward/Name").GetComponent<UILabel>().text);
        Assert.Equal(won.ToString(), shown.Find("Reward/Count").GetComponent<UILabel>().text);
    }

    // ---------- Mail / rewards and serial codes ----------

    /// <summary>The gift box UI as its prefab holds it: list template, message page, serial-code panel.</summary>
    static RewardManager GiftBox()
    {
        GameObject root = new GameObject("RewardRoot");
        root.SetActive(false);
        RewardManager manager = root.AddComponent<RewardManager>();
        Set(manager, "serialRewardBtn", Child(root, "SerialButton"));
        Set(manager, "uiLabRewardCount", Child(root, "Count").AddComponent<UILabel>());
        UI_FunctionButtonEvent open = Child(root, "Open").AddComponent<UI_FunctionButtonEvent>();
        open.buttons = new GameObject[0];
        Set(manager, "uiFBE", open);

        GameObject box = Child(Child(root, "Grid"), "RewardBox");
        box.SetActive(false);
        RewardBox rewardBox = box.AddComponent<RewardBox>();
        foreach (string sprite in new[] { "m_MailIcon", "uiSprICON" })
            Set(rewardBox, sprite, Child(box, sprite).AddComponent<UISprite>());
        foreach (string label in new[] { "uiLabName", "uiLabRemark" })
            Set(rewardBox, label, Child(box, label).AddComponent<UILabel>());
        GameObject[] buttons = { Child(box, "Got"), Child(box, "Get"), Child(box, "Deleted"), Child(box, "Read") };
        buttons[2].SetActive(false);
        Set(rewardBox, "collectButtonGOs", buttons);
        Set(manager, "rewardBoxGo", box);

        GameObject page = Child(root, "MessagePage");
        page.SetActive(false);
        RewardSerialCodePage messagePage = page.AddComponent<RewardSerialCodePage>();
        foreach (string go in new[] { "m_FadeObj", "m_ToBrowserBtn", "m_SerialCodeCopyBtn" })
            Set(messagePage, go, Child(page, go));
        foreach (string label in new[] { "m_ContentLabel", "m_TitleLabel", "m_BrowserBtnLabel", "m_RewardNameLabel", "m_RewardBtnLabel" })
            Set(messagePage, label, Child(page, label).AddComponent<UILabel>());
        foreach (string sprite in new[] { "m_BrowserBtnSprite", "m_RewardIcon" })
            Set(messagePage, sprite, Child(page, sprite).AddComponent<UISprite>());
        Set(manager, "m_SerialCodePage", messagePage);

        GameObject panel = Child(root, "SerialPanel");
        Set(manager, "serialRewardPanel", panel);
        RewardSerialCode serialCode = panel.AddComponent<RewardSerialCode>();
        serialCode.serialInput = Child(panel, "Input").AddComponent<UIInput>();
        serialCode.rewardBox = Child(root, "RewardBox");
        serialCode.rewardBox.SetActive(false);
        serialCode.closeButton = Child(panel, "Close").AddComponent<UI_ReturnButtonEvent>();
        root.SetActive(true);
        return manager;
    }

    [Fact]
    public void MailIsSyncedOpenedAndDeleted()
    {
        // The role has one message the client has not got yet: opening the gift box asks for it.
        app.roleSystem.SetRole_RewardDataCount(1);
        RewardManager manager = GiftBox();
        manager.OnClick();
        // The server sends the message (RS_UpdateRewardData) before it answers.
        app.roleSystem.UpdateRewardData(new S_RewardData { ui64Serial = "9401", strName = "Agency", iRewardMessageGUID = 9750 });

        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<RewardBox>().Any(b => b.ui64Serial == 9401));
        RewardBox box = UnityEngine.Object.FindObjectsOfType<RewardBox>().Single(b => b.ui64Serial == 9401);
        Assert.Equal("Agency", box.GetRemark());
        Assert.Equal("1/100", manager.transform.Find("Count").GetComponent<UILabel>().text);
        Assert.True(box.transform.Find("Read").gameObject.activeSelf);
        Assert.False(box.transform.Find("Deleted").gameObject.activeSelf);

        box.OpenRewardSerialCodePage();
        RewardSerialCodePage page = manager.transform.Find("MessagePage").GetComponent<RewardSerialCodePage>();
        Assert.Equal("Welcome aboard.", page.transform.Find("m_ContentLabel").GetComponent<UILabel>().text);
        LoginScene.StepUntil(() => page.m_IsPageOpen);
        page.OnDeletReward(true);

        LoginScene.StepUntil(() => box.transform.Find("Deleted").gameObject.activeSelf);
        Assert.False(box.transform.Find("Read").gameObject.activeSelf);
        Assert.False(page.m_IsPageOpen);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 3)]
    public void MailRewardIsClaimed(bool all, int drinks)
    {
        // The server sends two reward mails of the level reward: one energy drink, then two.
        long first = long.Parse(scene.server.SendMail("Amy", 1, ENUM_RewardItemType.ENUM_RewardItemType_Item, 1, 1));
        long second = long.Parse(scene.server.SendMail("Amy", 1, ENUM_RewardItemType.ENUM_RewardItemType_Item, 1, 2));
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sRewardData.Count == 2);
        RewardManager manager = GiftBox();
        manager.OnClick();
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<RewardBox>().Count(b => b.ui64Serial == first || b.ui64Serial == second) == 2);
        RewardBox box = UnityEngine.Object.FindObjectsOfType<RewardBox>().Single(b => b.ui64Serial == first);
        RewardBox other = UnityEngine.Object.FindObjectsOfType<RewardBox>().Single(b => b.ui64Serial == second);
        Assert.Equal("Level Reward", box.GetRemark());
        Assert.True(box.transform.Find("Get").gameObject.activeSelf);

        if (all)
            manager.OnAllGet();
        else
            box.OnCollect();

        LoginScene.StepUntil(() => box.collected);
        Assert.True(box.transform.Find("Got").gameObject.activeSelf);
        Assert.False(box.transform.Find("Get").gameObject.activeSelf);
        Assert.Equal(all, other.collected);
        // The claimed mails' drinks are in the bag.
        Assert.Equal(drinks, app.roleSystem.m_PlayerRoleData.sItemData[1].iCount);

        // Collected again, the claimed mail says so.
        box.OnCollect();
        Assert.Contains("You have already claimed this gift.", Messages());
    }

    [Fact]
    public void SerialCodeIsRedeemedAndItsPanelCloses()
    {
        RewardManager manager = GiftBox();
        GameObject panel = manager.transform.Find("SerialPanel").gameObject;
        RewardSerialCode serialCode = panel.GetComponent<RewardSerialCode>();

        serialCode.serialInput.value = "GIFT-2024";
        serialCode.VerifySerialCode();

        LoginScene.StepUntil(() => !panel.activeSelf);
        Assert.True(serialCode.rewardBox.activeSelf);
    }

    // ---------- Shop / mall ----------

    /// <summary>
    /// Opens a store from its place on the leisure map (308 the mall, 202 the special trader) against
    /// the server stand-in, with the store UI prefab as the art holds it: shelf with its goods tile,
    /// confirm window, item description and countdown; and the map prefab's place and status bar. The
    /// main quest chain is finished first, which opens the places.
    /// </summary>
    static ShoppingMallManager OpenStore(int sceneID, string prefabName)
    {
        LoginScene.FinishMainQuests();
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/" + prefabName);
        ShoppingMallManager manager = prefab.AddComponent<ShoppingMallManager>();
        manager.shopPanel = Child(prefab, "ShopPanel");
        manager.ItemGrid = Child(manager.shopPanel, "Grid").AddComponent<UIGrid>();
        manager.itemInfo = Child(manager.ItemGrid.gameObject, "Goods");
        manager.itemInfo.SetActive(false);
        ShoppingMallItemInfo tile = manager.itemInfo.AddComponent<ShoppingMallItemInfo>();
        tile.item = Child(manager.itemInfo, "Item");
        tile.itemIcon = Child(manager.itemInfo, "Icon").AddComponent<UISprite>();
        tile.itemCount = Child(manager.itemInfo, "Count").AddComponent<UILabel>();
        tile.itemCurrencyIcon = Child(manager.itemInfo, "Currency").AddComponent<UISprite>();
        tile.itemCurrencyCount = Child(manager.itemInfo, "Price").AddComponent<UILabel>();
        // The sold-out mark shows until the tile sets it.
        tile.itemSoldOutIcon = Child(manager.itemInfo, "SoldOut");
        manager.nextRefreshTime = Child(manager.shopPanel, "NextRefreshTime").AddComponent<UILabel>();
        manager.confirmPanel = Child(prefab, "ConfirmPanel");
        manager.confirmPanel.SetActive(false);
        ShoppingMallConfirmWindows confirm = manager.confirmPanel.AddComponent<ShoppingMallConfirmWindows>();
        confirm.confirmBuy = Child(manager.confirmPanel, "ConfirmBuy");
        confirm.confirmRefresh = Child(manager.confirmPanel, "ConfirmRefresh");
        confirm.buyItemIcon = Child(manager.confirmPanel, "Icon").AddComponent<UISprite>();
        confirm.buyitemCount = Child(manager.confirmPanel, "Count").AddComponent<UILabel>();
        confirm.refreshDescription = Child(manager.confirmPanel, "Refresh").AddComponent<UILabel>();
        manager.itemDescription = Child(prefab, "Description").AddComponent<ShoppingMallItemDescription>();
        manager.itemDescription.item = Child(manager.itemDescription.gameObject, "Item");
        manager.itemDescription.buyButton = Child(manager.itemDescription.gameObject, "Buy");

        GameObject map = new GameObject("Map");
        Child(map, "MapTable").AddComponent<MapTableSystem>();
        map.AddComponent<MapSystem>();
        Leisure_EntryScene place = Child(map, "Place").AddComponent<Leisure_EntryScene>();
        place.mapObject = map;
        place.sceneObject = new GameObject("Scene");
        place.sceneObject.SetActive(false);
        place.sceneIcon = Child(place.gameObject, "Icon").AddComponent<UISprite>();
        place.lbTime = Child(place.gameObject, "Time").AddComponent<UILabel>();
        place.questButton = Child(map, "QuestButton");
        place.InitialEntryScene(sceneID);
        // The avatar model of the art runs under an animator.
        app.avatarSystem.PartSelector.avatarGirl.AddComponent<Animator>();

        place.SendMessage("OnClick");

        LoginScene.StepUntil(() => place.sceneObject.activeSelf && app.shoppingMallSystem.m_Manager != null);
        Assert.False(map.activeSelf);
        return app.shoppingMallSystem.m_Manager;
    }

    static int GoodsTiles(ShoppingMallManager manager)
    {
        return manager.ItemGrid.transform.childCount - 1;
    }

    [Theory]
    [InlineData(308, "ShoppingMallUI", 1, new[] { 9401, 9750 })]
    [InlineData(202, "SpecialTraderUI", 2, new[] { 9751, 9752 })]
    public void StoreOpensFromItsPlaceWithTheGoodsOfItsStore(int sceneID, string prefab, int storeID, int[] goods)
    {
        // The special trader is in town for two more hours (role sync).
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime = S_Tools.GetServerDateTime().AddHours(2);

        ShoppingMallManager manager = OpenStore(sceneID, prefab);

        Assert.Equal(storeID, app.shoppingMallSystem.CurrentGoodsStore);
        Assert.Equal(goods, app.shoppingMallSystem.GetGoodsStoreData(storeID).sGoods);
        Assert.Equal(goods.Length, GoodsTiles(manager));
        Assert.True(manager.shopPanel.activeSelf);
        // Each tile shows its price in the store's currency (a shipped Item row) and no sold-out mark.
        ShoppingMallItemInfo[] tiles = manager.ItemGrid.GetComponentsInChildren<ShoppingMallItemInfo>().Where(t => t.gameObject != manager.itemInfo).ToArray();
        Assert.Equal(goods.Select(g => GameDataDB.GoodsDB.GetData(g).CostItemCount.ToString()), tiles.Select(t => t.itemCurrencyCount.text));
        Assert.DoesNotContain(tiles, t => t.itemSoldOutIcon.activeSelf);
    }

    [Theory]
    [InlineData(308, "ShoppingMallUI", 1, 9750, 3)]
    [InlineData(202, "SpecialTraderUI", 2, 9752, 5)]
    public void StorePurchaseGoesBackToTheShelfSoldOutWithTheItem(int sceneID, string prefab, int storeID, int good, int count)
    {
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime = S_Tools.GetServerDateTime().AddHours(2);
        ShoppingMallManager manager = OpenStore(sceneID, prefab);
        ShoppingMallConfirmWindows confirm = manager.confirmPanel.GetComponent<ShoppingMallConfirmWindows>();
        // The second good (an energy drink) picked from the shelf: its confirm window is up.
        manager.shopPanel.SetActive(false);
        manager.confirmPanel.SetActive(true);
        confirm.SetBuyConfirmInfo(good, 1);
        Assert.Equal(count.ToString(), confirm.buyitemCount.text);
        Assert.True(confirm.confirmBuy.activeSelf);

        confirm.BuyGoods();

        LoginScene.StepUntil(() => manager.shopPanel.activeSelf);
        Assert.False(manager.confirmPanel.activeSelf);
        Assert.False(manager.itemDescription.item.activeSelf);
        // The store data came back with the bought slot sold out, and the drinks are in the bag.
        Assert.Equal(new[] { false, true }, manager.ItemGrid.GetComponentsInChildren<ShoppingMallItemInfo>().Where(t => t.gameObject != manager.itemInfo).Select(t => t.itemSoldOutIcon.activeSelf));
        Assert.True(app.shoppingMallSystem.GetGoodsStoreData(storeID).CheckSoldOut(1));
        Assert.Equal(count, app.roleSystem.m_PlayerRoleData.sItemData[1].iCount);
    }

    [Theory]
    [InlineData(0, 20, true)]
    [InlineData(3, 100, false)]
    [InlineData(1, 20, false)]
    public void MallGoodsAreRefreshedWithinTheDailyResetsAndDiamonds(int resetsDone, int diamonds, bool refreshed)
    {
        app.roleSystem.SetRole_Diamond(diamonds);
        ShoppingMallManager manager = OpenStore(308, "ShoppingMallUI");
        ShoppingMallConfirmWindows confirm = manager.confirmPanel.GetComponent<ShoppingMallConfirmWindows>();
        // The drinks bought: their slot is sold out.
        manager.shopPanel.SetActive(false);
        manager.confirmPanel.SetActive(true);
        confirm.SetBuyConfirmInfo(9750, 1);
        confirm.BuyGoods();
        LoginScene.StepUntil(() => manager.shopPanel.activeSelf && app.shoppingMallSystem.GetGoodsStoreData(1).CheckSoldOut(1));
        // The resets done today, each from the refresh button and its confirm, a refresh's cooldown apart.
        for (int reset = 1; reset <= resetsDone; reset++)
        {
            manager.RefreshGoods();
            confirm.RefreshGoods();
            LoginScene.StepUntil(() => app.shoppingMallSystem.GetGoodsStoreData(1).iResetCount == reset && manager.shopPanel.activeSelf);
            StepFor(1.05);
        }

        manager.RefreshGoods();

        Assert.Equal(refreshed, manager.confirmPanel.activeSelf);
        if (!refreshed)
            return;
        Assert.Equal(20, app.tempDataSystem.goodsStoreRefreshCostDiamond);
        confirm.RefreshGoods();
        LoginScene.StepUntil(() => manager.shopPanel.activeSelf);
        Assert.False(manager.confirmPanel.activeSelf);
        Assert.Equal(2, GoodsTiles(manager));
        // The shelf is stocked again, with the reset counted.
        Assert.Equal(1, app.shoppingMallSystem.GetGoodsStoreData(1).iResetCount);
        Assert.DoesNotContain(manager.ItemGrid.GetComponentsInChildren<ShoppingMallItemInfo>().Where(t => t.gameObject != manager.itemInfo), t => t.itemSoldOutIcon.activeSelf);
    }

    /// <summary>A store button as the store list's template holds it.</summary>
    static Store_ItemButtonEvent StoreButton(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        Store_ItemButtonEvent button = go.AddComponent<Store_ItemButtonEvent>();
        button.cashPrice = Child(go, "Cash");
        button.diamondPrice = Child(go, "Diamond");
        button.moneyPrice = Child(go, "Money");
        button.priceValue = Child(go, "Price").AddComponent<UILabel>();
        button.quantityValue = Child(go, "Quantity").AddComponent<UILabel>();
        button.itemIcon = Child(go, "Icon").AddComponent<UISprite>();
        return button;
    }

    /// <summary>
    /// The store list of that kind with its button template, and the yes/no purchase dialog prefab;
    /// the buttons the list made.
    /// </summary>
    static Store_ItemButtonEvent[] StoreList(Store_SetupItemList.StoreType type)
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/TrueFalseItem");
        TrueFalseItem dialog = prefab.AddComponent<TrueFalseItem>();
        Set(dialog, "m_UILabText", Child(prefab, "Text").AddComponent<UILabel>());
        Set(dialog, "itemInfo", StoreButton(prefab, "Item"));
        Set(dialog, "itemName", Child(prefab, "Name").AddComponent<UILabel>());
        Set(dialog, "itemDescription", Child(prefab, "Description").AddComponent<UILabel>());
        GameObject root = new GameObject("StoreMenuRoot");
        root.SetActive(false);
        Store_SetupItemList list = root.AddComponent<Store_SetupItemList>();
        list.storeType = type;
        list.itemButton = StoreButton(root, "ItemButton").gameObject;
        list.itemButton.SetActive(false);
        root.SetActive(true);
        EngineLoop.Step(GamePlayer.FrameTime);
        return root.GetComponentsInChildren<Store_ItemButtonEvent>().Where(b => b.gameObject != list.itemButton).ToArray();
    }

    [Fact]
    public void ItemMallPriceFollowsTheDayPurchasesAndIsPaidOnConfirm()
    {
        Store_ItemButtonEvent button = StoreList(Store_SetupItemList.StoreType.Money).Single();
        Assert.Equal("10", button.priceValue.text);
        Assert.True(button.diamondPrice.activeSelf);

        button.SendMessage("OnClick");
        Assert.Equal("Lucky Box", TrueFalseItem.instance.transform.Find("Name").GetComponent<UILabel>().text);
        TrueFalseItem.instance.OnClickYes();

        // The server counts the purchase (role sync) and gives the box before it answers.
        LoginScene.StepUntil(() => button.priceValue.text == "20");
        Assert.Equal(1, app.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyItemResetCount);
        Assert.Equal(1, app.roleSystem.m_PlayerRoleData.sItemData[9401].iCount);
    }

    /// <summary>The wardrobe store's buy window, for one piece of clothing or for the cart's pieces.</summary>
    static Shop_CheckBuyItem BuyWindow()
    {
        GameObject window = new GameObject("BuyItemWindows");
        Shop_CheckBuyItem buy = window.AddComponent<Shop_CheckBuyItem>();
        buy.buyOneUI = Child(window, "BuyOne");
        buy.buyAllUI = Child(window, "BuyAll");
        buy.itemIcon = Child(window, "Icon").AddComponent<UISprite>();
        buy.itemCostDiamond = Child(window, "Diamond").AddComponent<UISprite>();
        buy.itemCostMoney = Child(window, "Money").AddComponent<UISprite>();
        buy.itemCostValue = Child(window, "Cost").AddComponent<UILabel>();
        buy.totalBuy = Child(window, "TotalBuy").AddComponent<UILabel>();
        buy.totalMoney = Child(window, "TotalMoney").AddComponent<UILabel>();
        buy.totalDiamond = Child(window, "TotalDiamond").AddComponent<UILabel>();
        return buy;
    }

    /// <summary>The wardrobe's label of the clothes owned and the wardrobe's room.</summary>
    static UILabel ClothesCountLabel()
    {
        UI_GetValueWithRoleData count = new GameObject("TotalClothes").AddComponent<UI_GetValueWithRoleData>();
        count.dataType = UI_GetValueWithRoleData.DataType.TotalClothes;
        return count.textLabel = count.gameObject.AddComponent<UILabel>();
    }

    /// <summary>
    /// The wardrobe store's goods (Store rows), ten diamonds each, bought from their buy window, or
    /// (0) all at once from the cart, with the dress of 9402 (9302) worn and so in the cart.
    /// </summary>
    [Theory]
    [InlineData(9401, 9, false)]
    [InlineData(9401, 10, true)]
    [InlineData(9402, 10, true)]
    [InlineData(0, 10, true)]
    public void ClothesAreBoughtOnlyWithEnoughDiamonds(int good, int diamonds, bool bought)
    {
        app.roleSystem.SetRole_Diamond(diamonds);
        app.roleSystem.m_PlayerRoleData.sWearData[13] = 9302;
        app.wardrobeSystem.CalculateWardrobeStatus();
        Shop_CheckBuyItem buy = BuyWindow();
        UILabel clothesCount = ClothesCountLabel();
        // The wardrobe's shopping cart, counted when it opens and again after each purchase.
        GameObject cart = new GameObject("ShoppingCar");
        cart.SetActive(false);
        Shop_ShoppingCarManager cartManager = cart.AddComponent<Shop_ShoppingCarManager>();
        cartManager.clothesTotal = Child(cart, "Clothes").AddComponent<UILabel>();
        cartManager.moneyTotal = Child(cart, "Money").AddComponent<UILabel>();
        cartManager.diamondTotal = Child(cart, "Diamond").AddComponent<UILabel>();
        cartManager.buyAllBtn = Child(cart, "BuyAll");
        cartManager.buyAllBtn.AddComponent<UIButton>();
        cartManager.buyAllBtn.AddComponent<BoxCollider>();
        cartManager.buyItemWindows = buy.gameObject;
        cart.SetActive(true);
        Assert.Equal(app.wardrobeSystem.GetShoppingCarStoreIDs().Count + " pieces in the cart", cartManager.clothesTotal.text);
        app.wardrobeSystem.m_ShoppingCarManager = cartManager;
        Assert.EndsWith("10", cartManager.diamondTotal.text);

        cartManager.diamondTotal.text = "x";
        if (good == 0)
        {
            cartManager.ExcuteBuyAll();
            Assert.Equal("10", buy.totalDiamond.text);
            buy.BuyAll();
        }
        else
        {
            buy.SetBuyOneItemContent(good);
            Assert.Equal("10", buy.itemCostValue.text);
            buy.BuyOne();
        }

        int clothes = GameDataDB.StoreDB.GetData(good == 0 ? 9402 : good).BuyClothes;
        if (bought)
        {
            // The piece is the role's, and the recounted cart holds what is worn and not owned.
            LoginScene.StepUntil(() => cartManager.diamondTotal.text != "x");
            Assert.True(app.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothes));
            Assert.Equal(clothes == 9302 ? "[464646]0" : "[464646]10", cartManager.diamondTotal.text);
            Assert.Equal(clothes != 9302, app.wardrobeSystem.GetShoppingCarStoreIDs().Contains(9402));
            LoginScene.StepUntil(() => clothesCount.text == "Clothes: 1/500");
        }
        else
        {
            StepFor(0.5);
            Assert.Equal("x", cartManager.diamondTotal.text);
            Assert.False(app.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothes));
            Assert.Equal("Clothes: 0/500", clothesCount.text);
        }
    }

    [Fact]
    public void BoughtClothesAreTheRolesAgainAtTheNextLogin()
    {
        app.roleSystem.SetRole_Diamond(10);
        Shop_CheckBuyItem buy = BuyWindow();
        buy.SetBuyOneItemContent(9401);
        buy.BuyOne();
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(101));

        // The player quits; the next start logs the role in again, with the piece and its count.
        scene.QuitAndLogInAgain();
        Assert.True(app.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(101));
        UILabel clothesCount = ClothesCountLabel();
        EngineLoop.Step(GamePlayer.FrameTime);
        Assert.Equal("Clothes: 1/500", clothesCount.text);
    }

    [Fact]
    public void BoughtItemAndSentMailAreTheRolesAgainAtTheNextLogin()
    {
        // The role buys a Lucky Box in the item mall, and the server sends it a mail of two energy drinks.
        Store_ItemButtonEvent button = StoreList(Store_SetupItemList.StoreType.Money).Single();
        button.SendMessage("OnClick");
        TrueFalseItem.instance.OnClickYes();
        long serial = long.Parse(scene.server.SendMail("Amy", 1, ENUM_RewardItemType.ENUM_RewardItemType_Item, 1, 2));
        LoginScene.StepUntil(() => app.roleSystem.GetItemCount(9401) == 1 && app.roleSystem.m_PlayerRoleData.sRewardData.Count == 1);

        // The player quits; the next start logs the role in again, with the box and the mail.
        scene.QuitAndLogInAgain();
        // The new start loads its placeholders afresh: the confirm window prefab again.
        LoginScene.BuildConfirmWindow();
        Backpack_LotteryItemInfo page = LotteryPage();
        page.OpenUI(GameDataDB.ItemDB.GetData(9401));
        Assert.Equal("1", page.transform.Find("m_OwnCountLabel").GetComponent<UILabel>().text);

        GiftBox().OnClick();
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<RewardBox>().Any(b => b.ui64Serial == serial));
        RewardBox box = UnityEngine.Object.FindObjectsOfType<RewardBox>().Single(b => b.ui64Serial == serial);
        Assert.Equal("Level Reward", box.GetRemark());
        box.OnCollect();
        LoginScene.StepUntil(() => box.collected);
        Assert.Equal(2, app.roleSystem.GetItemCount(1));
        box.OnCollect();
        Assert.Contains("You have already claimed this gift.", Messages());
    }

    [Fact]
    public void LimitedStoreSlotIsAskedForAtItsResetRulePrice()
    {
        // Slot 1 of the running limited store (LimtedStore 9800): its first purchase costs the first price of its reset rule.
        Store_ItemButtonEvent slot = StoreList(Store_SetupItemList.StoreType.LimitedStore)[1];
        Assert.Equal(GameDataDB.ResetRuleDB.GetData(9401).GetResetPrice(0).ToString(), slot.priceValue.text);

        slot.SendMessage("OnClick");
        Assert.Equal("Energy Drink", TrueFalseItem.instance.transform.Find("Name").GetComponent<UILabel>().text);
        TrueFalseItem.instance.OnClickYes();

        LoginScene.StepUntil(() => TrueFalseItem.instance == null);
        Assert.False(BaseHandler.CheckPacketUnlockTime(PacketID.ENUM_JSONPG_CtoM_LimtedStoreBuy));
    }

    [Fact]
    public void LimitedStoreSlotAtTheItemCapIsOfferedAgainOnceTheItemIsUsedUp()
    {
        // The role holds as many energy drinks as it may (DefineValueInt 5): slot 0 is refused.
        app.roleSystem.UpdateItemData(new S_ItemData { iDBFID = 1, iCount = 999 });
        Store_ItemButtonEvent slot = StoreList(Store_SetupItemList.StoreType.LimitedStore)[0];
        slot.SendMessage("OnClick");
        Assert.Contains("You cannot hold any more of this item.", Messages());

        // The drinks used up (the server deletes the item), the list redrawn: the slot is offered again.
        scene.server.Push("main", new JSONPG_MtoC_RoleSync_DelItemData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelItemData, iDBFID = 1 });
        LoginScene.StepUntil(() => !app.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(1));
        slot.RefreshButton();
        slot.SendMessage("OnClick");
        Assert.True(TrueFalseItem.instance != null);
        Assert.Equal("Energy Drink", TrueFalseItem.instance.transform.Find("Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ClothesShopReturnHidesTheShopAndShowsTheLobbyButtonsAgain()
    {
        // The clothes shop panel's return button as the prefab holds it: the panel, and the lobby's main and sub buttons it hid.
        GameObject panel = new GameObject("ClothesShopPanel");
        UI_ReturnButtonEvent back = Child(panel, "Button_Return").AddComponent<UI_ReturnButtonEvent>();
        back.gameObject.AddComponent<BoxCollider>();
        back.returnEvent = UI_ReturnButtonEvent.ReturnEvent.ClothesShop;
        back.disableParent = true;
        back.parentObject = panel;
        back.coroutineTime = 0.3f;
        back.eventObject = new[] { new GameObject("MainButtons"), new GameObject("SubButtons") };
        foreach (GameObject buttons in back.eventObject)
            buttons.SetActive(false);
        EngineLoop.Step(GamePlayer.FrameTime);

        back.SendMessage("OnClick");

        LoginScene.StepUntil(() => !panel.activeSelf);
        Assert.True(back.eventObject.All(buttons => buttons.activeSelf));
    }

    // ---------- VIP ----------

    [Fact]
    public void VipRewardClaimRedrawsThePageAsClaimed()
    {
        GameObject root = new GameObject("VipInfoUI");
        root.SetActive(false);
        VIP_VipInfoManager vip = root.AddComponent<VIP_VipInfoManager>();
        vip.currentVip = Child(root, "Vip").AddComponent<UILabel>();
        vip.currentExp = Child(root, "Exp").AddComponent<UIProgressBar>();
        vip.expValue = Child(root, "ExpValue").AddComponent<UILabel>();
        vip.tipTitle = Child(root, "Tip").AddComponent<UILabel>();
        vip.ruleItem = Child(root, "RuleItem");
        vip.ruleItem.SetActive(false);
        vip.pageUp = Child(root, "PageUp");
        vip.pageDown = Child(root, "PageDown");
        List<VIP_VipRewardBox> boxes = new List<VIP_VipRewardBox>();
        for (int i = 0; i < 5; i++)
            boxes.Add(Child(root, "RewardBox" + i).AddComponent<VIP_VipRewardBox>());
        Set(vip, "m_AllRewardBoxs", boxes);
        GameObject getButton = Child(root, "GetButton");
        Set(vip, "m_ColGetButton", getButton.AddComponent<BoxCollider>());
        Set(vip, "m_UILabGetButton", Child(getButton, "Label").AddComponent<UILabel>());
        root.SetActive(true);
        EngineLoop.Step(GamePlayer.FrameTime);
        Assert.Equal("100", vip.expValue.text.Split('/')[1]);
        Assert.True(getButton.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Lv.0 VIP perks", vip.tipTitle.text);

        vip.OnClickGet();
        // The server marks the level's reward as taken (RS_SetValueForUINT VIPRewardFlag) before it answers.
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.sVIPRewardFlag.SetFlagOn(0);

        LoginScene.StepUntil(() => !getButton.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Claimed", getButton.transform.Find("Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void IqiyiVipRewardIsOfferedToMembersAndClaimed()
    {
        GameObject root = new GameObject("IQIYI_VIPButton");
        root.SetActive(false);
        VIP_IqiyiButton button = root.AddComponent<VIP_IqiyiButton>();
        Set(button, "vipSprite", root.AddComponent<UISprite>());
        Set(button, "vipButton", root.AddComponent<UIButton>());
        Set(button, "vipButtonText", Child(root, "Label").AddComponent<UILabel>());
        root.SetActive(true);
        Assert.Equal(VIP_IqiyiButton.ButtonType.buttonJoing, button.buttonType);

        // The SDK reports a member; the button offers the reward when shown again.
        app.PPSGetVipType("1");
        root.SetActive(false);
        root.SetActive(true);
        Assert.Equal(VIP_IqiyiButton.ButtonType.buttonGetReward, button.buttonType);

        button.ClickButton();
        // The server records today's claim (role sync) before it answers.
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.iIqiyiVipRewardYearDay = 1;

        LoginScene.StepUntil(() => button.buttonType == VIP_IqiyiButton.ButtonType.buttonAlready);
    }

    // ---------- Drawing box ----------

    /// <summary>
    /// The drawing box entrance on the map with the room behind it, and the drawing box UI prefab
    /// as the art holds it: background template, title, the single-draw button with its cost
    /// marks, the confirm box, and the reveal view with its eleven boxes (box 0 holds the bonus).
    /// </summary>
    static DrawingBox_Button DrawingBoxEntrance()
    {
        new GameObject("StarCamera").AddComponent<Camera>();
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/DrawingBoxUI");
        DrawingBoxUIManager ui = prefab.AddComponent<DrawingBoxUIManager>();
        GameObject background = Child(prefab, "Background");
        background.AddComponent<TweenPosition>();
        Set(ui, "m_UISprBGPrefab", background.AddComponent<UISprite>());
        Set(ui, "m_UILabTitle", Child(prefab, "Title").AddComponent<UILabel>());
        Set(ui, "m_NewBGGOs", new GameObject[0]);
        DrawingBox_Lottery once = Child(prefab, "Once").AddComponent<DrawingBox_Lottery>();
        Set(once, "m_RaffleMode", ENUM_WheelMode.Once);
        foreach (string mark in new[] { "onceCostLabel", "onceFreeLabel", "onceCostIcon" })
            Set(once, mark, Child(once.gameObject, mark));
        Set(ui, "m_LotteryButton", new[] { once });
        Set(ui, "m_CheckBoxGO", Child(prefab, "CheckBox"));
        GameObject obtain = Child(prefab, "Obtain");
        obtain.SetActive(false);
        DrawingBox_ObtainBox[] boxes = new DrawingBox_ObtainBox[11];
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i] = Child(obtain, "Box" + i).AddComponent<DrawingBox_ObtainBox>();
            Set(boxes[i], "m_UILabName", Child(boxes[i].gameObject, "Name").AddComponent<UILabel>());
        }
        DrawingBox_ObtainUI obtainUI = obtain.AddComponent<DrawingBox_ObtainUI>();
        Set(obtainUI, "m_Allbox", boxes);
        Set(ui, "m_ObtainUIPrefab", obtainUI);

        GameObject map = new GameObject("Room");
        map.SetActive(false);
        DrawingBox_Button entrance = map.AddComponent<DrawingBox_Button>();
        Set(entrance, "m_Button_GO", Child(map, "Button"));
        Set(entrance, "m_RoolGOs", new[] { Child(map, "RoomObjects") });
        map.SetActive(true);
        return entrance;
    }

    [Theory]
    [InlineData(20991231, true)]
    [InlineData(20000102, false)]
    public void DrawingBoxOpensOnlyWhileABoxRuns(int endDate, bool runs)
    {
        GameDataDB.DrawingBoxDB.GetData(9401).End_Date = endDate;
        DrawingBox_Button entrance = DrawingBoxEntrance();
        GameObject room = entrance.transform.Find("RoomObjects").gameObject;
        Assert.Equal(runs, entrance.transform.Find("Button").gameObject.activeSelf);

        entrance.OnClickButton();

        if (runs)
        {
            LoginScene.StepUntil(() => !room.activeSelf);
            Assert.Contains("Lucky Spin", UnityEngine.Object.FindObjectsOfType<DrawingBoxUIManager>()
                .Select(m => m.transform.Find("Title").GetComponent<UILabel>().text));
        }
        else
        {
            StepFor(0.5);
            Assert.True(room.activeSelf);
        }
    }

    [Fact]
    public void DaysFreeSingleDrawRevealsThePrizeDrawnInThePickedBox()
    {
        DrawingBox_Button entrance = DrawingBoxEntrance();
        entrance.OnClickButton();
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<DrawingBox_Lottery>().Any(l => l.onClick != null));
        DrawingBoxUIManager ui = UnityEngine.Object.FindObjectsOfType<DrawingBoxUIManager>().Single(m => m.name.EndsWith("(Clone)"));
        Func<bool> operable = () => (bool)ui.GetType().GetField("m_Operable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        LoginScene.StepUntil(operable);
        // The box's free draw of the day (FreeType 1) is offered on the single-draw button.
        Transform once = ui.transform.Find("Once");
        Assert.True(once.Find("onceFreeLabel").gameObject.activeSelf);
        Assert.False(once.Find("onceCostLabel").gameObject.activeSelf);
        // Without gems, the single-draw button opens the reveal view with no confirm box.
        once.SendMessage("OnClick");
        LoginScene.StepUntil(() => ui.GetComponentsInChildren<DrawingBox_ObtainUI>().Any(o => o.name.EndsWith("(Clone)")));
        Transform picked = ui.GetComponentsInChildren<DrawingBox_ObtainUI>().Single(o => o.name.EndsWith("(Clone)")).transform.Find("Box1");
        LoginScene.StepUntil(() => picked.GetComponent<DrawingBox_ObtainBox>().m_OnClick != null);

        picked.SendMessage("OnClick");

        UILabel name = picked.Find("Name").GetComponent<UILabel>();
        LoginScene.StepUntil(() => name.text != string.Empty);
        // The prize the server drew is in the bag and shown in the picked box; the next free draw waits.
        int won = app.roleSystem.GetItemCount(1) == 1 ? 1 : 9401;
        Assert.Equal(1, app.roleSystem.GetItemCount(won));
        Assert.Equal(GameDataDB.ItemDB.GetData(won).Name, name.text);
        Assert.True(app.drawingBoxSystem.GetDrawingBoxFree(9401) > 0);
    }

    // ---------- In-app purchase ----------

    /// <summary>The top-up store as its prefab holds it, with one package button as the template.</summary>
    static InAppPurchase_Manager TopUpStore()
    {
        GameObject root = new GameObject("InAppPurchaseRoot");
        root.SetActive(false);
        InAppPurchase_Manager store = root.AddComponent<InAppPurchase_Manager>();
        store.currentVip = Child(root, "Vip").AddComponent<UILabel>();
        store.currentExp = Child(root, "Exp").AddComponent<UIProgressBar>();
        store.expValue = Child(root, "ExpValue").AddComponent<UILabel>();
        store.levelupTip = Child(root, "LevelupTip");
        store.mainPanel = Child(root, "MainPanel");
        store.returnButton = Child(root, "Return");
        store.purchaseItem = Child(store.mainPanel, "PurchaseItem");
        InAppPurchase_PayButton button = store.purchaseItem.AddComponent<InAppPurchase_PayButton>();
        button.quantity = Child(store.purchaseItem, "Quantity").AddComponent<UILabel>();
        button.costMoney = Child(store.purchaseItem, "Cost").AddComponent<UILabel>();
        button.monthCard = Child(store.purchaseItem, "MonthCard");
        button.doubleQunatity = Child(store.purchaseItem, "Double");
        button.itemIcon = Child(store.purchaseItem, "Icon").AddComponent<UISprite>();
        store.purchaseItem.SetActive(false);
        root.SetActive(true);
        EngineLoop.Step(GamePlayer.FrameTime);
        return store;
    }

    /// <summary>A quicksdk build: the hub registers its SDK listener as its Awake does for that channel.</summary>
    static void UseQuickSdk()
    {
        app.sdkType = ENUM_SDKType.ENUM_SDKType_quicksdk;
        app.gameObject.AddComponent<QuickSDKEventHandler>().SetQuickSDKListener();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TopUpOrderGoesToTheSdkAndIsDeliveredOnlyWhenPaid(bool paid)
    {
        UseQuickSdk();
        QuickSDK.payAnswersPaid = paid;
        QuickSDK.getInstance().calls.Clear();
        InAppPurchase_Manager store = TopUpStore();

        // Only the package of this channel is listed.
        InAppPurchase_PayButton[] buttons = store.mainPanel.GetComponentsInChildren<InAppPurchase_PayButton>()
            .Where(b => b.gameObject != store.purchaseItem).ToArray();
        Assert.Equal(new[] { 9401 }, buttons.Select(b => b.payID));
        Assert.Equal("+60", buttons[0].quantity.text);

        buttons[0].SendMessage("OnClick");
        Assert.Same(buttons[0], InAppPurchase_PayButton.instance);
        LoginScene.StepUntil(() => InAppPurchase_PayButton.instance == null);

        Assert.Contains("pay gems_60", QuickSDK.getInstance().calls);
        Assert.Equal(paid, Messages().Contains("支付成功"));
    }
}
