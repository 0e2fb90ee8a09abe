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
    LoginScene scene = new LoginScene();

    public ActivityTests()
    {
        scene.LogIn("Amy");
    }

    public void Dispose()
    {
        scene.Dispose();
    }

    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    void Push(JSONPG_ResultBase packet, PacketID id)
    {
        packet.PKID = (int)id;
        scene.server.Push("main", packet);
    }

    static void Switch(ENUM_FunctionSwitchType type, int value)
    {
        GameDataDB.FunctionSwitchDB.GetData((int)type).Value_0 = value;
        GameDataDB.InitFunctionSwitch();
    }

    /// <summary>
    /// The lobby's activity entrance as its prefab holds it (banner box, mask, board), on a role of
    /// level 2, from which the entrance shows.
    /// </summary>
    static Activity_EntranceButton BuildEntrance()
    {
        app.roleSystem.SetRole_Level(2);
        GameObject go = new GameObject("ActivityEntrance");
        go.SetActive(false);
        Child(go, "Icon").AddComponent<UISprite>();
        Activity_EntranceButton entrance = go.AddComponent<Activity_EntranceButton>();
        GameObject board = Child(go, "Board");
        GameObject box = Child(board, "Box");
        box.SetActive(false);
        Set(entrance, "m_BoxPrefab", box.AddComponent<Activity_InformationBox>());
        Set(entrance, "maskGO", Child(go, "Mask"));
        Set(entrance, "uiManagerParent", Child(go, "UIParent").transform);
        Set(entrance, "informationGO", board);
        Set(entrance, "m_NotifyObj", Child(go, "Notify"));
        Set(entrance, "disableGOs", new GameObject[0]);
        go.SetActive(true);
        return entrance;
    }

    static Activity_InformationBox[] Boxes()
    {
        return UnityEngine.Object.FindObjectsOfType<Activity_InformationBox>().Where(b => b.gameObject.activeSelf).ToArray();
    }

    // ---- Festival ----

    [Fact]
    public void EntranceAsksFestivalInfoAndShowsItsBanner()
    {
        Switch(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_4, 1);
        Activity_EntranceButton entrance = BuildEntrance();

        entrance.OnClickActiveButton();

        LoginScene.StepUntil(() => Boxes().Length > 0);
        Assert.Equal(new[] { 9500 }, Boxes().Select(b => b.guid));
        Assert.True(ActivityFestivalSystem.instance.IsActivityOpen(9500));
    }
}
