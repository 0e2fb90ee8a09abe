/*
 * Runs the game's activity, quest, dialogue, date, fans, explore and reward features end to end,
 * the way the game's own buttons and server answers drive them. Each test first gets a logged-in
 * role from a LoginScene. It then builds the UI objects a prefab would hold by creating child
 * GameObjects and filling their private fields through reflection. Next it starts the feature
 * through the same call or OnClick message the game uses. Finally it pushes server packets and
 * steps the engine with LoginScene.StepUntil until the expected state shows. Order matters:
 * screens must be built before the banner click that opens them, and info must arrive before a
 * banner's notify flag is read. State is reached through SWDApplication.instance and the systems'
 * static instances, which the tests read and write directly.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The activities, love dates, fans events, exploring, story events and quests, each started the
/// way the game starts it, against the server stand-in.
/// </summary>
public class ActivityTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the test class for every test, so every test gets its own
    /// scene and server from this initializer.
    /// </summary>
    LoginScene scene = new LoginScene();

    /// <summary>
    /// Runs before each test body, so every test starts with the role already logged in and its
    /// sync packets queued.
    /// </summary>
    public ActivityTests()
    {
        scene.LogIn("Amy");
    }

    /// <summary>
    /// xUnit calls Dispose after each test because the class implements IDisposable; the scene is
    /// torn down here.
    /// </summary>
    public void Dispose()
    {
        scene.Dispose();
    }

    /// <summary>
    /// Shorthand for the application singleton; every system the tests touch is reached through it.
    /// </summary>
    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    /// <summary>
    /// Looks up an instance field by name, public or not, and writes it. Type.GetField does not
    /// return private fields declared on a base class, and it returns null for a misspelt name, so
    /// SetValue then throws and the test fails at this line.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// Reads an instance field by name, with the same lookup rules as Set; the cast throws
    /// InvalidCastException if T does not match the field's runtime value.
    /// </summary>
    static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// Creates a named GameObject and parents it, so the builders below can lay out a prefab's
    /// hierarchy and later find parts by name with Transform.Find.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The packet's PKID is stamped from the id so the client can route it to its handler; the
    /// packet object itself is changed, so shared theory rows carry the last id written.
    /// </summary>
    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        // Casting the enum gives the numeric packet id the client reads back from PKID.
        packet.PKID = (int)id;
        // Queues the packet on the server's channel named "main"; it reaches the client only once
        // later frames are stepped.
        scene.server.Push("main", packet);
    }

    /// <summary>
    /// The lobby's activity entrance as its prefab holds it (banner box with its link button, mask,
    /// board), on a role of level 2, from which the entrance shows.
    /// </summary>
    static Activity_EntranceButton BuildEntrance()
    {
        app.roleSystem.SetRole_Level(2);
        GameObject go = new GameObject("ActivityEntrance");
        // The root stays inactive while its parts are wired, because Unity defers Awake and
        // OnEnable on inactive objects; activating it at the end lets the entrance start with
        // every field already set.
        go.SetActive(false);
        Child(go, "Icon").AddComponent<UISprite>();
        Activity_EntranceButton entrance = go.AddComponent<Activity_EntranceButton>();
        GameObject board = Child(go, "Board");
        GameObject box = Child(board, "Box");
        // The banner box is only a template; kept inactive, it is left out by Boxes(), which
        // filters on activeSelf, so only the copies the board makes are found.
        box.SetActive(false);
        Activity_InformationBox boxPrefab = box.AddComponent<Activity_InformationBox>();
        Set(boxPrefab, "m_URLButton", Child(box, "URLButton"));
        Set(entrance, "m_BoxPrefab", boxPrefab);
        Set(entrance, "maskGO", Child(go, "Mask"));
        Set(entrance, "uiManagerParent", Child(go, "UIParent").transform);
        Set(entrance, "informationGO", board);
        Set(entrance, "m_NotifyObj", Child(go, "Notify"));
        // An empty array rather than null, so the entrance has a list of objects to switch with
        // nothing in it.
        Set(entrance, "disableGOs", new GameObject[0]);
        // Activation runs the entrance's startup with the role already at level 2 and all
        // references in place.
        go.SetActive(true);
        return entrance;
    }

    static Activity_InformationBox[] Boxes()
    {
        // Lists the banner boxes shown on the board: FindObjectsOfType finds the live components,
        // and the activeSelf filter drops the inactive template.
        return UnityEngine.Object.FindObjectsOfType<Activity_InformationBox>().Where(b => b.gameObject.activeSelf).ToArray();
    }

    /// <summary>Opens the board and clicks the banner of an activity, as a player picks it.</summary>
    static void ClickBanner(Activity_EntranceButton entrance, ENUM_ActivityType type)
    {
        // Opening the board makes it ask for and lay out the banners, so the wait below polls
        // until the wanted type has a box.
        entrance.OnClickActiveButton();
        LoginScene.StepUntil(() => Boxes().Any(b => b.activityType == type));
        // SendMessage calls OnClick on every component of the box's GameObject, as a click on it
        // does.
        Boxes().First(b => b.activityType == type).SendMessage("OnClick");
    }

    // ---- Festival ----

    [Fact]
    public void EntranceAsksFestivalInfoAndShowsItsBanner()
    {
        // Only the entrance is built; opening it must itself ask the server for the festival's
        // info.
        Activity_EntranceButton entrance = BuildEntrance();

        entrance.OnClickActiveButton();

        // The wait passes once a festival banner with GUID 9500 is laid out, which needs the info
        // answer to have been handled.
        LoginScene.StepUntil(() => Boxes().Any(b => b.activityType == ENUM_ActivityType.ENUM_ActivityType_0 && b.guid == 9500));
        // The festival system marks 9500 open once its info has come in.
        Assert.True(ActivityFestivalSystem.instance.IsActivityOpen(9500));
    }

    /// <summary>The festival counters as the server's info answer brings them, then the event chosen on the board.</summary>
    void FestivalInfo(Activity_EntranceButton entrance, int coupons, int points)
    {
        // The info answer is pushed directly with the given counters; FestivalInfo(…, 4, 7) leaves
        // 4 coupons and 7 points on the entrance's data.
        Push(new JSONPG_MtoC_ActivityInfoResult { iDBFID = 9500, iActivityCoupons = coupons, iActivityPoint = points }, PacketID.ENUM_JSONPG_MtoC_ActivityInfoResult);
        bool notify = false;
        // GetNotifyData returns true only once the entrance knows event 9500, so the loop steps
        // frames until the pushed answer has been taken.
        LoginScene.StepUntil(() => entrance.GetNotifyData(ref notify, ENUM_ActivityType.ENUM_ActivityType_0, 9500));
        // BeforeOpenUI copies the stored counters into ActivityFestivalSystem: coupons into
        // iCoupons and points into iTimes, as the next tests check.
        app.activitySystem.BeforeOpenUI(ENUM_ActivityType.ENUM_ActivityType_0, 9500);
    }

    [Fact]
    public void ResetActivityPointTakesThePointsTheServerLeaves()
    {
        // With 0 coupons and 7 points, BeforeOpenUI leaves iTimes at 7.
        FestivalInfo(BuildEntrance(), 0, 7);
        Assert.Equal(7, ActivityFestivalSystem.instance.iTimes);

        // Sends the reset request; the server's answer carries the points it leaves, here zero.
        JsonSlot_Activity.ResetActivityPoint(9500, 0);

        // The reset is asynchronous, so frames are stepped until the answer brings iTimes to 0.
        LoginScene.StepUntil(() => ActivityFestivalSystem.instance.iTimes == 0);
        // Chosen again on the board, the event keeps the points the reset left.
        app.activitySystem.BeforeOpenUI(ENUM_ActivityType.ENUM_ActivityType_0, 9500);
        // A second BeforeOpenUI reads the stored counters again, so a 0 here proves the answer
        // also updated the entrance's stored data and not just the live system.
        Assert.Equal(0, ActivityFestivalSystem.instance.iTimes);
    }

    [Fact]
    public void GameEvaluationStoresCountersOfTheEvent()
    {
        FestivalInfo(BuildEntrance(), 4, 7);
        // Both counters come through one info answer: 4 coupons become iCoupons and 7 points
        // become iTimes.
        Assert.Equal(new[] { 4, 7 }, new[] { ActivityFestivalSystem.instance.iCoupons, ActivityFestivalSystem.instance.iTimes });

        // The evaluation request; its answer carries the counters the server leaves, and the wait
        // checks both came back as zero.
        JsonSlot_Activity.ActivityGameEvaluation(9500, ENUM_GameEvaluation.ENUM_GameEvaluation_1, 100);

        // Both counters must drop together, so the evaluation answer updates coupons and points in
        // one step.
        LoginScene.StepUntil(() => ActivityFestivalSystem.instance.iCoupons == 0 && ActivityFestivalSystem.instance.iTimes == 0);
    }

    [Fact]
    public void LotteryPlayTakesTheCouponsLeft()
    {
        // 4 coupons and no points: only the coupon counter is checked around the lottery play.
        FestivalInfo(BuildEntrance(), 4, 0);
        Assert.Equal(4, ActivityFestivalSystem.instance.iCoupons);

        // The lottery play request; the wait below passes once its answer sets the coupons the
        // server leaves.
        JsonSlot_Activity.Lottery01(9500, ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play, 2);

        LoginScene.StepUntil(() => ActivityFestivalSystem.instance.iCoupons == 0);
        // Chosen again on the board, the event keeps the coupons the play left.
        app.activitySystem.BeforeOpenUI(ENUM_ActivityType.ENUM_ActivityType_0, 9500);
        Assert.Equal(0, ActivityFestivalSystem.instance.iCoupons);
    }

    /// <summary>
    /// Rows: 3 coupons and no points light the banner, 2 coupons and no points do not, and 0
    /// coupons with 1 point do; by these rows 3 coupons pay a play and 2 do not.
    /// </summary>
    [Theory]
    [InlineData(3, 0, true)]
    [InlineData(2, 0, false)]
    [InlineData(0, 1, true)]
    public void FestivalBannerLightsWhenCouponsPayAPlayOrPointsRemain(int coupons, int points, bool lit)
    {
        Activity_EntranceButton entrance = BuildEntrance();

        FestivalInfo(entrance, coupons, points);

        // The flag starts at the opposite of the expected value, so the assertion only passes if
        // GetNotifyData writes the flag itself.
        bool notify = !lit;
        entrance.GetNotifyData(ref notify, ENUM_ActivityType.ENUM_ActivityType_0, 9500);
        Assert.Equal(lit, notify);
    }

    /// <summary>
    /// Each row pairs an empty answer packet with its packet id and a result code that the test
    /// writes into it; the same packet objects are reused for every run of the theory.
    /// </summary>
    public static TheoryData<JSONPG_ResultBase, PacketID, int> FestivalDateErrors = new TheoryData<JSONPG_ResultBase, PacketID, int>
    {
        { new JSONPG_MtoC_ActivityInfoResult(), PacketID.ENUM_JSONPG_MtoC_ActivityInfoResult, 200104 },
        { new JSONPG_MtoC_ResetActivityPointResult(), PacketID.ENUM_JSONPG_MtoC_ResetActivityPointResult, 200304 },
        { new JSONPG_MtoC_ActivityGameCheckResult(), PacketID.ENUM_JSONPG_MtoC_ActivityGameCheckResult, 200504 },
        { new JSONPG_MtoC_ActivityGameEvaluationResult(), PacketID.ENUM_JSONPG_MtoC_ActivityGameEvaluationResult, 200704 },
        { new JSONPG_MtoC_Lottery01Result(), PacketID.ENUM_JSONPG_MtoC_Lottery01Result, 200904 },
    };

    [Theory]
    [MemberData(nameof(FestivalDateErrors))]
    public void FestivalDateErrorClosesTheEvent(JSONPG_ResultBase result, PacketID id, int code)
    {
        // The festival is opened with empty counters, then the info request starts the timing the
        // event keeps.
        FestivalInfo(BuildEntrance(), 0, 0);
        // A null callback is passed; the test only needs the request started.
        app.activitySystem.PostGetInformation(ENUM_ActivityType.ENUM_ActivityType_0, 9500, null);
        // Before any error answer, CheckTimeOut reports the event as still open.
        Assert.False(ActivityFestivalSystem.instance.CheckTimeOut());

        // Any of the listed answers with its result code must close the event, whichever request
        // it answers.
        result.Result = code;
        Push(result, id);

        // Frames are stepped until the error answer has been handled and CheckTimeOut turns true.
        LoginScene.StepUntil(() => ActivityFestivalSystem.instance.CheckTimeOut());
    }

    /// <summary>Asks an event's info as the board does (its banners first) and steps until its answer has been taken.</summary>
    static void PostInfo(ENUM_ActivityType type, int guid)
    {
        // The banners are loaded before the info request, in the order the board uses.
        app.activitySystem.GetAnnoData(type);
        bool answered = false;
        // The callback sets the local flag once the answer is handled, and the loop below waits on
        // it.
        app.activitySystem.PostGetInformation(type, guid, () => answered = true);
        LoginScene.StepUntil(() => answered);
    }

    /// <summary>
    /// Asserts the entrance knows the event (GetNotifyData returned true), then returns the red-dot
    /// flag it wrote.
    /// </summary>
    static bool Notified(Activity_EntranceButton entrance, ENUM_ActivityType type, int guid)
    {
        bool notify = false;
        // A false return means the event's info has not arrived, which the tests treat as a
        // failure instead of an unlit banner.
        Assert.True(entrance.GetNotifyData(ref notify, type, guid));
        return notify;
    }

    // ---- Wheel ----

    [Fact]
    public void WheelInfoLightsTheBannerForAFreeTurn()
    {
        Activity_EntranceButton entrance = BuildEntrance();

        // Only the info request runs here; no wheel counters have been pushed yet.
        PostInfo(ENUM_ActivityType.ENUM_ActivityType_2, 9500);

        // Without a wheel info answer holding a free turn, the banner is dark.
        Assert.False(Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_2, 9500));
        // One free money turn in the wheel info is enough to light the banner.
        Push(new JSONPG_MtoC_WheelInfoResult { iDBFID = 9500, iMoneyFreeCount = 1 }, PacketID.ENUM_JSONPG_MtoC_WheelInfoResult);
        LoginScene.StepUntil(() => Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_2, 9500));
    }

    [Fact]
    public void WheelGameTakesTheCountersLeft()
    {
        Activity_EntranceButton entrance = BuildEntrance();
        PostInfo(ENUM_ActivityType.ENUM_ActivityType_2, 9500);
        // The pushed info holds 5 normal turns and 1 free turn; the free turn lights the banner,
        // which also shows the answer was taken.
        Push(new JSONPG_MtoC_WheelInfoResult { iDBFID = 9500, iMoneyWheelICount = 5, iMoneyFreeCount = 1 }, PacketID.ENUM_JSONPG_MtoC_WheelInfoResult);
        LoginScene.StepUntil(() => Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_2, 9500));
        // BeforeOpenUI loads the counters into ActivityWheelSystem, so normalTimes reads 5.
        app.activitySystem.BeforeOpenUI(ENUM_ActivityType.ENUM_ActivityType_2, 9500);
        Assert.Equal(5, ActivityWheelSystem.instance.normalTimes);

        // One turn in Once mode; the server's answer sets the normal turns it leaves, here 0.
        ActivityWheelSystem.instance.PostTurn(ENUM_WheelMode.Once, 100);

        LoginScene.StepUntil(() => ActivityWheelSystem.instance.normalTimes == 0);
        // A repeat after it asks ten turns, and its result is taken as ten.
        ActivityWheelSystem.instance.PostAgain();
        Assert.Equal(ENUM_WheelMode.TenTimes, ActivityWheelSystem.instance.executeMode);
    }

    /// <summary>
    /// Rows trace the price: one turn in the default currency costs 100; after OnChangeCostType one
    /// turn in diamonds costs 10; ten turns in the default currency cost 100 × 10 = 1000.
    /// </summary>
    [Theory]
    [InlineData(false, false, 100)]
    [InlineData(true, false, 10)]
    [InlineData(false, true, 1000)]
    public void WheelTurnCostsThePriceOfItsCurrencyTimesTheTurns(bool diamond, bool tenTurns, int cost)
    {
        BuildEntrance();
        PostInfo(ENUM_ActivityType.ENUM_ActivityType_2, 9500);
        // OnChangeCostType switches the wheel from its default currency to diamonds before the
        // price is read.
        if (diamond)
            ActivityWheelSystem.instance.OnChangeCostType();

        // GetSpend takes the ten-turn flag and returns the total for that many turns.
        Assert.Equal(cost, ActivityWheelSystem.instance.GetSpend(tenTurns));
    }

    // ---- Grow contest ----

    void GrowData(int todayScore, int lastDay)
    {
        // Pushes the role's grow data for contest 9500 with the given today score and last claimed
        // year day.
        Push(new JSONPG_MtoC_RoleSync_UpdateGrowData { iDBFID = 9500, iTodayScore = todayScore, iLastRceivedYearDay = lastDay }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateGrowData);
        // GetGrowData returns null until the pushed packet is handled, so the wait ends once the
        // data is stored.
        LoginScene.StepUntil(() => app.growSystem.GetGrowData(9500) != null);
    }

    /// <summary>
    /// Rows, with today at year day 100: a score of 5 with the reward last taken on day 0 lights
    /// the banner; a score of 0 does not; a score of 5 already taken on day 100 does not.
    /// </summary>
    [Theory]
    [InlineData(5, 0, true)]
    [InlineData(0, 0, false)]
    [InlineData(5, 100, false)]
    public void GrowDataLightsTheBannerWhileTodaysRewardWaits(int todayScore, int lastDay, bool lit)
    {
        Activity_EntranceButton entrance = BuildEntrance();
        // Today is set to year day 100 so the third row's last day of 100 counts as today.
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay = 100;
        GrowData(todayScore, lastDay);

        PostInfo(ENUM_ActivityType.ENUM_ActivityType_3, 9500);

        // Notified asserts the contest's info arrived, then the flag must match the row.
        Assert.Equal(lit, Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_3, 9500));
    }

    [Fact]
    public void SignUpGrowClosesTheSignUp()
    {
        BuildEntrance();
        // se_SignInTyep is static and outlives a test, so it is reset to NONE; the wait below then
        // shows the sign-up changed it.
        ActivityGrowSystem.se_SignInTyep = ActivityGrowSystem.SIGN_IN_TYPE.NONE;
        GrowData(0, 0);

        // The sign-up request; its handled answer moves the static sign-in state to CLOSE_REWARD.
        app.growSystem.ServerSignUpGrow(9500);

        LoginScene.StepUntil(() => ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.CLOSE_REWARD);
    }

    [Fact]
    public void GrowRewardIsTakenForTodaysScoreAndTheBannerGoesOut()
    {
        Activity_EntranceButton entrance = BuildEntrance();
        // The contest opens from level 6.
        app.roleSystem.SetRole_Level(6);
        // Reset, as above, so reaching GOT_REWARD later is caused by this test's claim.
        ActivityGrowSystem.se_SignInTyep = ActivityGrowSystem.SIGN_IN_TYPE.NONE;
        // The server sets the role's contest data and pushes it; the client stores it as grow data
        // for 9500.
        scene.server.SetGrowScore("Amy", 9500, 5, 5);
        LoginScene.StepUntil(() => app.growSystem.GetGrowData(9500) != null);
        PostInfo(ENUM_ActivityType.ENUM_ActivityType_3, 9500);
        // The pushed data leaves today's reward waiting, so the contest banner is lit before the
        // claim.
        Assert.True(Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_3, 9500));
        // The contest screen must exist before the banner click, because opening the contest
        // creates its UI from that prefab.
        BuildGrowScene();
        ClickBanner(entrance, ENUM_ActivityType.ENUM_ActivityType_3);
        // uiManager is set once the contest screen has been created from the prefab.
        LoginScene.StepUntil(() => ActivityGrowSystem.instance.uiManager != null);
        // The content page's claim button opens the daily reward panel with the contest's reward.
        ActivityGrowPage_Content content = (ActivityGrowPage_Content)Get<System.Collections.Generic.List<ActivityGrowPage>>(ActivityGrowSystem.instance.uiManager, "m_AllPages")[0];
        ActivityGrow_DailyReward panel = Get<ActivityGrow_DailyReward>(content, "m_DayRewardPage");
        content.OpenRewardPgae();
        // StartsWith is used because the tips label may carry more text after the item's name.
        Assert.StartsWith("Energy Drink", Get<UILabel>(panel, "m_Tips").text);
        Assert.Equal("2", Get<UILabel>(panel, "m_Count").text);

        // Its claim button fades the info out first.
        panel.OnGetRewardSendToServer();

        // The static sign-in state reaches GOT_REWARD once the claim's answer is handled.
        LoginScene.StepUntil(() => ActivityGrowSystem.se_SignInTyep == ActivityGrowSystem.SIGN_IN_TYPE.GOT_REWARD);
        // After the claim, the last claimed year day equals today, which is what keeps the banner
        // dark for the rest of the day.
        Assert.Equal(app.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay, app.growSystem.GetGrowData(9500).iLastRceivedYearDay);
        // With today's reward taken, the contest banner is no longer lit.
        Assert.False(Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_3, 9500));
        // The panel stays open and names the item the server gave, which is in the bag; its button then closes it.
        LoginScene.StepUntil(() => Get<GameObject>(panel, "m_InfoObj").activeSelf);
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(Get<bool>(panel, "m_IsSuccess"));
        Assert.StartsWith("Energy Drink\n", Get<UILabel>(panel, "m_Tips").text);
        // The bag's slot 1 holds the claimed item with a count of 2 after the claim.
        Assert.Equal(2, app.roleSystem.m_PlayerRoleData.sItemData[1].iCount);
        // A second call on the same button closes the panel once the claim has succeeded.
        panel.OnGetRewardSendToServer();
        LoginScene.StepUntil(() => !panel.gameObject.activeSelf);
    }

    [Fact]
    public void GetGrowRankingWithoutRowsTellsTheRankingIsNotReady()
    {
        // The confirm window must exist so the ranking answer has somewhere to show its message.
        LoginScene.BuildConfirmWindow();

        // No ranking rows have been pushed, so the request is answered with the not-ready message.
        app.growSystem.ServerGetGrowRanking(9500);

        // The wait passes once a confirm window shows that exact text.
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>().Any(w => w.label.text == "The ranking is not ready yet."));
    }

    /// <summary>
    /// The contest's screen ("ActivityScene_Grow") as its prefab holds it: the title sprite, the
    /// content page (dates, scores, reward, join and claim buttons) with its daily reward panel, and
    /// the rank page with the player's own labels and its row template (name, score, backgrounds).
    /// </summary>
    static void BuildGrowScene()
    {
        // The parts are added to the loaded prefab itself, so the screen the game creates from it
        // carries them.
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/ActivityScene_Grow");
        ActivityGrowUIManager manager = prefab.AddComponent<ActivityGrowUIManager>();
        Set(manager, "m_BGTitle", Child(prefab, "Title").AddComponent<UISprite>());
        GameObject contentPage = Child(prefab, "ContentPage");
        // Pages stay inactive until the contest screen switches to them.
        contentPage.SetActive(false);
        ActivityGrowPage_Content content = contentPage.AddComponent<ActivityGrowPage_Content>();
        // m_Page is read from the base type ActivityGrowPage because Type.GetField on a derived
        // type does not return private fields declared on its base; Set could not reach it.
        typeof(ActivityGrowPage).GetField("m_Page", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(content, ActivityGrowUIManager.EPage.Content);
        foreach (string part in new[] { "m_PublicBGGO", "m_PublicButtonGO", "m_ValueObj", "m_TipsObj" })
            Set(content, part, Child(contentPage, part));
        foreach (string buttons in new[] { "m_GetRewardButtons", "m_JoinButtons" })
            Set(content, buttons, new[] { Child(contentPage, buttons + "0"), Child(contentPage, buttons + "1") });
        // Three content labels, named Content0 to Content2.
        Set(content, "m_UILabContents", Enumerable.Range(0, 3).Select(i => Child(contentPage, "Content" + i).AddComponent<UILabel>()).ToArray());
        foreach (string label in new[] { "m_UILabTypeString", "m_UILabCurrValue", "m_UILabAddValueDay", "m_UILabAddValueWeek", "m_RewardCount", "m_RewardName" })
            Set(content, label, Child(contentPage, label).AddComponent<UILabel>());
        foreach (string sprite in new[] { "m_RewardIcon", "m_RewardCountBG" })
            Set(content, sprite, Child(contentPage, sprite).AddComponent<UISprite>());
        GameObject dailyPage = Child(contentPage, "DailyReward");
        // The daily reward panel stays hidden until the content page's claim button opens it.
        dailyPage.SetActive(false);
        ActivityGrow_DailyReward daily = dailyPage.AddComponent<ActivityGrow_DailyReward>();
        foreach (string sprite in new[] { "m_Item", "m_CountBG" })
            Set(daily, sprite, Child(dailyPage, sprite).AddComponent<UISprite>());
        foreach (string label in new[] { "m_Count", "m_Tips" })
            Set(daily, label, Child(dailyPage, label).AddComponent<UILabel>());
        foreach (string part in new[] { "m_CancelBtn", "m_InfoObj" })
            Set(daily, part, Child(dailyPage, part));
        Set(content, "m_DayRewardPage", daily);
        GameObject rankPage = Child(prefab, "RankPage");
        // The rank page stays hidden until the screen switches to it.
        rankPage.SetActive(false);
        ActivityGrowPage_Rank page = rankPage.AddComponent<ActivityGrowPage_Rank>();
        // Marks this page as the Rank page through the same base-class field as the content page.
        typeof(ActivityGrowPage).GetField("m_Page", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, ActivityGrowUIManager.EPage.Rank);
        // The player's own four info labels go in as a List, the type the field takes.
        Set(page, "m_PlayerInfoLabel", Enumerable.Range(0, 4).Select(i => Child(rankPage, "PlayerInfo" + i).AddComponent<UILabel>()).ToList());
        Set(page, "m_NoInRank", Child(rankPage, "NoInRank").AddComponent<UISprite>());
        Set(page, "m_VisitBtn", Child(rankPage, "Visit"));
        GameObject row = Child(rankPage, "RankBox");
        // The row is only a template, kept inactive; shown rows are copies, told apart below by a
        // non-null m_Data.
        row.SetActive(false);
        ActivityGrowPage_RankBox box = row.AddComponent<ActivityGrowPage_RankBox>();
        foreach (string label in new[] { "m_UILabName", "m_Score" })
            Set(box, label, Child(row, label).AddComponent<UILabel>());
        foreach (string sprite in new[] { "m_BG", "m_BG2", "m_TopThreeSprite", "m_NO1Sprite", "m_Ten", "m_One" })
            Set(box, sprite, Child(row, sprite).AddComponent<UISprite>());
        // Background sprite names used for the rows.
        Set(box, "m_BG2Names", new System.Collections.Generic.List<string> { "BG1", "BG2", "BG3", "BG" });
        Set(page, "m_RankPrefab", box);
        // The content page must come first: the claim test reads the pages back by index and casts
        // index 0 to the content page.
        Set(manager, "m_AllPages", new System.Collections.Generic.List<ActivityGrowPage> { content, page });
    }

    [Fact]
    public void FreshGrowRankingIsHandedToTheContestWithoutAsking()
    {
        Activity_EntranceButton entrance = BuildEntrance();
        // The contest opens from level 6, with the role's contest data.
        app.roleSystem.SetRole_Level(6);
        // The role's grow data must be stored before the banner click opens the contest.
        GrowData(0, 0);
        BuildGrowScene();
        ClickBanner(entrance, ENUM_ActivityType.ENUM_ActivityType_3);
        LoginScene.StepUntil(() => ActivityGrowSystem.instance.uiManager != null);
        // The common ranking packet goes before the row, with the contest's refresh times.
        Push(new JSONPG_MtoC_RoleSync_GrowRankingCommon { iDBFID = 9500, iLastRefreshTS = 1, iNextRefreshTime = 600 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_GrowRankingCommon);
        // One ranking row for contest 9500 with level 3 and score 30.
        Push(new JSONPG_MtoC_RoleSync_GrowRanking { iDBFID = 9500, iRoleID = 7, strRoleName = "Bea", iLevel = 3, iScore = 30 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_GrowRanking);
        // GetGrowRankingList stays null until the pushed ranking is stored.
        LoginScene.StepUntil(() => app.growSystem.GetGrowRankingList(9500) != null);

        // With a ranking already held, the request hands it to the contest without a server round
        // trip, as the test name states.
        app.growSystem.ServerGetGrowRanking(9500);

        // GetRankList stays null until the ranking has been handed over.
        LoginScene.StepUntil(() => ActivityGrowSystem.instance.GetRankList() != null);
        Assert.Equal("Bea", ActivityGrowSystem.instance.GetRankList().listGrowRankData[0].strRoleName);
        // The rank page lists her row.
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<ActivityGrowPage_RankBox>().Any(b => b.m_Data != null));
        // Single asserts that only one shown row carries data; the inactive template has none.
        ActivityGrowPage_RankBox shown = UnityEngine.Object.FindObjectsOfType<ActivityGrowPage_RankBox>().Single(b => b.m_Data != null);
        // The name label joins the level and the name: level 3 gives "Lv.3 " before the name.
        Assert.Equal("Lv.3 Bea", Get<UILabel>(shown, "m_UILabName").text);
        // The score label puts "Score :" before the number, here 30.
        Assert.Equal("Score :30", Get<UILabel>(shown, "m_Score").text);
    }

    // ---- Login calendar, free AP, first pay ----

    [Fact]
    public void LoginRewardInfoRaisesTheLoginFlag()
    {
        // The flag is cleared first, so the wait proves the pushed packet raised it.
        app.dailyLodSystem.isFirstLogin = false;

        // An empty login-reward info packet is enough to raise the flag.
        Push(new JSONPG_MtoC_RoleSync_LoginRewardInfo(), PacketID.ENUM_JSONPG_MtoC_RoleSync_LoginRewardInfo);

        LoginScene.StepUntil(() => app.dailyLodSystem.isFirstLogin);
    }

    /// <summary>The calendar as the "ActivityLoginReward" prefab holds it: three sliding pages, each with its note, scroll panel and reward box.</summary>
    static void BuildLoginCalendar()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/ActivityLoginReward");
        ActivityLoginRewardUIManage manager = prefab.AddComponent<ActivityLoginRewardUIManage>();
        // One page per calendar page type.
        AcitvityLoginRewardPage[] pages = new AcitvityLoginRewardPage[3];
        for (int i = 0; i < pages.Length; i++)
        {
            GameObject pageObject = Child(prefab, "Page" + i);
            pages[i] = pageObject.AddComponent<AcitvityLoginRewardPage>();
            Set(pages[i], "m_Tween", pageObject.AddComponent<TweenPosition>());
            // The page type is cast from the loop index, so pages 0, 1 and 2 get the enum's values
            // 0, 1 and 2 in order.
            Set(pages[i], "e_PageType", (ActivityLoginRewardUIManage.Page_Type)i);
            Set(pages[i], "m_RewardContent", Child(pageObject, "Content").AddComponent<UILabel>());
            GameObject panel = Child(pageObject, "Panel");
            // The scroll view sits next to the panel on the same object, where the page's reward
            // panel scrolls.
            panel.AddComponent<UIScrollView>();
            Set(pages[i], "m_RewardPanel", panel.AddComponent<UIPanel>());
            GameObject box = Child(panel, "Box");
            ActivityLoginRewardBox reward = box.AddComponent<ActivityLoginRewardBox>();
            Set(pages[i], "m_Box", reward);
            Set(reward, "m_Icon", box.AddComponent<UISprite>());
            Set(reward, "m_RewardName", Child(box, "Name").AddComponent<UILabel>());
            Set(reward, "m_Count", Child(box, "Count").AddComponent<UILabel>());
            Set(reward, "m_CanGetObj", Child(box, "CanGet"));
            Set(reward, "m_AlreadyGetObj", Child(box, "AlreadyGot"));
            // The template the page copies a box from for each day; the copies are shown.
            box.SetActive(false);
        }
        Set(manager, "m_Pages", pages);
        // No fade objects; an empty array stands for that.
        Set(manager, "m_FadeObj", new GameObject[0]);
        Set(manager, "m_NextBtn", Child(prefab, "Next"));
        Set(manager, "m_PreBtn", Child(prefab, "Pre"));
    }

    [Fact]
    public void ClaimingTodaysLoginGiftPutsTheCalendarsRedDotOut()
    {
        Activity_EntranceButton entrance = BuildEntrance();
        BuildLoginCalendar();
        // Opening the board loads the calendar banner among the others.
        entrance.OnClickActiveButton();
        LoginScene.StepUntil(() => Boxes().Any(b => b.activityType == ENUM_ActivityType.ENUM_ActivityType_4));
        // Today's gift is unclaimed for the new role, so the calendar banner starts lit.
        Assert.True(Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_4, 1));
        Boxes().First(b => b.activityType == ENUM_ActivityType.ENUM_ActivityType_4).SendMessage("OnClick");
        // uiManager is set once the calendar screen has been created from the prefab.
        LoginScene.StepUntil(() => ActivityLoginRewardSys.instance.uiManager != null);
        // Single requires exactly one box with its CanGet part showing, which is today's box;
        // FindChild looks up a direct child by name.
        ActivityLoginRewardBox today = ActivityLoginRewardSys.instance.uiManager.GetComponentsInChildren<ActivityLoginRewardBox>().Single(b => b.transform.FindChild("CanGet").gameObject.activeSelf);
        // The bag's count of item 1 before the claim, to compare after.
        int drinks = app.roleSystem.GetItemCount(1);

        // Clicking today's box sends the claim.
        today.SendMessage("OnClick");

        // The banner goes dark once the claim's answer is handled.
        LoginScene.StepUntil(() => !Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_4, 1));
        // Today's box switches to its already-got state.
        Assert.True(today.transform.FindChild("AlreadyGot").gameObject.activeSelf);
        // The day's gift (row 1's first day: one Energy Drink) is in the bag.
        Assert.Equal(drinks + 1, app.roleSystem.GetItemCount(1));
    }

    /// <summary>A new role wears its wear list (image Wear), here with the default look's shoes (108, flat by its IconPath); its clothes reach only textures (art not here), and the restore shows the avatar after putting them on.</summary>
    [Fact]
    public void ClosingTheLoginCalendarRestoresAWearRolesAvatarInItsShoes()
    {
        // The role's image must already be Wear, so the restore puts back the wear list of that
        // image.
        Assert.Equal(ENUM_ClothesImage.ENUM_ClothesImage_Wear, app.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage);
        // The shoes put on: their wardrobe entry clicked, then the wear sent as the wardrobe's return
        // button sends it; its answer keeps the wear as the one the restore puts back.
        JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
        Avatar_ClothesInfo shoes = new GameObject("Clothes_108").AddComponent<Avatar_ClothesInfo>();
        shoes.clothesGUID = 108;
        // The click on the wardrobe entry picks the shoes, as the wardrobe does.
        shoes.SendMessage("OnClick");
        JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Wear, ENUM_RequestWearType.ENUM_RequestWearType_Home);
        // The wait ends once the answer stores shoes 108 in the default wear's position 14, the
        // list the restore will use.
        LoginScene.StepUntil(() => app.avatarSystem.defaultWearData[(int)ENUM_WearPosition.ENUM_WearPosition_14] == 108);
        BuildLoginCalendar();
        // The entrance is built after the calendar prefab so the banner click finds the calendar
        // ready to create.
        ClickBanner(BuildEntrance(), ENUM_ActivityType.ENUM_ActivityType_4);
        LoginScene.StepUntil(() => ActivityLoginRewardSys.instance.uiManager != null);
        ActivityLoginRewardUIManage calendar = ActivityLoginRewardSys.instance.uiManager;
        // Faded in, the calendar shows the avatar in its preview.
        LoginScene.StepUntil(() => app.avatarSystem.GetAvatarActive());

        // BackLobby closes the calendar and starts the avatar restore.
        calendar.BackLobby();

        // Unity's == treats a destroyed object as null, so this waits until the calendar has been
        // destroyed.
        LoginScene.StepUntil(() => calendar == null);
        // After closing, the avatar is still shown, now in the restored wear.
        Assert.True(app.avatarSystem.GetAvatarActive());
    }

    [Fact]
    public void ProvideAPClosesTheWindowClaimedAndTellsItsAP()
    {
        GameObject go = new GameObject("FreeAp");
        FreeAp_UIManager manager = go.AddComponent<FreeAp_UIManager>();
        // The claim button's collider, so the test can see it disabled after the claim.
        Collider button = Child(go, "GetAp").AddComponent<BoxCollider>();
        Set(manager, "m_CderButton", button);
        BuildEntrance();
        LoginScene.BuildConfirmWindow();
        // Before the claim, the reward system says the free AP button should show.
        Assert.True(app.rewardSystem.DisplayButtonByProvideAP());

        // The click sends the AP claim; the answer shows the confirm window and disables the
        // button.
        manager.OnClickGetAp();

        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>().Any(w => w.label.text == "You got 50 free AP."));
        // After the claim the button is no longer offered.
        Assert.False(app.rewardSystem.DisplayButtonByProvideAP());
        // The claim button's collider is disabled, so it cannot be clicked again.
        Assert.False(button.enabled);
    }

    /// <summary>The first-pay page as the "FirstPayReward" prefab holds it: claim and go-pay buttons, claimed and unclaimed texts, a prize box template.</summary>
    static FirstPayRewardPage BuildFirstPay()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/FirstPayReward");
        FirstPayRewardUIManage manager = prefab.AddComponent<FirstPayRewardUIManage>();
        GameObject pageObject = Child(prefab, "Page");
        FirstPayRewardPage page = pageObject.AddComponent<FirstPayRewardPage>();
        Set(page, "m_RewardContent", Child(pageObject, "Content").AddComponent<UILabel>());
        Set(page, "m_GetReward", Child(pageObject, "GetReward").AddComponent<UIButton>());
        Set(page, "m_GoPay", Child(pageObject, "GoPay").AddComponent<UIButton>());
        // These two labels are public fields, so they are set directly instead of through
        // reflection.
        page.m_GetRewardContent = Child(pageObject, "GetRewardText").AddComponent<UILabel>();
        page.m_BeRewardContent = Child(pageObject, "BeRewardText").AddComponent<UILabel>();
        // The claimed text starts hidden; the tests read it as the sign that the reward was given.
        page.m_BeRewardContent.gameObject.SetActive(false);
        GameObject box = Child(pageObject, "Box");
        FirstPayRewardBox prize = box.AddComponent<FirstPayRewardBox>();
        Set(prize, "m_Icon", box.AddComponent<UISprite>());
        Set(prize, "m_RewardName", Child(box, "Name").AddComponent<UILabel>());
        Set(prize, "m_Count", Child(box, "Count").AddComponent<UILabel>());
        Set(page, "m_Box", prize);
        Set(manager, "m_Pages", page);
        // The banners are loaded first, as the board does, so the scene created next has the
        // activity's data.
        app.activitySystem.GetAnnoData(ENUM_ActivityType.ENUM_ActivityType_6);
        // Creates the first-pay screen from the prefab; the page returned is the copy's, not the
        // prefab's.
        app.activitySystem.CreateActivityScene(ENUM_ActivityType.ENUM_ActivityType_6);
        return FirstPayRewardSys.instance.uiManager.GetComponentInChildren<FirstPayRewardPage>();
    }

    /// <summary>
    /// Rows: paid and unclaimed gives the reward; not paid gives nothing; paid but already claimed
    /// gives nothing.
    /// </summary>
    [Theory]
    [InlineData(true, false, true)]
    [InlineData(false, false, false)]
    [InlineData(true, true, false)]
    public void FirstPayRewardIsClaimedOnceAfterAPayment(bool paid, bool claimed, bool given)
    {
        BuildEntrance();
        FirstPayRewardPage page = BuildFirstPay();
        // The page shows the gift's prize: two Cup Noodles.
        FirstPayRewardBox prize = page.GetComponentsInChildren<FirstPayRewardBox>().Single(b => b.gameObject.activeSelf);
        Assert.Equal("Cup Noodles", Get<UILabel>(prize, "m_RewardName").text);
        Assert.Equal("2", Get<UILabel>(prize, "m_Count").text);
        // The bag's count of item 9901 before the click, to compare after.
        int noodles = app.roleSystem.GetItemCount(9901);
        // Each flag is one bit at its enum position: paid only sets 1u << bPay; paid and claimed
        // sets both bits.
        uint flags = (paid ? 1u << (int)ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bPay : 0) | (claimed ? 1u << (int)ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward : 0);
        // The flags are written before the click, so the page reads them when the claim is
        // checked.
        app.roleSystem.SetRole_ProgressFlag(flags);

        // The claim button's handler; it asks the server only when the flags allow a claim.
        page.OnClickReward();

        // The claimed text never shows in the refusing rows, so the wait also ends after one
        // second.
        Stopwatch clock = Stopwatch.StartNew();
        LoginScene.StepUntil(() => page.m_BeRewardContent.gameObject.activeSelf || clock.Elapsed.TotalSeconds > 1);
        Assert.Equal(given, page.m_BeRewardContent.gameObject.activeSelf);
        // The claim is pushed back with the role's progress flag, so it cannot be claimed again.
        Assert.Equal(given || claimed, app.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward));
        // Two items are added only when the reward is given; otherwise the count is unchanged.
        Assert.Equal(noodles + (given ? 2 : 0), app.roleSystem.GetItemCount(9901));
    }

    // ---- Operational rewards ----

    [Theory]
    [InlineData(20, 0u, true)]
    [InlineData(5, 0u, false)]
    [InlineData(20, 2u, false)]
    public void OperationalRewardDataLightsTheBannerOfAnUnclaimedReachedReward(int value, uint claimedFlags, bool lit)
    {
        // Stored-total data for group 1 with the row's value and claim flags.
        Push(new JSONPG_MtoC_RoleSync_UpdateOperationalRewardData { emType = ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal, iGroup = 1, iValue = value, OperationalRewardFlag = claimedFlags }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOperationalRewardData);
        // The wait ends once the packet is stored in the role's operational reward data.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sORData[0].iGroup == 1);
        // The entrance is built after the data is stored, so the info request reads it.
        Activity_EntranceButton entrance = BuildEntrance();

        PostInfo(ENUM_ActivityType.ENUM_ActivityType_9, 9500);

        Assert.Equal(lit, Notified(entrance, ENUM_ActivityType.ENUM_ActivityType_9, 9500));
    }

    /// <summary>The tier screen as the "OperationalRewardUI" prefab holds it: title, texts, progress line and a tier slot template with four prizes and its buttons.</summary>
    static void BuildOperationalReward()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/OperationalRewardUI");
        OperationalRewardUIManage manager = prefab.AddComponent<OperationalRewardUIManage>();
        foreach (string label in new[] { "LabelTitle", "LabelContext", "LabelTimeNote", "LabelNowCount" })
            Set(manager, label, Child(prefab, label).AddComponent<UILabel>());
        Set(manager, "NowCount", Child(prefab, "NowCount"));
        GameObject box = Child(prefab, "Slot");
        OperationalRewardSlot slot = box.AddComponent<OperationalRewardSlot>();
        Set(slot, "m_RewardTitle", Child(box, "Title").AddComponent<UILabel>());
        Set(slot, "m_GetRewardIcon", box.AddComponent<UISprite>());
        foreach (string button in new[] { "m_GetReward", "m_AlreadyGetReward", "m_GoPay" })
            Set(slot, button, Child(box, button).AddComponent<UIButton>());
        // Each tier slot holds four prizes, so icons, names and counts are arrays of four.
        Set(slot, "m_Icon", Enumerable.Range(0, 4).Select(i => Child(box, "Icon" + i).AddComponent<UISprite>()).ToArray());
        Set(slot, "m_RewardName", Enumerable.Range(0, 4).Select(i => Child(box, "Name" + i).AddComponent<UILabel>()).ToArray());
        Set(slot, "m_Count", Enumerable.Range(0, 4).Select(i => Child(box, "Count" + i).AddComponent<UILabel>()).ToArray());
        Set(manager, "m_Slot", slot);
    }

    /// <summary>A tier of the stored total (pay totals) or of the diamonds spent (kind 1), each opened from its own banner with its total so far and claimed from its slot, which puts its prize in the bag.</summary>
    [Theory]
    [InlineData(ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal, ENUM_ActivityType.ENUM_ActivityType_9, 9500, "Paid so far: 20", 1, 3)]
    [InlineData(ENUM_OperationalRewardType.ENUM_OperationalRewardType_Diamond, ENUM_ActivityType.ENUM_ActivityType_8, 9501, "Diamonds spent so far: 20", 9701, 1)]
    public void OperationalRewardTierShowsAndIsClaimedFromItsSlot(ENUM_OperationalRewardType kind, ENUM_ActivityType banner, int tier, string nowCount, int prize, int count)
    {
        // The server sets the role's total for this kind in group 1 to 20 and pushes it.
        scene.server.SetOperationalReward("Amy", kind, 1, 20);
        // The role's operational data is indexed by the kind's enum value.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sORData[(int)kind].iValue == 20);
        Activity_EntranceButton entrance = BuildEntrance();
        PostInfo(banner, tier);
        // A total of 20 with nothing claimed lights the kind's banner.
        Assert.True(Notified(entrance, banner, tier));
        // The tier screen is built before the banner click, which creates it from the prefab.
        BuildOperationalReward();
        ClickBanner(entrance, banner);
        // The game creates the screen as a copy of the prefab, which Unity names with "(Clone)".
        LoginScene.StepUntil(() => GameObject.Find("OperationalRewardUI(Clone)") != null);
        // The now-count label puts the kind's wording before the total, here 20.
        Assert.Equal(nowCount, Get<UILabel>(GameObject.Find("OperationalRewardUI(Clone)").GetComponent<OperationalRewardUIManage>(), "LabelNowCount").text);
        // Single requires exactly one shown slot on the copy.
        OperationalRewardSlot slot = GameObject.Find("OperationalRewardUI(Clone)").GetComponentsInChildren<OperationalRewardSlot>().Single(s => s.gameObject.activeSelf);
        // The slot's claim button is found by the name BuildOperationalReward gave it.
        GameObject claim = slot.transform.FindChild("m_GetReward").gameObject;
        Assert.True(claim.activeSelf);
        int had = app.roleSystem.GetItemCount(prize);

        // SendMessage runs the claim button's OnClick, sending the claim.
        claim.SendMessage("OnClick");

        // The wait ends once the slot is drawn again in its claimed state.
        LoginScene.StepUntil(() => slot.transform.FindChild("m_AlreadyGetReward").gameObject.activeSelf);
        Assert.False(claim.activeSelf);
        // Claiming leaves the total at 20.
        Assert.Equal(20, app.roleSystem.m_PlayerRoleData.sORData[(int)kind].iValue);
        // The prize's count goes up by the row's count: 3 of item 1, or 1 of item 9701.
        Assert.Equal(had + count, app.roleSystem.GetItemCount(prize));
        // The slot drawn again keeps one explain button on its prize.
        Assert.Single(slot.transform.FindChild("Icon0").GetComponents<ItemExplainButton>());
        // Asking again after the claim shows the tier no longer lights the banner.
        PostInfo(banner, tier);
        Assert.False(Notified(entrance, banner, tier));
    }

    // ---- Contact book, bonus week ----

    /// <summary>The lobby's contact book (daily login screen): root, month grid with its cell prefabs, today/tomorrow reward labels.</summary>
    static DailyLodUIManager BuildContactBook()
    {
        GameObject go = new GameObject("DailyLog");
        // The book stays inactive until it is fully wired, as with the entrance.
        go.SetActive(false);
        DailyLodUIManager book = go.AddComponent<DailyLodUIManager>();
        GameObject root = Child(go, "Root");
        // The root starts hidden; clicking the banner shows the book.
        root.SetActive(false);
        Set(book, "rootGO", root);
        Set(book, "disableGOs", new GameObject[0]);
        book.dailyUI = Child(root, "Daily").AddComponent<DailyLog_DailyUI>();
        Set(book.dailyUI, "uiLabMonth", Child(book.dailyUI.gameObject, "Month").AddComponent<UILabel>());
        foreach (string cell in new[] { "prefabItem", "prefabMark" })
        {
            Set(book.dailyUI, cell, Child(book.dailyUI.gameObject, cell));
            // Both month cells are templates, kept inactive so only their copies show.
            Get<GameObject>(book.dailyUI, cell).SetActive(false);
        }
        book.todayUI = Child(root, "Today").AddComponent<DailyLog_TodayUI>();
        foreach (string label in new[] { "uiLabGetItem", "uiLabNextItem" })
            Set(book.todayUI, label, Child(book.todayUI.gameObject, label).AddComponent<UILabel>());
        go.SetActive(true);
        return book;
    }

    [Fact]
    public void ContactBookBannerShowsTheMonthAndTomorrowsLoginReward()
    {
        // The book must exist before the banner click, which opens it.
        DailyLodUIManager book = BuildContactBook();
        Activity_EntranceButton entrance = BuildEntrance();

        ClickBanner(entrance, ENUM_ActivityType.ENUM_ActivityType_1);

        // activeInHierarchy is true only when the daily UI and all its parents are shown.
        LoginScene.StepUntil(() => book.dailyUIGO.activeInHierarchy);
        Assert.Equal("Month 1", Get<UILabel>(book.dailyUI, "uiLabMonth").text);
        // The new role's first login day (reward 1) is the next one.
        Assert.Equal("Reward: Money X 100", Get<UILabel>(book.todayUI, "uiLabNextItem").text);
    }

    [Fact]
    public void BonusWeekBannerListsTheWeeksBoostsAndTimeLeft()
    {
        // The bonus screen's parts are added to the loaded prefab, so the screen made from it
        // carries them.
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/ActivityBonusLimited");
        ActivityBonusManage manager = prefab.AddComponent<ActivityBonusManage>();
        Set(manager, "m_UIObj", Child(prefab, "Panel"));
        // The row is placed under m_UIObj, read back through the field just set.
        GameObject row = Child(Get<GameObject>(manager, "m_UIObj"), "BonusItem");
        Set(manager, "m_BonusItem", row);
        ActivityBonusItem item = row.AddComponent<ActivityBonusItem>();
        foreach (string label in new[] { "m_TitleLabel", "m_TimeLabel", "m_BonusListLabel", "m_BonusConditionLabel" })
            Set(item, label, Child(row, label).AddComponent<UILabel>());
        Set(item, "m_BonusConditionObj", Child(row, "Conditions"));
        Set(item, "m_BG", Child(row, "Background").AddComponent<UISprite>());

        ClickBanner(BuildEntrance(), ENUM_ActivityType.ENUM_ActivityType_18);

        // The wait passes once a bonus row other than the template has been made.
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<ActivityBonusItem>().Any(w => w != item));
        // Single requires exactly one week row besides the template.
        ActivityBonusItem week = UnityEngine.Object.FindObjectsOfType<ActivityBonusItem>().Single(w => w != item);
        Assert.Equal("Bonus week", Get<UILabel>(week, "m_TitleLabel").text);
        // The time label shows days and hours left; a pattern is matched since both depend on when
        // the test runs.
        Assert.Matches(@"^\d+ days \d+ hours left$", Get<UILabel>(week, "m_TimeLabel").text);
        Assert.Contains("Exp Money", Get<UILabel>(week, "m_BonusListLabel").text);
        Assert.StartsWith("Gigs、Work、Training: abilities +50%\n\nGigs、Work、Training: experience +10%", Get<UILabel>(week, "m_BonusConditionLabel").text);
    }

    // ---- Quests ----

    /// <summary>
    /// The lobby's quest button as its prefab holds it (hidden until the lobby shows it): the
    /// button template with its progress label, and the quest panel's main, branch and cyclic pages
    /// (title, note, two rewards, claim button, finish show, progress, page buttons) and four tabs.
    /// </summary>
    static Quest_Manager BuildQuestButton()
    {
        GameObject lobby = new GameObject("QuestButtons");
        // The lobby object stays inactive until the test shows it, so Quest_Manager does not start
        // before the quest data arrives.
        lobby.SetActive(false);
        Quest_Manager manager = lobby.AddComponent<Quest_Manager>();
        manager.questButton = Child(lobby, "QuestButton");
        // The quest button starts hidden; the manager decides whether to show it.
        manager.questButton.SetActive(false);
        Quest_ButtonEvent button = manager.questButton.AddComponent<Quest_ButtonEvent>();
        // The button's type makes a click open the quest panel.
        button.buttonType = Quest_ButtonEvent.QuestButtonType.OpenQuest;
        button.buttonSprite = manager.questButton.AddComponent<UISprite>();
        button.progressLabel = Child(manager.questButton, "Progress").AddComponent<UILabel>();
        // The panel is a separate root object; the button reaches its pages through its arrays.
        GameObject panel = new GameObject("QuestPanel");
        button.questContents = new Quest_QuestContent[3];
        // Three quest pages, for the main, branch and cyclic quests.
        for (int i = 0; i < button.questContents.Length; i++)
        {
            Quest_QuestContent page = button.questContents[i] = Child(panel, "Page" + i).AddComponent<Quest_QuestContent>();
            page.questObject = Child(page.gameObject, "Quest");
            page.questTitle = Child(page.questObject, "Title").AddComponent<UILabel>();
            page.questContent = Child(page.questObject, "Note").AddComponent<UILabel>();
            page.rewardOne = Child(page.questObject, "RewardOne").AddComponent<Quest_RewardContent>();
            page.rewardTwo = Child(page.questObject, "RewardTwo").AddComponent<Quest_RewardContent>();
            page.receiveReward = Child(page.questObject, "Receive").AddComponent<Quest_ReceiveQuestReward>();
            page.finishShow = Child(page.questObject, "Finish").AddComponent<Quest_FinishAnimation>();
            page.questCompleteRate = Child(page.questObject, "Progress").AddComponent<UILabel>();
            page.pageButtons = Child(page.questObject, "PageButtons");
        }
        // Four tab buttons.
        button.questTypeButtons = new SwitchGameobjectEnable[4];
        for (int i = 0; i < button.questTypeButtons.Length; i++)
            button.questTypeButtons[i] = Child(panel, "Tab" + i).AddComponent<SwitchGameobjectEnable>();
        return manager;
    }

    [Fact]
    public void NewRoleHasTheFirstQuestOfTheChainInTheQuestList()
    {
        // Built inactive, so the manager runs only after the quest data is there.
        Quest_Manager lobby = BuildQuestButton();
        // The first quest is added after the role sync.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.Count > 0);
        // Activating the lobby runs the manager's startup with the quest list filled.
        lobby.gameObject.SetActive(true);

        // Single requires exactly one quest button under the lobby.
        Quest_ButtonEvent button = lobby.GetComponentsInChildren<Quest_ButtonEvent>().Single();
        // The role's first quest has no progress yet out of one step.
        Assert.Equal("0/1", button.progressLabel.text);
        // The click fills the main quest page from the held quest.
        button.SendMessage("OnClick");
        Assert.Equal("Fans", button.questContents[0].questTitle.text);
        Assert.Equal("Look at the fans board.", button.questContents[0].questContent.text);
        Assert.Equal("Now 0/1", button.questContents[0].questCompleteRate.text);
    }

    [Fact]
    public void AccomplishedQuestIsRecordedAndItsNextQuestAdded()
    {
        // The wait ends once quest 94 has arrived with the role sync.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(94));

        // Accomplishing quest 94 makes the server record it and add its next quest.
        JsonSlot_Quest.SetQuest(94, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);

        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(95));
        Assert.Equal(ENUM_QuestState.ENUM_QuestState_Accomplish, app.roleSystem.m_PlayerRoleData.sQuestData[94].emState);
        Assert.Equal(ENUM_QuestState.ENUM_QuestState_InProgress, app.roleSystem.m_PlayerRoleData.sQuestData[95].emState);
        // 94 was the main quest, so the main quest moves on to 95 (pushed before the Add).
        Assert.Equal(95, app.roleSystem.m_PlayerRoleData.sRoleBaseData.iMainQuest);
    }

    [Fact]
    public void SetQuestDeleteMarksTheQuestRewardTaken()
    {
        // IsReceiveQuestResult is static, so it is cleared first and the wait then proves this
        // request set it.
        JsonSlot_Quest.IsReceiveQuestResult = false;

        // Deleting quest 100 marks its reward as taken once the answer is handled.
        JsonSlot_Quest.SetQuest(100, ENUM_SetQuestStage.ENUM_SetQuestStage_Delete);

        LoginScene.StepUntil(() => JsonSlot_Quest.IsReceiveQuestResult);
    }

    [Fact]
    public void ArtsStateGuideStartsOnceWhileTheFirstDayQuestIsHeld()
    {
        // The dialogue view must exist before the quests move on.
        BuildDialogue();
        // The role's main quests 94 and 95 accomplished, which brings quest 100.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(94));
        // Quests are accomplished one at a time, each only after it has arrived.
        JsonSlot_Quest.SetQuest(94, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(95));
        JsonSlot_Quest.SetQuest(95, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100));
        // The lobby's arts-state button as its prefab holds it: the guide trigger with its hint arrow.
        GameObject button = new GameObject("Button_ArtsState");
        // Inactive until wired, so the trigger's startup sees its guide step and arrow.
        button.SetActive(false);
        UserGuide_Trigger trigger = button.AddComponent<UserGuide_Trigger>();
        trigger.guideStep = UserGuide_Trigger.GuideStep.GuideStep_OpenArtsState;
        trigger.parameters = new[] { Child(button, "Arrow") };
        // The arrow starts hidden, so seeing it shown proves the guide turned it on.
        trigger.parameters[0].SetActive(false);

        // Showing the button starts the guide: its arrow appears at once, and the quest it serves
        // is then reported accomplished.
        button.SetActive(true);
        Assert.True(trigger.parameters[0].activeSelf);
        // The wait ends once quest 100 is accomplished after the guide has run.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData[100].emState == ENUM_QuestState.ENUM_QuestState_Accomplish);

        // The lobby is shown again: the guide has run once and its arrow stays hidden.
        button.SetActive(false);
        button.SetActive(true);
        // Shown again, the trigger does not run the guide a second time, so the arrow stays
        // hidden.
        Assert.False(trigger.parameters[0].activeSelf);
    }

    // ---- Story events and dialogue ----

    [Theory]
    [InlineData(9500, true, false)]
    [InlineData(9501, false, true)]
    [InlineData(9502, false, false)]
    public void TriggeredEventIsHeldForItsDisplay(int eventID, bool speak, bool news)
    {
        app.eventSystem.TriggerEvent(eventID);

        // The wait ends once the event is held as the speaker's event or as news.
        LoginScene.StepUntil(() => app.dialogueSystem.speakEventID == eventID || app.eventSystem.HasNewsEvent);
        Assert.Equal(speak, app.dialogueSystem.HasSpeakEvent);
        Assert.Equal(news, app.eventSystem.HasNewsEvent);
    }

    [Fact]
    public void TriggerEventFlagSetsTheFlagAndTakesTheDialogueReward()
    {
        // A non-zero reward is set first, so the wait shows the flag's answer took it.
        app.dialogueSystem.iReward = 7;

        JsonSlot_Event.TriggerEventFlag(9500, 0);

        // The role's event flag 950 is set at once, before any frame is stepped.
        Assert.True(app.roleSystem.GetRole_EventFlag(950));
        // The dialogue reward is zeroed once the answer is handled.
        LoginScene.StepUntil(() => app.dialogueSystem.iReward == 0);
    }

    // ---- Explore ----

    /// <summary>A place button of the leisure map as the "LeisureMap" prefab holds it: map, scene view, icon, quest button.</summary>
    static Leisure_EntryScene BuildPlace(int sceneID)
    {
        GameObject map = new GameObject("Map");
        Leisure_EntryScene place = Child(map, "Place").AddComponent<Leisure_EntryScene>();
        place.mapObject = map;
        place.sceneObject = new GameObject("Scene");
        // The scene view stays hidden until the place is entered.
        place.sceneObject.SetActive(false);
        place.sceneIcon = Child(place.gameObject, "Icon").AddComponent<UISprite>();
        place.questButton = Child(map, "QuestButton");
        // InitialEntryScene runs after the parts are wired, since it sets the place up from them.
        place.InitialEntryScene(sceneID);
        return place;
    }

    [Fact]
    public void EnteringAPlaceStoresTheSceneAndShowsIt()
    {
        // The leisure places open once the main quest chain is finished.
        LoginScene.FinishMainQuests();
        // The place is set up after the main quests are finished, so it is enterable.
        Leisure_EntryScene place = BuildPlace(9500);
        // The avatar model of the art runs under an animator.
        app.avatarSystem.PartSelector.avatarGirl.AddComponent<Animator>();

        // The click asks to enter the place.
        place.SendMessage("OnClick");

        // The wait ends once the role's stored scene ID is 9500.
        LoginScene.StepUntil(() => app.roleSystem.GetRole_SceneID() == 9500);
        Assert.True(place.sceneObject.activeSelf);
        // Entering hides the map and shows the place's scene.
        Assert.False(place.mapObject.activeSelf);
    }

    [Theory]
    [InlineData(9501)]
    [InlineData(9502)]
    public void PlaceAboveTheLevelOrBeforeItsEventIsNotEntered(int sceneID)
    {
        Leisure_EntryScene place = BuildPlace(sceneID);

        place.SendMessage("OnClick");

        // Leisure_EntryScene.instance stays null when the click does not enter the place.
        Assert.Null(Leisure_EntryScene.instance);
    }

    [Fact]
    public void MeetingAnArtistWhileExploringShowsTheirFavorabilityOutOfTheirMaximum()
    {
        // The meeting screen ("MeetArtistRoot") as its prefab holds it: portrait, meeting text, favorability label.
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("MeetArtistRoot");
        Explore_MeetArtistManager meeting = prefab.AddComponent<Explore_MeetArtistManager>();
        meeting.npcPortrait = Child(prefab, "Portrait").AddComponent<UISprite>();
        meeting.meetContent = Child(prefab, "Content").AddComponent<UILabel>();
        meeting.favorabilityLabel = Child(prefab, "Favorability").AddComponent<UILabel>();

        // The server's answer to an explore: a meeting with Director Lee (9700) and two topics.
        Push(new JSONPG_MtoC_ExploreResult { emRewardType = ENUM_ExploreRewardType.ENUM_ExploreRewardType_Artis, iRewardValue = 9700, sTopicQuestionsType = new[] { 1, 2 } }, PacketID.ENUM_JSONPG_MtoC_ExploreResult);

        // The wait ends once the meeting screen has been made.
        LoginScene.StepUntil(() => GameObject.Find("MeetArtistUI") != null);
        // No favorability yet, out of the Friend level's 300 (9700's highest level, 2).
        Assert.Equal("0/300", GameObject.Find("MeetArtistUI").GetComponent<Explore_MeetArtistManager>().favorabilityLabel.text);
    }

    // ---- Love date ----

    /// <summary>
    /// The dialogue view of the lobby as the "StardomMain" prefab holds it: portraits, texts, masks,
    /// next and option buttons; lines type out (here a character a frame), then options get buttons.
    /// </summary>
    static Dialogue_Manager BuildDialogue()
    {
        GameObject go = new GameObject("Dialogue");
        go.SetActive(false);
        Dialogue_Manager dialogue = go.AddComponent<Dialogue_Manager>();
        // The typewriter mode types a line out a character at a time.
        dialogue.speechType = Dialogue_Manager.SpeechType.TypeWriter;
        // A write speed of 0 lets lines type out as fast as frames are stepped.
        dialogue.writeSpeed = 0;
        dialogue.speakerPortraits = Enumerable.Range(0, 3).Select(i => Child(go, "Portrait" + i).AddComponent<UISprite>()).ToArray();
        dialogue.speakersName = Child(go, "Name").AddComponent<UILabel>();
        dialogue.speechContent = Child(go, "Speech").AddComponent<UILabel>();
        dialogue.storyContent = Child(go, "Story").AddComponent<UILabel>();
        dialogue.dialogueBackground = Child(go, "Background").AddComponent<UISprite>();
        dialogue.foreground = Child(go, "Foreground").AddComponent<UISprite>();
        GameObject mask = Child(go, "Mask");
        // The first mask part carries a MeshRenderer and the second a UISprite.
        mask.AddComponent<MeshRenderer>();
        dialogue.DialogueMask = new[] { mask, Child(go, "MaskSprite") };
        dialogue.DialogueMask[1].AddComponent<UISprite>();
        dialogue.storyUI = Child(go, "StoryUI");
        dialogue.chatUI = Child(go, "ChatUI");
        dialogue.normalButton = Child(go, "Next");
        dialogue.normalButton.AddComponent<BoxCollider>();
        // Both buttons carry Dialogue_NextContent; the normal one advances a line, and the option
        // one is the template option buttons are copied from.
        dialogue.normalButton.AddComponent<Dialogue_NextContent>();
        dialogue.optionButton = Child(go, "Options");
        dialogue.optionButton.AddComponent<Dialogue_NextContent>().nextType = Dialogue_NextContent.NextType.Option;
        // The option template stays hidden; only its copies show.
        dialogue.optionButton.SetActive(false);
        dialogue.skipButton = Child(go, "Skip");
        // Activated once wired, so the manager starts with every reference set.
        go.SetActive(true);
        // One frame is stepped so the manager's startup has run before the test uses it.
        EngineLoop.Step(GamePlayer.FrameTime);
        return dialogue;
    }

    /// <summary>Loads Dialogue1-4 as the lobby stage does once it is entered.</summary>
    static void LoadStageDialogues()
    {
        // The done flag is cleared first, so the wait proves this load finished.
        GameDataDB.LoadDialogueDone = false;
        // The loader is a coroutine, run on the application object.
        app.StartCoroutine(GameDataDB.LoadOtherDBFData());
        LoginScene.StepUntil(() => GameDataDB.LoadDialogueDone);
    }

    /// <summary>Clicks the next button once the line has typed out.</summary>
    static void Next(Dialogue_Manager dialogue)
    {
        // Waits until the line has typed out, since a click while typing ends the typing instead
        // of moving on.
        LoginScene.StepUntil(() => !dialogue.speechOn);
        dialogue.normalButton.SendMessage("OnClick");
    }

    [Fact]
    public void SpeakEventStartsItsDialogue()
    {
        Dialogue_Manager dialogue = BuildDialogue();
        LoadStageDialogues();
        // Event 9500 is held as a speak event.
        app.eventSystem.TriggerEvent(9500);
        LoginScene.StepUntil(() => app.dialogueSystem.HasSpeakEvent);

        // ExecuteSpeakEvent starts the held event's dialogue and returns true.
        Assert.True(app.dialogueSystem.ExecuteSpeakEvent());

        Assert.Equal(9501, app.dialogueSystem.currentDialogue);
        // The text carries NGUI colour markup before the words; the wait ends once the line has
        // typed out in full.
        LoginScene.StepUntil(() => dialogue.speechContent.text == "[464646]Good work today! See you at the next job.");
    }

    [Fact]
    public void SkippingALineWithoutTextEndsItsTyping()
    {
        Dialogue_Manager dialogue = BuildDialogue();
        LoadStageDialogues();
        // Event 9500's line with no speech text, only its speaker.
        GameDataDB.DialogueDB.GetData(9501).SpeechContent = "";
        app.eventSystem.TriggerEvent(9500);
        LoginScene.StepUntil(() => app.dialogueSystem.HasSpeakEvent);
        app.dialogueSystem.ExecuteSpeakEvent();

        // The player clicks before the first character has typed.
        dialogue.normalButton.SendMessage("OnClick");

        // The typing of the empty line ends, so the manager is ready for the next click.
        LoginScene.StepUntil(() => !dialogue.speechOn);
    }

    [Fact]
    public void AnOptionLineWithOneAnswerGetsItsButton()
    {
        Dialogue_Manager dialogue = BuildDialogue();
        LoadStageDialogues();
        // The role's first quest has come after the login, with the dialogue it asks for.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.Count > 0);
        // One second passes before the dialogue starts, as a player would pause.
        Look();
        // Rin's topic 9810 (dialogue 9832, its question 9833) with the first answer only.
        GameDataDB.DialogueDB.GetData(9833).Option2 = "";

        // StartDialogue returns true when dialogue 9832 starts.
        Assert.True(app.dialogueSystem.StartDialogue(9832));

        LoginScene.StepUntil(() => !dialogue.speechOn);
        // Only one option button is made, for the answer left.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Dialogue_NextContent>().Where(o => o.nextType == Dialogue_NextContent.NextType.Option));
        // While options are shown, the normal button's collider is off, so only an answer moves
        // the dialogue on.
        Assert.False(dialogue.normalButton.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void MemoryOfASeenEventIsListedAndReplaysItsDialogue()
    {
        Dialogue_Manager dialogue = BuildDialogue();
        LoadStageDialogues();
        // The memories screen ("CGMemoriesUI") as its prefab holds it: the chapter list and the
        // session list (with its title), each with its item template; and the lobby's parts a replay hides.
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/CGMemoriesUI");
        CGMemoriesManager memories = prefab.AddComponent<CGMemoriesManager>();
        GameObject sessionPage = Child(prefab, "Sessions");
        // The session list stays hidden until a chapter is picked.
        sessionPage.SetActive(false);
        CGMemoriesSetupList sessions = sessionPage.AddComponent<CGMemoriesSetupList>();
        sessions.listType = CGMemoriesSetupList.CGMemoriesListType.CGMemories_Session;
        sessions.sessionNameSprite = Child(sessionPage, "Title").AddComponent<UISprite>();
        sessions.gridObject = Child(sessionPage, "Grid");
        sessions.listItem = Child(sessions.gridObject, "Session");
        // The item templates stay hidden; the lists show copies of them.
        sessions.listItem.SetActive(false);
        Set(sessions.listItem.AddComponent<CGMemoriesItemInfo>(), "nameLabel", Child(sessions.listItem, "Name").AddComponent<UILabel>());
        memories.sessionList = sessions;
        CGMemoriesSetupList chapters = Child(prefab, "Chapters").AddComponent<CGMemoriesSetupList>();
        chapters.gridObject = Child(chapters.gameObject, "Grid");
        chapters.listItem = Child(chapters.gridObject, "Chapter");
        chapters.listItem.SetActive(false);
        // Each chapter item opens this session list when clicked.
        Set(chapters.listItem.AddComponent<CGMemoriesItemInfo>(), "sessionList", sessions);
        Set(memories, "chapterList", chapters);
        Dialogue_SwitchEnableObject lobby = new GameObject("Lobby").AddComponent<Dialogue_SwitchEnableObject>();
        // No objects to switch, and one UI object for the replay to hide.
        lobby.switchObjects = new GameObject[0];
        lobby.uiObjects = new[] { new GameObject("ArtsState") };
        // The role's first quest has come after the login, and event 9500's dialogue is played to its end.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sQuestData.Count > 0);
        app.eventSystem.TriggerEvent(9500);
        LoginScene.StepUntil(() => app.dialogueSystem.HasSpeakEvent);
        app.dialogueSystem.ExecuteSpeakEvent();
        // The line is clicked past once typed, which ends event 9500's dialogue.
        Next(dialogue);
        // The wait ends once the event's flag is set and no dialogue is running, so the event
        // counts as seen.
        LoginScene.StepUntil(() => app.roleSystem.GetRole_EventFlag(950) && !app.dialogueSystem.isActiveDialogue);

        UI_FunctionButtonEvent button = new GameObject("Button_CGMemories").AddComponent<UI_FunctionButtonEvent>();
        button.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.CGMemories;
        // No extra buttons for the function button to switch.
        button.buttons = new GameObject[0];
        // Opens the memories screen.
        button.OnClick();
        // The chapter list's first copy is named Chapter0.
        GameObject.Find("Chapter0").SendMessage("OnClick");

        // The first session copy of the chapter, named Session0.
        GameObject session = GameObject.Find("Session0");
        Assert.Equal("First audition", session.transform.Find("Name").GetComponent<UILabel>().text);
        // Clicking a seen session replays its dialogue at once.
        session.SendMessage("OnClick");
        Assert.True(app.dialogueSystem.isActiveDialogue);
        Assert.Equal(9501, app.dialogueSystem.currentDialogue);
    }

    [Fact]
    public void LoveDateButtonOpensTheDateSetting()
    {
        BuildDialogue();
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/LoveDateUI");
        LoveDate_Manager manager = prefab.AddComponent<LoveDate_Manager>();
        manager.DateSetting = Child(prefab, "DateSetting");
        // The date setting starts hidden, so its showing proves the button opened it.
        manager.DateSetting.SetActive(false);
        manager.DateScene = Child(prefab, "DateScene");
        UI_FunctionButtonEvent button = new GameObject("LoveDate").AddComponent<UI_FunctionButtonEvent>();
        button.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.LoveDateSetting;
        // No extra buttons for the function button to switch.
        button.buttons = new GameObject[0];

        button.OnClick();

        // The loaded prefab's own manager is skipped; the wait ends once a made copy shows its
        // date setting.
        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<LoveDate_Manager>().Any(m => m.gameObject != prefab && m.DateSetting.activeSelf));
    }

    // ---- Fans events ----

    [Fact]
    public void OpeningFansMailAsksTheInfoAndShowsTheEmptyBoard()
    {
        GameObject go = new GameObject("FansEventUI");
        // Inactive until wired, so the manager's startup sees its parts.
        go.SetActive(false);
        FansEventUIManager manager = go.AddComponent<FansEventUIManager>();
        GameObject init = Child(go, "Init");
        GameObject normal = Child(go, "Normal");
        init.SetActive(false);
        // Both views start hidden; the manager shows one after the info answer.
        normal.SetActive(false);
        Set(manager, "m_InitManagerGO", init);
        Set(manager, "m_NormalManagerGO", normal);
        Set(manager, "m_OperaButtons", Child(go, "Buttons").AddComponent<FansEventUI_OperaButtons>());

        // Showing the manager sends the info request.
        go.SetActive(true);

        // With no letters in the answer, the init view is shown.
        LoginScene.StepUntil(() => init.activeSelf);
        // The normal view stays hidden when the board is empty.
        Assert.False(normal.activeSelf);
    }

    /// <summary>The "LoveDateUI" prefab: setting and scene views, the confirm window (panel, text, OK and yes/no) and the fore collider.</summary>
    static LoveDate_ConfirmWindow BuildLoveDate()
    {
        // The date also runs dialogue, so the dialogue view is built first.
        BuildDialogue();
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/LoveDateUI");
        LoveDate_Manager manager = prefab.AddComponent<LoveDate_Manager>();
        manager.DateSetting = Child(prefab, "DateSetting");
        manager.DateSetting.SetActive(false);
        manager.DateScene = Child(prefab, "DateScene");
        manager.foreCollider = Child(prefab, "ForeCollider");
        manager.confirmWindow = Child(prefab, "ConfirmWindow").AddComponent<LoveDate_ConfirmWindow>();
        manager.confirmWindow.confirmPanel = Child(manager.confirmWindow.gameObject, "Panel");
        manager.confirmWindow.confirmContent = Child(manager.confirmWindow.gameObject, "Content").AddComponent<UILabel>();
        manager.confirmWindow.okButton = Child(manager.confirmWindow.gameObject, "Ok");
        manager.confirmWindow.checkButtons = Child(manager.confirmWindow.gameObject, "YesNo");
        return manager.confirmWindow;
    }

    [Fact]
    public void DateInvitationAcceptedSetsTheDateUp()
    {
        BuildLoveDate();
        // Adds the date UI from the prefab; its confirm window is read back through the system's
        // manager below.
        app.loveDateSystem.AddLoveDateUI();
        // Rin asked for the cafe before, as the invite list keeps it.
        app.gsScript.SaveUserPrefInt(app.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.LoveDateNpcInviteScene_.ToString() + 9800), 9801);
        // Selecting NPC 9800 reads that invite and fills the confirm window.
        app.loveDateSystem.SelectTarget(9800, true);
        LoveDate_ConfirmWindow window = app.loveDateSystem.m_Manager.confirmWindow;
        Assert.Equal("Invite Rin to the Cafe?", window.confirmContent.text);

        // Confirming sends the invitation.
        window.CheckConfirm();

        // The OK button shows once the answer is handled.
        LoginScene.StepUntil(() => window.okButton.activeSelf);
        Assert.Equal("Rin will meet you there.", window.confirmContent.text);
        // The answer puts the date in its Go state for scene 9801.
        Assert.Equal(ENUM_DateStateType.ENUM_DateStateType_Go, app.loveDateSystem.m_DateData.emState);
        Assert.Equal(9801, app.loveDateSystem.GetLoveDataSceneID());
    }

    /// <summary>The card game in the date scene of the "LoveDateUI" prefab: portrait, question, frame, background and the card (faces, answer text).</summary>
    static void BuildCardGame()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/LoveDateUI");
        LoveDate_Manager manager = prefab.AddComponent<LoveDate_Manager>();
        manager.DateSetting = Child(prefab, "DateSetting");
        manager.DateScene = Child(prefab, "DateScene");
        // The date scene stays hidden until the date starts.
        manager.DateScene.SetActive(false);
        LoveDate_LoveGameSetting game = manager.loveGame = Child(manager.DateScene, "LoveGame").AddComponent<LoveDate_LoveGameSetting>();
        game.targetArtistportrait = Child(game.gameObject, "Target").AddComponent<UISprite>();
        game.questionIcon = Child(game.gameObject, "Question").AddComponent<UISprite>();
        game.itemFrame = Child(game.gameObject, "Frame").AddComponent<UISprite>();
        game.background = Child(game.gameObject, "Background").AddComponent<UISprite>();
        game.gameItems = Child(game.gameObject, "Card");
        // The card is the template the game copies for each card.
        game.gameItems.SetActive(false);
        LoveDate_LoveGameItem card = game.gameItems.AddComponent<LoveDate_LoveGameItem>();
        card.cardBack = Child(game.gameItems, "Back").AddComponent<UISprite>();
        card.cardFront = Child(game.gameItems, "Front").AddComponent<UISprite>();
        card.cardItem = Child(card.cardFront.gameObject, "Item").AddComponent<UISprite>();
        card.anserSuccessPic = Child(game.gameItems, "Right");
        card.performance = Child(game.gameItems, "Performance").AddComponent<UILabel>();
        card.performance.gameObject.AddComponent<TweenScale>();
        card.performance.gameObject.AddComponent<TweenColor>();
    }

    /// <summary>Steps frames for a second, as a player looks before answering (a date packet goes a second after the last at the earliest).</summary>
    static void Look()
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Steps frames until one second of real time has passed.
        LoginScene.StepUntil(() => clock.Elapsed.TotalSeconds > 1);
    }

    [Fact]
    public void DateRunsFromItsOpeningSceneThroughTopicAndCardGameToTheSettleDialogue()
    {
        Dialogue_Manager dialogue = BuildDialogue();
        BuildCardGame();
        LoadStageDialogues();
        // Rin knows the role (the card game reads her favour).
        Push(new JSONPG_MtoC_RoleSync_UpdateFavorabilityData { iDBFID = 9800 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFavorabilityData);
        // The invitation to scene 9801; the wait below needs both its answer and the favour data.
        JsonSlot_Date.Invitation(9800, 9801);
        LoginScene.StepUntil(() => app.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Go && app.roleSystem.GetFavorabilityData(9800) != null);

        // StartDate returns true when the date starts in scene 9801.
        Assert.True(app.loveDateSystem.StartDate(9801));

        Assert.Equal(9821, app.dialogueSystem.currentDialogue);
        // The state moves to Dating once the start is handled.
        LoginScene.StepUntil(() => app.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Dating);
        Next(dialogue);
        // Rin's topic: either answer brings her reply, then the cards.
        Func<Dialogue_NextContent[]> options = () => UnityEngine.Object.FindObjectsOfType<Dialogue_NextContent>().Where(o => o.nextType == Dialogue_NextContent.NextType.Option).ToArray();
        // The topic's question offers two answers.
        LoginScene.StepUntil(() => options().Length == 2);
        // One second must pass before answering, since a date packet goes a second after the last
        // at the earliest.
        Look();
        // The first answer is picked; either brings the reply.
        options()[0].SendMessage("OnClick");
        Assert.Equal(9845, app.dialogueSystem.currentDialogue);
        // The state moves to DatingTalk once the answer is handled.
        LoginScene.StepUntil(() => app.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_DatingTalk);
        Next(dialogue);
        Assert.Equal(100801, app.dialogueSystem.currentDialogue);
        Next(dialogue);
        LoveDate_LoveGameSetting game = app.loveDateSystem.m_Manager.loveGame;
        // A second before the first card, for the same packet timing.
        Look();
        // Five questions in the card game.
        for (int question = 0; question < 5; question++)
        {
            // The game is locked while a question is being set up, so each card is clicked only
            // once it unlocks.
            LoginScene.StepUntil(() => !game.isLock);
            // Single requires exactly one card whose item sprite matches the question's icon; that
            // card is the right answer.
            LoveDate_LoveGameItem card = UnityEngine.Object.FindObjectsOfType<LoveDate_LoveGameItem>().Single(c => c.cardItem.spriteName == game.questionIcon.spriteName);
            card.SendMessage("OnClick");
            // A right card shows "Perfect!".
            Assert.Equal("Perfect!", card.performance.text);
        }
        LoginScene.StepUntil(() => app.dialogueSystem.currentDialogue == 100811);
        Next(dialogue);
        LoginScene.StepUntil(() => app.dialogueSystem.currentDialogue == 9827);
        // By the settle dialogue, the date is in its Finish state.
        Assert.Equal(ENUM_DateStateType.ENUM_DateStateType_Finish, app.loveDateSystem.m_DateData.emState);
    }

    [Theory]
    [InlineData(ENUM_MissReply.ENUM_MissReply_Apologize, "Manager accepts the apology. Favor +0.")]
    [InlineData(ENUM_MissReply.ENUM_MissReply_Neglect, "The missed date is left as it is.")]
    public void MissPunishAnswerTellsTheReplysOutcome(ENUM_MissReply reply, string text)
    {
        LoginScene.BuildConfirmWindow();
        // The date's hero ID is set before the reply is sent.
        app.loveDateSystem.m_DateData.iHeroID = 1;

        // The reply to a missed date; its answer shows the outcome in the confirm window.
        JsonSlot_Date.MissPunish(reply);

        LoginScene.StepUntil(() => UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>().Any(w => w.label.text == text));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void DailyQuestIsFinishedWhenThePushedCountMeetsItsCondition(int count, bool finished)
    {
        // The daily type is cast from 1.
        Push(new JSONPG_MtoC_RoleSync_QuestDailyCount { emQuestDailyType = (ENUM_QuestDailyType)1, iCount = count }, PacketID.ENUM_JSONPG_MtoC_RoleSync_QuestDailyCount);

        // The wait ends once the pushed count is stored under type 1.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.sCount[1] == count);
        Assert.Equal(finished, app.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckFinish(25));
    }

    [Fact]
    public void DailyQuestRewardIsMarkedTaken()
    {
        // A count of 3 for type 1, enough to finish daily quest 25.
        Push(new JSONPG_MtoC_RoleSync_QuestDailyCount { emQuestDailyType = (ENUM_QuestDailyType)1, iCount = 3 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_QuestDailyCount);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.sCount[1] == 3);
        GameObject go = new GameObject("DailyQuest");
        Quest_DailyContent content = go.AddComponent<Quest_DailyContent>();
        content.questTitle = Child(go, "Title").AddComponent<UILabel>();
        content.questIcon = Child(go, "Icon").AddComponent<UISprite>();
        content.questDescription = Child(go, "Description").AddComponent<UILabel>();
        content.questProgress = Child(go, "Progress").AddComponent<UIProgressBar>();
        content.questProgressLabel = Child(go, "ProgressLabel").AddComponent<UILabel>();
        content.questReward = Child(go, "Reward").AddComponent<UILabel>();
        content.questRewardIcon = Child(go, "RewardIcon").AddComponent<UISprite>();
        content.questRewardButton = Child(go, "RewardButton");
        content.questFinishIcon = Child(go, "FinishIcon");
        // Fills the content from daily quest 25.
        content.SetDailyQuestInfo(25);
        // The quest is finished and its reward not yet taken.
        Assert.True(content.CheckFinishReward());
        Assert.Equal("Energy Drink", content.questReward.text);

        // Sends the claim for the daily reward.
        content.GetDailyReward();

        // The wait ends once the answer marks the reward taken.
        LoginScene.StepUntil(() => content.CheckGotReward());
        // With the reward taken, the content no longer offers it.
        Assert.False(content.CheckFinishReward());
    }

    // ---- Fans letters ----

    [Fact]
    public void RefreshFansListBringsTheLetters()
    {
        // A refresh of the fans letters; the role's first refresh is free.
        app.fansEventSystem.PostRefresh();

        // The wait ends once the refresh's answer has set event flag 612 and used up the free
        // refresh.
        LoginScene.StepUntil(() => app.roleSystem.GetRole_EventFlag(612) && !app.fansEventSystem.CheckHaveFreeRefresh());
        // The refreshed list holds letters 9800 and 9801, in that order.
        Assert.Equal(new[] { 9800, 9801 }, app.fansEventSystem.GetFansEventDatas().Select(d => d.GUID));
    }

    [Fact]
    public void TakeFansPromisesTheLetter()
    {
        app.fansEventSystem.PostRefresh();
        // The wait ends once both letters have arrived.
        LoginScene.StepUntil(() => app.fansEventSystem.GetFansEventDatas().Count == 2);
        // Three free promises before any is used.
        Assert.Equal(3, app.fansEventSystem.GetSurplusPromiseTimes_Free());

        // Promises letter 9801.
        app.fansEventSystem.PostPromise(9801);

        // The promise marks 9801 and uses one free promise: 3 becomes 2.
        LoginScene.StepUntil(() => app.fansEventSystem.GetMailPromised(9801) && app.fansEventSystem.GetSurplusPromiseTimes_Free() == 2);
        Assert.False(app.fansEventSystem.GetMailPromised(9800));
        // The promise brings fans event 9802.
        Assert.True(app.fansEventSystem.HasFansEvent(9802));
    }

    // ---- Close-up photos ----

    [Fact]
    public void TakePicturesKeepsThePhoto()
    {
        // The close-up ID is set first, to match the one in the request.
        app.closeUpSystem.CloseUpGUID = 9100;

        // Takes a photo of close-up 9100; the second argument ends up as the stored iPoser.
        JsonSlot_CloseUp.TakePictures(9100, 1);

        // The wait ends once the photo's answer has been accepted.
        LoginScene.StepUntil(() => app.closeUpSystem.AcceptPhotoSuccess);
        Assert.Equal(1, app.roleSystem.m_PlayerRoleData.sCloseUpData[9100].iPoser);
    }

    // ---- NPG fund ----

    /// <summary>The "NPG" prefab: time, diamond, cost and buys-left labels, the log view and the success animation.</summary>
    static ActivityNpg_UIManager BuildNpg()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/NPG");
        ActivityNpg_UIManager manager = prefab.AddComponent<ActivityNpg_UIManager>();
        foreach (string label in new[] { "labelTime", "labelNowDiamond", "labelSpendCount", "labelPlayTimes" })
            Set(manager, label, Child(prefab, label).AddComponent<UILabel>());
        Set(manager, "SVhistory", Child(prefab, "History").AddComponent<UIScrollView>());
        manager.NPGAnimPanel = Child(prefab, "AnimPanel");
        // The animation panel starts hidden; it shows after a play.
        manager.NPGAnimPanel.SetActive(false);
        manager.NPGAnim = manager.NPGAnimPanel.AddComponent<Animation>();
        // The check box object.
        manager.checkBoxGO = Child(prefab, "CheckBox");
        return manager;
    }

    [Fact]
    public void NpgFundOpensOnTheDaysRowAndPlayBuysAStep()
    {
        BuildEntrance();
        BuildNpg();
        // 100 diamonds, for the play to spend.
        app.roleSystem.SetRole_Diamond(100);
        // The banners are loaded first, as the board does.
        app.activitySystem.GetAnnoData(ENUM_ActivityType.ENUM_ActivityType_15);

        // Creates the fund screen from the prefab.
        app.activitySystem.CreateActivityScene(ENUM_ActivityType.ENUM_ActivityType_15);

        // The wait ends once the screen exists and the fund system holds GUID 9500.
        LoginScene.StepUntil(() => ActivityNpg_UIManager.instance != null && ActivityNpgSys.instance.m_GUID == 9500);
        // Opening the fund stores its GUID in the role's prefs under NPG_DBFID.
        Assert.Equal(9500, app.gsScript.RoleGetInt(ENUM_RolePrefsInt.NPG_DBFID));
        // The play request buys one step.
        ActivityNpg_UIManager.instance.OnActivityNpgPlay();
        // The wait ends once the answer counts one buy and the animation panel shows.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastCount == 1 && ActivityNpg_UIManager.instance.NPGAnimPanel.activeSelf);
        Assert.Equal(1, ActivityNpgSys.instance.m_iCount);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void NpgFundClosesAtItsBuyLimit(int bought, bool open)
    {
        // The role's buy count is written directly, with no server answer.
        app.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastCount = bought;

        Assert.Equal(open, app.activitySystem.IsActivityOpen(ENUM_ActivityType.ENUM_ActivityType_15, 9500));
    }

    // ---- Buy to win ----

    [Fact]
    public void BuyToWinOpensFromItsBanner()
    {
        // The buy-to-win screen's manager is added to the prefab, so the screen made from it
        // carries it.
        Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/BuyToWinUI").AddComponent<BuyToWinUIManager>();
        Activity_EntranceButton entrance = BuildEntrance();
        entrance.OnClickActiveButton();
        // The wait ends once the banner with GUID 9802 is laid out.
        LoginScene.StepUntil(() => Boxes().Any(b => b.activityType == ENUM_ActivityType.ENUM_ActivityType_10 && b.guid == 9802));

        // Clicking the banner opens the buy-to-win screen.
        Boxes().First(b => b.activityType == ENUM_ActivityType.ENUM_ActivityType_10).SendMessage("OnClick");

        // The game creates the screen as a copy of the prefab, named with "(Clone)".
        LoginScene.StepUntil(() => GameObject.Find("BuyToWinUI(Clone)") != null);
        // Opening the screen once counts one open.
        Assert.Equal(1, app.buyToWinSystem.OpenTimes);
    }
}
