/*
 * Runs the social jobs (chat, friends, leaderboard, masters contest, star agency, incidents,
 * visits) and the mini-game rules through the same entry points the game uses, after a login to
 * the test server. xUnit builds a new instance for every test, so each test gets its own
 * LoginScene, and the constructor first resets static packet flags left over from earlier tests.
 * UI objects are built in code: Fill and Widget give a component the child widgets its prefab
 * would hold. Tests then click through SendMessage("OnClick") or direct calls, push server packets
 * with Push or scene.server.Push, and step the engine with LoginScene.StepUntil or StepFor until
 * the expected state appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Social jobs (chat, friends, visits, incidents, leaderboard, masters, star agency) and the
/// mini-game rules, each started the way the game starts it after a login against the server stand-in.
/// </summary>
public class SocialTests : IDisposable
{
    /// <summary>
    /// One scene per test instance; Dispose tears it down, so objects and connections made by one
    /// test do not reach the next.
    /// </summary>
    LoginScene scene = new LoginScene();

    public void Dispose()
    {
        scene.Dispose();
    }

    public SocialTests()
    {
        // These flags are static, so they outlive the previous test's instance. For example,
        // SearchWithNoIdTypedAsksNothing expects IsActiveSocialPacket to be false, and would fail
        // if an earlier search had left it true.
        JsonSlot_Social.IsActiveSocialPacket = false;
        JsonSlot_Social.IsRefreshSocialUI = false;
        JsonSlot_Leaderboard.RequestLeaderboardDataSuccess = false;
        JsonSlot_Leaderboard.RequestLeaderboardAvatarSuccess = false;
        JsonSlot_Leaderboard.RequestLeaderboardAvatarRoleID = 0;
    }

    /// <summary>
    /// Shorthand for the application singleton that every system under test hangs off.
    /// </summary>
    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    /// <summary>
    /// The logged-in role's base data; it only holds the player's values once scene.LogIn has run,
    /// so read it after the login.
    /// </summary>
    static S_RoleBaseData baseData
    {
        get { return app.roleSystem.m_PlayerRoleData.sRoleBaseData; }
    }

    /// <summary>Sets a serialized field, as the prefab holds it.</summary>
    static void Set(object component, string field, object value)
    {
        // Looks up a public or non-public instance field by exact name, so it can set private
        // serialized fields. A private field declared on a base class is not found by this lookup,
        // and a wrong name makes GetField return null, which then throws on SetValue.
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(component, value);
    }

    static T Get<T>(object component, string field)
    {
        // Same field lookup as Set. The cast throws when T does not match the stored value's type,
        // for example when an enum field is read as int.
        return (T)component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(component);
    }

    /// <summary>Steps frames for a while, for checks that something does not happen.</summary>
    static void StepFor(double seconds)
    {
        // Time is measured on the wall clock, not in frames, so the frame count varies from run to
        // run. At 0.5 s with a 2 ms sleep per step it is at most about 250 frames, and fewer on a
        // slow machine. Tests use it where nothing is awaited, or to let a cooldown or request
        // lock run out.
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Gives a component the widgets its prefab would hold: each public or serialized GameObject,
    /// component or array of them that it names becomes a child object (arrays: four).
    /// </summary>
    static void Fill(Component component, GameObject root)
    {
        // Only public fields and those marked SerializeField are filled, the same set Unity
        // serializes from a prefab; private unmarked fields keep their defaults. The branches are
        // tried in order: GameObject, GameObject[], arrays of a concrete Component type, then a
        // single Component. Fields of any other type (numbers, strings, lists) are left alone.
        // Each widget is a new child of root named after the field, and array elements get an
        // index suffix, e.g. "boxs0" to "boxs3".
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(component, Widget(field.Name, root));
            else if (field.FieldType == typeof(GameObject[]))
                field.SetValue(component, Enumerable.Range(0, 4).Select(i => Widget(field.Name + i, root)).ToArray());
            else if (field.FieldType.IsArray && typeof(Component).IsAssignableFrom(field.FieldType.GetElementType()) && !field.FieldType.GetElementType().IsAbstract)
            {
                Type element = field.FieldType.GetElementType();
                Array widgets = Array.CreateInstance(element, 4);
                for (int i = 0; i < 4; i++)
                {
                    GameObject widget = Widget(field.Name + i, root);
                    // Widget already carries the five UI components, so a field of one of those
                    // types reuses the existing one; any other type is added to the widget.
                    widgets.SetValue(widget.GetComponent(element) ?? widget.AddComponent(element), i);
                }
                field.SetValue(component, widgets);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                GameObject widget = Widget(field.Name, root);
                field.SetValue(component, widget.GetComponent(field.FieldType) ?? widget.AddComponent(field.FieldType));
            }
        }
    }

    static GameObject Widget(string name, GameObject parent)
    {
        // Each widget carries a panel, label, sprite, button and input, so code that calls
        // GetComponent<UILabel>() or similar on a GameObject field finds one. Parenting it to the
        // given object means activating that parent also activates the widget.
        GameObject widget = new GameObject(name);
        widget.transform.parent = parent.transform;
        widget.AddComponent<UIPanel>();
        widget.AddComponent<UILabel>();
        widget.AddComponent<UISprite>();
        widget.AddComponent<UIButton>();
        widget.AddComponent<UIInput>();
        return widget;
    }

    /// <summary>The server sends a packet of its own (a role-sync push or an answer it decided) to the main connection.</summary>
    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        // PKID is set from the id before the push because it is the number the packet is
        // dispatched on; the caller's packet object is changed in place.
        packet.PKID = (int)id;
        // "main" is the main server connection; chat packets go to "chat" instead, as in
        // WhisperIntoTheOpenConversationIsRead.
        scene.server.Push("main", packet);
    }

    /// <summary>The confirm window prefab with its label and buttons, for the windows the jobs open.</summary>
    static void BuildConfirmWindow()
    {
        // The component and its widgets are added to the prefab object that ResourceManager hands
        // out for this name. Tests that look for a confirm window call this before running the job
        // that opens one.
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("UI_SetupConfirmWindow");
        Fill(prefab.AddComponent<UI_SetupConfirmWindow>(), prefab);
    }

    static UI_SetupConfirmWindow[] ConfirmWindows()
    {
        // FindObjectsOfType returns only active objects, so closed windows do not count toward
        // these results.
        return UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>();
    }

    #region Chat

    /// <summary>
    /// The lobby chat button and the chat room as their prefabs hold them; the room opens through
    /// the button's click.
    /// </summary>
    static UI_ChatRoom OpenChatRoom()
    {
        // The root stays inactive while components are added and wired, so their Awake and
        // OnEnable run only after every widget is set; the button click is what activates it.
        GameObject root = new GameObject("ChatRoom");
        root.SetActive(false);
        UI_ChatRoom room = root.AddComponent<UI_ChatRoom>();
        Fill(room, root);
        Fill(room.ChatButton, root);
        room.ChatInput.ChatRoom = root;
        room.ChatInput.InputLabel = room.ChatInputText;
        room.ChatButton.ChatRoomObject = root;
        room.ChannelBar.AddComponent<TweenPosition>();
        // The button becomes a child of a separate active "Lobby" object, so it stays active while
        // the room root is still inactive and can take the click.
        room.ChatButton.transform.parent = new GameObject("Lobby").transform;

        room.ChatButton.SendMessage("OnClick");
        Assert.True(root.activeSelf);
        return room;
    }

    static void TypeAndSend(UI_ChatRoom room, string text)
    {
        // The text goes into the UIInput on the input label's widget, then the send control's
        // OnClick reads it.
        room.ChatInputText.GetComponent<UIInput>().value = text;
        room.ChatInput.SendMessage("OnClick");
    }

    static S_MessagesData[] WorldMessages()
    {
        // A snapshot of the world board as an array, so predicates evaluated across StepUntil
        // frames never enumerate a dictionary that changes while they read it.
        return app.messageBoardSystem.GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World).sMessagesData.Values.ToArray();
    }

    [Fact]
    public void WorldChatMessageComesBackToTheBoardAndClearsTheInput()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        int remain = app.messageBoardSystem.msgSendRemain;

        TypeAndSend(room, "Hello all");

        // The message comes back from the server; only then is it checked for the sender's name
        // and role ID, the one-send decrement and the cleared input.
        LoginScene.StepUntil(() => WorldMessages().Any(m => m.strContents == "Hello all"));
        S_MessagesData message = WorldMessages().Single(m => m.strContents == "Hello all");
        Assert.Equal("Amy", message.strRoleName);
        Assert.Equal(app.roleSystem.GetRoleID(), message.iRoleID);
        Assert.Equal(remain - 1, app.messageBoardSystem.msgSendRemain);
        LoginScene.StepUntil(() => room.ChatInputText.GetComponent<UIInput>().value == string.Empty);
    }

    [Fact]
    public void WorldChatStarsOutFilteredWords()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();

        TypeAndSend(room, "Oh darn it");

        // The filtered word is replaced by as many asterisks as it has letters: "darn" (4 letters)
        // becomes "****".
        LoginScene.StepUntil(() => WorldMessages().Any(m => m.strContents == "Oh **** it"));
    }

    [Fact]
    public void WorldSendsComeBackOverTimeFromTheSavedCount()
    {
        scene.LogIn("Amy");
        // Three sends left, saved 610 s ago: the sends come back one per 5 minutes (define 1803).
        string key = app.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsString.SendRemain.ToString());
        app.gsScript.RoleSetStringArray(key, new[] { "3", S_Tools.GetServerDateTime().AddSeconds(-610).ToString() });

        UI_ChatRoom room = OpenChatRoom();

        // Worked numbers: 610 s holds two whole 300 s periods (600 s), so 3 + 2 = 5 sends, below
        // the maximum of 6 shown on the other label.
        LoginScene.StepUntil(() => room.ChatRemainTimesLabel.GetComponent<UILabel>().text == "5");
        Assert.Equal("6", room.ChatRemainMaxLabel.GetComponent<UILabel>().text);
        Assert.Equal(5, app.messageBoardSystem.msgSendRemain);
    }

    /// <summary>
    /// The three conditions under which a world send must not reach the server.
    /// </summary>
    public enum ChatBlock { NoSendsLeft, TooLong, Banned }

    [Theory]
    [InlineData(ChatBlock.NoSendsLeft)]
    [InlineData(ChatBlock.TooLong)]
    [InlineData(ChatBlock.Banned)]
    public void BlockedWorldChatSendsNothing(ChatBlock block)
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        string text = "Hello all";
        // Each case sets exactly one block: zero sends left, text one character over the room's
        // wordInputLimit, or a chat ban ending two hours after the current server time.
        if (block == ChatBlock.NoSendsLeft)
            app.messageBoardSystem.msgSendRemain = 0;
        if (block == ChatBlock.TooLong)
            text = new string('a', room.wordInputLimit + 1);
        if (block == ChatBlock.Banned)
            app.tempDataSystem.banChatTime = S_Tools.GetServerDateTime().AddHours(2);

        TypeAndSend(room, text);

        // StepFor rather than StepUntil, because the check is that nothing arrives. The unchanged
        // input shows the send was refused before the input was cleared.
        StepFor(0.5);
        Assert.Empty(WorldMessages());
        Assert.Equal(text, room.ChatInputText.GetComponent<UIInput>().value);
    }

    [Fact]
    public void GameMasterSendsPastTheWorldLimit()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        app.messageBoardSystem.msgSendRemain = 0;
        // With the GM flag set, a send goes out even with no world sends left.
        app.tempDataSystem.CanUseGMTool = true;

        TypeAndSend(room, "Hello all");

        LoginScene.StepUntil(() => WorldMessages().Any(m => m.strContents == "Hello all"));
    }

    [Fact]
    public void WhisperNoticeLightsTheChatButton()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();

        // A role-sync notice of one unread whisper from role 42; the title is stored under that
        // sender's ID.
        Push(new JSONPG_MtoC_RoleSync_NotifyMessages { iRoleID = 42, strRoleName = "Ben", iUnreadCount = 1 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_NotifyMessages);

        LoginScene.StepUntil(() => room.ChatButton.ChatButtonTween.enabled);
        Assert.Equal(1, app.messageBoardSystem.GetPersonMessagesUnreadCount());
        Assert.Equal("Ben", app.messageBoardSystem.GetPersonMessagesTitle(42).strRoleName);
    }

    [Fact]
    public void WhisperIntoTheOpenConversationIsRead()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        // The whisper conversation with role 42 is open before the message arrives, which is what
        // marks it read on arrival.
        room.OpenWhisperChannel(42, "Ben", 0);

        // The message ID travels as the string "9601" and is stored under the numeric key 9601.
        scene.server.Push("chat", new JSONPG_CHtoC_SyncMessage { PKID = (int)PacketID.ENUM_JSONPG_CHtoC_SyncMessage, emMsgType = ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, ui64ID = "9601", iRoleID = 42, strRoleName = "Ben", strContents = "Hi Amy", iTargetID = 42, strTime = string.Empty });

        LoginScene.StepUntil(() => app.messageBoardSystem.GetMessagesList(ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_Person, 42).sMessagesData.ContainsKey(9601));
        // Arriving into the open conversation moves the last-read ID to the new message, so the
        // unread count stays at 0.
        Assert.Equal(9601, app.messageBoardSystem.GetPersonMessagesTitle(42).iLastReadID);
        Assert.Equal(0, app.messageBoardSystem.GetPersonMessagesUnreadCount());
    }

    [Fact]
    public void CheckdbfInWorldChatReportsTablesTheServerLacks()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        // Any listed table will do; the first key is taken because the server reports a count for
        // none of them.
        string table = GameDataDB.ServerCheckDbfDictionary.Keys.First();

        TypeAndSend(room, "checkdbf");

        // The server stand-in holds no tables: it counts none of each.
        LoginScene.StepUntil(() => WorldMessages().Any(m => m.iRoleID == 0 && m.strContents.EndsWith(":" + table)));
        Assert.DoesNotContain(WorldMessages(), m => m.strContents == "checkdbf");
        Assert.Equal(string.Empty, room.ChatInputText.GetComponent<UIInput>().value);
    }

    [Fact]
    public void PreviousMessagesButtonBringsBackTheEarlierWorldMessages()
    {
        scene.LogIn("Amy");
        UI_ChatRoom room = OpenChatRoom();
        TypeAndSend(room, "Hello all");
        LoginScene.StepUntil(() => WorldMessages().Any(m => m.strContents == "Hello all"));
        // The highest ID on the board after the send, i.e. the message the previous button must
        // bring back.
        long id = app.messageBoardSystem.GetMaxID();
        // The board starts empty again, as on another device.
        app.messageBoardSystem.DeleteMessagesArchive();
        Assert.Empty(WorldMessages());
        UI_ChatPreviousMsgButton previous = new GameObject("PreviousButton").AddComponent<UI_ChatPreviousMsgButton>();
        previous.ChatRoom = room;

        previous.SendMessage("OnClick");

        // The earlier messages are loaded when the board's lowest ID equals the one noted before
        // the archive was deleted.
        LoginScene.StepUntil(() => app.messageBoardSystem.GetMinID() == id);
        Assert.Equal("Hello all", WorldMessages().Single().strContents);
    }

    [Fact]
    public void FullChatServerIsLeftAndTheGameGoesOn()
    {
        // Set before LogIn, because the chat connection is made during the login.
        scene.settings.chatFull = true;
        scene.LogIn("Amy");

        StepFor(0.5);
        // Only the chat connection is dropped; the main connection stays up.
        Assert.False(app.chatServerService.isConnected());
        Assert.True(app.mainServerService.isConnected());
    }

    #endregion

    #region Friends

    /// <summary>The add-friend page with its search and recommendation tabs, as the prefab holds them.</summary>
    static Friend_AddManager OpenAddFriendPage()
    {
        // The page stays inactive while private fields are set by name. The recommendation tab
        // starts inactive so tests can see the job open it.
        GameObject page = new GameObject("FriendAdd");
        page.SetActive(false);
        Friend_AddManager manager = page.AddComponent<Friend_AddManager>();
        Friend_AddSearchManager search = new GameObject("Search").AddComponent<Friend_AddSearchManager>();
        Set(search, "m_Input", new GameObject("Input").AddComponent<UIInput>());
        Set(search, "m_Friend", new GameObject("FriendFace").AddComponent<Friend_SetFriendFace>());
        Friend_AddRecommendManager recommend = new GameObject("Recommend").AddComponent<Friend_AddRecommendManager>();
        recommend.gameObject.SetActive(false);
        Set(manager, "m_Search", search);
        Set(manager, "m_Recommend", recommend);
        page.SetActive(true);
        return manager;
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(21, true)]
    [InlineData(0, false)]
    public void SearchedRoleIsAskedToBeAFriendWhenFoundUnlessTheFriendListIsFull(int friends, bool held)
    {
        scene.LogIn("Amy");
        // Stores a second role on the server and returns its game ID. The array gives one entry
        // per salon position, all zero. The last argument comes back as the role's hair colour, as
        // PickingARankedRoleShowsItInTheLooksTheServerSends checks.
        int ben = scene.server.StoreRole("Ben", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 3);
        // A new role's friend limit comes with the login: RoleLevel 1's MaxFriend, 21.
        BuildConfirmWindow();
        // 0 friends leaves room; 21 equals the login's friend limit, so the list counts as full.
        baseData.iFriendCount = friends;
        Friend_AddSearchManager search = Get<Friend_AddSearchManager>(OpenAddFriendPage(), "m_Search");
        GameObject face = Get<Friend_SetFriendFace>(search, "m_Friend").gameObject;

        // The game ID as the game shows it, in hexadecimal.
        Get<UIInput>(search, "m_Input").value = (held ? ben : ben + 1).ToString("X");
        search.OnClickSearch();

        // A found role is asked for the friendship at once, and that answer closes the found face;
        // a role that is not there ends the search; a full friend list leaves the search open.
        Assert.True(JsonSlot_Social.IsActiveSocialPacket);
        StepFor(0.5);
        // The found face closes only when the role exists and the list has room. A missing role or
        // a full list leaves it open.
        Assert.Equal(held && friends == 0, !face.activeSelf);
        // The flag clears only when a reply ends the job. The full-list case keeps it raised,
        // because the friendship is never asked.
        Assert.Equal(held && friends == 21, JsonSlot_Social.IsActiveSocialPacket);
        Assert.Equal(held && friends == 21, ConfirmWindows().Any(w => w.label.text == "Your friend list is full."));
    }

    [Fact]
    public void SearchWithNoIdTypedAsksNothing()
    {
        scene.LogIn("Amy");
        Friend_AddSearchManager search = Get<Friend_AddSearchManager>(OpenAddFriendPage(), "m_Search");
        Get<UIInput>(search, "m_Input").value = string.Empty;

        search.OnClickSearch();

        // The flag was reset in the constructor, so still being false means no request was
        // started.
        Assert.False(JsonSlot_Social.IsActiveSocialPacket);
    }

    [Fact]
    public void RecommendListIsFetchedOnceADay()
    {
        scene.LogIn("Amy");
        Friend_AddManager manager = OpenAddFriendPage();
        Friend_AddRecommendManager recommend = Get<Friend_AddRecommendManager>(manager, "m_Recommend");
        // True before the first fetch, meaning the recommendations are due.
        Assert.True(recommend.CheckUpdate());

        manager.OnClickRecommend();

        // After the fetch the check turns false, so a second visit the same day does not ask
        // again.
        LoginScene.StepUntil(() => !recommend.CheckUpdate());
        LoginScene.StepUntil(() => recommend.gameObject.activeSelf);
    }

    /// <summary>A button of the friend screen, in the lobby whose chat room it looks up.</summary>
    static void ClickFriendButton(Friend_ButtonEvent.EventType type, int id)
    {
        // GameObject.Find only finds active objects by name; the check keeps repeated clicks in
        // one test from building a second lobby chain.
        if (GameObject.Find("StardomMain") == null)
        {
            Transform parent = new GameObject("StardomMain").transform;
            foreach (string name in new[] { "MainCamera", "MainUIPanel", "ChatRoom", "ChatMenu" })
            {
                GameObject child = new GameObject(name);
                child.transform.parent = parent;
                // Moving parent down each time nests every name under the previous one, giving
                // StardomMain/MainCamera/MainUIPanel/ChatRoom/ChatMenu.
                parent = child.transform;
            }
        }
        // A new button per click, set to the given event type and target ID, then clicked at once.
        Friend_ButtonEvent button = new GameObject("FriendButton").AddComponent<Friend_ButtonEvent>();
        button.eventType = type;
        button.friendID = id;
        button.SendMessage("OnClick");
    }

    /// <summary>Ben, another stored role, asks Amy for friendship and she accepts on the request's button.</summary>
    int BefriendBen()
    {
        // Needs Amy logged in first. Ben is stored with the same zeroed salon array and hair
        // colour 3 as in the other tests.
        int ben = scene.server.StoreRole("Ben", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 3);
        Assert.True(scene.server.AskFriendship(ben, "Amy"));
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sApplyData.Count == 1);

        // The request's own key from the apply list is what the button takes, not Ben's role ID.
        ClickFriendButton(Friend_ButtonEvent.EventType.ApplyFriend, app.roleSystem.m_PlayerRoleData.sApplyData.Keys.Single());

        // Returns once Ben is in the friend data, so callers can use his ID right away.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sFriendData.ContainsKey(ben));
        return ben;
    }

    /// <summary>
    /// A list of the friend screen as its prefab holds it: the row template with its face (hair and
    /// name), the visits row template and the message box its buttons ask through.
    /// </summary>
    static Friend_SetupFriendList FriendList(Friend_SetupFriendList.ListType type)
    {
        GameObject list = new GameObject(type + "List");
        // Built inactive so the list's start-up runs with the row template, visits row and message
        // box already set.
        list.SetActive(false);
        Friend_SetupFriendList friendList = list.AddComponent<Friend_SetupFriendList>();
        friendList.type = type;
        friendList.listItem = Widget("Row", list);
        // The row template is inactive so it is not itself counted as a listed row.
        friendList.listItem.SetActive(false);
        Friend_SetFriendFace face = friendList.listItem.AddComponent<Friend_SetFriendFace>();
        // Two hair sprites and a name label on the template's face, the parts a row's face sets
        // for each friend.
        face.hairParts = new[] { Widget("HairFront", friendList.listItem).GetComponent<UISprite>(), Widget("HairBack", friendList.listItem).GetComponent<UISprite>() };
        face.friendName = Widget("Name", friendList.listItem).GetComponent<UILabel>();
        Set(friendList, "m_ListItemViewsPrefab", Widget("VisitsRow", list));
        GameObject message = new GameObject("VisitMessage");
        // The message box starts hidden; a button's question shows it, with its text in the Text
        // child label.
        message.SetActive(false);
        new GameObject("Text").AddComponent<UILabel>().transform.parent = message.transform;
        Set(friendList, "m_VisitMessageGO", message);
        list.SetActive(true);
        return friendList;
    }

    static string Message(Friend_SetupFriendList list)
    {
        // Reads the question the list's message box shows.
        return Get<GameObject>(list, "m_VisitMessageGO").GetComponentInChildren<UILabel>().text;
    }

    [Fact]
    public void AcceptedFriendIsListedAndCountedUntilDeleted()
    {
        scene.LogIn("Amy");
        BuildConfirmWindow();
        int ben = BefriendBen();
        // The friend count comes with a later sync, so it is awaited separately from the friend
        // data.
        LoginScene.StepUntil(() => baseData.iFriendCount == 1);
        Assert.Equal("Ben", app.roleSystem.m_PlayerRoleData.sFriendData[ben].strRoleName);
        Assert.Empty(app.roleSystem.m_PlayerRoleData.sApplyData);
        Assert.Contains(ConfirmWindows(), w => w.label.text == "Friend added.");

        // On the friend list, deleting asks first.
        Friend_SetupFriendList friends = FriendList(Friend_SetupFriendList.ListType.Friend);
        // Deleting only asks at first; nothing changes until OnClickVisit_Yes confirms.
        ClickFriendButton(Friend_ButtonEvent.EventType.DeleteFriend, ben);
        Assert.Equal("Remove this friend?", Message(friends));
        friends.OnClickVisit_Yes();

        LoginScene.StepUntil(() => baseData.iFriendCount == 0);
        Assert.Empty(app.roleSystem.m_PlayerRoleData.sFriendData);
    }

    [Fact]
    public void FriendRequestIsListedAndDeclinedOnItsConfirm()
    {
        scene.LogIn("Amy");
        BuildConfirmWindow();
        int ben = scene.server.StoreRole("Ben", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 3);
        Assert.True(scene.server.AskFriendship(ben, "Amy"));
        // Both the apply dictionary and the role's apply counter must reach 1 before the list is
        // built, so the list starts with the request in it.
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sApplyData.Count == 1 && app.roleSystem.GetRole_ApplyCount() == 1);

        // The friend screen's requests list.
        Friend_SetupFriendList requests = FriendList(Friend_SetupFriendList.ListType.FriendApply);
        Assert.Contains(requests.GetComponentsInChildren<Friend_SetFriendFace>(), f => f.friendName.text == "Ben wants to be your friend.");
        // The apply list's key for Ben's request is what the reject button takes.
        ClickFriendButton(Friend_ButtonEvent.EventType.RejectFriend, app.roleSystem.m_PlayerRoleData.sApplyData.Keys.Single());
        Assert.Equal("Decline this friend request?", Message(requests));
        requests.OnClickVisit_Yes();

        LoginScene.StepUntil(() => ConfirmWindows().Any(w => w.label.text == "Friend request declined."));
        // Declining removes the request from the apply data once the server answers.
        Assert.Empty(app.roleSystem.m_PlayerRoleData.sApplyData);
    }

    [Fact]
    public void CollectingAVisitsPopularityShowsTheVisitMessage()
    {
        scene.LogIn("Amy");
        Friend_SetupFriendList applyList = FriendList(Friend_SetupFriendList.ListType.FriendApply);
        // The message box FriendList built for the apply list; its message type is read back
        // below.
        GameObject message = Get<GameObject>(applyList, "m_VisitMessageGO");

        // Collecting a visit's popularity reward for ID 9601, called directly as the game's job
        // does.
        JsonSlot_Social.ComeToVisitReward(9601);

        LoginScene.StepUntil(() => message.activeSelf);
        // The message is shown in its visit-friend mode.
        Assert.Equal(Friend_SetupFriendList.EExecuteMessageType.VisitFriend, Get<Friend_SetupFriendList.EExecuteMessageType>(applyList, "m_MSGType"));
        // The list takes the refresh.
        LoginScene.StepUntil(() => !JsonSlot_Social.IsRefreshSocialUI);
    }

    #endregion

    #region Leaderboard

    /// <summary>A rank row as the list prefab holds it: labels, the mask and the 1-4 digit rank numbers.</summary>
    static Leaderboard_ItemDetail FillRankRow(Leaderboard_ItemDetail row, GameObject root)
    {
        // Fill gives rankPngGroup four entries, one per digit count from 1 to 4.
        Fill(row, root);
        foreach (GameObject digits in row.rankPngGroup)
            digits.AddComponent<PngNumber>();
        return row;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeaderboardTabShowsTheOwnRow(bool ranked)
    {
        scene.LogIn("Amy");
        // The own money value, which the own row shows when Amy is not on the board.
        app.roleSystem.SetRole_Money(1234);
        ENUM_LeaderboardType money = ENUM_LeaderboardType.ENUM_LeaderboardType_1;
        if (ranked)
        {
            // An own entry at rank 3 with value 777, which must win over the money value in the
            // ranked case.
            Push(new JSONPG_MtoC_RoleSync_UpdateLeaderboardData { emType = money, iRank = 3, iRoleID = app.roleSystem.GetRoleID(), strRoleName = "Amy", iValue = 777 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateLeaderboardData);
            LoginScene.StepUntil(() => app.roleSystem.GetLeaderboardList(money).sLeaderboardData.Count == 1);
        }
        GameObject rank = new GameObject("UIRank");
        // The rank screen stays inactive while filled, so the manager starts with its own row and
        // widgets set.
        rank.SetActive(false);
        Leaderboard_Manager manager = rank.AddComponent<Leaderboard_Manager>();
        Fill(manager, rank);
        // The sub-button controller is switched off, so only the two tab buttons below drive
        // requests.
        manager.subButtonController.enabled = false;
        Leaderboard_ItemDetail own = FillRankRow(manager.ownLeaderboardDetail, rank);
        own.selfDetail = true;
        rank.SetActive(true);
        GameObject levelTab = new GameObject("LevelTab");
        Leaderboard_ButtonEvent level = levelTab.AddComponent<Leaderboard_ButtonEvent>();
        level.buttonEvent = Leaderboard_ButtonEvent.ButtonEvent.Leaderboard_1Level;
        level.eventObject = rank;
        GameObject tab = new GameObject("MoneyTab");
        Leaderboard_ButtonEvent button = tab.AddComponent<Leaderboard_ButtonEvent>();
        button.buttonEvent = Leaderboard_ButtonEvent.ButtonEvent.Leaderboard_2Money;
        button.eventObject = rank;

        // The Level tab is clicked first, a second before (the request lock's time), and its reply
        // comes in within the same frame as the Money tab's.
        levelTab.SendMessage("OnClick");
        // 1100 ms waits out the one-second request lock; the later 300 ms gives both replies time
        // to arrive before any frame runs.
        Thread.Sleep(1100);
        tab.SendMessage("OnClick");
        Thread.Sleep(300);

        StepFor(0.5);
        // Label 0 holds the name and label 1 the value. The value must be the Money tab's (777 or
        // 1234), not the Level tab's that arrived in the same frame.
        Assert.Equal("Amy", own.rankDetail[0].text);
        Assert.EndsWith(ranked ? "777" : "1234", own.rankDetail[1].text);
        // The mask marks an unranked own row; the digit group shows only when a rank is known,
        // here 3.
        Assert.Equal(!ranked, own.selectedMask.enabled);
        Assert.Equal(ranked, own.rankPngGroup[0].activeSelf);
        if (ranked)
            Assert.Equal(3, own.rankPngGroup[0].GetComponent<PngNumber>().rank);
    }

    [Fact]
    public void PickingARankedRoleShowsItInTheLooksTheServerSends()
    {
        scene.LogIn("Amy");
        int ben = scene.server.StoreRole("Ben", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 3);
        Leaderboard_ItemDetail row = RankRowOf(ben, false);
        // The return button's collider is locked while the picked role's looks are on their way.
        BoxCollider returnCollider = row.returnButton.GetComponent<BoxCollider>();

        row.gameObject.SendMessage("OnClick");

        // The pick is recorded at once, before the server answers.
        Assert.Equal(ben, app.leaderboardSystem.currentSelectRole);
        Assert.False(returnCollider.enabled);
        LoginScene.StepUntil(() => returnCollider.enabled);
        // Hair colour 3 is the value Ben was stored with, so these looks come from the server's
        // answer.
        Assert.Equal(3, app.roleSystem.GetLeaderboardAvatar(ben).iHairColor);
        Assert.Equal(new Vector3(-0.38f, -0.88f, 1.0f), app.avatarSystem.GetAvatarPostion());
    }

    /// <summary>A rank row of the given role with its return button's collider, as the list shows it.</summary>
    static Leaderboard_ItemDetail RankRowOf(int roleID, bool selfDetail)
    {
        // Built inactive so the collider and digit components exist before the row starts up.
        GameObject rowObject = new GameObject("RankRow");
        rowObject.SetActive(false);
        Leaderboard_ItemDetail row = FillRankRow(rowObject.AddComponent<Leaderboard_ItemDetail>(), rowObject);
        row.selfDetail = selfDetail;
        row.returnButton.AddComponent<BoxCollider>();
        rowObject.SetActive(true);
        // Sets the row for the given role ID, with 2 and the three label texts (name, value and a
        // third column) as the list would pass them.
        row.SetRankItemDetail(roleID, 2, new[] { "Name", "5000", "10" });
        return row;
    }

    [Fact]
    public void PickingTheOwnRowEnablesReturnOnceTheServerSendsItsLooks()
    {
        scene.LogIn("Amy");
        // The own row is flagged selfDetail, but it still waits for the server's looks before
        // enabling return.
        Leaderboard_ItemDetail own = RankRowOf(app.roleSystem.GetRoleID(), true);
        BoxCollider returnCollider = own.returnButton.GetComponent<BoxCollider>();

        own.gameObject.SendMessage("OnClick");

        // Still locked right after the click; only the server's answer unlocks it.
        Assert.False(returnCollider.enabled);
        LoginScene.StepUntil(() => returnCollider.enabled);
    }

    [Fact]
    public void PickingTwoRankedRolesInTurnShowsTheLaterOne()
    {
        scene.LogIn("Amy");
        int ben = scene.server.StoreRole("Ben", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 3);
        // Different hair colours (3 for Ben, 5 for Cal) tell the two answers apart.
        int cal = scene.server.StoreRole("Cal", new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max], 5);
        Leaderboard_ItemDetail first = RankRowOf(ben, false);
        Leaderboard_ItemDetail second = RankRowOf(cal, false);

        // The second click waits out the request lock; both replies come in within one frame.
        first.gameObject.SendMessage("OnClick");
        Thread.Sleep(1100);
        second.gameObject.SendMessage("OnClick");
        Thread.Sleep(300);

        // Return unlocks on the second row, and the looks kept are Cal's hair colour 5, so Ben's
        // earlier answer did not overwrite them.
        LoginScene.StepUntil(() => second.returnButton.GetComponent<BoxCollider>().enabled);
        Assert.Equal(cal, app.leaderboardSystem.currentSelectRole);
        Assert.Equal(5, Get<S_VisitData>(app.leaderboardSystem, "m_InitWearData").iHairColor);
    }

    #endregion

    #region Masters

    [Fact]
    public void MastersButtonAsksForTheContestInfoAndBuildsTheScreen()
    {
        scene.LogIn("Amy");
        MastersUIManager masters = MastersButton();
        // -1 means the contest schedule has not arrived yet.
        Assert.Equal(-1, app.mastersSystem.iMinWeeklyScheduleDBFID);

        masters.gameObject.SendMessage("OnClick");

        // The screen root is put under parentGO synchronously by the click, before any reply.
        Assert.Equal(Get<GameObject>(masters, "parentGO").transform, Get<GameObject>(masters, "rootGO").transform.parent);
        // The contest info answer fills in the schedule ID; the system then holds this manager as
        // its UI.
        LoginScene.StepUntil(() => app.mastersSystem.iMinWeeklyScheduleDBFID != -1);
        Assert.Same(masters, app.mastersSystem.uiManager);
    }

    /// <summary>The lobby's masters button, its screen to be built under "MastersParent".</summary>
    static MastersUIManager MastersButton()
    {
        GameObject button = new GameObject("MastersButton");
        // Inactive while the private parentGO is set, so the manager starts with it in place.
        button.SetActive(false);
        MastersUIManager masters = button.AddComponent<MastersUIManager>();
        Set(masters, "parentGO", new GameObject("MastersParent"));
        button.SetActive(true);
        return masters;
    }

    /// <summary>A page of the contest screen prefab, with the widgets it names.</summary>
    static T MastersPage<T>(GameObject prefab, MastersSystem.EPage page) where T : MastersPage
    {
        // The page object hangs under the prefab named after its page, and its page enum is set
        // privately after Fill.
        GameObject pageObject = Widget(page.ToString(), prefab);
        T component = pageObject.AddComponent<T>();
        Fill(component, pageObject);
        Set(component, "mPage", page);
        return component;
    }

    [Fact]
    public void EnteringTheContestFromTheFittingRoomMarksTheRoleJoinedAndItsEntryIsCanvassedInItsLooks()
    {
        scene.LogIn("Amy");
        // The leisure map the contest place lies on, and the particle camera.
        GameObject map = new GameObject("LeisureMap");
        map.AddComponent<MapTableSystem>();
        map.AddComponent<MapSystem>();
        new GameObject("ParticleCamera").AddComponent<Camera>();
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("MastersUIPrefab");
        // The home page's left panel gets the tween it animates with.
        Get<GameObject>(MastersPage<Masters_HomeManager>(prefab, MastersSystem.EPage.Home), "managerLeftGO").AddComponent<TweenPosition>();
        MastersPage<Masters_FittingRoom>(prefab, MastersSystem.EPage.FittingRoom);
        // The canvassing page, with a vote offer box for each of the two shipped offers.
        Masters_BriberyManager canvassingPage = MastersPage<Masters_BriberyManager>(prefab, MastersSystem.EPage.Bribery);
        // Fill makes four boxes; keeping the first two matches the two offers.
        Set(canvassingPage, "boxs", Get<Masters_BriberyBox[]>(canvassingPage, "boxs").Take(2).ToArray());
        MastersUIManager masters = MastersButton();

        masters.gameObject.SendMessage("OnClick");

        GameObject root = Get<GameObject>(masters, "rootGO");
        Masters_HomeManager home = root.GetComponentInChildren<Masters_HomeManager>();
        Masters_FittingRoom fittingRoom = root.GetComponentInChildren<Masters_FittingRoom>();
        GameObject[] joinButtons = Get<GameObject[]>(home, "joinButtonGOs");
        // The home page is ready once it reports the contest open; join button 1 is the "not
        // joined" button.
        LoginScene.StepUntil(() => Get<bool>(home, "isOpera"));
        Assert.True(joinButtons[1].activeSelf);
        home.OnClickJoin();
        // The home page's top panel hides when the fitting room opens over it.
        LoginScene.StepUntil(() => !Get<GameObject>(home, "managerTopGO").activeSelf);
        // Dressed in a one-piece, as the fitting room's boxes dress the role.
        app.roleSystem.m_PlayerRoleData.sWearData[(int)BaseLib.ENUM_ClothesType.ENUM_ClothesType_OnePiece] = 9901;
        // The home page's history request's cooldown runs out before the role comes back to it.
        StepFor(1);
        fittingRoom.OnClickJoinConfirm();

        // The role is back home with the fitting room closed, and its state is Registration.
        LoginScene.StepUntil(() => Get<GameObject>(home, "managerTopGO").activeSelf && !Get<GameObject>(fittingRoom, "managerLGO").activeSelf);
        Assert.Equal(ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Registration, baseData.emMastersState);
        // The join buttons swap: button 0 shows, button 1 hides.
        Assert.True(joinButtons[0].activeSelf);
        Assert.False(joinButtons[1].activeSelf);
        // Back on the home page the role's own entry is asked again; the canvassing page keeps it in the worn dress.
        Masters_BriberyManager canvassing = root.GetComponentInChildren<Masters_BriberyManager>();
        // Null until the role's own entry comes back; it then holds Amy's name and the one-piece
        // 9901 set before joining.
        LoginScene.StepUntil(() => Get<S_MastersHistory>(canvassing, "userData") != null);
        Assert.Equal("Amy", Get<S_MastersHistory>(canvassing, "userData").strRoleName);
        Assert.Contains(9901, Get<S_MastersHistory>(canvassing, "userData").sWearID);
    }

    [Fact]
    public void WatchingAnotherEntrantOpensTheRoleWindowInHerLooks()
    {
        scene.LogIn("Amy");
        // Bea's salon array holds 9301 and 102 to 105, hair colour 2, and a further worn item 9302
        // that the role window must show.
        int bea = scene.server.StoreRole("Bea", new[] { 9301, 102, 103, 104, 105 }, 2, new[] { 9302 });
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("MastersUIPrefab");
        Get<GameObject>(MastersPage<Masters_HomeManager>(prefab, MastersSystem.EPage.Home), "managerLeftGO").AddComponent<TweenPosition>();
        // The ranking page, its role window closed.
        Masters_RankManager rankPage = MastersPage<Masters_RankManager>(prefab, MastersSystem.EPage.Rank);
        Get<GameObject>(rankPage, "roleWindowGO").SetActive(false);
        MastersUIManager masters = MastersButton();
        masters.gameObject.SendMessage("OnClick");
        // GetComponentsInChildren(true) also finds the inactive page; exactly one ranking page is
        // expected.
        Masters_RankManager rank = Get<GameObject>(masters, "rootGO").GetComponentsInChildren<Masters_RankManager>(true).Single();
        LoginScene.StepUntil(() => app.mastersSystem.iMinWeeklyScheduleDBFID != -1);

        // Her row's watch button.
        rank.OnClickWatch(bea);

        LoginScene.StepUntil(() => Get<GameObject>(rank, "roleWindowGO").activeSelf);
        // The role window opens with Bea's looks, which include the extra item 9302.
        Assert.Contains(9302, Get<S_VisitData>(rank, "m_VisitInitData").sWearID);
        LoginScene.StepUntil(() => app.avatarSystem.GetAvatarPostion() == new Vector3(0.0f, -0.68f, 1.0f));
    }

    [Fact]
    public void ContestPagesStillTurnAfterATimedOutPageChange()
    {
        scene.LogIn("Amy");
        BuildConfirmWindow();
        MastersUIManager masters = MastersButton();
        masters.gameObject.SendMessage("OnClick");
        // The first page is Home once the screen is built.
        LoginScene.StepUntil(() => Get<MastersSystem.EPage>(masters, "currPage") == MastersSystem.EPage.Home);
        // Forces the timed-out state the contest answers set outside the contest time.
        app.mastersSystem.isTimeOut = true;

        app.mastersSystem.NextPage(MastersSystem.EPage.Rank);
        // A timed-out page change opens a confirm window rather than turning the page.
        Assert.Contains(ConfirmWindows(), w => w.gameObject.activeSelf);
        // A later page change must still reach Record.
        app.mastersSystem.NextPage(MastersSystem.EPage.Record);

        LoginScene.StepUntil(() => Get<MastersSystem.EPage>(masters, "currPage") == MastersSystem.EPage.Record);
    }

    [Fact]
    public void HistoryAnswerGoesToTheTabThatAskedForIt()
    {
        scene.LogIn("Amy");
        // The map and particle camera the record page looks up.
        new GameObject("LeisureMap").AddComponent<MapTableSystem>().gameObject.AddComponent<MapSystem>();
        new GameObject("ParticleCamera").AddComponent<Camera>();
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("MastersUIPrefab");
        Get<GameObject>(MastersPage<Masters_HomeManager>(prefab, MastersSystem.EPage.Home), "managerLeftGO").AddComponent<TweenPosition>();
        MastersPage<Masters_RecordManager>(prefab, MastersSystem.EPage.Record);
        MastersUIManager masters = MastersButton();
        masters.gameObject.SendMessage("OnClick");
        Masters_RecordManager record = Get<GameObject>(masters, "rootGO").GetComponentsInChildren<Masters_RecordManager>(true).Single();
        LoginScene.StepUntil(() => app.mastersSystem.iMinWeeklyScheduleDBFID != -1);
        // 1.2 s lets the home page's request cooldown run out before the record page asks.
        StepFor(1.2);
        app.mastersSystem.NextPage(MastersSystem.EPage.Record);
        // The record page's first answer arrives as own records.
        LoginScene.StepUntil(() => Get<List<S_MastersHistory>>(record, "ownRecords") != null);
        StepFor(1.2);
        // Both lists are cleared so every later answer can be seen arriving.
        Set(record, "ownRecords", null);
        Set(record, "winnerRecords", null);

        // The winner tab tapped twice: the second ask falls in the first one's cooldown.
        record.OnClickWinner();
        record.OnClickWinner();
        // Only one winner answer is awaited; the second tap fell within the first one's cooldown.
        LoginScene.StepUntil(() => Get<List<S_MastersHistory>>(record, "winnerRecords") != null);
        // Waits out the cooldown again so the own tab's request is sent.
        StepFor(1.2);
        // The own tab asks, and the winner tab is back in front before the answer comes.
        record.OnClickOwn();
        record.OnClickWinner();

        LoginScene.StepUntil(() => Get<List<S_MastersHistory>>(record, "ownRecords") != null);
        // The own answer fills the own list even though the winner tab is in front, and the winner
        // list stays empty.
        Assert.Empty(Get<List<S_MastersHistory>>(record, "winnerRecords"));
    }

    [Theory]
    [InlineData("Registration", ENUM_ClientPacketResult.ENUM_RegistrationResult_TimeError)]
    [InlineData("Vote", ENUM_ClientPacketResult.ENUM_VoteResult_TimeError)]
    [InlineData("VoteReward", ENUM_ClientPacketResult.ENUM_VoteRewardResult_TimeError)]
    [InlineData("GetMastersRanking", ENUM_ClientPacketResult.ENUM_GetMastersRankingResult_TimeError)]
    [InlineData("MastersCanvassing", ENUM_ClientPacketResult.ENUM_MastersCanvassingResult_TimeError)]
    [InlineData("AskRank", ENUM_ClientPacketResult.ENUM_AskRankResult_TimeError)]
    public void MastersAnswerOutsideTheContestTimeMarksItTimedOut(string packet, ENUM_ClientPacketResult result)
    {
        scene.LogIn("Amy");
        // The answer type is found by name in the assembly that defines PacketID, e.g. "Vote"
        // gives JSONPG_MtoC_VoteResult; its result is set to the row's time error.
        JSONPG_ResultBase answer = (JSONPG_ResultBase)Activator.CreateInstance(typeof(PacketID).Assembly.GetType("JSONPG_MtoC_" + packet + "Result"));
        answer.Result = (int)result;

        // The packet ID name follows the same pattern, e.g. ENUM_JSONPG_MtoC_VoteResult.
        Push(answer, (PacketID)Enum.Parse(typeof(PacketID), "ENUM_JSONPG_MtoC_" + packet + "Result"));

        // Each of the six masters answers sets the timeout flag when its result is a time error.
        LoginScene.StepUntil(() => app.mastersSystem.isTimeOut);
    }

    #endregion

    #region Star agency

    /// <summary>The star agency screen as its prefab holds it, opened by a role of that agency (0: none).</summary>
    StarAgencyManager OpenStarAgency(int agency)
    {
        // Logs in by itself, so callers must not call scene.LogIn again. The agency ID is set
        // before the screen starts, because the screen picks its first panel from it.
        scene.LogIn("Amy");
        baseData.iStarAgency = agency;
        GameObject ui = new GameObject("StarAgencyUI");
        ui.SetActive(false);
        StarAgencyManager manager = ui.AddComponent<StarAgencyManager>();
        Fill(manager, ui);
        // The rank panel keeps the ranking it is handed; its tab pages (the rows drawn) are not built.
        manager.agencyRankPanel.AddComponent<StarAgencyRankUIManage>().enabled = false;
        // The training panel, closed until it is opened.
        Fill(manager.agencyRaisePanel.AddComponent<StarAgencyRaise>(), manager.agencyRaisePanel);
        manager.agencyRaisePanel.SetActive(false);
        // The system is handed the manager before activation, so answers during start-up reach
        // this screen.
        app.starAgencySystem.m_StarAgencyManager = manager;
        ui.SetActive(true);
        return manager;
    }

    [Theory]
    [InlineData(9601, ENUM_StarAgencyPanelType.StarAgencyLobby)]
    [InlineData(0, ENUM_StarAgencyPanelType.StarAgencyList)]
    public void StarAgencyScreenOpensTheLobbyForMembersAndTheListForOthers(int agency, ENUM_StarAgencyPanelType opened)
    {
        StarAgencyManager manager = OpenStarAgency(agency);

        GameObject panel = opened == ENUM_StarAgencyPanelType.StarAgencyLobby ? manager.agencyLobbyPanel : manager.agencyListPanel;
        // Either way the rank panel ends hidden; a member (9601) lands in the lobby, and a role
        // with no agency (0) lands in the list.
        LoginScene.StepUntil(() => panel.activeSelf && !manager.agencyRankPanel.activeSelf);
        Assert.Equal(opened == ENUM_StarAgencyPanelType.StarAgencyList, manager.agencyListPanel.activeSelf);
    }

    [Fact]
    public void InvestingCupNoodlesMarksTheChosenInvestment()
    {
        StarAgencyManager manager = OpenStarAgency(9601);
        LoginScene.StepUntil(() => manager.agencyLobbyPanel.activeSelf && !manager.agencyListPanel.activeSelf);
        // Three of item 9901 in the bag, pushed as an item sync.
        Push(new JSONPG_MtoC_RoleSync_UpdateItemData { iDBFID = 9901, iCount = 3 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateItemData);
        LoginScene.StepUntil(() => app.roleSystem.GetItemCount(9901) == 3);
        BuildConfirmWindow();
        // The investment panel and its two offers, as the prefab holds them.
        StarAgencyInvest invest = manager.agencyInvestPanel.AddComponent<StarAgencyInvest>();
        invest.investDescription = manager.agencyInvestPanel.GetComponent<UILabel>();
        // Two offers, for items 9901 and 9902, each with its widgets filled.
        invest.agencyItems = new[] { 9901, 9902 }.Select(id =>
        {
            StarAgencyInvestItemInfo offer = Widget("Offer" + id, manager.agencyInvestPanel).AddComponent<StarAgencyInvestItemInfo>();
            Fill(offer, offer.gameObject);
            offer.investID = id;
            return offer;
        }).ToArray();
        manager.OpenInvest();
        StarAgencyInvestItemInfo oneCup = invest.agencyItems[0];
        // The offer's label is the amount followed by the item name, here 1 and "Cup Noodles".
        LoginScene.StepUntil(() => oneCup.investCurrencyValue.text == "1Cup Noodles");
        Assert.False(oneCup.investedSprite.gameObject.activeSelf);

        oneCup.SendMessage("OnClick");
        // The click opens exactly one confirm window naming the investment; OK sends it.
        UI_SetupConfirmWindow check = ConfirmWindows().Single();
        Assert.Equal("Invest: 1Cup Noodles", check.label.text);
        check.checkOk.SendMessage("OnClick");

        // Only the chosen offer is marked invested, and a thank-you window opens.
        LoginScene.StepUntil(() => oneCup.investedSprite.gameObject.activeSelf);
        Assert.False(invest.agencyItems[1].investedSprite.gameObject.activeSelf);
        Assert.Contains(ConfirmWindows(), w => w.label.text == "Thank you for investing in the agency!");
    }

    [Fact]
    public void AgencyTrainingShowsTheTriesLeftOfTheDailyLimit()
    {
        StarAgencyManager manager = OpenStarAgency(9601);
        LoginScene.StepUntil(() => manager.agencyLobbyPanel.activeSelf && !manager.agencyListPanel.activeSelf);

        manager.OpenAgencyPanel(ENUM_StarAgencyPanelType.StarAgencyRaise);

        StarAgencyRaise raise = manager.agencyRaisePanel.GetComponent<StarAgencyRaise>();
        // A fresh role has all 5 of its 5 daily tries, and the content shows instead of the empty
        // mask.
        LoginScene.StepUntil(() => Get<UILabel>(raise, "m_UILabRaiseTimes").text == "Tries left today: 5/5");
        Assert.True(Get<GameObject>(raise, "m_UnnullContentGO").activeSelf);
        Assert.False(Get<GameObject>(raise, "m_NullMaskGO").activeSelf);
    }

    [Fact]
    public void StarAgencyRankingSkipsUnknownAgenciesAndKeepsTheirPlaces()
    {
        StarAgencyManager manager = OpenStarAgency(0);
        // With no agency the rank panel is hidden until a ranking arrives.
        LoginScene.StepUntil(() => !manager.agencyRankPanel.activeSelf);
        ENUM_CompeteRankingDataType thisWeek = ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_Now;

        // The ranking lists 9601, 9999 and 9602, but gives only two scores.
        Push(new JSONPG_MtoC_GetSACompeteRankingDataResult { emType = thisWeek, SARank = new[] { 9601, 9999, 9602 }, SAScore = new[] { 50, 40 }, iNextUpdateTime = 600 }, PacketID.ENUM_JSONPG_MtoC_GetSACompeteRankingDataResult);

        LoginScene.StepUntil(() => manager.agencyRankPanel.activeSelf);
        var ranks = manager.agencyRankPanel.GetComponent<StarAgencyRankUIManage>().CompanyList.Select(r => (r.iRank, r.iRoleID, r.strRoleName, r.iScore));
        // Worked through: 9601 is rank 1 with score 50. 9999 is unknown, so it is dropped with its
        // score 40, but its place 2 is kept. 9602 keeps place 3 and, having no score of its own,
        // shows 0.
        Assert.Equal(new[] { (1, 9601, "Agency One", 50), (3, 9602, "Agency Two", 0) }, ranks);
        // Handling the ranking clears the data-refresh flag.
        Assert.False(app.starAgencySystem.IsDataRefresh());
    }

    [Fact]
    public void JoiningAnAgencyFromTheListOpensItsLobby()
    {
        StarAgencyManager manager = OpenStarAgency(0);
        LoginScene.StepUntil(() => manager.agencyListPanel.activeSelf && !manager.agencyLobbyPanel.activeSelf);
        BuildConfirmWindow();
        // The list stays inactive while filled, so it starts with its widgets set.
        GameObject listObject = new GameObject("AgencyList");
        listObject.SetActive(false);
        StarAgencyList list = listObject.AddComponent<StarAgencyList>();
        Fill(list, listObject);
        listObject.SetActive(true);

        // Choosing agency 9601 shows the join button.
        list.SetSelectCompanyID(9601);
        Assert.True(list.joinAgencyButton.activeSelf);
        list.JoinAgency();
        UI_SetupConfirmWindow check = ConfirmWindows().Single();
        // The confirm window names the chosen agency, and its OK sends the join.
        Assert.Equal("Join Agency One?", check.label.text);
        check.checkOk.SendMessage("OnClick");

        LoginScene.StepUntil(() => manager.agencyLobbyPanel.activeSelf);
        // The joined agency is written into the role's base data, and the screen swaps the list
        // for the lobby.
        Assert.Equal(9601, baseData.iStarAgency);
        Assert.False(manager.agencyListPanel.activeSelf);
    }

    [Fact]
    public void LeavingTheAgencyForItsDiamondsGoesBackToTheList()
    {
        StarAgencyManager manager = OpenStarAgency(9601);
        LoginScene.StepUntil(() => manager.agencyLobbyPanel.activeSelf && !manager.agencyListPanel.activeSelf);
        // 100 diamonds, pushed as an int role-value sync; the leave confirm quotes this amount.
        Push(new JSONPG_MtoC_RoleSync_SetValueForInt { emType = ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Diamond, iValue = 100 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt);
        LoginScene.StepUntil(() => app.roleSystem.GetRole_Diamond() == 100);
        BuildConfirmWindow();

        manager.TerminationContract();
        UI_SetupConfirmWindow check = ConfirmWindows().Single();
        Assert.Equal("Leave the agency for 100 diamonds?", check.label.text);
        check.checkOk.SendMessage("OnClick");

        // Leaving sets the role's agency to 0, and the screen returns from the lobby to the list.
        LoginScene.StepUntil(() => manager.agencyListPanel.activeSelf);
        Assert.Equal(0, baseData.iStarAgency);
        Assert.False(manager.agencyLobbyPanel.activeSelf);
    }

    #endregion

    #region Mini-games

    [Theory]
    [InlineData(0, ENUM_GameEvaluation.ENUM_GameEvaluation_0)]
    [InlineData(9601, ENUM_GameEvaluation.ENUM_GameEvaluation_3)]
    public void MiniGameWithoutItsArtEndsAtOnceWithItsKindsFallbackEvaluation(int stage, ENUM_GameEvaluation expected)
    {
        // No stage row means Game001, a stage prefab; Game101 is a special-UI game. Their prefabs
        // are art the project lacks, so neither holds its game script.
        scene.LogIn("Amy");
        // Stage 0 has no stage row and 9601 is the other kind. Neither prefab holds its game
        // script, so the stage ends inside StartExecute.
        GameStageSystem system = new GameObject("GameStageSystem").AddComponent<GameStageSystem>();
        ENUM_GameEvaluation? evaluation = null;
        bool passed = true;

        // The result is checked right after the call with no frames stepped, which shows the
        // callback runs synchronously.
        system.StartExecute((e, score, isPass, obj) => { evaluation = e; passed = isPass; }, stage, string.Empty, string.Empty);

        Assert.Equal(expected, evaluation);
        // Neither fallback counts as a pass, even at 3 stars.
        Assert.False(passed);
    }

    [Fact]
    public void StageGameWithoutItsStageRowGetsThroughItsStart()
    {
        // A stage guid with no stage row reaches the stage's start with its interface; the
        // jigsaw's setting is art the project lacks, so its board then ends the stage as a quit.
        scene.LogIn("Amy");
        // The stage UI prefab with its manager and widgets; the countdown prefab gets the two
        // tweens it animates with.
        GameObject ui = ResourceManager.Instance.GetGameObjectPrefab("BubbleUIManager_New");
        GameStageUIManager manager = ui.AddComponent<GameStageUIManager>();
        Fill(manager, ui);
        Get<GameObject>(manager, "countdownPrefab").AddComponent<TweenAlpha>();
        Get<GameObject>(manager, "countdownPrefab").AddComponent<TweenScale>();
        BubbleJigsawSystem game = new GameObject("Game001").AddComponent<BubbleJigsawSystem>();
        ENUM_GameEvaluation? evaluation = null;

        // Also ends within the call, as a quit, with no frames stepped.
        game.StartExecute((e, score, isPass, obj) => evaluation = e, 0, 0);

        Assert.Equal(ENUM_GameEvaluation.ENUM_GameEvaluation_Quit, evaluation);
    }

    /// <summary>
    /// Where the marker is placed before the click; NoWidgets leaves the prefab without any
    /// widgets.
    /// </summary>
    public enum Stop { InThreeStarZone, InTwoStarZone, OutsideTheZones, NoWidgets }

    /// <summary>
    /// The timing game of work training, its prefab holding the bar (400 wide), the two zone
    /// sprites and the marker; stopped where <paramref name="stop"/> says, the marker not moving.
    /// </summary>
    [Theory]
    [InlineData(Stop.InThreeStarZone, ENUM_GameEvaluation.ENUM_GameEvaluation_3)]
    [InlineData(Stop.InTwoStarZone, ENUM_GameEvaluation.ENUM_GameEvaluation_2)]
    [InlineData(Stop.OutsideTheZones, ENUM_GameEvaluation.ENUM_GameEvaluation_1)]
    [InlineData(Stop.NoWidgets, ENUM_GameEvaluation.ENUM_GameEvaluation_2)]
    public void AccuracyGameGradesWhereTheMarkerStops(Stop stop, ENUM_GameEvaluation expected)
    {
        scene.LogIn("Amy");
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("AccuracySystem");
        AccuracySystem game = prefab.AddComponent<AccuracySystem>();
        // In the NoWidgets case Fill is skipped, so the game has no bar or zones to grade against.
        if (stop != Stop.NoWidgets)
        {
            Fill(game, prefab);
            foreach (string zone in new[] { "m_UISprLevel_1", "m_UISprLevel_2", "m_UISprLevel_3" })
                Get<UISprite>(game, zone).width = 400;
        }
        ENUM_GameEvaluation? evaluation = null;

        AccuracySystem.OpenSystem(e => evaluation = e, 25, 10, 0);

        if (stop != Stop.NoWidgets)
        {
            // The open game is read from the private static instance field that OpenSystem sets.
            AccuracySystem open = (AccuracySystem)typeof(AccuracySystem).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The step field's enum name must reach "Operable" before a click counts.
            LoginScene.StepUntil(() => Get<object>(open, "m_Step").ToString() == "Operable");
            int twoStart = Get<int>(open, "m_Level_2StartPixel"), twoEnd = Get<int>(open, "m_Level_2Endixel");
            int threeStart = Get<int>(open, "m_Level_3StartPixel"), threeEnd = Get<int>(open, "m_Level_3Endixel");
            // Three stars: the three-star zone's midpoint. Outside: -10, left of any zone. Two
            // stars: one pixel inside the two-star zone, at its start when more than 2 pixels lie
            // before the three-star zone, e.g. start 100 and three-star start 150 give x = 101,
            // and otherwise one pixel before its end.
            float x = stop == Stop.InThreeStarZone ? (threeStart + threeEnd) / 2f
                : stop == Stop.OutsideTheZones ? -10f
                : threeStart - twoStart > 2 ? twoStart + 1 : twoEnd - 1;
            // The marker is placed directly, so its position at the click is exactly x.
            Get<Transform>(open, "m_DiamondTrans").localPosition = new Vector3(x, 0, 0);
            open.OnClickScreen();
        }

        LoginScene.StepUntil(() => evaluation != null);
        // Without widgets the game still reports 2 stars.
        Assert.Equal(expected, evaluation);
    }

    #endregion

    #region Incidents

    /// <summary>The incident board as its prefab holds it, its detail pages closed.</summary>
    static IncidentManager OpenIncidentBoard()
    {
        GameObject board = new GameObject("IncidentUI");
        // Inactive while filled. The assistance boxes are filled separately because Fill does not
        // go inside array elements.
        board.SetActive(false);
        IncidentManager manager = board.AddComponent<IncidentManager>();
        Fill(manager, board);
        Fill(manager.getAssistanceTable, board);
        foreach (Incident_GetAssistanceBox box in Get<Incident_GetAssistanceBox[]>(manager.getAssistanceTable, "getItems"))
            Fill(box, board);
        Fill(manager.shortMessageTable, board);
        // Every table the jobs open starts closed, so a test can see which one a job opens.
        manager.getAssistanceTable.gameObject.SetActive(false);
        manager.shortMessageTable.gameObject.SetActive(false);
        manager.closeUpTable.gameObject.SetActive(false);
        manager.friendTable.gameObject.SetActive(false);
        board.SetActive(true);
        return manager;
    }

    /// <summary>
    /// Opens the incident list with its row prefab (a list box, and the short message box it
    /// enables for message rows) and gives the rows it built.
    /// </summary>
    static Incident_ListBox[] OpenIncidentList(IncidentManager manager)
    {
        Incident_ListTable list = manager.incidentListTable;
        // The list is deactivated, filled with its row prefab, then reactivated so it builds its
        // rows.
        list.gameObject.SetActive(false);
        Fill(list, list.gameObject);
        GameObject row = Get<GameObject>(list, "uiBoxPrefab");
        Fill(row.AddComponent<Incident_ListBox>(), row);
        // Each row carries the short message box too, disabled until the row is a message row.
        Incident_CloseUpBox message = row.AddComponent<Incident_CloseUpBox>();
        Fill(message, row);
        message.enabled = false;
        // The template row is inactive, and GetComponentsInChildren without includeInactive skips
        // inactive objects, so only the built rows are returned.
        row.SetActive(false);
        list.gameObject.SetActive(true);
        return list.GetComponentsInChildren<Incident_ListBox>();
    }

    [Theory]
    [InlineData(9602, EIncidentType.Clearance, "A photographer caught you late to a shoot")]
    [InlineData(9601, EIncidentType.Support, "A rumour about you is going round online")]
    public void AskingAFriendToHelpWithAnIncidentMarksItAsked(int support, EIncidentType type, string theme)
    {
        scene.LogIn("Amy");
        int ben = BefriendBen();
        IncidentManager manager = OpenIncidentBoard();
        // The friend table with its friend box prefab.
        Fill(manager.friendTable, manager.friendTable.gameObject);
        GameObject box = new GameObject("FriendBox");
        Incident_FriendBox boxPart = box.AddComponent<Incident_FriendBox>();
        Fill(boxPart, box);
        Fill(boxPart.iFace, box);
        Set(manager.friendTable, "boxPrefab", box);
        // An incident of the given kind due in an hour; the server confirms it started.
        Assert.True(scene.server.StartIncident("Amy", support, 3600));
        LoginScene.StepUntil(() => app.incidentSystem.isNewIncident);
        // The row of the requested incident kind, whose remark is its theme.
        Incident_ListBox entry = OpenIncidentList(manager).Single(b => b.type == type);
        Assert.Equal(theme, Get<UILabel>(entry, "uiLabRemark").text);
        entry.SendMessage("OnClick");

        manager.contentTable.OnClickAsk();
        LoginScene.StepUntil(() => manager.friendTable.gameObject.activeInHierarchy);
        // Ben, befriended above, is the only friend offered.
        Assert.Equal("Friend: Ben", Get<UILabel>(manager.friendTable.GetComponentInChildren<Incident_FriendBox>(), "uiLabRemark").text);
        manager.friendTable.GetComponentInChildren<Incident_FriendBox>().SendMessage("OnClick");
        // Picking Ben's box, then confirming, sends the help request.
        manager.friendTable.OnClickConfirm();

        LoginScene.StepUntil(() => Get<bool>(manager.contentTable, "isAsked"));
        // The asked friend fills the first of the three send slots of that incident kind; the
        // other two stay 0.
        Assert.Equal(new[] { ben, 0, 0 }, type == EIncidentType.Clearance ? baseData.sClearanceEvent.sSendRoleID : baseData.sSupportEvent.sSendRoleID);
    }

    [Fact]
    public void IncidentDueInTwoDaysCountsDownItsHoursOnTheList()
    {
        scene.LogIn("Amy");
        IncidentManager manager = OpenIncidentBoard();
        // Worked numbers: 2 × 86400 + 1800 = 174600 s, i.e. 48.5 hours.
        Assert.True(scene.server.StartIncident("Amy", 9601, 2 * 86400 + 1800));
        LoginScene.StepUntil(() => app.incidentSystem.isNewIncident);

        Incident_ListBox entry = OpenIncidentList(manager).Single(b => b.type == EIncidentType.Support);

        // The remaining time shows as whole hours first, so 48.5 hours starts with "48:".
        LoginScene.StepUntil(() => Get<UILabel>(entry, "uiLabTime").text.StartsWith("48:"));
    }

    [Fact]
    public void AnsweringAFriendsSupportRequestShowsTheMoneyItGives()
    {
        scene.LogIn("Amy");
        IncidentManager manager = OpenIncidentBoard();
        // The icon is hidden so that the support request's arrival can be seen lighting it.
        manager.buttonICON.gameObject.SetActive(false);
        // Ben's support request as an offline message with ID 9601, ending in an hour.
        Push(new JSONPG_MtoC_RoleSync_UpdateOfflineMessage { iID = 9601, iSenderRoleID = 42, strSenderRoleName = "Ben", emType = ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport, tEndTime = 3600, iDBFID = 9601 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOfflineMessage);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sOfflineMessage.ContainsKey(9601));
        Assert.True(manager.buttonICON.gameObject.activeSelf);

        manager.OnClickReplyFriend(9601);

        LoginScene.StepUntil(() => manager.getAssistanceTable.gameObject.activeSelf);
        // The first reward box of the answer shows the money icon.
        Incident_GetAssistanceBox money = Get<Incident_GetAssistanceBox[]>(manager.getAssistanceTable, "getItems")[0];
        Assert.Equal("icon_Money", Get<UISprite>(money, "uiSprIcon").spriteName);
    }

    [Fact]
    public void AnswerToAnExpiredSupportRequestGoesBackToTheIncidentList()
    {
        scene.LogIn("Amy");
        IncidentManager manager = OpenIncidentBoard();
        // The list is closed so that the expiry answer can be seen reopening it.
        manager.incidentListTable.gameObject.SetActive(false);

        Push(new JSONPG_MtoC_ReturnSupportResult { Result = (int)ENUM_ClientPacketResult.ENUM_ReturnSupportResult_TimeOut }, PacketID.ENUM_JSONPG_MtoC_ReturnSupportResult);

        LoginScene.StepUntil(() => manager.incidentListTable.gameObject.activeSelf);
        // The reply and assistance tables stay closed.
        Assert.False(manager.replyTable.gameObject.activeSelf);
        Assert.False(manager.getAssistanceTable.gameObject.activeSelf);
    }

    [Fact]
    public void OpeningAShortMessageShowsItOnceAndDeletesIt()
    {
        scene.LogIn("Amy");
        IncidentManager manager = OpenIncidentBoard();
        // A short message with ID 9601 added by a sync, its text taken from DBF row 9503.
        Push(new JSONPG_MtoC_RoleSync_UpdateShortMessage { emSyncType = ENUM_SyncShortMessageType.ENUM_SyncShortMessageType_Add, iSMID = 9601, iDBFID = 9503 }, PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateShortMessage);
        LoginScene.StepUntil(() => app.roleSystem.m_PlayerRoleData.sShortMessage.ContainsKey(9601));

        // The only row is the short message; opening it runs synchronously.
        OpenIncidentList(manager).Single().SendMessage("OnClick");

        Assert.True(manager.shortMessageTable.gameObject.activeSelf);
        Assert.False(manager.incidentListTable.gameObject.activeSelf);
        // The table shows the row's text and sender.
        Assert.Equal("Great work today! Coffee after the next shoot?", Get<UILabel>(manager.shortMessageTable, "messageContent").text);
        Assert.Equal("Rin", Get<UILabel>(manager.shortMessageTable, "senderLabel").text);
        // Reading the message deletes it from the role data.
        Assert.False(app.roleSystem.m_PlayerRoleData.sShortMessage.ContainsKey(9601));
    }

    #endregion

    #region Visiting

    /// <summary>
    /// The visit screen prefab (dialog, name, answer buttons, the left avatar) and what it looks up:
    /// the room it photographs, and the avatar stage with a place for the friend's model.
    /// </summary>
    static void BuildVisitRoot()
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");
        VisitManager visit = prefab.AddComponent<VisitManager>();
        Fill(visit, prefab);
        // Two empty hair slots, the sizes the friend face indexes.
        Get<Friend_SetFriendFace>(visit, "friendInfor").hairParts = new UISprite[2];
        Get<Avatar_PartSelector>(visit, "partSelector").avatarGirl = Widget("AvatarGirl", prefab);
        // Hidden until the visit reaches them.
        foreach (string hidden in new[] { "m_OptionGO", "m_RoomButtonGO", "m_ButtonAward" })
            Get<GameObject>(visit, hidden).SetActive(false);
        // Each option label is moved under its own button with a collider, the object the visit
        // switches on and off.
        foreach (UILabel option in Get<UILabel[]>(visit, "m_UILabOptions"))
        {
            GameObject button = Widget("OptionButton", prefab);
            button.AddComponent<BoxCollider>();
            option.transform.parent = button.transform;
        }
        // The room prefab the visit photographs, with the camera it cuts from.
        GameObject room = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");
        room.AddComponent<RoomManager>().CutCamera = Widget("CutCamera", room).AddComponent<Camera>();
        Avatar_PartSelector stage = app.avatarSystem.PartSelector;
        // The avatar stage gets the place where the friend's model hangs.
        stage.contentForFriend = Widget("ContentForFriend", stage.gameObject);
        // The girl's pose controller; the friend's copy of her is the second one the visit poses.
        stage.avatarGirl.AddComponent<Animator>();
        stage.avatarGirl.AddComponent<Avatar_Controller>();
    }

    [Fact]
    public void VisitingAFriendsRoomGreetsAndTheRightQuizAnswerIsTold()
    {
        scene.LogIn("Amy");
        int ben = BefriendBen();
        BuildVisitRoot();
        GameObject roomScreen = new GameObject("RoomBG");
        roomScreen.SetActive(false);
        // The room background with no furniture, which the visit looks up.
        Set(roomScreen.AddComponent<RoomBGUI>(), "furns", new RoomFurn[0]);
        roomScreen.SetActive(true);
        // The room the room system holds before the visit; it must be the same object afterwards.
        RoomManager room = new GameObject("MainRoomDesign").AddComponent<RoomManager>();
        app.roomSystem.m_RoomManager = room;
        RoomVisitFriendButton button = new GameObject("VisitFriendButton").AddComponent<RoomVisitFriendButton>();
        button.SetFriendID(ben);

        button.SendMessage("OnClick");

        // The visit screen exists once VisitManager.instance is set; it is ready when it names Ben
        // as the speaker.
        LoginScene.StepUntil(() => VisitManager.instance != null && Get<UILabel>(VisitManager.instance, "uiLabSpeakerName").text == "Ben");
        VisitManager visit = VisitManager.instance;
        UILabel speech = Get<UILabel>(visit, "m_UILabSpeakContent");
        LoginScene.StepUntil(() => speech.text == "[464646]Welcome, come on in!");
        LoginScene.StepUntil(() => Get<GameObject>(visit, "m_OptionGO").activeSelf);
        // The option matching the right answer's index is clicked, e.g. answer 2 sends
        // "OnClickOption_2".
        visit.SendMessage("OnClickOption_" + Get<int>(visit, "m_AnswerOption"));
        LoginScene.StepUntil(() => speech.text == "[464646]That's right!");
        LoginScene.StepUntil(() => Get<GameObject>(visit, "m_RoomButtonGO").activeSelf);
        // The award button shows together with the room button.
        Assert.True(visit.m_ButtonAward.activeSelf);

        // Leaving gives the room system back the room it had before the visit.
        visit.OnClickReturn();
        // Unity reports a destroyed component as null, so this waits until the screen is gone.
        LoginScene.StepUntil(() => visit == null);
        Assert.Same(room, app.roomSystem.m_RoomManager);
    }

    [Fact]
    public void ViewingAVisitedRolesAwardsOpensTheTrophyPageOnTheAvatarLayer()
    {
        scene.LogIn("Amy");
        GameObject lobby = new GameObject("StardomMain");
        lobby.SetActive(false);
        // The lobby buttons are registered with the user guide system and filled while the lobby
        // is inactive.
        Fill(app.userGuideSystem.m_mainButtons = lobby.AddComponent<UI_SetMainButtons>(), lobby);
        GameObject root = new GameObject("VisitRoot");
        // A bare visit manager, not the prefab built by BuildVisitRoot; only its awards request is
        // used.
        VisitManager visit = root.AddComponent<VisitManager>();

        // Asks for role 42's awards.
        visit.RequestTargetAwards(42);

        LoginScene.StepUntil(() => app.awardsSystem.m_awardCupPage != null);
        // The trophy page is created on layer 31.
        Assert.Equal(31, app.awardsSystem.m_awardCupPage.layer);
    }

    #endregion
}
