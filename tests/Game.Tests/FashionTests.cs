using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The fashion jobs (wardrobe, salon, suits, strengthen, dye, craft, room design) on a logged-in
/// role against the server stand-in on loopback.
/// </summary>
public class FashionTests : IDisposable
{
    LoginScene scene = new LoginScene();

    public FashionTests()
    {
        scene.LogIn("Fay");
        // The wear/salon reply state is static in the game; an earlier test's leftover is cleared.
        JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
    }

    public void Dispose()
    {
        scene.Dispose();
    }

    static SWDApplication App { get { return SWDApplication.instance; } }
    static S_RoleData Role { get { return SWDApplication.instance.roleSystem.m_PlayerRoleData; } }

    // A serialized field as the prefab's Inspector holds it.
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // The placeholder asset the game instantiates for a prefab name; components added here are on every copy.
    static GameObject Prefab(string name)
    {
        return ResourceManager.Instance.GetGameObjectPrefab(name);
    }

    static void StepFor(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
    }

    // A request that went out holds its packet's cooldown (asking again takes the cooldown too).
    static bool Sent(PacketID id)
    {
        return !BaseHandler.CheckPacketUnlockTime(id);
    }

    static GameObject Translated(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UI_TranslateGameObject>();
        return go;
    }

    // The lobby Wardrobe button opens MainWardrobe, whose return button is held by the prefab.
    UI_ReturnButtonEvent OpenWardrobe()
    {
        UI_ReturnButtonEvent back = Prefab("MainWardrobe").AddComponent<UI_ReturnButtonEvent>();
        back.returnEvent = UI_ReturnButtonEvent.ReturnEvent.Wardrobe;
        back.eventObject = new GameObject[] { Translated("ChangeWord") };
        back.disableParent = true;

        UI_FunctionButtonEvent lobby = new GameObject("Button_Wardrobe").AddComponent<UI_FunctionButtonEvent>();
        lobby.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.Wardrobe;
        lobby.targetObject = new GameObject("UI Root");
        lobby.buttons = new GameObject[] { new GameObject("MainButtons"), new GameObject("SubButtons"), new GameObject("PlayerStatus") };
        lobby.OnClick();
        Assert.NotNull(App.wardrobeSystem.m_WardrobeUI);
        return App.wardrobeSystem.m_WardrobeUI.GetComponent<UI_ReturnButtonEvent>();
    }

    // A clothes list entry in the wardrobe, clicked.
    static void ClickClothes(int clothesGUID)
    {
        Avatar_ClothesInfo entry = new GameObject("Clothes_" + clothesGUID).AddComponent<Avatar_ClothesInfo>();
        entry.clothesGUID = clothesGUID;
        entry.SendMessage("OnClick");
    }

    [Fact]
    public void WardrobeReturnWearsNewDressAndKeepsIt()
    {
        UI_ReturnButtonEvent back = OpenWardrobe();
        ClickClothes(9302);
        Assert.Equal(9302, Role.sWearData[13]);

        back.SendMessage("OnClick");
        LoginScene.StepUntil(() => App.wardrobeSystem.m_WardrobeUI == null);
        // The avatar is dressed again from the saved wear 1.2 s after the wardrobe closes.
        StepFor(1.5);

        Assert.Equal(9302, Role.sWearData[13]);
        Assert.Equal(9302, App.avatarSystem.defaultWearData[13]);
    }

    [Fact]
    public void WardrobeReturnWithTopOnlySendsNothing()
    {
        // The confirm window prefab, so the refusal can be read.
        LoginScene.BuildConfirmWindow();
        UI_ReturnButtonEvent back = OpenWardrobe();
        ClickClothes(9303);

        back.SendMessage("OnClick");
        StepFor(0.5);

        Assert.Equal("Put on a full outfit first.", UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().label.text);
        Assert.False(Sent(PacketID.ENUM_JSONPG_CtoM_Wear));
        Assert.NotNull(App.wardrobeSystem.m_WardrobeUI);
        Assert.Equal(0, App.avatarSystem.defaultWearData[10]);
    }

