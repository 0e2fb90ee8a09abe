using System;
using System.Diagnostics;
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

    /// <summary>Sets a serialized field the way the prefab holds it.</summary>
    static void Serialized(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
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
        JsonSlot_Schedule.MakeSchedules(1101, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0);
        JsonSlot_Schedule.MakeSchedules(1101, ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond, ENUM_GameEvaluation.ENUM_GameEvaluation_3, ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, 0);

        LoginScene.StepUntil(() => role.GetWorkFinishCount(1101) == 1);
        StepFor(0.3);
        Assert.Equal(1, role.GetWorkFinishCount(1101));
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

    // ---------- Titles ----------

    [Theory]
    [InlineData(30, true)]
    [InlineData(29, false)]
    public void NextActingTitleNeedsItsAbility(int acting, bool earned)
    {
        role.sRoleBaseData.sArtistData.sAbility.Set(acting, ENUM_AbilityType.ENUM_AbilityType_Acting);
        SWDApplication.instance.titleSystem.CheckChangeTitle(false);

        if (earned)
            LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.IsShowGotTitleEffect());
        else
            StepFor(0.3);
        Assert.Equal(earned, SWDApplication.instance.roleSystem.IsShowGotTitleEffect());
        Assert.Equal(earned ? 9201 : 0, SWDApplication.instance.roleSystem.GetShowGotTitleID());
    }

    // ---------- Achievements ----------

    [Fact]
    public void AchievementButtonOpensTheAchievementScreen()
    {
        // The lobby's main buttons, with the system menu the screen closes.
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

        GameObject button = new GameObject("AchieveButton");
        button.AddComponent<Achieve_ButtonEvent>().type = Achieve_ButtonEvent.AchieveButtonType.AchieveButtonType_OpenUI;
        button.SendMessage("OnClick");

        LoginScene.StepUntil(() => GameObject.Find("AchieveUI") != null);
        Assert.False(systemButton.targetObject.activeSelf);
    }

    [Fact]
    public void AchievementRewardButtonMarksTheRewardTaken()
    {
        JsonSlot_Achievement.ReceiveRewardSuccess = false;
        GameObject button = new GameObject("RewardButton");
        button.AddComponent<Achieve_ButtonEvent>().type = Achieve_ButtonEvent.AchieveButtonType.AchieveButtonType_ReceiveReward;
        button.SendMessage("OnClick");

        LoginScene.StepUntil(() => JsonSlot_Achievement.ReceiveRewardSuccess);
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
    Notice_AcceptNotice AcceptButton(Notice_AcceptNotice.AcceptType type)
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
        accept.SetNoticeID(9200);
        return accept;
    }

    [Fact]
    public void AcceptingAnOfferTakesItAndClosesTheOffer()
    {
        role.sRoleBaseData.iAP = 2;
        Notice_AcceptNotice accept = AcceptButton(Notice_AcceptNotice.AcceptType.Enforce);
        accept.SendMessage("OnClick");

        LoginScene.StepUntil(() => !accept.noticeContent.gameObject.activeSelf);
        Assert.True(accept.contaceFeedback.m_Frame.activeSelf);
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

    /// <summary>The work screen's quick-run button for the selected gig, as the WorkUI prefab holds it.</summary>
    static Work_ExcuteWorkOnClick QuickGigButton()
    {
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

    /// <summary>The server's role sync after the gig 9200 was taken.</summary>
    void TakenGig()
    {
        Push(new JSONPG_MtoC_RoleSync_UpdateNoticeData { iDBFID = 9200, iTotalCount = 3, iEndTime = 3600 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData);
        LoginScene.StepUntil(() => role.sNoticeData.ContainsKey(9200));
    }

    [Fact]
    public void QuickGigRunSkipsTheGameWithATopRating()
    {
        TakenGig();
        role.sWearData[13] = 9300;
        role.sRoleBaseData.iAP = 2;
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
        role.sRoleBaseData.iAP = missing == "AP" ? 1 : 2;
        JsonSlot_Notice.ExcuteSuccess = false;
        Work_ExcuteWorkOnClick button = QuickGigButton();
        button.SendMessage("OnClick");

        StepFor(0.6);
        Assert.False(JsonSlot_Notice.ExcuteSuccess);
        Assert.True(button.workListObjects[0].activeSelf);
    }

    [Fact]
    public void EndingABreachedGigClearsTheSelectedGig()
    {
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
    }

    [Fact]
    public void DroppedGigLeavesTheRoleData()
    {
        TakenGig();
        Assert.True(role.sNoticeData[9200].sEndTimeForClient > S_Tools.GetServerDateTime().AddMinutes(59));

        Push(new JSONPG_MtoC_RoleSync_DelNoticeData { iDBFID = 9200 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_DelNoticeData);
        LoginScene.StepUntil(() => !role.sNoticeData.ContainsKey(9200));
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

    [Fact]
    public void ArenaStaysClosedWhileItsSwitchIsOff()
    {
        Assert.Equal(0, GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_3));
        Leisure_EntryScene arena = Place(9201);
        arena.SendMessage("OnClick");

        StepFor(0.3);
        Assert.Equal(0, role.sRoleBaseData.iSceneID);
        Assert.True(arena.mapObject.activeSelf);
    }

    [Fact]
    public void FailedArenaOpeningKeepsTheCountdownAndOpensNoArena()
    {
        Push(new JSONPG_MtoC_BattleOpenUIResult { Result = 1, iCountdown = 30, iListEmpty = 1 }, PacketID.ENUM_JSONPG_MtoC_BattleOpenUIResult);

        LoginScene.StepUntil(() => SWDApplication.instance.battleSystem.GetCountdown() == 30);
        Assert.Null(GameObject.Find("UIArena"));
    }

    [Fact]
    public void HiringCareerHelpShowsTheHelper()
    {
        GameObject helpUI = new GameObject("FriendHelpUI");
        Work_FriendHelpUI friendHelp = helpUI.AddComponent<Work_FriendHelpUI>();
        GameObject helpButton = new GameObject("HelpButton");
        helpButton.SetActive(false);
        Serialized(friendHelp, "m_HelpButton_Notice", helpButton.AddComponent<Work_ExcuteWorkOnClick>());
        Serialized(friendHelp, "uiPages", new GameObject[] { new GameObject("DataPage"), new GameObject("AskPage") });
        friendHelp.OnClickRequire();

        LoginScene.StepUntil(() => friendHelp.support == ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Careers);
        Assert.NotNull(friendHelp.helpers);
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
}
