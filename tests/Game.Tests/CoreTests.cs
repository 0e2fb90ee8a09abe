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
    LoginScene scene = new LoginScene();

    public void Dispose()
    {
        scene.Dispose();
    }

    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    /// <summary>The prefab the resource manager hands out under that name, to be built as the art holds it.</summary>
    static GameObject Prefab(string name)
    {
        return Resources.Load<GameObject>("Assetbundles/GameObjectPrefab/" + name);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>The confirm window prefab: panels, message label, confirm button and the yes/no pair.</summary>
    static void BuildConfirmWindow()
    {
        GameObject prefab = Prefab("UI_SetupConfirmWindow");
        UI_SetupConfirmWindow window = prefab.AddComponent<UI_SetupConfirmWindow>();
        window.windowsPanel = Child(prefab, "WindowsPanel");
        window.stringPanel = Child(prefab, "StringPanel");
        window.lessItemPanel = Child(prefab, "LessItemPanel");
        window.label = Child(window.windowsPanel, "Label").AddComponent<UILabel>();
        window.confirmButton = Child(window.windowsPanel, "ConfirmButton");
        window.checkButton = Child(window.windowsPanel, "CheckButton");
        window.checkOk = Child(window.checkButton, "CheckOk");
        window.checkCancel = Child(window.checkButton, "CheckCancel");
    }

    static UI_SetupConfirmWindow[] ConfirmWindows()
    {
        return UnityEngine.Object.FindObjectsOfType<UI_SetupConfirmWindow>();
    }

    static void Step(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
    }

    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        packet.PKID = (int)id;
        scene.server.Push("main", packet);
    }

    // ---- Role sync, ping, GM, relogin ----

    [Fact]
    public void RoleSyncPushesLandInRoleData()
    {
        scene.LogIn("Amy");
        Assert.Equal(1, app.roleSystem.GetRole_Level());

        Push(new JSONPG_MtoC_RoleSync_SetValueForInt { emType = ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Diamond, iValue = 30 },
            PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt);

        LoginScene.StepUntil(() => app.roleSystem.GetRole_Diamond() == 30);
    }

    [Fact]
    public void PingAnswersReachTheGMTool()
    {
        scene.LogIn("Amy");
        GameObject tool = new GameObject("GMTool");
        UI_GMInput input = Child(tool, "Input").AddComponent<UI_GMInput>();

        app.roleSystem.PingServer();

        LoginScene.StepUntil(() => input.textList.Any(t => t.StartsWith("[M_New]")) && input.textList.Any(t => t.StartsWith("[C_New]")));
    }

    [Fact]
    public void GMCommandResultGoesToTheGMTool()
    {
        scene.LogIn("Amy");
        GameObject tool = new GameObject("GMTool");
        UI_GMInput input = Child(tool, "Input").AddComponent<UI_GMInput>();

        JsonSlot_ClientLogin.GMCommand("help");

        LoginScene.StepUntil(() => input.textList.Count == 1);
    }

    [Fact]
    public void ReloginResultLogsInAgain()
    {
        scene.LogIn("Amy");
        int session = app.gsScript.GetSID();
        // Login keeps its 3 s cooldown from the first login.
        Step(3.1f);

        Push(new JSONPG_MtoC_PingResult { Result = -999 }, PacketID.ENUM_JSONPG_MtoC_PingResult);

        LoginScene.StepUntil(() => app.gsScript.GetSID() != session);
        Assert.Empty(ConfirmWindows());
    }

    [Theory]
    [InlineData(21110, "Please update the app.", true)]
    [InlineData(424242, "Error Code:424242", false)]
    public void ErrorResultShowsItsMessage(int result, string text, bool updateButton)
    {
        scene.LogIn("Amy");
        BuildConfirmWindow();

        Push(new JSONPG_MtoC_PingResult { Result = result }, PacketID.ENUM_JSONPG_MtoC_PingResult);

        LoginScene.StepUntil(() => ConfirmWindows().Length == 1);
        UI_SetupConfirmWindow window = ConfirmWindows()[0];
        Assert.Equal(text, window.label.text);
        Assert.Equal(updateButton, window.confirmButton.GetComponent<UltraTool>() != null);
    }
}
