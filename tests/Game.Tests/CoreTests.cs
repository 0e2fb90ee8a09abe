/*
 * Drives the game's post-login features end to end through a LoginScene fixture, using xUnit. Each
 * test either logs a role in or starts the login, then reacts in one of two ways: it pushes server
 * packets through the loopback server, or it builds the needed UI components on the fly and clicks
 * them with SendMessage. It then steps the engine until the expected state shows up on the
 * SWDApplication singleton. xUnit builds a new instance for each test, so each test gets its own
 * scene and disposes of it afterwards. Step, Push and the small object builders are shared
 * helpers, and several tests compare against a baseline they read first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The core jobs after login: role sync, ping, GM, relogin and error results, settings, consent,
/// announcements, SDK logout, screenshots, CG memories and close-up photos.
/// </summary>
public class CoreTests : IDisposable
{
    /// <summary>
    /// Created per test instance, so every test starts from a scene of its own.
    /// </summary>
    LoginScene scene = new LoginScene();

    public void Dispose()
    {
        // Runs after each test, so the scene's teardown follows every test's assertions.
        scene.Dispose();
    }

    /// <summary>
    /// Every test reads and sets state on this one singleton rather than on the scene object.
    /// </summary>
    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    /// <summary>The prefab the resource manager hands out under that name, to be built as the art holds it.</summary>
    static GameObject Prefab(string name)
    {
        return Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/" + name);
    }

    /// <summary>
    /// Makes a named empty object and parents it under the given one, so lookups through that
    /// parent's hierarchy reach it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static UI_SetupConfirmWindow[] ConfirmWindows()
    {
        // FindObjectsOfType returns only active objects, so a window that has been hidden drops
        // out of this count.
        return UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>();
    }

    /// <summary>
    /// Runs frames for a span of wall-clock time rather than a frame count, so the real-time
    /// cooldowns the tests wait out actually elapse; the number of frames depends on machine speed.
    /// </summary>
    static void Step(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            // The short sleep keeps the loop from spinning; with 2 ms per pass, 3.1 s gives at
            // most about 1550 frames.
            Thread.Sleep(2);
        }
    }

    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        // The receiver dispatches on PKID, and Push sets it from the enum so callers never forget
        // it.
        packet.PKID = (int)id;
        // Goes on the "main" channel; the announcement test uses the separate "version" channel.
        scene.server.Push("main", packet);
    }

    // ---- Role sync, ping, GM, relogin ----

    [Fact]
    public void RoleSyncPushesLandInRoleData()
    {
        scene.LogIn("Amy");
        // Establishes the freshly logged-in role as the baseline before the sync changes anything.
        Assert.Equal(1, app.roleSystem.GetRole_Level());

        Push(new JSONPG_MtoC_RoleSync_SetValueForInt { emType = ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Diamond, iValue = 30 },
            PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt);

        // Polls frames until the diamond value pushed above has reached the role data.
        LoginScene.StepUntil(() => app.roleSystem.GetRole_Diamond() == 30);
    }

    [Fact]
    public void PingAnswersReachTheGMTool()
    {
        scene.LogIn("Amy");
        // The tool is found as an object with its input one level below, and the answers are
        // expected in textList.
        GameObject tool = new GameObject("GMTool");
        UI_GMInput input = Child(tool, "Input").AddComponent<UI_GMInput>();

        app.roleSystem.PingServer();

        // Both a line starting "[M_New]" and one starting "[C_New]" must arrive; their order is
        // not checked.
        LoginScene.StepUntil(() => input.textList.Any(t => t.StartsWith("[M_New]")) && input.textList.Any(t => t.StartsWith("[C_New]")));
    }

    [Fact]
    public void GMCommandResultGoesToTheGMTool()
    {
        scene.LogIn("Amy");
        GameObject tool = new GameObject("GMTool");
        UI_GMInput input = Child(tool, "Input").AddComponent<UI_GMInput>();

        JsonSlot_ClientLogin.GMCommand("help");

        // The single "help" command must produce exactly one line.
        LoginScene.StepUntil(() => input.textList.Count == 1);
    }

    [Fact]
    public void ReloginResultLogsInAgain()
    {
        scene.LogIn("Amy");
        // The session id is recorded so that a relogin can be detected by its value changing.
        int session = app.gsScript.GetSID();
        // Login keeps its 3 s cooldown from the first login.
        Step(3.1f);

        // A ping result of -999 is the answer that makes the client log in again.
        Push(new JSONPG_MtoC_PingResult { Result = -999 }, PacketID.ENUM_JSONPG_MtoC_PingResult);

        LoginScene.StepUntil(() => app.gsScript.GetSID() != session);
        // The relogin happens without opening any confirm window.
        Assert.Empty(ConfirmWindows());
    }

    /// <summary>
    /// Code 21110 has its own message and adds an update tool to the confirm button; an unlisted
    /// code falls back to "Error Code:" followed by the number.
    /// </summary>
    [Theory]
    [InlineData(21110, "Please update the app.", true)]
    [InlineData(424242, "Error Code:424242", false)]
    public void ErrorResultShowsItsMessage(int result, string text, bool updateButton)
    {
        scene.LogIn("Amy");
        // Built first, so that the error answer has a confirm window to open.
        LoginScene.BuildConfirmWindow();

        Push(new JSONPG_MtoC_PingResult { Result = result }, PacketID.ENUM_JSONPG_MtoC_PingResult);

        LoginScene.StepUntil(() => ConfirmWindows().Length == 1);
        UI_SetupConfirmWindow window = ConfirmWindows()[0];
        Assert.Equal(text, window.label.text);
        // The presence of UltraTool is the only thing that separates the update case from a plain
        // error.
        Assert.Equal(updateButton, window.confirmButton.GetComponent<UltraTool>() != null);
    }

    // ---- Settings, consent, announcements, SDK, screenshots ----

    static T Inactive<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = Child(parent, name);
        child.SetActive(false);
        return child.AddComponent<T>();
    }

    [Fact]
    public void SoundOffButtonSavesAndMutesTheMusic()
    {
        scene.LogIn("Amy");
        GameObject menu = new GameObject("SoundMenu");
        Option_SoundEnable off = Inactive<Option_SoundEnable>(menu, "BGMOff");
        off.type = Option_SoundEnable.SoundType.BGM_Off;
        off.disableButton = off.gameObject;
        off.enableButton = Child(menu, "BGMOn");
        off.gameObject.SetActive(true);

        // Calls the component's OnClick the same way an NGUI click would.
        off.SendMessage("OnClick");

        // The muted state is saved as 0 under the global sound preference, and the playing music
        // is silenced.
        Assert.Equal(0, app.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemSoundBGM));
        Assert.Equal(0f, app.soundSetting.GetBGMVolumeFromAudioSource());
        // The off button hides itself and shows its paired on button.
        Assert.False(off.gameObject.activeSelf);
        Assert.True(off.enableButton.activeSelf);
    }

    [Fact]
    public void SoundSliderSetsAndSavesTheEffectVolume()
    {
        scene.LogIn("Amy");
        GameObject menu = new GameObject("SoundMenu");
        Option_SoundVolume volume = Inactive<Option_SoundVolume>(menu, "SEVolume");
        volume.type = Option_SoundVolume.VolumeType.SE;
        volume.slider = volume.gameObject.AddComponent<UISlider>();
        volume.gameObject.SetActive(true);
        // One frame lets the components' Start run before the slider value changes.
        EngineLoop.Step(GamePlayer.FrameTime);

        volume.slider.value = 0.25f;

        // The volume is applied on a later frame, then saved as an account-level float rather than
        // a global one.
        LoginScene.StepUntil(() => app.soundSetting.GetSEVolume() == 0.25f);
        Assert.Equal(0.25f, app.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ClosingTheAnnouncementAsksTheConsentThatGatesTheResourceDownload(bool accept)
    {
        scene.StartToLogin();
        LoginScene.BuildConfirmWindow();
        new GameObject("Labels").AddComponent<FixUILabelTool>().labels = new UILabel[0];
        ConnectingDisplay display = app.connectDisplay.GetComponent<ConnectingDisplay>();
        AuthorizeManager terms = Inactive<AuthorizeManager>(app.connectDisplay, "Authorize");
        terms.authorize = Child(terms.gameObject, "Window");
        terms.authorize.SetActive(false);
        terms.authorizeContent = Child(terms.authorize, "Content").AddComponent<UILabel>();
        terms.authorizeContent.gameObject.AddComponent<BoxCollider>();
        terms.acceptButton = Child(terms.authorize, "Accept");
        terms.rejectButton = Child(terms.authorize, "Reject");
        terms.closeButton = Child(terms.authorize, "Close");
        terms.gameObject.SetActive(true);
        display.authorizeManager = terms;
        display.announcementQuitButton = Child(app.connectDisplay, "AnnouncementQuit");
        display.announcementQuitButton.SetActive(false);
        // The stage is kept inactive while its type and behaviour object are set, and the frame
        // step below lets it start.
        GameObject stageObject = new GameObject("Stage");
        stageObject.SetActive(false);
        UI_StageSetting stage = stageObject.AddComponent<UI_StageSetting>();
        stage.stageType = UI_StageSetting.StageType.Login;
        stage.behaviourObject = new GameObject("ResourceUpdate");
        stage.behaviourObject.SetActive(false);
        EngineLoop.Step(GamePlayer.FrameTime);
        // Reset to false so that the assertion below shows that closing the announcement sets it.
        C_AssetBundleMgr.InitialResourceDone = false;

        // The web announcement opens on the login stage and its quit button closes it.
        stage.OpenAnnounceUI();
        UI_WebBulletinBoard board = app.connectDisplay.GetComponentInChildren<UI_WebBulletinBoard>();
        Assert.True(board.webview.isShow && display.announcementQuitButton.activeSelf);
        // Quitting the announcement hides the board, marks the initial resources done and opens
        // the terms window showing sentence row 1.
        display.QuitAnnouncement();

        Assert.False(board.gameObject.activeSelf);
        Assert.True(C_AssetBundleMgr.InitialResourceDone);
        Assert.True(terms.authorize.activeSelf);
        Assert.Equal(GameDataDB.SentenceUserDB.GetData(1).Sentence, terms.authorizeContent.text);
        Assert.True(terms.acceptButton.activeSelf);
        if (accept)
            terms.AcceptAuthorize();
        else
            terms.RejectAuthorize();
        // Runs after the choice, so the loader starts only if the terms were accepted.
        stage.OpenResourceLoader();

        Assert.False(terms.authorize.activeSelf);
        Assert.Equal(accept, stage.behaviourObject.activeSelf);
        // A rejection leaves exactly one confirm window open; an acceptance leaves none.
        Assert.Equal(accept ? 0 : 1, ConfirmWindows().Length);
        // Once accepted, the terms no longer open by themselves.
        display.OpenAuthorize(true);
        Assert.Equal(!accept, terms.authorize.activeSelf);
    }

    [Fact]
    public void AnnouncementBoardListsServerNewsThenTableNews()
    {
        scene.StartToLogin();
        app.localListTmp.VersionPort = scene.settings.versionPort;
        app.InitVersionConnect();
        // Waits for both ends: the client reports a connection and the server counts one client on
        // "version".
        LoginScene.StepUntil(() => app.versionServerService.isConnected() && scene.server.ClientCount("version") == 1);
        scene.server.Push("version", new JSONPG_VtoC_UpdateAnnouncement
        {
            PKID = (int)PacketID.ENUM_JSONPG_VtoC_UpdateAnnouncement, iGUID = 1, strSubject = "Maintenance", strContent = "Tonight from two to four.", strWebUrl = ""
        });
        // The pushed announcement must be stored before the board is built from it.
        LoginScene.StepUntil(() => app.tempDataSystem.serverAnnouncement.Count == 1);

        AnnouncementManager board = Inactive<AnnouncementManager>(app.connectDisplay, "Announcement");
        AnnouncementContent item = Inactive<AnnouncementContent>(board.gameObject, "Item");
        item.title = Child(item.gameObject, "Title").AddComponent<UILabel>();
        item.content = Child(item.gameObject, "Content").AddComponent<UILabel>();
        board.announcementItem = item.gameObject;
        ConnectingDisplay display = app.connectDisplay.GetComponent<ConnectingDisplay>();
        display.announcementManager = board;
        app.language = LanguageType.SimplifiedChinese;
        display.AddAnnouncementUI();
        app.language = LanguageType.English;
        EngineLoop.Step(GamePlayer.FrameTime);

        // The inactive template item is left out, and the titles of the built rows are read in
        // order: the server's news first, then the table's.
        string[] titles = board.GetComponentsInChildren<AnnouncementContent>().Where(c => c != item).Select(c => c.title.text).ToArray();
        Assert.Equal(new[] { "Maintenance", "Studio news" }, titles);
    }

    [Theory]
    [InlineData(ENUM_SDKType.ENUM_SDKType_ZALRANEX, true, false)]
    [InlineData(ENUM_SDKType.ENUM_SDKType_quicksdk, true, true)]
    public void SDKLogoutButton(ENUM_SDKType sdk, bool closes, bool quickLogout)
    {
        scene.LogIn("Amy");
        app.sdkType = sdk;
        // A quicksdk build registers its SDK listener, which the SDK's logout answers.
        if (quickLogout)
            app.gameObject.AddComponent<QuickSDKEventHandler>().SetQuickSDKListener();
        UI_FunctionButtonEvent button = new GameObject("SDKLogout").AddComponent<UI_FunctionButtonEvent>();
        button.buttonFunction = UI_FunctionButtonEvent.ButtonFunction.SDKLogout;
        button.buttons = new GameObject[0];
        // The count of recorded "logout" calls is taken as a baseline, since the QuickSDK instance
        // may already hold calls from before.
        int calls = quicksdk.QuickSDK.getInstance().calls.Count(c => c == "logout");

        button.SendMessage("OnClick");
        EngineLoop.Step(GamePlayer.FrameTime);

        // Both SDK types load the close-system scene; only quicksdk also adds one logout call to
        // the SDK.
        Assert.Equal(closes, Application.loadedLevelName == GameDefine.SCENE_STARDOM_CLOSESYSTEM);
        Assert.Equal(quickLogout ? calls + 1 : calls, quicksdk.QuickSDK.getInstance().calls.Count(c => c == "logout"));
    }

    [Fact]
    public void CloseUpPhotoIsSavedAndReadBackForTheMagazine()
    {
        scene.LogIn("Amy");
        // Set before the capture so that the saved photo's path and the magazine read-back both
        // use 9100.
        app.closeUpSystem.CloseUpGUID = 9100;
        CloseUpButtonEvent capture = Inactive<CloseUpButtonEvent>(new GameObject("CloseUpRoot"), "Capture");
        capture.closeUpEvent = CloseUpButtonEvent.CUEvent.CU_CapturePhoto;
        capture.previewTexture = Child(capture.gameObject, "Preview").AddComponent<UITexture>();
        capture.eventObject = Child(capture.gameObject, "Flash");
        capture.eventObject.SetActive(false);
        capture.gameObject.SetActive(true);

        capture.SendMessage("OnClick");

        LoginScene.StepUntil(() => capture.previewTexture.mainTexture != null);
        Assert.True(File.Exists(app.captureTool.GetMagazineTexturePath(9100)));
        UITexture magazine = new GameObject("Magazine").AddComponent<UITexture>();
        // Returns true once the file is found, while the texture itself arrives on a later frame.
        Assert.True(app.captureTool.GetMagazineTexture(9100, magazine));
        LoginScene.StepUntil(() => magazine.mainTexture != null);
        // The stored photo is as wide as the screen.
        Assert.Equal(Screen.width, magazine.mainTexture.width);
    }

    [Theory]
    [InlineData("true", "Photo shared.")]
    [InlineData("false", "Photo sharing failed.")]
    public void PhotoShareAnswerOnGameRootShowsItsResultAndTurnsThePage(string answer, string text)
    {
        scene.LogIn("Amy");
        LoginScene.BuildConfirmWindow();
        CloseUpButtonEvent share = new GameObject("ShareToFB").AddComponent<CloseUpButtonEvent>();
        share.closeUpEvent = CloseUpButtonEvent.CUEvent.CU_ShareToFB;
        share.eventObject = new GameObject("SharePage");
        GameObject shared = new GameObject("Shared");
        shared.SetActive(false);
        share.eventObject.AddComponent<SwitchGameobjectEnable>().enableObjects = new[] { shared };
        share.SendMessage("OnClick");
        // The share button first answers that the feature is not open; the callback below is still
        // handled.
        LoginScene.StepUntil(() => ConfirmWindows().Any(w => w.label.text == "This feature is not open yet."));

        // The activity's answer, as a message to the hub's object.
        GameObject.Find("GameRoot").SendMessage("ShareCloseUpPhotoCallback", answer);

        // The "true" and "false" answers each show their own message, and in both cases the share
        // page turns on its "Shared" object.
        LoginScene.StepUntil(() => ConfirmWindows().Any(w => w.label.text == text));
        Assert.True(shared.activeSelf);
    }

    // ---- CG memories and close-up photos ----

    [Fact]
    public void UnlockingACGMemorySendsTheRequestAndTakesTheFlag()
    {
        scene.LogIn("Amy");
        LoginScene.BuildConfirmWindow();
        app.ShowCheckWindow(CheckWindowType.UnlockCGStory, 9100);
        UI_SetupConfirmWindow check = ConfirmWindows().Single();
        // The check window quotes the unlock price of 20 diamonds.
        Assert.Equal("Unlock this memory for 20 diamonds?", check.label.text);

        check.checkOk.SendMessage("OnClick");

        LoginScene.StepUntil(() => ConfirmWindows().Any(w => w.label.text == "Command sent."));
        // The pushed flag word is 32, with only bit 5 set; the wait passes only if memory 9100's
        // ConditionFlag reads that bit.
        Push(new JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag { sFlag = new uint[] { 1u << 5 } }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sRoleBaseData.sCGMemoriesFlag.GetFlag(GameDataDB.CGMemoriesDB.GetData(9100).ConditionFlag));
    }

    /// <summary>
    /// Sets the money through a role sync and blocks until the role shows the new value.
    /// </summary>
    void PushMoney(int money)
    {
        Push(new JSONPG_MtoC_RoleSync_SetValueForInt { emType = ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Money, iValue = money },
            PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt);
        LoginScene.StepUntil(() => app.roleSystem.GetRole_Money() == money);
    }

    /// <summary>
    /// A saving of 1000 reaches close-up 9100's money threshold; 999 falls one short.
    /// </summary>
    [Theory]
    [InlineData(999, 0)]
    [InlineData(1000, 9100)]
    public void SavingsTriggerTheCloseUpFromTheTable(int money, int closeUp)
    {
        scene.LogIn("Amy");

        PushMoney(money);

        if (closeUp > 0)
            LoginScene.StepUntil(() => app.closeUpSystem.CloseUpEvent);
        else
            Step(0.3f);
        Assert.Equal(closeUp > 0, app.closeUpSystem.CloseUpEvent);
        // The GUID stays 0 when nothing triggers.
        Assert.Equal(closeUp, app.closeUpSystem.CloseUpGUID);
    }

    [Fact]
    public void AcceptedPhotoIsTakenAndNotTriggeredAgain()
    {
        scene.LogIn("Amy");
        PushMoney(1000);
        LoginScene.StepUntil(() => app.closeUpSystem.CloseUpEvent);
        CloseUpButtonEvent accept = new GameObject("AcceptPhoto").AddComponent<CloseUpButtonEvent>();
        accept.closeUpEvent = CloseUpButtonEvent.CUEvent.CU_AcceptPhoto;
        accept.eventObject = new GameObject("NewsPaper");
        accept.eventObject.AddComponent<SwitchGameobjectEnable>();

        accept.SendMessage("OnClick");

        LoginScene.StepUntil(() => app.closeUpSystem.AcceptPhotoSuccess);
        // The server's record of close-up 9100 arrives after the accept and marks the photo as
        // taken.
        Push(new JSONPG_MtoC_RoleSync_UpdateCloseUpData { iDBFID = 9100, iPoser = 1 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCloseUpData);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sCloseUpData.ContainsKey(9100));
        // While that record exists, the money check triggers nothing.
        Assert.Equal(0, app.closeUpSystem.CalCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Money));

        Push(new JSONPG_MtoC_RoleSync_DelCloseUpData { iDBFID = 9100 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_DelCloseUpData);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sCloseUpData.Count == 0);
        // Once the record is deleted, the same check picks 9100 again.
        Assert.Equal(9100, app.closeUpSystem.CalCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_Money));
    }
}
