using System;
using System.Diagnostics;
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

    [Fact]
    public void ChangeTitleShowsTheGotTitleEffectLater()
    {
        SWDApplication.instance.titleSystem.immediateEffect = false;
        JsonSlot_Title.ChangeTitle(9200, ENUM_SavvyType.ENUM_SavvyType_Acting, 1, true);

        LoginScene.StepUntil(() => SWDApplication.instance.roleSystem.IsShowGotTitleEffect());
        Assert.Equal(9200, SWDApplication.instance.roleSystem.GetShowGotTitleID());
    }

    // ---------- Achievements ----------

    [Fact]
    public void AchievementButtonOpensTheAchievementScreen()
    {
        GameObject button = new GameObject("AchieveButton");
        button.AddComponent<Achieve_ButtonEvent>().type = Achieve_ButtonEvent.AchieveButtonType.AchieveButtonType_OpenUI;
        button.SendMessage("OnClick");

        LoginScene.StepUntil(() => GameObject.Find("AchieveUI") != null);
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
}
