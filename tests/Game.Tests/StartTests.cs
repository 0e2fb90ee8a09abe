using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void HubStartsLoadsShippedTablesAndWaitsInLogin()
    {
        EngineLoop.Reset();
        GameDataDB.InitialDone = false;
        string dataPath = Path.Combine(Path.GetTempPath(), "StartTests_" + Guid.NewGuid().ToString("N"));
        GamePlayer.Start(GamePlayer.FindRepoRoot(), dataPath);

        for (int frame = 0; frame < 3000 && (!GameDataDB.InitialDone || SWDApplication.instance.versionTmp == null); frame++)
            EngineLoop.Step(GamePlayer.FrameTime);

        Assert.True(GameDataDB.InitialDone);
        Assert.NotNull(SWDApplication.instance.localListTmp);
        Assert.True(GameDataDB.WorldListDB.GetDataSize() > 0);
        Assert.NotNull(SWDApplication.instance.versionTmp);
        Assert.Equal(ENUM_LoginState.ENUM_LoginState_Init, SWDApplication.instance.tempDataSystem.loginState);

        EngineLoop.Reset();
        Directory.Delete(dataPath, true);
    }
}
