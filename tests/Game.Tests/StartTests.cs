using System;
using Random = System.Random;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
    string dataPath = Path.Combine(Path.GetTempPath(), "StartTests_" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        EngineLoop.Reset();
        // The queue count outlives the program in this process; a later start with no patch server must not see it.
        GameDataDB.UpdateDBFCount = 0;
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }

    static SWDApplication app
    {
        get { return SWDApplication.instance; }
    }

    void Start()
    {
        EngineLoop.Reset();
        GameDataDB.InitialDone = false;
        GameDataDB.LoadServerIPDone = false;
        GamePlayer.Start(GamePlayer.FindRepoRoot(), dataPath);
    }

    [Fact]
    public void HubStartsLoadsShippedTablesAndWaitsInLogin()
    {
        Start();

        for (int frame = 0; frame < 3000 && (!GameDataDB.InitialDone || app.versionTmp == null); frame++)
            EngineLoop.Step(GamePlayer.FrameTime);

        Assert.True(GameDataDB.InitialDone);
        Assert.NotNull(app.localListTmp);
        Assert.True(GameDataDB.WorldListDB.GetDataSize() > 0);
        Assert.NotNull(app.versionTmp);
        Assert.Equal(ENUM_LoginState.ENUM_LoginState_Init, app.tempDataSystem.loginState);
    }

    /// <summary>
    /// A patch web server on a loopback address of its own, on port 80 where the table download goes:
    /// its UpdateList names Announcement.dbfs at 20261201. Only a table whose saved time differs is downloaded.
    /// </summary>
    [Theory]
    [InlineData("20261101", true)]
    [InlineData("20261201", false)]
    public void TableWithANewTimeIsDownloadedAndLoadedAtTheStart(string savedTime, bool queued)
    {
        string host = "127." + Random.Shared.Next(1, 255) + "." + Random.Shared.Next(0, 256) + "." + Random.Shared.Next(2, 255);
        byte[] table = Encoding.UTF8.GetBytes("{\"GUID\":9101,\"Name\":\"Patched news\",\"Content\":\"Served by the patch.\",\"WebUrl\":\"\"}\n");
        string md5 = string.Concat(MD5.HashData(table).Select(b => b.ToString("x2")));
        byte[] list = Encoding.UTF8.GetBytes("<UpdateList><File Name=\"Announcement.dbfs\" Dir=\"Main\" Time=\"20261201\" MD5=\"" + md5 + "\"/></UpdateList>");
        using (HttpListener http = new HttpListener())
        {
            http.Prefixes.Add("http://" + host + ":80/");
            http.Start();
            Task.Run(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext context;
                    try { context = http.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    byte[] body = path == "/patch/" + app.version + "/android/DBF/UpdateList.xml" ? list
                        : path == "/patch/" + app.version + "/android/DBF/Main/Announcement.dbfs" ? table : new byte[0];
                    context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            Start();
            // The LocalList row names the patch server; it is pointed here before the hub asks for the UpdateList.
            LoginScene.StepUntil(() => GameDataDB.LoadServerIPDone);
            GameDataDB.LocalListDB.GetData(1).IP = "http://" + host;
            app.gsScript.SaveUserPrefString("Announcement", savedTime);
            LoginScene.StepUntil(() => GameDataDB.InitialDone);
        }

        string file = Path.Combine(dataPath, "DBF", "Announcement.dbfs");
        Assert.Equal(queued ? table : null, File.Exists(file) ? File.ReadAllBytes(file) : null);
        Assert.Equal("20261201", app.gsScript.LoadUserPrefString("Announcement"));
        Assert.Equal(queued ? "Patched news" : "Studio news", GameDataDB.AnnouncementDB.GetData(queued ? 9101 : 9100).Name);
        Assert.Equal(queued, GameDataDB.AnnouncementDB.GetData(9100) == null);
    }

    [Fact]
    public void SecondStartLogsTheSavedAccountIn()
    {
        using (LoginScene scene = new LoginScene())
        {
            scene.LogIn("Amy");
            // The player quits; the next start in the same data folder finds the account it saved.
            scene.QuitAndLogInAgain();
            Assert.Equal("Amy", app.roleSystem.GetRoleName());
        }
    }
}
