using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The login scene against the server stand-in on loopback: the hub as stubs/Player
/// starts it, and the Star_Login pieces the buttons are clicked on.
/// </summary>
public class LoginScene : IDisposable
{
    public GameServerHost server = new GameServerHost();
    string dataPath = Path.Combine(Path.GetTempPath(), "LoginTests_" + Guid.NewGuid().ToString("N"));
    public GameObject loginButton;
    public GameObject loginItem;
    public GameObject createButton;
    public UIInput nameInput;

    // Free ports, so that test runs side by side do not meet; the world row is pointed at them.
    public GameServerSettings settings = new GameServerSettings { gatewayCapacity = 100, dbfPath = Path.Combine(GamePlayer.FindRepoRoot(), "StreamingAssets", "ServerData", "DBF") };

    public void Dispose()
    {
        EngineLoop.Reset();
        server.Stop();
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }

    /// <summary>
    /// Starts the server stand-in and the program, waits for the tables, then opens Star_Login with
    /// its login button, login item and create-role view (name input and create button).
    /// </summary>
    public void StartToLogin()
    {
        server.Start(settings);
        EngineLoop.Reset();
        GameDataDB.InitialDone = false;
        GamePlayer.Start(GamePlayer.FindRepoRoot(), dataPath);
        StepUntil(() => GameDataDB.InitialDone && SWDApplication.instance.versionTmp != null);
        GameDataDB.WorldListDB.GetData(1).Port = settings.gatewayPort;

        Application.LoadLevel(GameDefine.SCENE_STARDOM_LOGIN);
        EngineLoop.Step(GamePlayer.FrameTime);

        // The server list picks the WorldList row and keeps its gateway address.
        GameObject serverList = new GameObject("ServerList");
        GameObject serverItem = new GameObject("ServerItem");
        serverItem.transform.parent = serverList.transform;
        serverItem.SetActive(false);
        Login_SelectServer selectServer = serverItem.AddComponent<Login_SelectServer>();
        selectServer.selectServerName = serverList.AddComponent<UILabel>();
        selectServer.serverName = serverItem.AddComponent<UILabel>();
        selectServer.disableAfterClick = new GameObject("ServerListPanel");
        Login_SetServerList setServerList = serverList.AddComponent<Login_SetServerList>();
        setServerList.listItem = serverItem;
        setServerList.topFrame = new GameObject("TopFrame");
        setServerList.backgroundFrame = setServerList.topFrame.AddComponent<UISprite>();

        GameObject loginView = new GameObject("LoginView");
        GameObject createRoleView = new GameObject("CreateRoleView");
        createRoleView.SetActive(false);
        loginItem = new GameObject("LoginItem");
        loginItem.transform.parent = loginView.transform;
        loginItem.SetActive(false);

        loginButton = new GameObject("LoginButton");
        loginButton.transform.parent = loginView.transform;
        Login_LoginEvent loginEvent = loginButton.AddComponent<Login_LoginEvent>();
        loginEvent.parentView = loginView;
        loginEvent.nextView = new GameObject[] { createRoleView };
        loginEvent.versionLabel = loginButton.AddComponent<UILabel>();
        Login_LoginHandler handler = loginView.AddComponent<Login_LoginHandler>();
        handler.loginItem = loginItem;
        handler.parentView = loginView;
        handler.nextView = loginEvent.nextView;

        GameObject nameObject = new GameObject("NameInput");
        nameObject.transform.parent = createRoleView.transform;
        nameInput = nameObject.AddComponent<UIInput>();
        createButton = new GameObject("CreateButton");
        createButton.transform.parent = createRoleView.transform;
        SaveInputStringOnClick saveName = createButton.AddComponent<SaveInputStringOnClick>();
        saveName.type = SaveInputStringOnClick.StringType.RoleName;
        saveName.inputObjet = nameObject;
        createButton.AddComponent<Login_CreateRole>();
    }

    public static void StepUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 20)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Walks the role's main quest chain to its end, as a player finishing the tutorial does: each main
    /// quest accomplished by the client's own request until the stand-in has moved the main quest on
    /// to one with no next quest, which opens every function.
    /// </summary>
    public static void FinishMainQuests()
    {
        S_RoleBaseData role = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData;
        for (S_Quest_Tmp quest = GameDataDB.QuestDB.GetData(role.iMainQuest); quest.NextQuest > 0; quest = GameDataDB.QuestDB.GetData(quest.NextQuest))
        {
            JsonSlot_Quest.SetQuest(quest.GUID, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
            StepUntil(() => role.iMainQuest == quest.NextQuest);
        }
    }

    /// <summary>The confirm window prefab: panels, message label, confirm button and the yes/no pair.</summary>
    public static UI_SetupConfirmWindow BuildConfirmWindow()
    {
        GameObject prefab = Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/UI_SetupConfirmWindow");
        UI_SetupConfirmWindow window = prefab.AddComponent<UI_SetupConfirmWindow>();
        Func<GameObject, string, GameObject> child = (parent, name) =>
        {
            GameObject part = new GameObject(name);
            part.transform.parent = parent.transform;
            return part;
        };
        window.windowsPanel = child(prefab, "WindowsPanel");
        window.stringPanel = child(prefab, "StringPanel");
        window.lessItemPanel = child(prefab, "LessItemPanel");
        window.label = child(window.windowsPanel, "Label").AddComponent<UILabel>();
        window.confirmButton = child(window.windowsPanel, "ConfirmButton");
        window.checkButton = child(window.windowsPanel, "CheckButton");
        window.checkOk = child(window.checkButton, "CheckOk");
        window.checkCancel = child(window.checkButton, "CheckCancel");
        return window;
    }

    public static ENUM_LoginState loginState
    {
        get { return SWDApplication.instance.tempDataSystem.loginState; }
    }

    public void ClickLoginToCreateRole()
    {
        loginButton.SendMessage("OnClick");
        StepUntil(() => loginState == ENUM_LoginState.ENUM_LoginState_WaitCreateRole);
    }

    public void ClickCreateRole(string name)
    {
        nameInput.value = name;
        createButton.SendMessage("OnClick");
    }

    /// <summary>
    /// Starts the program, creates a role named <paramref name="name"/> and logs in until the role sync ends.
    /// </summary>
    public void LogIn(string name)
    {
        StartToLogin();
        ClickLoginToCreateRole();
        ClickCreateRole(name);
        StepUntil(() => loginState == ENUM_LoginState.ENUM_LoginState_LoginFinish && SWDApplication.instance.roleSystem.CheckRoleSyncFinish());
    }

    /// <summary>
    /// The player quits; the next start in the same data folder logs the saved account in again, until
    /// the role sync ends.
    /// </summary>
    public void QuitAndLogInAgain()
    {
        Application.Quit();
        server.Stop();
        StartToLogin();
        loginButton.SendMessage("OnClick");
        StepUntil(() => loginState == ENUM_LoginState.ENUM_LoginState_LoginFinish && SWDApplication.instance.roleSystem.CheckRoleSyncFinish());
    }
}