    // A touch on the wardrobe's avatar: pressed at one height, released at another.
    static void Swipe(Avatar_WearZoom zoom, float fromY, float toY)
    {
        UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(0, fromY) };
        UICamera.lastTouchPosition = new Vector2(0, fromY);
        zoom.SendMessage("OnPress", true);
        UICamera.lastTouchPosition = new Vector2(0, toY);
        zoom.SendMessage("OnPress", false);
    }

    [Fact]
    public void WardrobeSwipeZoomsOneStepAndATapDuringTheZoomOnlyStopsIt()
    {
        // MainWardrobe holds the swipe zoom of the avatar.
        Prefab("MainWardrobe").AddComponent<Avatar_WearZoom>().wearMode = WearMode.ScrollMode;
        OpenWardrobe();
        Avatar_WearZoom zoom = App.wardrobeSystem.m_WardrobeUI.GetComponent<Avatar_WearZoom>();

        // A downward swipe zooms in from the full view.
        Swipe(zoom, 300, 100);
        Assert.Equal((int)ScrollMode.Lenient, App.avatarSystem.avatarScrollMode);
        EngineLoop.Step(GamePlayer.FrameTime);

        // A tap above where the swipe began, while the avatar still grows.
        Swipe(zoom, 400, 400);
        Vector3 stopped = App.avatarSystem.GetAvatarSize();
        StepFor(0.5);
        Assert.Equal((int)ScrollMode.Lenient, App.avatarSystem.avatarScrollMode);
        Assert.Equal(stopped, App.avatarSystem.GetAvatarSize());
    }

    [Theory]
    [InlineData(300, true)]
    [InlineData(299, false)]
    public void SalonPurchaseIsPaidOnlyWithEnoughMoney(int money, bool bought)
    {
        Role.sRoleBaseData.iMoney = money;
        int hairColor = Role.sRoleBaseData.iHairColor;

        // The salon panel: its return button and the accept button; the lobby button that opens it.
        GameObject panel = new GameObject("SalonPanel");
        UI_ReturnButtonEvent back = new GameObject("Button_Return").AddComponent<UI_ReturnButtonEvent>();
        back.transform.parent = panel.transform;
        back.returnEvent = UI_ReturnButtonEvent.ReturnEvent.Salon;
        back.eventObject = new GameObject[] { new GameObject("MainButtons"), Translated("SalonList"), Translated("SalonPrice") };
        back.parentObject = panel;
        back.disableParent = true;
        GameObject acceptObject = new GameObject("Button_Accept");
        acceptObject.AddComponent<BoxCollider>();
        acceptObject.AddComponent<Avatar_AcceptSalonPurchase>().returnButton = back;
        UI_FunctionButtonEvent salon = new GameObject("Button_Salon").AddComponent<UI_FunctionButtonEvent>();
        salon.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.Salon;
        salon.targetObject = panel;
        salon.buttons = new GameObject[] { back.eventObject[0] };
        // The avatar, shown as in the lobby, with its hair found again as the model's Start finds its parts.
        App.avatarSystem.SetAvatarActive(true);
        Renderer hairPart = new GameObject("back-girl-Hair").AddComponent<MeshRenderer>();
        hairPart.transform.parent = App.avatarSystem.PartSelector.avatarGirl.transform;
        App.avatarSystem.PartSelector.GetAvatarPart();
        EngineLoop.Step(GamePlayer.FrameTime);

        // The hair entry and a colour entry, clicked.
        Avatar_ClothesInfo hair = new GameObject("Salon_9301").AddComponent<Avatar_ClothesInfo>();
        hair.isSalonItem = true;
        GameObject icon = new GameObject("Icon");
        icon.AddComponent<UISprite>();
        hair.gameObject.AddComponent<UIButton>().tweenTarget = icon;
        hair.tickIcon = icon.GetComponent<UISprite>();
        hair.SetClothesItemGUID(9301);
        hair.SendMessage("OnClick");
        Avatar_ClothesInfo color = new GameObject("Color_2").AddComponent<Avatar_ClothesInfo>();
        color.SetColorGUID(2, ENUM_SalonPosition.ENUM_SalonPosition_0);
        color.SendMessage("OnClick");

        acceptObject.SendMessage("OnClick");
        if (bought)
        {
            LoginScene.StepUntil(() => !panel.activeSelf);
            Assert.Equal(2, Role.sRoleBaseData.iHairColor);
            Assert.Equal(9301, Role.sSalonData[0]);

            // Opened again, a colour only tried on is taken back by a plain return.
            Color boughtColor = hairPart.material.color;
            salon.SendMessage("OnClick");
            Avatar_ClothesInfo chestnut = new GameObject("Color_1").AddComponent<Avatar_ClothesInfo>();
            chestnut.SetColorGUID(1, ENUM_SalonPosition.ENUM_SalonPosition_0);
            chestnut.SendMessage("OnClick");
            Assert.NotEqual(boughtColor, hairPart.material.color);
            back.SendMessage("OnClick");
            LoginScene.StepUntil(() => !panel.activeSelf);
            Assert.Equal(boughtColor, hairPart.material.color);
            Assert.Equal(9301, Role.sSalonData[0]);
        }
        else
        {
            StepFor(0.5);
            Assert.False(Sent(PacketID.ENUM_JSONPG_CtoM_Salon));
            Assert.True(panel.activeSelf);
            Assert.Equal(hairColor, Role.sRoleBaseData.iHairColor);
        }
    }

    // The suit browser as its UI drives it: ready, expand a suit, act, close again.
    static void InExpandedSuit(Action act)
    {
        SuitSystem suits = App.suitSystem;
        suits.OnFinishedOpera();
        suits.OnExpand_Infor(null);
        suits.OnFinishedOpera();
        act();
        suits.OnCloseExpansion_Infor();
        suits.OnFinishedOpera();
    }

    [Fact]
    public void SuitChosenToWearIsWornOnExit()
    {
        S_Suit_Tmp suit = GameDataDB.SuitDB.GetData(9301);
        InExpandedSuit(() => App.suitSystem.OnClickWear(suit));
        App.suitSystem.ExitSystem();

        Assert.Equal(9304, Role.sWearData[1]);
        Assert.Equal(9302, Role.sWearData[13]);
        LoginScene.StepUntil(() => App.avatarSystem.defaultWearData[13] == 9302);
    }

    // Pieces of clothing the role owns, each sent in a reward mail by the server and all claimed at once.
    void Own(params int[] clothesGUIDs)
    {
        foreach (int clothesGUID in clothesGUIDs)
            scene.server.SendMail("Fay", 1, ENUM_RewardItemType.ENUM_RewardItemType_Clothes, clothesGUID, 1);
        LoginScene.StepUntil(() => Role.sRewardData.Count == clothesGUIDs.Length);
        JsonSlot_Reward.ReceiveReward(0);
        LoginScene.StepUntil(() => Array.TrueForAll(clothesGUIDs, Role.sClothesData.ContainsKey));
    }

    [Fact]
    public void SuitRewardIsAskedOnlyOnceCollected()
    {
        S_Suit_Tmp suit = GameDataDB.SuitDB.GetData(9301);
        InExpandedSuit(() => App.suitSystem.OnClickGetReward(suit));
        Assert.False(Sent(PacketID.ENUM_JSONPG_CtoM_SuitReward));

        Own(9304, 9302);
        Assert.Equal(1, App.suitSystem.CheckInactiveCount());
        // The check above took the packet's cooldown.
        StepFor(1.1);
        InExpandedSuit(() => App.suitSystem.OnClickGetReward(suit));
        Assert.True(Sent(PacketID.ENUM_JSONPG_CtoM_SuitReward));

        // The server's record of claimed suit rewards takes the suit off the unclaimed count.
        LoginScene.StepUntil(() => App.suitSystem.CheckInactiveCount() == 0);
    }

    [Fact]
    public void RenamedStorageSlotShowsItsNewName()
    {
        GameObject window = new GameObject("ChangeNameWindow");
        window.SetActive(false);
        UIInput input = new GameObject("NameInput").AddComponent<UIInput>();
        window.AddComponent<WardrobeChangeDressUpName>().strInput = input;
        window.SetActive(true);
        UILabel slotName = new GameObject("SuitName").AddComponent<UILabel>();
        slotName.text = "1";

        WardrobeChangeDressUpName.instance.OpenChangeNameWindow(ENUM_ClothesImage.ENUM_ClothesImage_Wear, 1, slotName);
        input.value = "Park";
        WardrobeChangeDressUpName.instance.AccessChangeName();

        LoginScene.StepUntil(() => !window.activeSelf);
        Assert.Equal("Park", slotName.text);
    }

    // The strengthen screen as its prefab holds it, open on the upper-body group with an owned piece of it, the piece chosen.
    StrengthenUIManager OpenStrengthenOn(int clothesGUID)
    {
        Own(clothesGUID);

        GameObject ui = new GameObject("StrengthenUI");
        ui.SetActive(false);
        StrengthenUIManager manager = ui.AddComponent<StrengthenUIManager>();
        StrengthenUI_BoxManager boxes = new GameObject("Boxes").AddComponent<StrengthenUI_BoxManager>();
        GameObject boxPrefab = Prefab("StrengthenClothesBox");
        boxPrefab.AddComponent<StrengthenUI_ClotgesBox>();
        SetField(boxes, "prefabGO", boxPrefab);
        SetField(manager, "boxUIManager", boxes);
        SetField(manager, "valUIManager", new GameObject("Values").AddComponent<StrengthenUI_ValueManager>());
        SetField(manager, "uiLabItemName", new GameObject("ItemName").AddComponent<UILabel>());
        ui.SetActive(true);

        App.strengthenSystem.OnStrengthenUISwitch(true, ENUM_ClothesGroup.ENUM_ClothesGroup_0);
        manager.GetClothesData(0).SendMessage("OnClick");
        Assert.Equal(GameDataDB.ClothesDB.GetData(clothesGUID).Name, ((UILabel)typeof(StrengthenUIManager).GetField("uiLabItemName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager)).text);
        return manager;
    }

    // A successful upgrade rebuilds the clothes boxes.
    static bool Upgraded(StrengthenUIManager manager, StrengthenUI_ClotgesBox before)
    {
        return manager.GetClothesData(0) != before;
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void StrengthenIsSentOnlyWithEnoughMoney(int money, bool sent)
    {
        Role.sRoleBaseData.iMoney = money;
        // The shipped dress (wear position 13).
        StrengthenUIManager manager = OpenStrengthenOn(9302);
        StrengthenUI_ClotgesBox box = manager.GetClothesData(0);

        manager.OnClickExecute();
        if (sent)
            LoginScene.StepUntil(() => Upgraded(manager, box));
        else
        {
            StepFor(0.5);
            Assert.False(Upgraded(manager, box));
            Assert.False(Sent(PacketID.ENUM_JSONPG_CtoM_Upgrade));
        }
    }

    [Fact]
    public void StrengthenWaitsForItsCooldown()
    {
        Role.sRoleBaseData.iMoney = 1000;
        // The shipped blouse (wear position 10).
        StrengthenUIManager manager = OpenStrengthenOn(9303);
        StrengthenUI_ClotgesBox box = manager.GetClothesData(0);
        manager.OnClickExecute();
        LoginScene.StepUntil(() => Upgraded(manager, box));

        box = manager.GetClothesData(0);
        manager.OnClickExecute();
        StepFor(0.3);
        Assert.False(Upgraded(manager, box));

        StepFor(0.8);
        manager.OnClickExecute();
        LoginScene.StepUntil(() => Upgraded(manager, box));
    }

    [Fact]
    public void RoomDesignPlacesAPieceAndItsBackButtonSavesTheLayoutAndShowsTheRoomShot()
    {
        // The login's role sync brings the room's 10 furniture slots.
        Assert.Equal(new int[10], App.roomSystem.m_FurnitureDataList.ToArray());

        // MainRoomDesign as the prefab holds it: the room parts RoomManager finds by path, its sprites and labels.
        GameObject prefab = Prefab("MainRoomDesign");
        string[] parts = { "Empty_floor/main_Floor", "Empty_wall/main_Wall_L", "Empty_wall/main_Wall_R", "Empty_Mural/main_Mural",
            "Empty_Carpet_one/main_Carpet_one", "Empty_CornerDecoration/main_CornerDecoration", "Empty_Wardrobe/main_Wardrobe",
            "Empty_Bed/main_Bed", "Empty_Dresser/main_Dresser", "Empty_Sofa/main_Sofa" };
        foreach (string part in parts)
        {
            Transform parent = prefab.transform;
            foreach (string name in ("MainCamera/RoomDesign/ItemList/" + part).Split('/'))
            {
                Transform child = parent.Find(name) ?? new GameObject(name).transform;
                child.parent = parent;
                parent = child;
            }
        }
        new GameObject("RoomDesignUICamera").AddComponent<Camera>().transform.parent = prefab.transform;
        RoomManager room = prefab.AddComponent<RoomManager>();
        SetField(room, "ObjectArray", new GameObject[10]);
        room.mainRoomSetClone = new System.Collections.Generic.List<GameObject>();
        room.mainRoomDesignClone = new System.Collections.Generic.List<GameObject>();
        room.ObjectFurniture = new UISprite[10];
        for (int i = 0; i < 10; i++)
            room.SpriteFurnitureList[i] = new GameObject("Furniture" + i).AddComponent<UISprite>();
        room.RoomLvLable = new GameObject("RoomLv").AddComponent<UILabel>();
        room.RoomSuit = new GameObject("RoomSuit");

        UI_FunctionButtonEvent lobby = new GameObject("Button_Room").AddComponent<UI_FunctionButtonEvent>();
        lobby.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.RoomDesign;
        lobby.targetObject = new GameObject("UI Root");
        lobby.buttons = new GameObject[0];
        lobby.OnClick();

        LoginScene.StepUntil(() => App.roomSystem.m_RoomManager.gameObject.activeSelf);

        // The bookshelf's entry in the furniture list, clicked: it takes its type's slot.
        GameObject entries = new GameObject("FurnitureList");
        Avatar_FurnitureInfo shelf = new GameObject("Furniture_9301").AddComponent<Avatar_FurnitureInfo>();
        shelf.transform.parent = entries.transform;
        shelf.mainFurniture = new GameObject("Main_Shelf").AddComponent<UISprite>();
        shelf.itemIcon = shelf.gameObject.AddComponent<UISprite>();
        shelf.tickIcon = new GameObject("Tick").AddComponent<UISprite>();
        shelf.furnitureLabel = new GameObject("Name").AddComponent<UILabel>();
        shelf.levelLimitLabel = new GameObject("LevelLimit").AddComponent<UILabel>();
        shelf.SetClothesItemGUID(9301);
        EngineLoop.Step(GamePlayer.FrameTime);
        shelf.SendMessage("OnClick");
        Assert.Equal(9301, App.roomSystem.m_TmpFurnitureDataList[3]);

        // The lobby the room shot returns to: its panel with the button bars hidden while designing, the room picture, the marquee.
        GameObject panel = new GameObject("MainUIPanel");
        GameObject barsObject = new GameObject("MainButtonsManager");
        barsObject.SetActive(false);
        UI_SetMainButtons bars = barsObject.AddComponent<UI_SetMainButtons>();
        bars.uiButtons = new GameObject[3];
        string[] barNames = { "MainButtons", "SubButtons", "PlayerStatus" };
        for (int i = 0; i < 3; i++)
        {
            bars.uiButtons[i] = new GameObject(barNames[i]);
            bars.uiButtons[i].transform.parent = panel.transform;
            bars.uiButtons[i].SetActive(false);
        }
        App.userGuideSystem.m_mainButtons = bars;
        UITexture roomShot = new GameObject("2_Room_Custom").AddComponent<UITexture>();
        GameObject marquee = new GameObject("Broadcast");
        marquee.SetActive(false);
        App.OfflineMessagetSystem.InitialBroadcastManager(marquee.AddComponent<BroadcastManager>());

        new GameObject("Button_back").AddComponent<RoomDesign>().SendMessage("OnClick");
        LoginScene.StepUntil(() => GameObject.Find("MainRoomDesign(Clone)") == null);
        // The server keeps the sent layout and its role sync brings it back.
        LoginScene.StepUntil(() => App.roomSystem.m_FurnitureDataList[3] == 9301);
        Assert.NotNull(roomShot.mainTexture);
        Assert.True(bars.uiButtons[0].activeSelf);
    }

    [Fact]
    public void RoomLevelUpsShowTheirMessagesOneByOneAndTheNextLevelFollowsItsTrophy()
    {
        // The lobby room screen as its prefab holds it: an unassigned slot, the room background piece and the hidden message box with its mask, panel and text.
        GameObject screen = new GameObject("RoomBG");
        screen.SetActive(false);
        RoomBGUI room = screen.AddComponent<RoomBGUI>();
        GameObject background = new GameObject("BG_Deep");
        UISprite backgroundSprite = background.AddComponent<UISprite>();
        RoomFurn deep = background.AddComponent<RoomFurn>();
        deep.roomBG = ERoomBG.Deep;
        SetField(room, "furns", new RoomFurn[] { null, deep });
        GameObject message = new GameObject("MessageBox");
        GameObject[] box = { message, new GameObject("Mask"), new GameObject("MessagePanel") };
        foreach (GameObject part in box)
            part.SetActive(false);
        SetField(room, "messageGO", box[0]);
        SetField(room, "msgMaskeGO", box[1]);
        SetField(room, "managerGo", box[2]);
        SetField(room, "uiLab", new GameObject("Message").AddComponent<UILabel>());
        screen.SetActive(true);
        EngineLoop.Step(GamePlayer.FrameTime);
        Assert.Equal("BaseMap_Room_A_00", backgroundSprite.spriteName);

        // The server raises the room twice (role sync); the lobby then looks for room messages, as its auto messages end.
        foreach (int level in new[] { 2, 3 })
            scene.server.Push("main", new JSONPG_MtoC_RoleSync_SetValueForInt { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt,
                emType = ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_RoomLevel, iValue = level });
        LoginScene.StepUntil(() => Role.sRoleBaseData.iRoomLevel == 3);
        App.roomSystem.CheckShowMessage();

        // Level 2's background and closet messages, each confirmed; its trophy shows none, and level 3's background follows.
        LoginScene.StepUntil(() => backgroundSprite.spriteName == "BaseMap_Room_A_02" && message.activeSelf);
        room.OnClickConfirm();
        LoginScene.StepUntil(() => App.roomSystem.updateItem.Count == 4 && message.activeSelf);
        room.OnClickConfirm();
        LoginScene.StepUntil(() => backgroundSprite.spriteName == "BaseMap_Room_A_03");
    }

    // The wardrobe's dress-up ring for wear (or outfit) storage as the DressUpUI prefab holds it (four
    // slot buttons with their parts), opened by its panel; the slots and how many are usable come with the login.
    static WardrobeDressUpManager DressUpRing(DressUpType type = DressUpType.DressUpWear)
    {
        GameObject prefab = Prefab("DressUpUI");
        WardrobeDressUpManager ring = prefab.AddComponent<WardrobeDressUpManager>();
        ring.buttons = new WardrobeDressUpButtonInfo[4];
        for (int i = 0; i < ring.buttons.Length; i++)
        {
            WardrobeDressUpButtonInfo slot = ring.buttons[i] = new GameObject("Button" + i).AddComponent<WardrobeDressUpButtonInfo>();
            slot.transform.parent = prefab.transform;
            Func<string, GameObject> part = name =>
            {
                GameObject child = new GameObject(name);
                child.transform.parent = slot.transform;
                return child;
            };
            slot.slotIndex = slot.gameObject.AddComponent<UILabel>();
            slot.suitName = part("SuitName").AddComponent<UILabel>();
            slot.background = slot.gameObject.AddComponent<UISprite>();
            slot.selectedIcon = part("Selected").AddComponent<UISprite>();
            slot.lockIcon = part("Lock").AddComponent<UISprite>();
            slot.saveOrLoadUI = part("SaveOrLoad");
            slot.saveOrLoadUI.SetActive(false);
        }
        GameObject panel = new GameObject("DressUpPanel");
        panel.SetActive(false);
        panel.AddComponent<WardrobeAddDressUp>().dressUpType = type;
        panel.SetActive(true);
        return App.wardrobeSystem.m_DressUpManager;
    }

    // The ring's button for wear storage slot iSlot (0: the locked slot).
    static WardrobeDressUpButtonInfo DressUpButton(WardrobeDressUpManager ring, int iSlot)
    {
        return Array.Find(ring.buttons, b => b.iSlot == iSlot);
    }

    // Saves the worn dress into the slot; the server's role sync brings the stored slot.
    static void SaveDress(WardrobeDressUpButtonInfo slot)
    {
        ClickClothes(9302);
        slot.SaveDressUpData();
        LoginScene.StepUntil(() => Role.sWearStorage[slot.iSlot].sClothesDBFID[13] == 9302);
    }

    [Fact]
    public void SavingWearToStorageSlotRecordsIt()
    {
        // Slot 1, the one a new role can use.
        SaveDress(DressUpButton(DressUpRing(), 1));
        Assert.Equal(9302, App.avatarSystem.defaultWearData[13]);
    }

    [Fact]
    public void SavingWearToAnUnlockedStorageSlotRecordsIt()
    {
        Role.sRoleBaseData.iDiamond = 50;
        LoginScene.BuildConfirmWindow();
        WardrobeDressUpManager ring = DressUpRing();
        DressUpButton(ring, 0).SendMessage("OnClick");
        UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().checkOk.SendMessage("OnClick");

        // The unlock answer redraws the ring with one more usable slot.
        LoginScene.StepUntil(() => DressUpButton(ring, 2) != null);
        SaveDress(DressUpButton(ring, 2));
    }

    // The outfit save price (DefineValueInt 2301, 100) that the save's confirm window asks.
    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void SavingAnOutfitToStorageSlotIsPaidOnlyWithEnoughMoney(int money, bool saved)
    {
        Role.sRoleBaseData.iMoney = money;
        LoginScene.BuildConfirmWindow();
        WardrobeDressUpButtonInfo slot = DressUpButton(DressUpRing(DressUpType.DressUpOutFit), 1);
        ClickClothes(9302);

        slot.SaveDressUpData();
        Assert.Equal("Save the current outfit to this slot for 100 money?", UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().label.text);
        UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().checkOk.SendMessage("OnClick");

        if (saved)
            LoginScene.StepUntil(() => Role.sOutfitStorage[1].sClothesDBFID[13] == 9302);
        else
        {
            StepFor(0.5);
            Assert.False(Sent(PacketID.ENUM_JSONPG_CtoM_Wear));
            Assert.NotEqual(9302, Role.sOutfitStorage[1].sClothesDBFID[13]);
        }
    }

    [Fact]
    public void LoadingStorageSlotMakesItTheSavedWearAndTheMarkedSlotAcrossALogin()
    {
        WardrobeDressUpButtonInfo slot = DressUpButton(DressUpRing(), 1);
        SaveDress(slot);
        Role.sWearData[13] = 0;
        // The Wear request's cooldown from the save runs out.
        StepFor(1.1);

        slot.LoadDressUpData();
        Assert.Equal(9302, Role.sWearData[13]);
        LoginScene.StepUntil(() => JsonSlot_Clothes.wearClothesSuccess == ENUM_WearClothesResult.ENUM_WearClothesResult_None);
        Assert.Equal(9302, App.avatarSystem.defaultWearData[13]);
        Assert.True(slot.selectedIcon.enabled);

        // The player quits; the next start logs the role in again, and the ring marks the slot.
        scene.QuitAndLogInAgain();
        Assert.True(DressUpButton(DressUpRing(), 1).selectedIcon.enabled);
    }

    [Fact]
    public void DyeHouseAnswerClosesTheDetailPage()
    {
        // DyeUI as the prefab holds it: the recipe page with its two group buttons, and the detail page.
        DyeUIManager manager = Prefab("DyeUI").AddComponent<DyeUIManager>();
        GameObject formulaPage = new GameObject("FormulaPage");
        Dye_FormulaManage formula = formulaPage.AddComponent<Dye_FormulaManage>();
        SetField(formula, "m_GroupButtons", new System.Collections.Generic.List<IDye_FormulaButton> {
            formulaPage.AddComponent<Dye_FormulaDyeMakeButton>(), formulaPage.AddComponent<Dye_FormulaDyeHouseButton>() });
        Dye_DetailManager detail = new GameObject("DetailPage").AddComponent<Dye_DetailManager>();
        SetField(manager, "m_FormulaManage", formula);
        SetField(manager, "m_DetailManage", detail);
        // The lobby's activity entrance, whose buttons the dye entry hides.
        GameObject entrance = new GameObject("ActivityEntrance");
        entrance.SetActive(false);
        App.activitySystem.SetEntranceButton(entrance.AddComponent<Activity_EntranceButton>());

        new GameObject("Button_Dye").AddComponent<Dye_EntryButtom>().OnClickEntryButton();
        StepFor(0.5);
        Assert.True(detail.gameObject.activeSelf);
        App.dyeSystem.ExecuteDyeHouse(9700);

        LoginScene.StepUntil(() => !detail.gameObject.activeSelf);
        Assert.True(formulaPage.activeSelf);
    }

    [Fact]
    public void DyeMakerRecipeCanBeMadeFromTheBaseAndNeutralizerInTheBag()
    {
        scene.server.GiveItem("Fay", 9704, 1);
        scene.server.GiveItem("Fay", 9705, 1);
        LoginScene.StepUntil(() => App.roleSystem.GetItemCount(9704) == 1 && App.roleSystem.GetItemCount(9705) == 1);

        // The recipe page's dye-making group lists its recipes with what the bag allows.
        Dye_FormulaDyeMakeButton group = new GameObject("Group_DyeMake").AddComponent<Dye_FormulaDyeMakeButton>();
        Assert.Equal(DyeSystem.ENUM_MakeStatus.Allow, group.CollectDataList().Find(r => r.GUID == 9700).e_MakeStatus);
    }

    [Fact]
    public void DressUpTickFirstClickMakesAWearRolesOutfitTheClothesImage()
    {
        // The wardrobe's "use dress-up" toggle with its tick on as the prefab holds it; its Start
        // turns the tick off for a role that shows its wear (a new role's image).
        WardrobeChangeClothesImage toggle = new GameObject("Toggle_UseDressUp").AddComponent<WardrobeChangeClothesImage>();
        toggle.useDressUpToggle = toggle.gameObject.AddComponent<UISprite>();
        EngineLoop.Step(GamePlayer.FrameTime);
        Assert.False(toggle.useDressUpToggle.enabled);

        toggle.SendMessage("OnClick");
        LoginScene.StepUntil(() => Role.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit);
        Assert.True(toggle.useDressUpToggle.enabled);
    }

    [Theory]
    [InlineData(50, 1)]
    [InlineData(49, 0)]
    public void StorageUnlockFromTheLockedSlotIsBoughtOnlyWithEnoughDiamonds(int diamonds, int unlocked)
    {
        Role.sRoleBaseData.iDiamond = diamonds;
        LoginScene.BuildConfirmWindow();

        DressUpButton(DressUpRing(), 0).SendMessage("OnClick");
        UI_SetupConfirmWindow check = UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>();
        Assert.Equal("Unlock a new storage slot for 50 diamonds?", check.label.text);
        check.checkOk.SendMessage("OnClick");

        if (unlocked == 1)
            LoginScene.StepUntil(() => Role.sRoleBaseData.iWearStorageUnlock == 1);
        else
            StepFor(0.5);
        Assert.Equal(unlocked, Role.sRoleBaseData.iWearStorageUnlock);
        Assert.Equal(unlocked == 1, Sent(PacketID.ENUM_JSONPG_CtoM_StorageUnlock));
    }

    [Fact]
    public void CraftAnswerStartsTheMakeAnimation()
    {
        // CraftSelectUI as the prefab holds it: level and exp labels, one group button, the make animation.
        CraftUIManager manager = Prefab("CraftSelectUI").AddComponent<CraftUIManager>();
        SetField(manager, "m_CraftLevel", new GameObject("CraftLevel").AddComponent<UILabel>());
        SetField(manager, "m_CraftExp", new GameObject("CraftExp").AddComponent<UILabel>());
        SetField(manager, "m_AllGroupButtons", new Craft_GroupButton_Item[] { new GameObject("Group_Item").AddComponent<Craft_GroupButton_Item>() });
        SetField(manager, "m_MakeAnimationTime", 30f);
        GameObject animationPanel = new GameObject("MakeAnimation");
        animationPanel.SetActive(false);
        Craft_AnimationController controller = animationPanel.AddComponent<Craft_AnimationController>();
        SetField(controller, "m_Animation", animationPanel.AddComponent<Animation>());
        foreach (string ball in new[] { "m_LeftBall", "m_LeftRollBall", "m_RightBall", "m_RightRollBall", "m_Clockwork" })
            SetField(controller, ball, new GameObject(ball).AddComponent<UISpriteAnimation>());
        SetField(controller, "m_ResultObj", new GameObject("Result"));
        Craft_AnimationUI animation = animationPanel.AddComponent<Craft_AnimationUI>();
        animation.m_AnimationController = controller;
        SetField(manager, "m_AnimationUI", animation);

        new GameObject("Button_Craft").AddComponent<Craft_EntryButton>().OnClickEntryButton();
        CraftUIManager opened = UnityEngine.Object.FindObjectOfType<CraftUIManager>();
        Assert.Equal("0", ((UILabel)typeof(CraftUIManager).GetField("m_CraftLevel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(opened)).text);

        opened.PostCrafte(1);
        LoginScene.StepUntil(() => animationPanel.activeSelf);
    }

    // CraftSelectUI as the prefab holds it for the recipe list: one group button (the item group) and
    // the box the first recipe fills, opened from the lobby's craft button; returns that box.
    static Craft_BoxItem OpenCraftRecipeList()
    {
        CraftUIManager manager = Prefab("CraftSelectUI").AddComponent<CraftUIManager>();
        SetField(manager, "m_CraftLevel", new GameObject("CraftLevel").AddComponent<UILabel>());
        SetField(manager, "m_CraftExp", new GameObject("CraftExp").AddComponent<UILabel>());
        Craft_GroupButton_Item group = new GameObject("Group_Item").AddComponent<Craft_GroupButton_Item>();
        SetField(group, "m_BtnSprite", group.gameObject.AddComponent<UISprite>());
        SetField(group, "m_BtnSpriteName", new System.Collections.Generic.List<string> { "Group_Off", "Group_On" });
        SetField(group, "m_BtnLabelColor", new System.Collections.Generic.List<Color> { Color.white, Color.yellow });
        SetField(group, "m_BtnName", new GameObject("GroupName").AddComponent<UILabel>());
        SetField(manager, "m_AllGroupButtons", new Craft_GroupButton_Item[] { group });
        Craft_BoxItem box = new GameObject("Box").AddComponent<Craft_BoxItem>();
        Action<string, object> boxField = (name, value) => typeof(Craft_Box).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(box, value);
        boxField("m_Icon", new GameObject("Icon").AddComponent<UISprite>());
        boxField("m_CraftName", new GameObject("CraftName").AddComponent<UILabel>());
        boxField("m_MakeTypeName", new GameObject("MakeType").AddComponent<UILabel>());
        boxField("m_BtnSprite", box.gameObject.AddComponent<UISprite>());
        boxField("m_BtnSpriteNames", new System.Collections.Generic.List<string> { "Box_Allow", "Box_Shortage" });
        SetField(manager, "m_BoxSource", box);
        SetField(manager, "m_BoxPanel", new GameObject("BoxPanel").AddComponent<UIPanel>());
        SetField(manager, "m_FornulaPage", new GameObject("FormulaPage"));
        GameObject craftBoxes = new GameObject("CraftBoxes");
        craftBoxes.SetActive(false);
        SetField(manager, "m_CraftBoxPerent", craftBoxes);

        new GameObject("Button_Craft").AddComponent<Craft_EntryButton>().OnClickEntryButton();
        // The recipe page's fade ends by showing the craft buttons.
        LoginScene.StepUntil(() => craftBoxes.activeSelf);
        return box;
    }

    [Fact]
    public void CraftGroupListsItsOtherRecipesWhenAClothesProductHasNoPartType()
    {
        // Recipe 9701 makes clothes 9700, a dress whose part type row (13) is not in the table.
        S_Craft_Tmp recipe = GameDataDB.CraftDB.GetData(9701);
        recipe.ProductItemType = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes;
        recipe.ProductItemGUID = 9700;
        GameDataDB.GirlClothesTypeDB.GetDataDictionary().Remove("13");

        Craft_BoxItem box = OpenCraftRecipeList();
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(9700, box.m_Content.GUID);
    }

    [Fact]
    public void CraftGroupFocusedAgainWithNoRecipeLeftShowsNoBox()
    {
        Craft_BoxItem box = OpenCraftRecipeList();
        Assert.True(box.gameObject.activeSelf);

        // Both recipes now belong to the clothes group, so the item group has none.
        GameDataDB.CraftDB.GetData(9700).RecipeType = ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        GameDataDB.CraftDB.GetData(9701).RecipeType = ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        UnityEngine.Object.FindObjectOfType<Craft_GroupButton_Item>().SendMessage("OnClick");
        Assert.False(box.gameObject.activeSelf);
    }

    [Fact]
    public void FurnitureSuitRewardAnswerShowsTheSuitAsClaimed()
    {
        // The furniture-suit list with one suit row: its reward button, and its set button still hidden.
        GameObject listObject = new GameObject("FurnitureSuitList");
        listObject.SetActive(false);
        UI_SetFurnitureSuitItemList list = listObject.AddComponent<UI_SetFurnitureSuitItemList>();
        list.RewardButton = new System.Collections.Generic.List<GameObject> { new GameObject("Button_Reward") };
        list.SetButton = new System.Collections.Generic.List<GameObject> { new GameObject("Button_Set") };
        list.SetButton[0].SetActive(false);
        App.roomSystem.m_SetFurnitureSuitItemList = list;
        UI_FurnitureReward reward = list.RewardButton[0].AddComponent<UI_FurnitureReward>();
        SetField(reward, "s_furSuitItemList", list);
        reward.getFurnitureRweard = 9301;
        EngineLoop.Step(GamePlayer.FrameTime);

        reward.OnClick();
        // The server's record of claimed furniture-suit rewards, with suit 9301's flag, comes before the answer.
        LoginScene.StepUntil(() => list.SetButton[0].activeSelf);
        Assert.False(list.RewardButton[0].activeSelf);
    }
}
