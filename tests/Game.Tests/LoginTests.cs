using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Login from the program's start against the server stand-in on loopback.
/// </summary>
public class LoginTests : IDisposable
{
    LoginScene scene = new LoginScene();

    public void Dispose()
    {
        scene.Dispose();
    }

    [Fact]
    public void NewAccountCreatesRoleAndLogsIn()
    {
        scene.LogIn("Amy");

        Assert.Equal(GameDefine.SCENE_STARDOM_MAIN, SWDApplication.instance.loadedLevelName);
        Assert.Equal("Amy", SWDApplication.instance.roleSystem.GetRoleName());
    }

    [Theory]
    [InlineData("Amy Lee", "That name has characters that are not allowed.")]
    [InlineData("AmyLeeAmyLeeA", "That name is too long.")]
    [InlineData("", "Please enter a name.")]
    public void RefusedRoleNameIsNotSentAndSaysWhy(string name, string refusal)
    {
        scene.StartToLogin();
        // The confirm window prefab, so the refusal can be read.
        LoginScene.BuildConfirmWindow();
        scene.ClickLoginToCreateRole();
        scene.ClickCreateRole(name);

        // A refused name leaves the state unchanged, so there is nothing to wait for; frames run
        // for a fixed second to give any wrongly sent request time to change the state.
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 1)
        {
            EngineLoop.Step(GamePlayer.FrameTime);
            Thread.Sleep(2);
        }
        Assert.Equal(ENUM_LoginState.ENUM_LoginState_WaitCreateRole, LoginScene.loginState);
        Assert.Equal(refusal, UnityEngine.Object.FindObjectOfType<UI_SetupConfirmWindow>().label.text);
    }

    [Fact]
    public void BannedRoleGetsLoginItemBackAndStaysConnected()
    {
        scene.StartToLogin();
        scene.ClickLoginToCreateRole();
        scene.ClickCreateRole("Amy");
        // The role is stored on the server before the client takes the answer and logs in.
        Assert.True(SpinWait.SpinUntil(() => scene.server.BanRole("Amy", 7200), 5000));

        LoginScene.StepUntil(() => scene.loginItem.activeSelf);
        Assert.Equal(ENUM_LoginState.ENUM_LoginState_WaitLogin, LoginScene.loginState);
        Assert.True(SWDApplication.instance.mainServerService.isConnected());
        Assert.NotEqual(GameDefine.SCENE_STARDOM_MAIN, SWDApplication.instance.loadedLevelName);
    }

    [Fact]
    public void FullGatewayClosesTheGame()
    {
        // Set before StartToLogin, because that is where the settings are passed to server.Start.
        scene.settings.gatewayCapacity = 0;
        scene.StartToLogin();
        scene.loginButton.SendMessage("OnClick");

        LoginScene.StepUntil(() => Application.loadedLevelName == GameDefine.SCENE_STARDOM_CLOSESYSTEM);
    }

    [Fact]
    public void ServerThatDoesNotAnswerFailsTheConnectAtItsTimeout()
    {
        // A listener whose one-place backlog is taken and that never accepts: the next handshake gets no answer.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start(0);
        int port = ((IPEndPoint)silent.LocalEndpoint).Port;
        TcpClient filler = new TcpClient();
        filler.Connect(IPAddress.Loopback, port);
        string error = null;
        GameFramework.ServerConnection connection = new GameFramework.ServerConnection();
        connection.onConnectionError = message => error = message;

        // The 3000 ms timeout sits well inside the 8000 ms wait below, so the error must come from
        // the timeout.
        connection.connect("127.0.0.1", port, 3000);

        Assert.True(SpinWait.SpinUntil(() => error != null, 8000));
        Assert.False(connection.IsConnected());
        filler.Close();
        silent.Stop();
    }
}
