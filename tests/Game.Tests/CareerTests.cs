using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Career jobs (work, gigs, arena, role status, titles, achievements) against the server stand-in,
/// each from a fresh login.
/// </summary>
public class CareerTests : IDisposable
{
    LoginScene scene = new LoginScene();

    public CareerTests()
    {
        scene.LogIn("Amy");
        // What Star_Empty's stage setting does next: load the level the login asked for (Star_Main).
        Application.LoadLevel(SWDApplication.instance.loadedLevelName);
        EngineLoop.Step(GamePlayer.FrameTime);
    }

    public void Dispose()
    {
        scene.Dispose();
    }

    static S_RoleData role
    {
        get { return SWDApplication.instance.roleSystem.m_PlayerRoleData; }
    }

    /// <summary>The server pushes a packet (a role-sync push or a result it decided) to the main connection.</summary>
    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        packet.PKID = (int)id;
        scene.server.Push("main", packet);
    }

    /// <summary>Sets a serialized field of a prefab part, declared on its class or a base class.</summary>
    static void Serialized(object part, string field, object value)
    {
        FieldInfo found = null;
        for (Type type = part.GetType(); found == null; type = type.BaseType)
            found = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        found.SetValue(part, value);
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

    // ---------- Work ----------

    [Fact]
    public void WorkRunCountsEachTimeAndRaisesStars()
    {
        JsonSlot_Schedule.MakeSchedules(1100, ENUM_RunSchedulesType.ENUM_RunSchedulesType_General, ENUM_GameEvaluation.ENUM_GameEvaluation_2, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 120, 2);

        LoginScene.StepUntil(() => role.GetWorkFinishCount(1100) == 2);
        Assert.Equal(2, role.GetWorkStarCount(1100));
        Assert.Equal(ENUM_GameEvaluation.ENUM_GameEvaluation_2, SWDApplication.instance.noticeSystem.gameEvaluation);
    }

    [Fact]
    public void LobbyWorkButtonOpensOneWorkScreenAndHidesTheMenu()
    {
        GameObject menu = new GameObject("MainMenu");
        GameObject lobbyButton = new GameObject("WorkButton");
        UI_FunctionButtonEvent work = lobbyButton.AddComponent<UI_FunctionButtonEvent>();
        work.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.Work;
        work.buttons = new GameObject[] { menu };
        work.OnClick();
        work.OnClick();
        EngineLoop.Step(GamePlayer.FrameTime);

        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name == "WorkUI");
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void WorkRequestInsideItsCooldownIsNotSent()
    {
        JsonSlot_Schedule.MakeSchedules(2100, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0);
        JsonSlot_Schedule.MakeSchedules(2100, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0);

        LoginScene.StepUntil(() => role.GetWorkFinishCount(2100) == 1);
        StepFor(0.3);
        Assert.Equal(1, role.GetWorkFinishCount(2100));
    }

    [Fact]
    public void FailedWorkResultCountsNothingAndEndsTheWorkScene()
    {
        SWDApplication.instance.eventSystem.workScene = 5;
        Work_PressureDetect.serverResult = false;
        Push(new JSONPG_MtoC_MakeSchedulesResult { Result = 1, iWageEarnersDBFID = 1100, sAbility = new int[0] }, PacketID.ENUM_JSONPG_MtoC_MakeSchedulesResult);

        LoginScene.StepUntil(() => Work_PressureDetect.serverResult);
        Assert.Equal(0, role.GetWorkFinishCount(1100));
        Assert.Equal(0, SWDApplication.instance.eventSystem.workScene);
    }

    [Fact]
    public void WorkButtonRunsALeisurelyJobWithoutAGame()
    {
        // Work opens once the main quest chain is finished.
        LoginScene.FinishMainQuests();
        // The work screen's run button with the job list it closes, the result panel and the friend-help panel.
        GameObject panel = new GameObject("WorkPanel");
        GameObject list = new GameObject("WorkList");
        list.transform.parent = panel.transform;
        new GameObject("FriendHelpUI").AddComponent<Work_FriendHelpUI>();
        Work_ExcuteWorkOnClick button = new GameObject("ExcuteButton").AddComponent<Work_ExcuteWorkOnClick>();
        button.type = Work_ExcuteWorkOnClick.ExcuteType.Excute;
        button.workListObjects = new GameObject[] { list };
        button.detectResultObject = panel.AddComponent<Work_ShowResult>();
        role.sWearData[13] = 9302;
        SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 0;
        SWDApplication.instance.tempDataSystem.selectedWorkGUID = 9700;
        Work_PressureDetect.serverResult = false;

        button.SendMessage("OnClick");
        Assert.False(list.activeSelf);
        LoginScene.StepUntil(() => Work_PressureDetect.serverResult);
        Assert.Equal(ENUM_GameEvaluation.ENUM_GameEvaluation_2, SWDApplication.instance.noticeSystem.gameEvaluation);        StepFor(0.5);   // the button's click lock runs out
    }

    // ---------- Titles ----------

    /// <summary>
    /// Opens the title screen from its button; its prefab ("ArtistTitle") holds the system, its UI
    /// manager with one title box (a picture per state) and the hidden condition row it copies.
    /// </summary>
    static ArtistTitle_Box TitleScreen()
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("ArtistTitle");
        ArtistTitleSystem system = prefab.AddComponent<ArtistTitleSystem>();
        ArtistTitleUIManager ui = prefab.AddComponent<ArtistTitleUIManager>();
        Serialized(system, "uiManager", ui);
        Serialized(ui, "system", system);
        ArtistTitle_Box box = Part<ArtistTitle_Box>(prefab);
        Serialized(box, "stateGOs", new[] { Part<UISprite>(box.gameObject).gameObject, Part<UISprite>(box.gameObject).gameObject, Part<UISprite>(box.gameObject).gameObject });
        Serialized(ui, "boxs", new[] { box });
        Serialized(ui, "m_ConditionPrefab", Part<ArtistTitle_Condition>(prefab, false));

        new GameObject("TitleButton").AddComponent<ArtistTitle_Button>().SendMessage("OnClick");
        return UnityEngine.Object.FindObjectOfType<ArtistTitleSystem>().GetComponentInChildren<ArtistTitle_Box>();
    }

    [Theory]
    [InlineData(30, true)]
    [InlineData(29, false)]
    public void NextActingTitleNeedsItsAbilityAndIsKeptAndWorn(int acting, bool earned)
    {
        // A new role wears the acting group's first title, so an earned higher one is switched to.
        Assert.Equal(9200, role.sRoleBaseData.iTitle);
        role.sRoleBaseData.sArtistData.sAbility.Set(acting, ENUM_AbilityType.ENUM_AbilityType_Acting);
        SWDApplication.instance.titleSystem.CheckChangeTitle(false);

        if (earned)
            LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.IsShowGotTitleEffect());
        else
            StepFor(0.3);
        Assert.Equal(earned, SWDApplication.instance.roleSystem.IsShowGotTitleEffect());
        Assert.Equal(earned ? 9201 : 0, SWDApplication.instance.roleSystem.GetShowGotTitleID());
        // The answer's title levels and the worn title's push record it, so the next check asks for level 2.
        Assert.Equal(earned ? 1 : 0, role.sRoleBaseData.iSavvyTitle[(int)ENUM_SavvyType.ENUM_SavvyType_Acting]);
        Assert.Equal(earned ? 9201 : 9200, role.sRoleBaseData.iTitle);
        // The title screen shows the acting group's level 1 as achieved, or as the one worked toward.
        ArtistTitle_Box.EState shown = earned ? ArtistTitle_Box.EState.Already : ArtistTitle_Box.EState.Now;
        Assert.True(Read<GameObject[]>(TitleScreen(), "stateGOs")[(int)shown].activeSelf);
    }

    // ---------- Achievements ----------

    /// <summary>The lobby's main buttons, with the system menu the achievement screen closes; its button is returned.</summary>
    static UI_FunctionButtonEvent BuildSystemMenu()
    {
        GameObject lobby = new GameObject("MainButtons");
        lobby.SetActive(false);
        UI_SetMainButtons mainButtons = lobby.AddComponent<UI_SetMainButtons>();
        mainButtons.buttons = new GameObject[0];
        mainButtons.baseFrame = new GameObject("BaseFrame");
        mainButtons.expansionbackBtn = new GameObject("ExpansionBack");
        mainButtons.expansionButtons = new GameObject[(int)ExpansionButtonType.EB_Max];
        for (int i = 0; i < mainButtons.expansionButtons.Length; i++)
        {
            mainButtons.expansionButtons[i] = new GameObject("Expansion" + i);
            mainButtons.expansionButtons[i].transform.parent = lobby.transform;
        }
        UI_FunctionButtonEvent systemButton = mainButtons.expansionButtons[(int)ExpansionButtonType.EB_SysSet].AddComponent<UI_FunctionButtonEvent>();
        systemButton.targetObject = new GameObject("SystemMenu");
        SWDApplication.instance.userGuideSystem.InitialMainButtons(mainButtons);
        return systemButton;
    }

    static void ClickAchievementButton()
    {
        GameObject button = new GameObject("AchieveButton");
        button.AddComponent<Achieve_ButtonEvent>().type = Achieve_ButtonEvent.AchieveButtonType.AchieveButtonType_OpenUI;
        button.SendMessage("OnClick");
        LoginScene.StepUntil(() => GameObject.Find("AchieveUI") != null);
    }

    static GameObject Part(GameObject parent, string name)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent.transform;
        return part;
    }

    /// <summary>AchieveUI as the prefab holds it: the list manager and its rank view (badges, rewards, bar, claim button).</summary>
    static void BuildAchievementScreen()
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("AchieveUI");
        Achieve_Manager manager = prefab.AddComponent<Achieve_Manager>();
        GameObject view = Part(prefab, "RateView");
        view.SetActive(false);
        Achieve_RateResult rate = manager.rateView = view.AddComponent<Achieve_RateResult>();
        rate.rateSprites = Enumerable.Range(0, 5).Select(i => Part(view, "Rate" + i).AddComponent<UISprite>()).ToArray();
        rate.currentRate = Part(view, "CurrentRate").AddComponent<UISprite>();
        rate.rateRewardIcons = Enumerable.Range(0, 4).Select(i => Part(view, "RewardIcon" + i).AddComponent<UISprite>()).ToArray();
        rate.rateRewardNames = Enumerable.Range(0, 4).Select(i => Part(view, "RewardName" + i).AddComponent<UILabel>()).ToArray();
        GameObject bar = Part(view, "TotalAchieve");
        rate.totalAchieve = bar.AddComponent<UIProgressBar>();
        rate.totalAchieve.backgroundWidget = bar.AddComponent<UISprite>();
        rate.totalAchieveScore = Part(view, "TotalAchieveScore");
        rate.acceptButton = Part(view, "AcceptButton");
        rate.acceptButton.AddComponent<BoxCollider>();
        rate.acceptButton.AddComponent<Achieve_ButtonEvent>().type = Achieve_ButtonEvent.AchieveButtonType.AchieveButtonType_ReceiveReward;
        view.SetActive(true);
    }

    [Fact]
    public void AchievementButtonOpensTheAchievementScreen()
    {
        UI_FunctionButtonEvent systemButton = BuildSystemMenu();
        BuildAchievementScreen();

        ClickAchievementButton();

        // A new role's rank as the login brought it: D, nothing to claim.
        Achieve_RateResult rate = GameObject.Find("AchieveUI").GetComponentInChildren<Achieve_RateResult>();
        Assert.Equal("Level_D", rate.currentRate.spriteName);
        Assert.False(rate.acceptButton.GetComponent<BoxCollider>().enabled);
        Assert.False(systemButton.targetObject.activeSelf);
    }

    [Fact]
    public void RankRewardClaimTurnsTheRankViewsClaimButtonOff()
    {
        // The claim answer's flag is static in the game; an earlier test's leftover is cleared.
        JsonSlot_Achievement.ReceiveRewardSuccess = false;
        // Rank C reached, its reward not yet claimed.
        Assert.True(scene.server.Accomplish("Amy", 2, 50));
        LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.GetAchievementData(ENUM_AchievementType.ENUM_AchievementType_0).iDBFID == 2);
        BuildSystemMenu();
        BuildAchievementScreen();

        ClickAchievementButton();
        // The screen's first frame: its Start hands the manager to the achievement system.
        EngineLoop.Step(GamePlayer.FrameTime);
        GameObject claim = GameObject.Find("AchieveUI").GetComponentInChildren<Achieve_RateResult>().acceptButton;
        Assert.True(claim.GetComponent<BoxCollider>().enabled);
        claim.SendMessage("OnClick");

        LoginScene.StepUntil(() => !claim.GetComponent<BoxCollider>().enabled);
        Assert.Equal(ENUM_AchievementState.ENUM_AchievementState_Received, SWDApplication.instance.roleSystem.GetAchievementData(ENUM_AchievementType.ENUM_AchievementType_0).emState);
    }

    [Fact]
    public void AchievementPushUpdatesTheRoleData()
    {
        Push(new JSONPG_MtoC_RoleSync_UpdateAchievementData { emType = ENUM_AchievementType.ENUM_AchievementType_100, iDBFID = 9200, iValue = 7 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateAchievementData);

        LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.GetAchievementData(ENUM_AchievementType.ENUM_AchievementType_100) != null);
        Assert.Equal(7, SWDApplication.instance.roleSystem.GetAchievementData(ENUM_AchievementType.ENUM_AchievementType_100).iValue);
    }

    // ---------- Notices (gigs) ----------

    [Fact]
    public void ContactPlaceOpensTheCompanyOfTheScene()
    {
        // The leisure places open once the main quest chain is finished.
        LoginScene.FinishMainQuests();
        Leisure_EntryScene entry = Place(9200);
        SWDApplication.instance.avatarSystem.PartSelector.avatarGirl.AddComponent<Animator>();
        entry.SendMessage("OnClick");

        LoginScene.StepUntil(() => entry.sceneObject.activeSelf);
        Assert.False(entry.mapObject.activeSelf);
        Assert.Equal(9200, SWDApplication.instance.tempDataSystem.selectedCompany);
    }

    /// <summary>The company's offer list as its prefab holds it: an item template, the list group and the "no offers" sign.</summary>
    static Notice_SetupNoticeList NoticeList()
    {
        GameObject list = new GameObject("NoticeList");
        list.SetActive(false);
        Notice_SetupNoticeList noticeList = list.AddComponent<Notice_SetupNoticeList>();
        noticeList.nextRefreshTime = new UILabel[0];
        noticeList.listGroup = new GameObject("ListGroup");
        noticeList.listGroup.transform.parent = list.transform;
        noticeList.noticeItem = new GameObject("NoticeItem");
        noticeList.noticeItem.transform.parent = noticeList.listGroup.transform;
        noticeList.noticeItem.SetActive(false);
        noticeList.noContent = new GameObject("NoContent");
        noticeList.noContent.transform.parent = list.transform;
        list.SetActive(true);
        return noticeList;
    }

    /// <summary>The offer screen as its prefab holds it: list, offer content, accept button with its feedback.</summary>
    Notice_AcceptNotice AcceptButton(Notice_AcceptNotice.AcceptType type, int gig = 9200)
    {
        GameObject content = new GameObject("NoticeContent");
        GameObject button = new GameObject("AcceptButton");
        button.transform.parent = content.transform;
        button.SetActive(false);
        Notice_AcceptNotice accept = button.AddComponent<Notice_AcceptNotice>();
        accept.type = type;
        accept.noticeList = NoticeList();
        accept.noticeContent = content.AddComponent<Notice_NoticeContent>();
        accept.totalAcceptTime = button.AddComponent<UILabel>();
        accept.contaceFeedback = new GameObject("Feedback").AddComponent<Notice_ContactFeedback>();
        accept.contaceFeedback.dialogue = accept.contaceFeedback.gameObject.AddComponent<UILabel>();
        accept.contaceFeedback.m_Frame = new GameObject("FeedbackFrame");
        accept.contaceFeedback.m_Frame.SetActive(false);
        button.SetActive(true);
        accept.SetNoticeID(gig);
        return accept;
    }

    [Fact]
    public void AcceptingAnOfferTakesItAndClosesTheOfferUntilTheFreeTakesAreUsed()
    {
        LoginScene.BuildConfirmWindow();
        // A plain offer, taken within the takes and AP the login gives a new role (no diamond check).
        Notice_AcceptNotice accept = AcceptButton(Notice_AcceptNotice.AcceptType.Normal);
        int takes = role.sRoleBaseData.iMaxTakeNoticeTimes;
        Assert.Equal("Times: " + (takes - role.sRoleBaseData.iTakeNoticeCount) + "/" + takes, accept.totalAcceptTime.text);
        accept.SendMessage("OnClick");

        LoginScene.StepUntil(() => !accept.noticeContent.gameObject.activeSelf);
        Assert.True(accept.contaceFeedback.m_Frame.activeSelf);
        Assert.True(role.sNoticeData.ContainsKey(9200));
        Assert.Equal(1, role.sRoleBaseData.iTakeNoticeCount);

        // The offer opened again after each take (the take's cooldown past), until the VIP level's free takes are used.
        for (int take = 2; take <= role.sRoleBaseData.iMaxTakeNoticeTimes; take++)
        {
            StepFor(1.05);
            accept.noticeContent.gameObject.SetActive(true);
            accept.SendMessage("OnClick");
            LoginScene.StepUntil(() => !accept.noticeContent.gameObject.activeSelf);
            Assert.Equal(take, role.sRoleBaseData.iTakeNoticeCount);
        }
        StepFor(1.05);
        accept.noticeContent.gameObject.SetActive(true);
        accept.SendMessage("OnClick");

        // One more is offered for diamonds, and the offer stays open.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>());
        StepFor(0.3);
        Assert.True(accept.noticeContent.gameObject.activeSelf);
        Assert.Equal(5, role.sRoleBaseData.iTakeNoticeCount);

        // With item 12 in the bag (the server's item sync) the take is offered for the item alone.
        UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().CloseWindow();
        Push(new JSONPG_MtoC_RoleSync_UpdateItemData { iDBFID = 12, iCount = 1 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateItemData);
        LoginScene.StepUntil(() => role.sItemData.ContainsKey(12));
        accept.SendMessage("OnClick");
        Assert.Equal("You are out of tries. Use an item to get more?", Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>()).label.text);
    }

    [Fact]
    public void OfferIsNotTakenWithoutTwoAP()
    {
        role.sRoleBaseData.iAP = 1;
        Notice_AcceptNotice accept = AcceptButton(Notice_AcceptNotice.AcceptType.Enforce);
        accept.SendMessage("OnClick");

        StepFor(0.3);
        Assert.True(accept.noticeContent.gameObject.activeSelf);
    }

    /// <summary>
    /// The work screen's quick-run button for the selected gig, as the WorkUI prefab holds it, with the
    /// main quest chain finished (which opens the gigs).
    /// </summary>
    static Work_ExcuteWorkOnClick QuickGigButton()
    {
        LoginScene.FinishMainQuests();
        GameObject panel = new GameObject("WorkPanel");
        panel.SetActive(false);
        GameObject list = new GameObject("WorkList");
        list.transform.parent = panel.transform;
        GameObject execute = new GameObject("ExecutePanel");
        execute.transform.parent = panel.transform;
        GameObject button = new GameObject("QuickButton");
        button.transform.parent = execute.transform;
        Work_ExcuteWorkOnClick click = button.AddComponent<Work_ExcuteWorkOnClick>();
        click.type = Work_ExcuteWorkOnClick.ExcuteType.QuickExcuteNotice;
        click.workListObjects = new GameObject[] { list, execute };
        click.detectResultObject = panel.AddComponent<Work_ShowResult>();
        panel.SetActive(true);
        SWDApplication.instance.tempDataSystem.selectedWorkGUID = 0;
        SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 9200;
        return click;
    }

    /// <summary>Takes the gig from its offer's accept button; the server's role sync brings it before the offer closes.</summary>
    void TakenGig(int gig = 9200)
    {
        Notice_AcceptNotice accept = AcceptButton(Notice_AcceptNotice.AcceptType.Enforce, gig);
        accept.SendMessage("OnClick");
        LoginScene.StepUntil(() => !accept.noticeContent.gameObject.activeSelf);
        Assert.True(role.sNoticeData.ContainsKey(gig));
    }

    [Fact]
    public void QuickGigRunSkipsTheGameWithATopRating()
    {
        TakenGig();
        role.sWearData[13] = 9300;
        JsonSlot_Notice.noticeGameSuccess = false;
        Work_ExcuteWorkOnClick button = QuickGigButton();
        button.SendMessage("OnClick");

        LoginScene.StepUntil(() => !button.workListObjects[0].activeSelf);
        LoginScene.StepUntil(() => SWDApplication.instance.noticeSystem.gameEvaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_3);
        StepFor(0.5);   // the button's click lock runs out
    }

    [Theory]
    [InlineData("outfit")]
    [InlineData("taken")]
    [InlineData("AP")]
    public void QuickGigRunNeedsOutfitTakenGigAndAP(string missing)
    {
        if (missing != "taken")
            TakenGig();
        if (missing != "outfit")
            role.sWearData[13] = 9300;
        if (missing == "AP")
            role.sRoleBaseData.iAP = 1;
        JsonSlot_Notice.ExcuteSuccess = false;
        Work_ExcuteWorkOnClick button = QuickGigButton();
        button.SendMessage("OnClick");

        StepFor(0.6);
        Assert.False(JsonSlot_Notice.ExcuteSuccess);
        Assert.True(button.workListObjects[0].activeSelf);
    }

    [Fact]
    public void EndingABreachedGigDropsItAndClearsTheSelectedGig()
    {
        TakenGig();
        // The work screen's gig page, showing no gigs.
        GameObject page = new GameObject("NoticePage");
        page.SetActive(false);
        Work_SetupWorkList workList = page.AddComponent<Work_SetupWorkList>();
        workList.workType = Work_SetupWorkList.WorkType.Notice;
        workList.listItem = new GameObject("WorkItem");
        workList.listItem.transform.parent = page.transform;
        workList.listItem.SetActive(false);
        workList.detailButton = new GameObject("DetailButton");
        Serialized(workList, "m_ArrowGO_L", new GameObject("ArrowL"));
        Serialized(workList, "m_ArrowGO_R", new GameObject("ArrowR"));
        SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 9200;
        page.SetActive(true);
        StepFor(0.2);

        GameObject confirm = new GameObject("ConfirmButton");
        confirm.AddComponent<UltraTool>().SetVarValue(UltraType.TerminateBreach, 9200);
        confirm.SendMessage("OnClick");
        Assert.Equal(9200, SWDApplication.instance.eventSystem.workScene);

        LoginScene.StepUntil(() => SWDApplication.instance.tempDataSystem.selectedNoticeGUID == 0);
        Assert.Equal(0, SWDApplication.instance.eventSystem.workScene);
        Assert.False(role.sNoticeData.ContainsKey(9200));
    }

    [Fact]
    public void ExtendingAnOverdueGigShowsItsTimeLeftAgain()
    {
        // The 24-hour gig 9700, taken and now a minute overdue.
        Push(new JSONPG_MtoC_RoleSync_UpdateNoticeData { iDBFID = 9700, iTotalCount = 3, iEndTime = -60 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData);
        LoginScene.StepUntil(() => role.sNoticeData.ContainsKey(9700));

        // Its row in the work screen's gig list, as the overdue panel keeps it.
        GameObject item = new GameObject("NoticeItem");
        Work_ChooseNotice row = item.AddComponent<Work_ChooseNotice>();
        row.workInfo = new GameObject("WorkInfo");
        row.noticeName = item.AddComponent<UILabel>();
        row.needAP = new GameObject("AP").AddComponent<UILabel>();
        Serialized(row, "m_UILabExp", new GameObject("Exp").AddComponent<UILabel>());
        row.noticeDate = new GameObject("Date").AddComponent<UILabel>();
        row.progressRate = new GameObject("Rate").AddComponent<UILabel>();
        row.progressMax = new GameObject("Max").AddComponent<UILabel>();
        row.starSprtie = new GameObject("Star").AddComponent<UISprite>();
        row.starSprtie.transform.parent = new GameObject("Stars").transform;
        row.pickupSprite = item.AddComponent<UISprite>();
        row.breachNoticeIcon = new GameObject("Breach").AddComponent<UISprite>();
        Notice_NoticeContent detail = new GameObject("NoticeDetail").AddComponent<Notice_NoticeContent>();
        detail.noticeCondition = new UILabel[0];
        detail.playerCondition = new UILabel[0];
        Serialized(row, "m_NoticeContent", detail);
        row.SetNoticeGUID(9700);
        Assert.Equal("Overdue", row.noticeDate.text);
        SWDApplication.instance.noticeSystem.SetBreachNotice(row);

        GameObject confirm = new GameObject("ConfirmButton");
        confirm.AddComponent<UltraTool>().SetVarValue(UltraType.ExtendNotice_Item, 9700);
        confirm.SendMessage("OnClick");

        LoginScene.StepUntil(() => row.noticeDate.text == "23 h 59 min");
        Assert.False(row.breachNoticeIcon.enabled);
        // The refreshed row shows the gig's one star (difficulty 1) beside its template, not a second.
        EngineLoop.Step(GamePlayer.FrameTime);
        Assert.Equal(2, row.starSprtie.transform.parent.childCount);
    }

    [Fact]
    public void RepeatedGigRunCountsTheFinishedGig()
    {
        JsonSlot_Notice.noticeGameSuccess = false;
        JsonSlot_Notice.RunMoreNotice(9200, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem, 3);
        LoginScene.StepUntil(() => JsonSlot_Notice.noticeGameSuccess);
        Assert.Equal(0, role.GetNoticeFinishCount(ENUM_NoticeTargetType.ENUM_NoticeTargetType_1));

        // The server reports the gig finished with its wages.
        Push(new JSONPG_MtoC_RunMoreNoticeResult { iDBFID = 9200, iFinish = 1, iDemote = 1, iReferenceServerData = 1, iWage = 40, sAbility = new int[0], iItemGUID = new int[0], iItemCount = new int[0] }, PacketID.ENUM_JSONPG_MtoC_RunMoreNoticeResult);
        LoginScene.StepUntil(() => role.GetNoticeFinishCount(ENUM_NoticeTargetType.ENUM_NoticeTargetType_1) == 1);
        Assert.Equal(40, SWDApplication.instance.noticeSystem.NoticeFinishWage.iWage);
        Assert.Equal(ENUM_GameEvaluation.ENUM_GameEvaluation_2, SWDApplication.instance.noticeSystem.gameEvaluation);
    }

    [Fact]
    public void RefreshedOfferListShowsTheCompanyOffers()
    {
        SWDApplication.instance.tempDataSystem.selectedCompany = 9200;
        Notice_SetupNoticeList list = NoticeList();
        Push(new JSONPG_MtoC_RoleSync_UpdateCompanyData { iDBFID = 9200, sNotice = new int[] { 9200, 0 } }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCompanyData);
        LoginScene.StepUntil(() => SWDApplication.instance.noticeSystem.GetCompanyData() != null);

        GameObject button = new GameObject("RefreshButton");
        button.AddComponent<UltraTool>().SetVarValue(UltraType.RefreshNoticeList);
        button.SendMessage("OnClick");

        LoginScene.StepUntil(() => list.listGroup.transform.childCount == 2);
        Assert.False(list.noContent.activeSelf);
    }

    [Fact]
    public void WorkFinishPushSetsTheRecordedCounts()
    {
        JSONPG_MtoC_RoleSync_WorkFinishRecord record = new JSONPG_MtoC_RoleSync_WorkFinishRecord
        {
            sWorkWageLv1 = new int[] { 0, 0, 4, 0, 0, 0, 0, 0 },
            sWorkWageLv2 = new int[8], sWorkWageLv3 = new int[8], sWorkWageLv4 = new int[8], sWorkWageLv5 = new int[8],
            sWorkTrainLv1 = new int[8], sWorkTrainLv2 = new int[8], sWorkTrainLv3 = new int[8], sWorkTrainLv4 = new int[8],
            sWorkTrainLv5 = new int[] { 0, 0, 0, 0, 0, 0, 0, 6 },
        };
        Push(record, PacketID.ENUM_JSONPG_MtoC_RoleSync_WorkFinishRecord);

        LoginScene.StepUntil(() => role.GetWorkFinishCount(2507) == 6);
        Assert.Equal(4, role.GetWorkFinishCount(1102));
    }

    [Fact]
    public void PersonalBestPushesStoreTheScores()
    {
        Push(new JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest { emType = ENUM_WorkPersonalBestType.ENUM_WorkPersonalBestType_3, iScore = 880 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest);
        Push(new JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest { emType = ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Score, iScore = 450 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest);

        LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Score) == 450);
        // A job's best is kept by the last digit of its id.
        Assert.Equal(880, SWDApplication.instance.roleSystem.GetWorkPersonalBest(1203));
    }

    [Fact]
    public void GigRecordPushesSetFinishAndBreachCounts()
    {
        int[] finished = new int[14];
        finished[1] = 5;
        int[] breached = new int[9];
        breached[2] = 1;
        Push(new JSONPG_MtoC_RoleSync_NoticeFinishRecord { sNoticeTarget = finished }, PacketID.ENUM_JSONPG_MtoC_RoleSync_NoticeFinishRecord);
        Push(new JSONPG_MtoC_RoleSync_NoticeBreachRecord { sNoticeBreach = breached }, PacketID.ENUM_JSONPG_MtoC_RoleSync_NoticeBreachRecord);

        LoginScene.StepUntil(() => role.sRoleBaseData.sNoticeBreach.Get(ENUM_CompanyType.ENUM_CompanyType_3) == 1);
        Assert.Equal(5, role.GetNoticeFinishCount(ENUM_NoticeTargetType.ENUM_NoticeTargetType_1));
    }

    [Fact]
    public void GiftToTheGigNpcGetsItsReplyToTheGift()
    {
        // The main quest chain walked to gifting (118), and the gig's place shows NPC 9700.
        LoginScene.FinishMainQuests();
        LoginScene.StepUntil(() => role.sQuestData.ContainsKey(118));
        GameObject place = new GameObject("SceneContent");
        GameObject giftButton = new GameObject("Button_Gift");
        giftButton.transform.parent = place.transform;
        Notice_Gifting gifting = giftButton.AddComponent<Notice_Gifting>();
        Serialized(gifting, "m_NpcFavorabilityBar", giftButton.AddComponent<UI_FavorabilityBar>());
        gifting.SetNPCID(9700);

        // The gifts panel ("UIGifts") as its prefab holds it: four gift slots, the NPC's favour bar, the reply box, the send button.
        Notice_GiftingUIManager panel = ResourceManager.Instance.GetGameObjectPrefab("UIGifts").AddComponent<Notice_GiftingUIManager>();
        System.Collections.Generic.List<Notice_GiftingBox> slots = new System.Collections.Generic.List<Notice_GiftingBox>();
        for (int i = 0; i < 4; i++)
            slots.Add(new GameObject("GiftSlot" + i).AddComponent<Notice_GiftingBox>());
        Serialized(panel, "gifts", slots);
        Serialized(panel, "m_FavorabilityBar", new GameObject("FavourBar").AddComponent<UI_FavorabilityBar>());
        UILabel reply = new GameObject("ReplyText").AddComponent<UILabel>();
        Serialized(panel, "m_UILabDialogContent", reply);
        Serialized(panel, "m_ColidButtonSure", new GameObject("Button_Send").AddComponent<BoxCollider>());

        gifting.OnClickGifting();
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectOfType<Notice_GiftingUIManager>() != null);
        // The bouquet is put into the first slot, as clicking it in the bag does, and sent.
        slots[0].guid = 9701;
        slots[0].SetCount(1);
        UnityEngine.Object.FindObjectOfType<Notice_GiftingUIManager>().OnClickSend();

        LoginScene.StepUntil(() => reply.text == "Flowers? How kind of you.");
        // The bouquet's favorability value, as the server's role sync brings it.
        Assert.Equal(10, SWDApplication.instance.roleSystem.GetFavorabilityValue(9700));
    }

    [Fact]
    public void FavorabilityLevelUpPopupClosesWhole()
    {
        // The level-up popup ("UI_FavorabilityLevelUp") as its prefab holds it: the level-up object, the old and new title and level labels.
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("UI_FavorabilityLevelUp");
        UI_FavorabilityLevelUp popup = prefab.AddComponent<UI_FavorabilityLevelUp>();
        Serialized(popup, "m_LevalUPObj", new GameObject("LevelUPObj"));
        foreach (string label in new[] { "m_OriginalType", "m_OriginalLevel", "m_NextType", "m_NextLevel" })
            Serialized(popup, label, new GameObject(label).AddComponent<UILabel>());
        // NPC 9700's favour goes from 10 (Acquaintance) to 150 (Friend).
        Push(new JSONPG_MtoC_RoleSync_UpdateFavorabilityData { iDBFID = 9700, iValue = 150 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFavorabilityData);
        LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.GetFavorabilityValue(9700) == 150);
        bool closed = false;
        SWDApplication.instance.ShowFavorability(9700, 10, () => closed = true);
        GameObject shown = UnityEngine.Object.FindObjectsOfType<UI_FavorabilityLevelUp>().Single(w => w.gameObject != prefab).gameObject;

        shown.GetComponent<UI_FavorabilityLevelUp>().CloseUI();
        EngineLoop.Step(GamePlayer.FrameTime);

        Assert.True(closed);
        Assert.True(shown == null);
    }

    // ---------- Arena ----------

    /// <summary>A place on the leisure map as the map prefab holds it.</summary>
    static Leisure_EntryScene Place(int sceneID)
    {
        GameObject map = new GameObject("Map");
        GameObject place = new GameObject("Place" + sceneID);
        place.transform.parent = map.transform;
        Leisure_EntryScene entry = place.AddComponent<Leisure_EntryScene>();
        entry.mapObject = map;
        entry.sceneObject = new GameObject("SceneContent");
        entry.sceneObject.SetActive(false);
        entry.sceneIcon = place.AddComponent<UISprite>();
        entry.questButton = new GameObject("QuestButton");
        entry.InitialEntryScene(sceneID);
        return entry;
    }

    /// <summary>
    /// The arena screen ("UIArena") as its prefab holds it: the standing, mode and cooldown labels,
    /// the rivals list with its three cards, the rank-up opponent, the mode and reset buttons and the
    /// records panel with its row template; and the avatar model the arena copies, with its animator,
    /// pose controller and blinking eyes.
    /// </summary>
    static void BuildArena()
    {
        GameObject girl = SWDApplication.instance.avatarSystem.PartSelector.avatarGirl;
        girl.AddComponent<Animator>();
        girl.AddComponent<Avatar_Controller>();
        girl.AddComponent<Avatar_TimingWink>().avatarEyes = new GameObject("Eyes", typeof(MeshRenderer));
        Battle_ArenaManager screen = ResourceManager.Instance.GetGameObjectPrefab("UIArena").AddComponent<Battle_ArenaManager>();
        foreach (FieldInfo label in typeof(Battle_ArenaManager).GetFields().Where(f => f.FieldType == typeof(UILabel)))
            label.SetValue(screen, new GameObject(label.Name).AddComponent<UILabel>());
        screen.enemyList = new GameObject("EnemyList");
        screen.enemyInfos = Enumerable.Range(0, 3).Select(i => new GameObject("Enemy" + i).AddComponent<Battle_EnemyInfo>()).ToArray();
        screen.rankBattleInfo = new GameObject("RankUpBattle").AddComponent<Battle_RankUpBattle>();
        screen.rankBattleInfo.npcPortrait = new GameObject("NpcPortrait").AddComponent<UISprite>();
        screen.rankBattleInfo.npcName = new GameObject("NpcName").AddComponent<UILabel>();
        screen.rankBattleInfo.areaName = new GameObject("AreaName").AddComponent<UILabel>();
        screen.rankBattleInfo.npcCP = new GameObject("NpcCP").AddComponent<UILabel>();
        screen.rankupButton = new GameObject("RankUpButton", typeof(BoxCollider));
        screen.rankupIcon = new GameObject("RankUpIcon");
        screen.resetButton = new GameObject("ResetButton", typeof(BoxCollider));
        screen.recordPanel = new GameObject("RecordPanel");
        screen.recordPanel.SetActive(false);
        GameObject record = new GameObject("Record");
        record.transform.parent = screen.recordPanel.transform;
        foreach (string label in new[] { "Name", "Rank", "Time" })
            new GameObject(label, typeof(UILabel)).transform.parent = record.transform;
        Serialized(screen.recordPanel.AddComponent<Battle_SetupRecordList>(), "listItem", record);
    }

    /// <summary>
    /// Enters the arena from its place on the leisure map, with the role's arena data as the login
    /// brings it (zone 9700, no rank yet: a first visit).
    /// </summary>
    Battle_ArenaManager EnterArena()
    {
        BuildArena();
        Leisure_EntryScene arena = Place(9201);
        arena.sceneObject.AddComponent<Leisure_SceneContent>().sceneBackground = arena.sceneObject.AddComponent<UISprite>();
        arena.mapObject.AddComponent<MapTableSystem>();
        arena.mapObject.AddComponent<MapSystem>();
        arena.SendMessage("OnClick");

        LoginScene.StepUntil(() => role.sRoleBaseData.iSceneID == 9201 && GameObject.Find("UIArena") != null);
        Assert.False(arena.mapObject.activeSelf);
        return GameObject.Find("UIArena").GetComponent<Battle_ArenaManager>();
    }

    [Fact]
    public void ArenaPlaceEntersTheArenaWithItsShippedSwitch()
    {
        Battle_ArenaManager arena = EnterArena();

        // The role's standing, and on a first visit the rank-up battle against the next zone's NPC.
        Assert.Equal("Rank: 0", arena.rankLabel.text);
        Assert.Equal("CP: 0", arena.CPLabel.text);
        Assert.Equal("Zone: Town Stage", arena.zoneLabel.text);
        Assert.Equal("Rank-up ranks: 1~10", arena.upgradeCondition.text);
        int battles = role.sRoleBaseData.iMaxBattleTimes;
        Assert.Equal("Battles left: " + battles + "/" + battles, arena.battleLimitLabel.text);
        Assert.Equal("Rank-up battle", arena.battleTypeLabel.text);
        Assert.Equal("CP: 0", arena.rankBattleInfo.npcCP.text);

        arena.SwitchBattleUI();

        Assert.Equal("Challenges", arena.battleTypeLabel.text);
    }

    [Fact]
    public void RankUpBattleInTheCountdownIsRefused()
    {
        LoginScene.BuildConfirmWindow();
        BuildArena();
        new GameObject("Map", typeof(MapTableSystem), typeof(MapSystem));
        // The server opens the arena again after a battle, with the countdown to the next one.
        Push(new JSONPG_MtoC_BattleOpenUIResult { iCountdown = 30 }, PacketID.ENUM_JSONPG_MtoC_BattleOpenUIResult);
        LoginScene.StepUntil(() => GameObject.Find("UIArena") != null);
        Battle_ArenaManager arena = GameObject.Find("UIArena").GetComponent<Battle_ArenaManager>();
        LoginScene.StepUntil(() => arena.battleCoolDownLabel.enabled && arena.battleCoolDownLabel.text.EndsWith(" until the next battle"));

        arena.rankBattleInfo.ExcuteRankUpBattle();

        Assert.Contains(UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>(), w => w.label.text == "Wait for the countdown to end before the next battle.");
    }

    [Fact]
    public void RecordsButtonListsTheBattlesWithTheNewRanks()
    {
        Battle_ArenaManager arena = EnterArena();
        // A battle the server recorded for the role.
        Push(new JSONPG_MtoC_RoleSync_UpdateBattleRecord { iID = 1, strTargetName = "Bea", iNewRank = 4 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleRecord);

        arena.RequestOpenRecordUI();

        LoginScene.StepUntil(() => GameObject.Find("Record0") != null);
        Assert.Equal("Rank: 4", GameObject.Find("Record0").transform.Find("Rank").GetComponent<UILabel>().text);
    }

    [Fact]
    public void FailedArenaOpeningKeepsTheCountdownAndOpensNoArena()
    {
        Push(new JSONPG_MtoC_BattleOpenUIResult { Result = 1, iCountdown = 30, iListEmpty = 1 }, PacketID.ENUM_JSONPG_MtoC_BattleOpenUIResult);

        LoginScene.StepUntil(() => SWDApplication.instance.battleSystem.GetCountdown() == 30);
        Assert.Null(GameObject.Find("UIArena"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HiredCareerHelperIsAnotherRoleElseTheRunStaysSolo(bool otherRole)
    {
        if (otherRole)
            scene.server.StoreRole("Bea", new int[] { 9301, 102, 103, 104, 105 }, 2);
        GameObject helpUI = new GameObject("FriendHelpUI");
        Work_FriendHelpUI friendHelp = helpUI.AddComponent<Work_FriendHelpUI>();
        UILabel helperName = helpUI.AddComponent<UILabel>();
        Serialized(friendHelp, "m_UiLabRoleName", helperName);
        GameObject helpButton = new GameObject("HelpButton");
        helpButton.SetActive(false);
        Serialized(friendHelp, "m_HelpButton_Notice", helpButton.AddComponent<Work_ExcuteWorkOnClick>());
        Serialized(friendHelp, "uiPages", new GameObject[] { new GameObject("DataPage"), new GameObject("AskPage") });
        friendHelp.OnClickRequire();

        LoginScene.StepUntil(() => friendHelp.support == ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers);
        Assert.Equal(otherRole ? "Bea" : "", helperName.text);
        Assert.Equal(otherRole ? ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers : ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, friendHelp.HaveHelpers());
    }

    [Fact]
    public void BattleRecordsAreAgedFromTheServerClock()
    {
        // The record list's answer: the server's clock stands two hours past a record of time 0.
        Push(new JSONPG_MtoC_BattleRecordResult { iCorrectionTime = 7200 }, PacketID.ENUM_JSONPG_MtoC_BattleRecordResult);

        LoginScene.StepUntil(() => SWDApplication.instance.battleSystem.CalEventTime(0) == "2 h ago");
        Assert.Equal("Just now", SWDApplication.instance.battleSystem.CalEventTime(7170));
    }

    // ---------- Role status ----------

    [Fact]
    public void TalentResetShowsTheRoleTalentsAgain()
    {
        // The role status screen with its talent page: eight rows of five stars and the added-points label.
        GameObject screen = new GameObject("RoleStatus");
        screen.SetActive(false);
        GameObject page = new GameObject("TalentPage");
        page.transform.parent = screen.transform;
        UI_SetRoleTalent talent = page.AddComponent<UI_SetRoleTalent>();
        Transform[] rows = new Transform[8];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = new GameObject("Talent" + i).transform;
            rows[i].parent = page.transform;
            for (int j = 0; j < 5; j++)
                new GameObject("Star" + j).AddComponent<UISprite>().transform.parent = rows[i];
        }
        Serialized(talent, "allTalentStarParents", rows);
        UILabel added = page.AddComponent<UILabel>();
        Serialized(talent, "uiLabAddpend", added);
        screen.AddComponent<UI_RoleStatusSwitch>();
        screen.SetActive(true);
        Assert.Equal("0/20", added.text);

        // The server's reset comes with the new talents, then the result.
        SWDApplication.instance.roleSystem.SetGifts(9, ENUM_GiftsType.ENUM_GiftsType_Acting);
        SWDApplication.instance.roleSystem.SetGifts(4, ENUM_GiftsType.ENUM_GiftsType_Song);
        talent.ExecuteTalentReset();

        LoginScene.StepUntil(() => added.text == "3/20");
        Assert.True(rows[0].GetChild(4).gameObject.activeSelf);
        Assert.False(rows[1].GetChild(4).gameObject.activeSelf);
    }

    /// <summary>
    /// The profile screen ("RoleInfor") as its prefab holds it: main page with portrait and name, the
    /// name page with its input, the portrait page with one portrait box, the confirm boxes and the mask.
    /// </summary>
    static RoleInforUIManager RoleInfor(out UISprite head, out UILabel name)
    {
        RoleInforUIManager manager = ResourceManager.Instance.GetGameObjectPrefab("RoleInfor").AddComponent<RoleInforUIManager>();
        foreach (string page in new[] { "m_MainUIGO", "m_NameUIGO", "m_HeadUIGO", "m_CheckBoxGONaming", "m_CheckBoxGOHead" })
            Serialized(manager, page, new GameObject(page));
        Serialized(manager, "m_UISprMask", new GameObject("Mask").AddComponent<UISprite>());
        Serialized(manager, "m_CheckBoxContent", new GameObject("CheckText").AddComponent<UILabel>());
        Serialized(manager, "m_UIInputNaming", new GameObject("NameInput").AddComponent<UIInput>());
        Serialized(manager, "m_HeadPrefab", new GameObject("HeadBox").AddComponent<RoleInfor_HeadBox>());
        head = new GameObject("Head").AddComponent<UISprite>();
        Serialized(manager, "m_UISprHead", head);
        name = new GameObject("Name").AddComponent<UILabel>();
        Serialized(manager, "m_UILabName", name);

        UI_FunctionButtonEvent button = new GameObject("Button_VipInfo").AddComponent<UI_FunctionButtonEvent>();
        button.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.VipInfo;
        button.buttons = new GameObject[0];
        button.OnClick();
        RoleInforUIManager opened = UnityEngine.Object.FindObjectOfType<RoleInforUIManager>();
        Idle(opened);
        return opened;
    }

    /// <summary>Steps until the screen's fade has ended and it takes clicks again.</summary>
    static void Idle(RoleInforUIManager manager)
    {
        FieldInfo playing = typeof(RoleInforUIManager).GetField("m_UIPlaying", BindingFlags.NonPublic | BindingFlags.Instance);
        LoginScene.StepUntil(() => !(bool)playing.GetValue(manager));
    }

    [Fact]
    public void NameChangeIsConfirmedAtItsPriceAndShowsTheNewName()
    {
        role.sRoleBaseData.iDiamond = 100;
        UISprite head;
        UILabel name;
        RoleInforUIManager screen = RoleInfor(out head, out name);
        Assert.Equal("Amy", name.text);
        screen.OnClickChangeName();
        Idle(screen);
        screen.OnClickNamingArea();
        ((UIInput)typeof(RoleInforUIManager).GetField("m_UIInputNaming", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen)).value = "Bella";
        screen.OnClickNameDefine();
        Idle(screen);
        Assert.Equal("Change the name for 100 diamonds?", ((UILabel)typeof(RoleInforUIManager).GetField("m_CheckBoxContent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen)).text);

        screen.OnClickCheckBoxDefine();
        LoginScene.StepUntil(() => name.text == "Bella");
        Assert.Equal("Bella", SWDApplication.instance.roleSystem.GetRoleName());
    }

    [Fact]
    public void BoughtPortraitBecomesTheRolePortrait()
    {
        role.sRoleBaseData.iDiamond = 20;
        UISprite head;
        UILabel name;
        RoleInforUIManager screen = RoleInfor(out head, out name);
        Assert.Equal("Portrait_0", head.spriteName);
        screen.OnClickChangeHead();
        Idle(screen);
        RoleInfor_HeadBox bought = UnityEngine.Object.FindObjectsOfType<RoleInfor_HeadBox>().Single(box => box.GUID == 1);
        bought.SendMessage("OnClick");
        screen.OnClickHeadDefine();
        Idle(screen);

        screen.OnClickCheckBoxHeadDefine();
        LoginScene.StepUntil(() => head.spriteName == "Portrait_1");
        Assert.True(role.sRoleBaseData.sPortraitFlag.GetFlag(1));
    }

    /// <summary>The role status screen's savvy page with its acting row, as its prefab holds it.</summary>
    static UI_SetRoleSavvy SavvyPage(out UI_EachSavvy acting, out UILabel actingPoints)
    {
        GameObject screen = new GameObject("RoleStatus");
        screen.SetActive(false);
        UI_RoleStatusSwitch statusSwitch = screen.AddComponent<UI_RoleStatusSwitch>();
        Serialized(statusSwitch, "checkBoxGO", new GameObject("CheckBox"));
        Serialized(statusSwitch, "uiLabCheckBox", screen.AddComponent<UILabel>());
        GameObject page = new GameObject("SavvyPage");
        page.transform.parent = screen.transform;
        UI_SetRoleSavvy savvy = page.AddComponent<UI_SetRoleSavvy>();
        GameObject row = new GameObject("ActingRow");
        row.transform.parent = page.transform;
        acting = row.AddComponent<UI_EachSavvy>();
        acting.savvyType = ENUM_SavvyType.ENUM_SavvyType_Acting;
        actingPoints = row.AddComponent<UILabel>();
        Serialized(acting, "uiLabPoint", actingPoints);
        screen.SetActive(true);
        return savvy;
    }

    [Theory]
    [InlineData(10, "1")]
    [InlineData(9, "0")]
    public void SavvyPurchaseNeedsItsDiamonds(int diamonds, string pointsShown)
    {
        // Savvy opens once the main quest chain is finished.
        LoginScene.FinishMainQuests();
        role.sRoleBaseData.iDiamond = diamonds;
        UI_EachSavvy acting;
        UILabel actingPoints;
        UI_SetRoleSavvy savvy = SavvyPage(out acting, out actingPoints);
        acting.OnClickAdd();
        savvy.ExecuteSavvyAdd();
        // The server raises the savvy in its role sync before the result.
        SWDApplication.instance.roleSystem.SetSavvy(1, ENUM_SavvyType.ENUM_SavvyType_Acting);

        LoginScene.StepUntil(() => actingPoints.text == pointsShown);
        StepFor(0.3);
        Assert.Equal(pointsShown, actingPoints.text);
    }

    // ---------- Notice games ----------

    static T Read<T>(object part, string field)
    {
        return (T)part.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(part);
    }

    /// <summary>A widget of the prefab holding <typeparamref name="T"/>; a template the game copies or shows starts hidden.</summary>
    static T Part<T>(GameObject prefab, bool shown = true) where T : Component
    {
        GameObject part = new GameObject(typeof(T).Name);
        part.SetActive(shown);
        part.transform.parent = prefab.transform;
        return part.AddComponent<T>();
    }

    /// <summary>A countdown figure or start picture: shown for a tenth of a second, then its tween's end calls <paramref name="onShown"/>.</summary>
    static GameObject Shown(GameObject prefab, EventDelegate.Callback onShown)
    {
        TweenScale tween = Part<TweenScale>(prefab, false);
        tween.duration = 0.1f;
        tween.gameObject.AddComponent<UILabel>();
        tween.gameObject.AddComponent<UISprite>();
        EventDelegate.Add(tween.onFinished, onShown);
        return tween.gameObject;
    }

    static GameScoreBar ScoreBar(GameObject prefab)
    {
        GameScoreBar bar = Part<GameScoreBar>(prefab);
        Serialized(bar, "m_AllStars", new GameScore_Star[0]);
        return bar;
    }

    /// <summary>The parts every notice game's screen has: countdown, start picture and the two end pictures.</summary>
    static void GameScreen(IGameUI ui, GameObject prefab)
    {
        Serialized(ui, "m_CountdownPrefab", Shown(prefab, ui.OnCountdownFinished));
        Serialized(ui, "m_StartObj", Shown(prefab, ui.StartGameShowFinish).GetComponent<UISprite>());
        Serialized(ui, "m_FinishedGO_Success", Part<UISprite>(prefab, false).gameObject);
        Serialized(ui, "m_FinishedGO_Failure", Part<UISprite>(prefab, false).gameObject);
    }

    /// <summary>
    /// The prefab the gig's game loads, with the parts its code looks up, and what the player does
    /// in it once it is played (Dance and Acting play the match-3 stand-in, which needs nothing).
    /// </summary>
    static Action NoticeGame(string game)
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("NoticeGame_" + game);
        if (game == "Song")
        {
            // The music game: five lanes, the note the lanes copy, one life.
            MusicUIManager ui = prefab.AddComponent<MusicUIManager>();
            GameScreen(ui, prefab);
            ui.m_System = prefab.AddComponent<MusicSystem>();
            ui.m_Roads = new MusicRoad[5];
            for (int i = 0; i < 5; i++)
                ui.m_Roads[i] = Part<MusicRoad>(prefab);
            MusicBall note = Part<MusicBall>(prefab, false);
            note.gameObject.AddComponent<TweenScale>();
            Serialized(ui, "m_BallSource", note);
            Serialized(ui, "m_LifeObjs", new GameObject[] { Part<UISprite>(prefab).gameObject });
            Serialized(ui, "m_BallNumber", Part<UILabel>(prefab));
            Serialized(ui, "m_ScoreBar", ScoreBar(prefab));
            return () => { };
        }
        if (game == "Host")
        {
            // The spelling game: one row of three boxes, three letter balls; level 1 asks one
            // question of game level 1 with three letters on offer, one try, 10 points a right letter.
            SpellUIManager ui = prefab.AddComponent<SpellUIManager>();
            prefab.AddComponent<SpellSystem>();
            GameScreen(ui, prefab);
            SpellSetting setting = prefab.AddComponent<SpellSetting>();
            SpellSetting.GUIDRange questions = new SpellSetting.GUIDRange();
            Serialized(questions, "m_QuestFloor", 1);
            Serialized(questions, "m_QuestCell", 1);
            SpellSetting.Level level = new SpellSetting.Level();
            Serialized(level, "m_QuestCount", new SpellSetting.GUIDRange[] { questions });
            Serialized(level, "m_AnswerCount", 3);
            Serialized(level, "m_AnswerTimes", 1);
            Serialized(level, "m_Score_One", 10);
            Serialized(level, "m_Score_Two", 20);
            Serialized(level, "m_Score_Three", 30);
            Serialized(setting, "m_Levels", new SpellSetting.Level[] { level });
            Serialized(setting, "m_ScoreForTimesPer", new int[] { 10 });
            Serialized(ui, "m_Setting", setting);
            SpellUIManager.WordBoxRow row = new SpellUIManager.WordBoxRow { m_Boxs = new Spell_WordBox[3] };
            Spell_WordBall[] balls = new Spell_WordBall[3];
            for (int i = 0; i < 3; i++)
            {
                row.m_Boxs[i] = Part<Spell_WordBox>(prefab);
                row.m_Boxs[i].transform.localPosition = new Vector3(100 * i, 0, 0);
                Serialized(row.m_Boxs[i], "m_TransScale", row.m_Boxs[i].transform);
                balls[i] = Part<Spell_WordBall>(prefab);
                Serialized(balls[i], "m_TransScale", balls[i].transform);
            }
            Serialized(ui, "m_BoxRows", new SpellUIManager.WordBoxRow[] { row });
            Serialized(ui, "m_AllBalls", balls);
            Serialized(ui, "m_AllRoutes", new CameraPathBezierAnimator[0]);
            Serialized(ui, "m_BallRoot", Part<UIWidget>(prefab).transform);
            Serialized(ui, "m_DragAnswerTrans", Part<UIWidget>(prefab).transform);
            Serialized(ui, "m_ScoreBar", ScoreBar(prefab));
            return () =>
            {
                // The player drags the ball with the blank's letter onto the blank.
                SpellSystem played = null;
                LoginScene.StepUntil(() => (played = UnityEngine.Object.FindObjectOfType<SpellSystem>()) != null && played.IsOperating());
                Spell_WordBox blank = Array.Find(Read<SpellUIManager.WordBoxRow[]>(played.GetComponent<SpellUIManager>(), "m_BoxRows")[0].m_Boxs, b => b.state == Spell_WordBox.EState.Quest);
                Spell_WordBall letter = Array.Find(Read<Spell_WordBall[]>(played.GetComponent<SpellUIManager>(), "m_AllBalls"), b => b.word != null && b.word.word == blank.answerWord);
                letter.SendMessage("OnPress", true);
                letter.transform.localPosition = blank.transform.localPosition;
                letter.SendMessage("OnPress", false);
            };
        }
        if (game == "Model")
        {
            // The pose game: the teacher's and the player's turns, six pose buttons, the
            // player's countdown and photo flash.
            CharmUIManager ui = prefab.AddComponent<CharmUIManager>();
            prefab.AddComponent<CharmSystem>();
            GameScreen(ui, prefab);
            Serialized(ui, "m_ScoreBar", ScoreBar(prefab));
            Charm_ExecuteStage_PlayerPlaying player = prefab.AddComponent<Charm_ExecuteStage_PlayerPlaying>();
            Charm_ExecuteStage_PlayerPlaying_ActionButton[] poses = new Charm_ExecuteStage_PlayerPlaying_ActionButton[6];
            for (int i = 0; i < 6; i++)
            {
                poses[i] = Part<Charm_ExecuteStage_PlayerPlaying_ActionButton>(prefab);
                Serialized(poses[i], "m_ActionNumber", i + 1);
            }
            Serialized(player, "m_AllActionButtons", poses);
            Serialized(player, "m_CountdownPrefab", Shown(prefab, player.OnCountdownFinished));
            Serialized(player, "m_StartObj", Shown(prefab, player.StartGameShowFinish));
            Serialized(player, "m_UISprWhite", Part<UISprite>(prefab));
            Serialized(player, "m_Spotlights", new GameObject[0]);
            Charm_ExecuteStage_OpenToPlayer playerTurn = prefab.AddComponent<Charm_ExecuteStage_OpenToPlayer>();
            Serialized(playerTurn, "m_Spotlights", new GameObject[0]);
            Serialized(ui, "m_AllStageInstance", new ICharm_ExecuteStage[] { prefab.AddComponent<Charm_ExecuteStage_OpenToTeacter>(), prefab.AddComponent<Charm_ExecuteStage_TeacterPlaying>(), prefab.AddComponent<Charm_ExecuteStage_CloseToPlayer>(), playerTurn, player });
            return () =>
            {
                // The player strikes the teacher's pose until the game takes it.
                CharmUIManager played = null;
                LoginScene.StepUntil(() => (played = UnityEngine.Object.FindObjectOfType<CharmUIManager>()) != null);
                Charm_ExecuteStage_PlayerPlaying_ActionButton pose = Array.Find(Read<Charm_ExecuteStage_PlayerPlaying_ActionButton[]>(played.GetComponent<Charm_ExecuteStage_PlayerPlaying>(), "m_AllActionButtons"), b => b.actionNumber == played.GetAnswer(0));
                LoginScene.StepUntil(() =>
                {
                    pose.SendMessage("OnClick");
                    return played.GetComponent<CharmSystem>().playerScore > 0;
                });
            };
        }
        return () => { };
    }

    /// <summary>
    /// Takes the gig and clicks the run button of the work screen, with the gig selected and the main
    /// quest chain finished (which opens the gigs).
    /// </summary>
    void RunGig(int gig)
    {
        LoginScene.FinishMainQuests();
        TakenGig(gig);
        role.sWearData[13] = 9300;

        // The work screen: the run button, the friend help page and the place the game opens under.
        GameObject panel = new GameObject("WorkPanel");
        panel.SetActive(false);
        panel.AddComponent<Work_FriendHelpUI>();
        GameObject button = new GameObject("RunButton");
        button.transform.parent = panel.transform;
        Work_ExcuteWorkOnClick run = button.AddComponent<Work_ExcuteWorkOnClick>();
        run.type = Work_ExcuteWorkOnClick.ExcuteType.ExcuteNotice;
        run.workListObjects = new GameObject[] { new GameObject("WorkList"), button };
        run.detectResultObject = panel.AddComponent<Work_ShowResult>();
        run.gameStateParent = new GameObject("GameParent");
        panel.SetActive(true);
        SWDApplication.instance.tempDataSystem.selectedWorkGUID = 0;
        SWDApplication.instance.tempDataSystem.selectedNoticeGUID = gig;
        Work_PressureDetect.serverResult = false;
        button.SendMessage("OnClick");
    }

    [Theory]
    [InlineData(9601, "Acting", ENUM_GameEvaluation.ENUM_GameEvaluation_0)]
    [InlineData(9602, "Song", ENUM_GameEvaluation.ENUM_GameEvaluation_1)]
    [InlineData(9603, "Model", ENUM_GameEvaluation.ENUM_GameEvaluation_3)]
    [InlineData(9604, "Host", ENUM_GameEvaluation.ENUM_GameEvaluation_1)]
    [InlineData(9605, "Dance", ENUM_GameEvaluation.ENUM_GameEvaluation_0)]
    public void RunGigPlaysItsNoticeGameToTheEndAndSendsTheResult(int gig, string game, ENUM_GameEvaluation expected)
    {
        Action play = NoticeGame(game);
        RunGig(gig);

        play();
        // The game's rating goes to the server (NoticeGame) and comes back in its result.
        LoginScene.StepUntil(() => Work_PressureDetect.serverResult);
        Assert.Equal(expected, SWDApplication.instance.noticeSystem.gameEvaluation);        StepFor(0.5);   // the button's click lock runs out
    }

    [Fact]
    public void SpellingGameGivesEachBoxRowAsManyLettersAsItHasBoxes()
    {
        NoticeGame("Host");
        // The screen's three boxes stand in three rows of one box, so "CAT" takes a row a letter.
        SpellUIManager ui = ResourceManager.Instance.GetGameObjectPrefab("NoticeGame_Host").GetComponent<SpellUIManager>();
        Serialized(ui, "m_BoxRows", Read<SpellUIManager.WordBoxRow[]>(ui, "m_BoxRows")[0].m_Boxs.Select(box => new SpellUIManager.WordBoxRow { m_Boxs = new[] { box } }).ToArray());
        RunGig(9604);

        SpellSystem played = null;
        LoginScene.StepUntil(() => (played = UnityEngine.Object.FindObjectOfType<SpellSystem>()) != null && played.IsOperating());
        Assert.Equal(new[] { "C", "A", "T" }, Read<SpellUIManager.WordBoxRow[]>(played.GetComponent<SpellUIManager>(), "m_BoxRows").Select(row => row.m_Boxs[0].answerWord));
        StepFor(0.5);   // the button's click lock runs out
    }

    [Fact]
    public void SpellingGameMarksTheAnswerAfterTwoLineFeeds()
    {
        NoticeGame("Host");
        // Three rows of one box again; the question "A\nB\nC" asks for its fifth character, 'C'.
        SpellUIManager ui = ResourceManager.Instance.GetGameObjectPrefab("NoticeGame_Host").GetComponent<SpellUIManager>();
        Serialized(ui, "m_BoxRows", Read<SpellUIManager.WordBoxRow[]>(ui, "m_BoxRows")[0].m_Boxs.Select(box => new SpellUIManager.WordBoxRow { m_Boxs = new[] { box } }).ToArray());
        GameDataDB.NoticeGame1DatabaseDB.GetData(9601).Name = "A\nB\nC";
        GameDataDB.NoticeGame1DatabaseDB.GetData(9601).CharNum_1 = 5;
        RunGig(9604);

        SpellSystem played = null;
        LoginScene.StepUntil(() => (played = UnityEngine.Object.FindObjectOfType<SpellSystem>()) != null && played.IsOperating());
        Assert.Equal(new[] { "C" }, Read<SpellUIManager.WordBoxRow[]>(played.GetComponent<SpellUIManager>(), "m_BoxRows").Where(row => row.m_Boxs[0].state == Spell_WordBox.EState.Quest).Select(row => row.m_Boxs[0].answerWord));
        StepFor(0.5);   // the button's click lock runs out
    }

    [Fact]
    public void SongGigWithoutItsLevelEndsAsAFailure()
    {
        NoticeGame("Song");
        GameDataDB.NoticeDB.GetData(9602).StageID = 0;
        RunGig(9602);

        LoginScene.StepUntil(() => Work_PressureDetect.serverResult);
        Assert.Equal(ENUM_GameEvaluation.ENUM_GameEvaluation_0, SWDApplication.instance.noticeSystem.gameEvaluation);        StepFor(0.5);   // the button's click lock runs out
    }
}
