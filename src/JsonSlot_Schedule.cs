/*
 * Sends schedule runs, scene entries and friend-support requests to the main server, and applies
 * the server's replies to the client's game systems. initServerHandler pairs each outgoing packet
 * ID with a reply listener. The static senders stamp the request with the RID, SID and player
 * timestamp, and return silently while the packet is still locked. The instance handlers read the
 * reply's Result (0 on success) and update the role, notice, quest, event, avatar and UI systems.
 * MakeSchedules leaves static state (m_WorkTimes, eventSystem.workScene) that its result handler
 * reads and then clears, so each reply is matched against the most recent send.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JsonSlot_Schedule : BaseHandler
{
    /// <summary>
    /// Set by every MakeSchedules call, before the unlock check: true only for the General run
    /// type. A call rejected by the lock still overwrites it.
    /// </summary>
    public static bool isManually = false;
    public static bool scheduleSuccess = false;
    /// <summary>
    /// Holds the last successful schedule reply's iNewPersonalBest (1 becomes true).
    /// OnExecuteSuccess reads it 0.77 s later, so a newer reply in between would replace it.
    /// </summary>
    public static bool iNewPersonalBest = false;
    /// <summary>
    /// Copied from iTimes on send and used by the result handler as the loop count for
    /// AddWorkFinishCount, because the reply's own count is not read. For example, iTimes = 3 gives
    /// three increments.
    /// </summary>
    static int m_WorkTimes;

    public JsonSlot_Schedule(   SWDApplication gameApplication,
                                SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base( gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// 初始化所有通訊協定
    /// </summary>
    protected override void initServerHandler()
    {
        // Each request ID registered here has a matching result listener below, whose reply class
        // is the type the handler casts the data to.
        registerServerSender( PacketID.ENUM_JSONPG_CtoM_MakeSchedules, 0);
        registerServerSender( PacketID.ENUM_JSONPG_CtoM_EntryScene, 0);
        registerServerSender( PacketID.ENUM_JSONPG_CtoM_FriendSupportCareers, 0);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_MakeSchedulesResult, typeof(JSONPG_MtoC_MakeSchedulesResult), _JSONPG_MtoC_MakeSchedulesResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_EntrySceneResult, typeof(JSONPG_MtoC_EntrySceneResult), _JSONPG_MtoC_EntrySceneResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_FriendSupportCareersResult, typeof(JSONPG_MtoC_FriendSupportCareersResult), _JSONPG_MtoC_FriendSupportCareersResult);

    }

    /// <summary>
    /// Sends one schedule run and records client-side state for the reply: the repeat count, and
    /// the scene GUID of the wage-earner row when that GUID is positive.
    /// </summary>
    public static void MakeSchedules(int wageEarnersDBFID, ENUM_RunSchedulesType type, ENUM_GameEvaluation emGameEvaluation, ENUM_HelpFriendCheck emCheckType, int iScore, int iTimes = 1)
    {
        isManually = type == ENUM_RunSchedulesType.ENUM_RunSchedulesType_General;//手動更改預先判斷類型

        // When CheckPacketUnlockTime is false nothing is sent, and m_WorkTimes and workScene keep
        // their previous values.
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_MakeSchedules;

        // 封包鎖定時間
        if (!CheckPacketUnlockTime(packetID))
        { return; }

        // All three senders build their packets with this same header: packet ID as int, RID, SID,
        // player timestamp.
        JSONPG_CtoM_MakeSchedules tSendData = new JSONPG_CtoM_MakeSchedules(
            ( int)packetID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        tSendData.iWageEarnersDBFID = wageEarnersDBFID;
        tSendData.emType = type;
        tSendData.emGameEvaluation = emGameEvaluation;
        tSendData.emCheckType = emCheckType;
        tSendData.iScore = iScore;
        tSendData.iTimes = iTimes;
        m_WorkTimes = iTimes;

        SWDApplication.instance.mainServerService.send(tSendData);

        // Looked up after the send, so the request goes out even if the row is missing. With no
        // row, or SceneGUID <= 0, workScene keeps its old value until the handler resets it to 0.
        S_WageEarners_Tmp wage_Data = GameDataDB.WageEarnersDB.GetData(wageEarnersDBFID);
        if (wage_Data != null && wage_Data.SceneGUID > 0)
        {
            SWDApplication.instance.eventSystem.workScene = wage_Data.SceneGUID;
        }
    }

    /// <summary>
    /// On Result 0 it updates role progress, quests, titles and notice data, starts the delayed
    /// score UI callback and checks working events. On any other Result it starts the failure
    /// callback. Both paths then run the close-up check and reset workScene and the pressure flag.
    /// </summary>
    void _JSONPG_MtoC_MakeSchedulesResult(object data)
    {
        JSONPG_MtoC_MakeSchedulesResult tSendData = data as JSONPG_MtoC_MakeSchedulesResult;
        tSendData.SetBase(true, 0);
        if (tSendData.Result == 0)
        {
            iNewPersonalBest = tSendData.iNewPersonalBest == 1;

            // Keeps the lower of the stored and received evaluation by enum int value. For
            // example, stored 3 and received 1 gives 1.
            SWDApplication.instance.noticeSystem.oriGameEvaluation =
            (ENUM_GameEvaluation)Mathf.Min((int)SWDApplication.instance.noticeSystem.oriGameEvaluation, (int)tSendData.emGameEvaluation);

            Avatar_WorkModelController.avatarIsHolding = false;

            UI_GetValueWithRoleData.isPauseAdd = true;
            // Uses the count saved by MakeSchedules, not a field of the reply.
            for (int i = 0; i < m_WorkTimes; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.AddWorkFinishCount(tSendData.iWageEarnersDBFID);
            }

            if (tSendData.emType == ENUM_RunSchedulesType.ENUM_RunSchedulesType_General)
            {
                // The star record rises only for General runs, only when a record exists (not -1),
                // and only upward. For example, stored 2 and received 3 sets 3; stored 3 and
                // received 2 leaves it.
                int oriStarCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkStarCount(tSendData.iWageEarnersDBFID);
                if (oriStarCount > -1 && tSendData.emGameEvaluation > (ENUM_GameEvaluation)oriStarCount)
                {
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.SetWorkStarCount(tSendData.iWageEarnersDBFID, (int)tSendData.emGameEvaluation);
                    // 工作評價如果比紀錄的評價高,那就更換紀錄的值
                }
            }
            SWDApplication.instance.questSystem.CheckAccomplish();
            SWDApplication.instance.titleSystem.CheckChangeTitle(false);

            // The coroutine waits 0.77 s before touching the score UI. The notice fields assigned
            // below in this same call are therefore already set when OnExecuteSuccess reads them.
            SWDApplication.instance.StartCoroutine(OnExecuteSuccess());

            // Notice
            SWDApplication.instance.noticeSystem.SetDemote(tSendData.iDemote, false);
            SWDApplication.instance.noticeSystem.salaryGet = tSendData.iAddWage;
            SWDApplication.instance.noticeSystem.gameEvaluation = tSendData.emGameEvaluation;
            SWDApplication.UniDebug("Get Money : " + tSendData.iAddWage);

            SWDApplication.instance.noticeSystem.workAbilityUp.Clear();

            // The bonus drop is always appended as the last entry, so GUIDs and counts stay
            // index-aligned. For example, GUIDs {10, 11} become {10, 11, bonus}. Without the array
            // fields, a two-entry pair is built from the single-item fields.
            if (tSendData.iItemGUIDs != null && tSendData.iItemGUIDs.Length > 0)
            {
                List<int> itemDataGUIDs = new List<int>(tSendData.iItemGUIDs);
                itemDataGUIDs.Add(tSendData.iBonusItemGUID);
                List<int> itemDataCounts = new List<int>(tSendData.iItemCounts);
                itemDataCounts.Add(tSendData.iBonusItemCount);

                Work_WorkExcuteInfo.itemGUIDs = itemDataGUIDs.ToArray();
                Work_WorkExcuteInfo.itemCounts = itemDataCounts.ToArray();
            }
            else
            {
                Work_WorkExcuteInfo.itemGUIDs = new int[] { tSendData.iItemGUID, tSendData.iBonusItemGUID };
                Work_WorkExcuteInfo.itemCounts = new int[] { tSendData.iItemCount, tSendData.iBonusItemCount };
            }

            for (int i = 0; i < tSendData.sAbility.Length; i++)
            {
                SWDApplication.instance.noticeSystem.workAbilityUp.Add(tSendData.sAbility[i]);
                SWDApplication.UniDebug("Ability Up : " + tSendData.sAbility[i]);
            }

            SWDApplication.instance.noticeSystem.noticeExpUp = tSendData.iArtsExp;
            SWDApplication.instance.noticeSystem.BonusAbility.Clear();

            // BonusAbility is cleared on every success, but NoticeExpUpBonus changes only when the
            // activity array is present. Otherwise it keeps the previous value.
            if (tSendData.sActivityBonusAbility != null)
            {
                for (int i = 0; i < tSendData.sActivityBonusAbility.Length; i++)
                { SWDApplication.instance.noticeSystem.BonusAbility.Add(tSendData.sActivityBonusAbility[i]); }

                SWDApplication.instance.noticeSystem.NoticeExpUpBonus = tSendData.iActivityBonusArtsExp;
            }

            SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_Working);
        }
        else
        {
            SWDApplication.instance.StartCoroutine(OnExecuteFailure());
            SWDApplication.UniDebug(tSendData.Result);
        }

        // Runs for both success and failure, so workScene returns to 0 and
        // Work_PressureDetect.serverResult is set whatever the outcome.
        SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_EventFlag);
        SWDApplication.instance.eventSystem.workScene = 0;
        Work_PressureDetect.serverResult = true;
    }

    /// <summary>
    /// Drives the score page after the same fixed delay as the failure path. If scoreUI is not
    /// assigned, only a warning is logged.
    /// </summary>
    IEnumerator OnExecuteSuccess()
    {
        yield return new WaitForSeconds(0.77f);
        if (SWDApplication.instance.noticeSystem.scoreUI != null)
        {
            SWDApplication.instance.noticeSystem.scoreUI.OnExecuteSuccess(iNewPersonalBest);
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:得分頁面實例未參照!");
        }
    }

    IEnumerator OnExecuteFailure()
    {
        yield return new WaitForSeconds(0.77f);

        if (SWDApplication.instance.noticeSystem.scoreUI != null)
        {
            SWDApplication.instance.noticeSystem.scoreUI.OnExecuteFailure();
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:得分頁面實例未參照!");
        }
    }

    /// <summary>
    /// Requests a scene change. The role's scene ID is set only when the reply succeeds, never
    /// here.
    /// </summary>
    public static void EntryScene(int sceneID)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_EntryScene;

        // 封包鎖定時間
        if (!CheckPacketUnlockTime(packetID))
        { return; }
        
        JSONPG_CtoM_EntryScene tSendData = new JSONPG_CtoM_EntryScene(
            ( int)packetID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        tSendData.iSceneID = sceneID;

        SWDApplication.instance.mainServerService.send(tSendData);
    }

    /// <summary>
    /// A successful reply takes one of two paths. On first login with a non-zero scene, the UIs are
    /// told false and a message leads to reloading Star_Main. Otherwise the scene is applied, the
    /// UIs are told true and entry events are checked. A failed reply only reports false to both UI
    /// entry points.
    /// </summary>
    void _JSONPG_MtoC_EntrySceneResult(object data)
    {
        JSONPG_MtoC_EntrySceneResult tSendData = data as JSONPG_MtoC_EntrySceneResult;
        tSendData.SetBase(true, 0);
        if (tSendData.Result == 0 )
        {
            if (SWDApplication.instance.dailyLodSystem.isFirstLogin && tSendData.iSceneID != 0)
            {
                if (Leisure_EntryScene.instance != null)
                {
                    Leisure_EntryScene.instance.OnEntrySceneSuccess(false);
                }
                if (SWDApplication.instance.exploreSystem.entrance != null)
                {
                    SWDApplication.instance.exploreSystem.entrance.OnOpenUISuccess(false);
                }
                UI_SetupBlessingWindows.ShowMessage(SentenceManager.GetSystemSentence(1242), OnChangeDateFinished);
            }
            else
            {
                // The role scene is stored before the UI callbacks and the quest check, so they
                // see the new scene ID.
                SWDApplication.instance.roleSystem.SetRole_SceneID(tSendData.iSceneID);

                if (Leisure_EntryScene.instance != null)
                {
                    Leisure_EntryScene.instance.OnEntrySceneSuccess(true);
                }
                if (SWDApplication.instance.exploreSystem.entrance != null)
                {
                    SWDApplication.instance.exploreSystem.entrance.OnOpenUISuccess(true);
                }

                SWDApplication.instance.questSystem.CheckAccomplish();

                // Only scene ID 301 gets this fixed avatar layout: role position 0.7, the other
                // avatar at -5.2, and both scaled by 3.5.
                if(tSendData.iSceneID == 301)
                {
                    Vector3 avaterSize = new Vector3(3.5f, 3.5f, 1.0f);
                    float avatarPosX = -5.2f;
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(AVATAR_TYPE.ROLE_AVATAR, 0.7f);
                    SWDApplication.instance.avatarSystem.SetAvatarPosition(AVATAR_TYPE.CONCUBINE_AVATAR, avatarPosX);
                    SWDApplication.instance.avatarSystem.SetAvatarScale(avaterSize);
                    SWDApplication.UniWarningDebug("Set Salon Avatar Position");
                }

                // These early returns skip only the event check and the success log. The scene,
                // the UI callbacks and the quest check have already been applied.
                if (SWDApplication.instance.loveDateSystem.isDateProcessing)
                {
                    SWDApplication.UniDebug(" 約會進行中不檢查事件!");
                    return;
                }

                if (SWDApplication.instance.fansEventSystem.isProcessing)
                {
                    SWDApplication.UniDebug(" 粉絲事件進行中不檢查事件!");
                    return;
                }

                SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_EntryScene);
                SWDApplication.UniWarningDebug("Entry Scene Success");
            }
        }
        else
        {
            if (Leisure_EntryScene.instance != null)
            {
                Leisure_EntryScene.instance.OnEntrySceneSuccess(false);
            }
            if (SWDApplication.instance.exploreSystem.entrance != null)
            {
                SWDApplication.instance.exploreSystem.entrance.OnOpenUISuccess(false);
            }
            SWDApplication.UniDebug(tSendData.Result);
        }
    }

    /// <summary>
    /// Sends the diamond cost for a friend-support request. The reply's friend data goes to the
    /// notice system's friendHelpUI.
    /// </summary>
    public static void FriendSupportCareers(int costDiamond)
    {
        PacketID packetID = PacketID.ENUM_JSONPG_CtoM_FriendSupportCareers;

        // 封包鎖定時間
        if (!CheckPacketUnlockTime(packetID))
        { return; }

        JSONPG_CtoM_FriendSupportCareers tSendData = new JSONPG_CtoM_FriendSupportCareers(
            ( int)packetID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        tSendData.iCostDiamond = costDiamond;

        SWDApplication.instance.mainServerService.send(tSendData);
    }

    /// <summary>
    /// Copies the reply into a HelpFriendData, treating any non-zero iFriendFull as true. A
    /// non-zero Result leaves the UI untouched.
    /// </summary>
    void _JSONPG_MtoC_FriendSupportCareersResult(object data)
    {
        JSONPG_MtoC_FriendSupportCareersResult tSendData = data as JSONPG_MtoC_FriendSupportCareersResult;
        tSendData.SetBase(true, 0);

        if (tSendData.Result == 0 )
        {
            HelpFriendData tHelpFriendData = new HelpFriendData();
            tHelpFriendData.emType= tSendData.emType;
            tHelpFriendData.iTargetRoleID= tSendData.iTargetRoleID;
            tHelpFriendData.strRoleName= tSendData.strRoleName;
            tHelpFriendData.iHairColor= tSendData.iHairColor;
            tHelpFriendData.sSalonID= tSendData.sSalonID;
            tHelpFriendData.bFriendFull= tSendData.iFriendFull == 0 ? false : true;

            SWDApplication.instance.noticeSystem.friendHelpUI.OnReceiveRequireSuccess(tHelpFriendData);
        }
    }


    /// <summary>
    /// Blessing-message callback used on first login. It shows loading and then loads the Star_Main
    /// level with a delay.
    /// </summary>
    private void OnChangeDateFinished(object obj)
    {
        SWDApplication.instance.OpenLoading();
        SWDApplication.instance.LoadLevelWithDelay("Star_Main");
    }
}
