/*
 * Drives the notice flow between the client and the main server: setting a notice, running it once
 * or several times, reporting a game result, extending its time limit, fetching and refreshing the
 * notice list, and taking a notice. Each static sender first passes CheckPacketUnlockTime, then
 * builds a request stamped with the protocol ID, RID, SID and player timestamp and sends it
 * through mainServerService. Replies come back through the listeners registered in
 * initServerHandler, and the instance handlers update noticeSystem, eventSystem, roleSystem and
 * the UI. Several senders set eventSystem.workScene to the notice's company scene, and the
 * matching handlers reset it to 0. Static fields carry state from a sender to its handler and on
 * to other code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Senders are static so callers need no instance, but replies reach the instance handlers; an
/// instance must have run initServerHandler before any result can be handled.
/// </summary>
public class JsonSlot_Notice : BaseHandler
{
    /* ========== 參考事件 ========== */
    public static bool ExcuteSuccess = false;
    /// <summary>
    /// Set to true by both game result handlers when Result is 0; nothing in this class resets it
    /// to false.
    /// </summary>
    public static bool noticeGameSuccess = false;
    /// <summary>
    /// Holds the OpenEventFlag of the last finished notice whose flag was positive, or 0 when the
    /// finished notice had none, so other code can tell whether a scripted event was triggered.
    /// </summary>
    public static int MustActNoticeEvent = 0;
    /// <summary>
    /// Written by the game result handlers from the packet's iNewPersonalBest == 1, then read 0.77
    /// s later by OnExecuteSuccess.
    /// </summary>
    public static bool iNewPersonalBest = false;
    /// <summary>
    /// Set to 1 by RunNotice and to iCount by RunMoreNotice before the unlock check, so it holds
    /// the requested count even when the send is blocked.
    /// </summary>
    public static int ExecuteNoticeTimes = 0;

    /* 延長 */
    private static int ExtendNoticeGUID;

    /* ========== 建構式 ========== */
    public JsonSlot_Notice(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) :
        base(gameApplication, registerServerListenerType)
    {
    }
    /* ========== 初使化 ========== */
    protected override void initServerHandler()
    {
        // Every outgoing notice packet is registered with the same second argument, 0; each one
        // must be registered here before the matching static method can send it.
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SetNotice, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RunNotice, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RunMoreNotice, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_NoticeGame, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_NoticeExtendTimeLimit, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetNoticeInfo, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_TakeNotice, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_RefreshNoticeList, 0);

        // Each result ID is tied to the type it is deserialized into and to its handler, which
        // casts the object back to that same type; a mismatch here would make the cast throw.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SetNoticeResult, typeof(JSONPG_MtoC_SetNoticeResult),new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_SetNoticeResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RunNoticeResult, typeof(JSONPG_MtoC_RunNoticeResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RunNoticeResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RunMoreNoticeResult, typeof(JSONPG_MtoC_RunMoreNoticeResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RunMoreNoticeResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_NoticeGameResult, typeof(JSONPG_MtoC_NoticeGameResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_NoticeGameResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_NoticeExtendTimeLimitResult, typeof(JSONPG_MtoC_NoticeExtendTimeLimitResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_NoticeExtendTimeLimitResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetNoticeInfoResult, typeof(JSONPG_MtoC_GetNoticeInfoResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_GetNoticeInfoResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_TakeNoticeResult, typeof(JSONPG_MtoC_TakeNoticeResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_TakeNoticeResult));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RefreshNoticeListResult, typeof(JSONPG_MtoC_RefreshNoticeListResult), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RefreshNoticeListResult));
    }

    /* ========== 主要流程 ========== */
    public static bool setNoticeSuccess = false;
    /// <summary>
    /// Asks the server to set notice iDBFID at stage emStage, then marks the notice's company scene
    /// as the active work scene until the reply arrives.
    /// </summary>
    public static void SetNotice(int iDBFID, ENUM_SetNoticeStage emStage)
    {
        // The same enum value goes into the request as its packet ID and is used for the
        // unlock-time check, so both refer to one protocol.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_SetNotice;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            // A blocked send is only logged; no request goes out and workScene is left unchanged.
            SWDApplication.UniWarningDebug("CheckPacketUnlockTime false: " + iDBFID);
            return;
        }

        // The timestamp comes from the player role data, so roleSystem.m_PlayerRoleData must
        // already be loaded.
        JSONPG_CtoM_SetNotice requestData = new JSONPG_CtoM_SetNotice((int)eProtocol,
                                                                      SWDApplication.instance.gsScript.GetRID(),
                                                                      SWDApplication.instance.gsScript.GetSID(),
                                                                      SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        requestData.iDBFID = iDBFID;
        requestData.emStage = emStage;

        // The request is sent before the local scene lookup, so a missing NoticeDB entry still
        // sends the packet and only skips the scene update.
        SWDApplication.instance.mainServerService.send(requestData);
        SWDApplication.UniWarningDebug("Set Notice : " + iDBFID + " emStage: " + emStage);
        // 場景事件: 演出中
        S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(iDBFID);
        if (tmpData != null)
        {
            // GetNoticeScene is called twice with the same argument; only a positive result
            // becomes workScene, so 0 or less leaves the current value in place.
            if (SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID) > 0)
            {
                SWDApplication.instance.eventSystem.workScene = SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID);
            }
        }
    }
    /// <summary>
    /// Handles the set-notice reply: on success it moves the work list and re-checks saved
    /// evaluations; it always clears workScene to 0.
    /// </summary>
    private void _JSONPG_MtoC_SetNoticeResult(object data)
    {
        JSONPG_MtoC_SetNoticeResult subData = (JSONPG_MtoC_SetNoticeResult)data;
        // SetBase(true, 0) is applied before Result is read, in the same way as every other
        // handler here.
        subData.SetBase(true, 0);

        if (subData.Result == 0)
        {
            // IndexLessForNotice runs before FocusCurrIndex, so the focus lands on the already
            // adjusted index.
            Work_SetupWorkList.instance.IndexLessForNotice();
            Work_SetupWorkList.instance.FocusCurrIndex();

            // Loads the evaluations saved under NoticeEvaluation and checks them against the
            // player's current notice GUIDs; the same three steps appear in both game result
            // handlers.
            ClientEvaluation clientEvaluation = new ClientEvaluation();
            clientEvaluation.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);
            List<int> tmpList = SWDApplication.instance.roleSystem.GetNoticeGUIDs();
            clientEvaluation.CheckData(tmpList);
        }
        SWDApplication.UniWarningDebug("Set Notice : " + subData.iDBFID + " Success");
        // 場景事件: 演出中
        SWDApplication.instance.eventSystem.workScene = 0;
    }

    /// <summary>
    /// Runs a notice once. For General runs the reply starts the in-game stage; for diamond or item
    /// runs the reply immediately reports a finished game through NoticeGame.
    /// </summary>
    public static void RunNotice(int iDBFID, ENUM_RunSchedulesType emType)
    {
        ExecuteNoticeTimes = 1;
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_RunNotice;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            // Returns after ExecuteNoticeTimes has already been set to 1, so the count changes
            // even when nothing is sent.
            return;
        }
        JSONPG_CtoM_RunNotice requestData = new JSONPG_CtoM_RunNotice((int)eProtocol,
                                                                      SWDApplication.instance.gsScript.GetRID(),
                                                                      SWDApplication.instance.gsScript.GetSID(),
                                                                     SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        requestData.iDBFID = iDBFID;
        requestData.emType = emType;

        SWDApplication.instance.mainServerService.send(requestData);
        SWDApplication.UniWarningDebug("Run Notice : " + iDBFID);

        /* 這邊的下場景事件是因為包含多次下報包的方法，故不使用場景節點進行 */
        S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(iDBFID);
        // Sets workScene here instead of through a scene node, so the RunMoreNotice path can share
        // the same handling, as the comment above explains.
        if (tmpData != null)
        {
            if (SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID) > 0)
            {
                SWDApplication.instance.eventSystem.workScene = SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID);
            }
        }
    }
    /// <summary>
    /// ExcuteSuccess mirrors the server result: false for any nonzero Result, true for 0. Only a
    /// successful reply goes on to the emType branches.
    /// </summary>
    private void _JSONPG_MtoC_RunNoticeResult(object data)
    {
        JSONPG_MtoC_RunNoticeResult subData = (JSONPG_MtoC_RunNoticeResult)data;
        subData.SetBase(true, 0);

        if (subData.Result != 0)
        {
            JsonSlot_Notice.ExcuteSuccess = false;
        }
        else
        {
            JsonSlot_Notice.ExcuteSuccess = true;

            // A General run attaches a notice stage to noticeGameParent, and play continues there.
            // Emitted emType values other than General, CostDiamond and CostItem do nothing beyond
            // setting ExcuteSuccess.
            if (subData.emType == ENUM_RunSchedulesType.ENUM_RunSchedulesType_General)
            {
                GameObject tmpObj = SWDApplication.instance.noticeSystem.noticeGameParent;
                SWDApplication.instance.noticeSystem.AddGameStagetStystem(NoticeSystem.ScheduleType.ShceduleType_Notice, subData.iDBFID, tmpObj);
            }
            else if (subData.emType == ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostDiamond ||
                     subData.emType == ENUM_RunSchedulesType.ENUM_RunSchedulesType_CostItem )
            {
                // 完美分數
                NoticeGame(subData.iDBFID,
                           subData.emType,
                           ENUM_GameEvaluation.ENUM_GameEvaluation_3,
                           ENUM_HelpFriendCheck.ENUM_HelpFriendCheck_Solo, // 應援模式默认為單人
                           0,
                           ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Score);
            }
        }
        // 場景事件: 演出中
        SWDApplication.instance.eventSystem.workScene = 0;
    }

    // 多次執行接口
    public static void RunMoreNotice(int iDBFID, ENUM_RunSchedulesType emType, int iCount)
    {
        // Runs a notice iCount times in one request. Unlike RunNotice, it marks ExcuteSuccess true
        // as soon as the packet is sent, before any reply.
        ExecuteNoticeTimes = iCount;
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_RunMoreNotice;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }
        JSONPG_CtoM_RunMoreNotice requestData = new JSONPG_CtoM_RunMoreNotice((int)eProtocol,
                                                                      SWDApplication.instance.gsScript.GetRID(),
                                                                      SWDApplication.instance.gsScript.GetSID(),
                                                                      SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        requestData.iDBFID = iDBFID;
        requestData.emType = emType;
        requestData.iCount = iCount;

        SWDApplication.instance.mainServerService.send(requestData);
        SWDApplication.UniWarningDebug("Run Notice : " + iDBFID);
        // workScene is first cleared to 0 and then, when a company scene is found below, set to
        // that scene; with no NoticeDB entry or scene it stays 0.
        JsonSlot_Notice.ExcuteSuccess = true;
        // 場景事件: 演出中
        SWDApplication.instance.eventSystem.workScene = 0;

        /* 這邊的下場景事件是因為包含多次下報包的方法，故不使用場景節點進行 */
        S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(iDBFID);
        if (tmpData != null)
        {
            if (SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID) > 0)
            {
                SWDApplication.instance.eventSystem.workScene = SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID);
            }
        }
    }
    /// <summary>
    /// Handles the multi-run reply. On success it derives the evaluation, records finish rewards,
    /// refreshes quests and titles, fills the ability and item results, and shows the score after a
    /// delay; it always sets serverResult and clears workScene.
    /// </summary>
    private void _JSONPG_MtoC_RunMoreNoticeResult(object data)
    {
        JSONPG_MtoC_RunMoreNoticeResult subData = (JSONPG_MtoC_RunMoreNoticeResult)data;
        subData.SetBase(true, 0);

        // The evaluation is worked out on the client: iDemote 1 gives Evaluation_2, while iDemote
        // 0, 2 or any other value gives Evaluation_3. The value is written back into subData so
        // later lines read the derived result.
        if (subData.Result == 0)
        {
            // 特效對應(1次降級, 2次以上SSS)
            subData.emGameEvaluation = subData.iDemote == 1 ? ENUM_GameEvaluation.ENUM_GameEvaluation_2 : ENUM_GameEvaluation.ENUM_GameEvaluation_3;
            // Only the value 1 counts as a new personal best; 0, 2 or any other value gives false.
            iNewPersonalBest = (subData.iNewPersonalBest == 1);

            // 取出原始資料(多次求最低)
            SWDApplication.instance.noticeSystem.oriGameEvaluation = (ENUM_GameEvaluation)Mathf.Min((int)SWDApplication.instance.noticeSystem.oriGameEvaluation, (int)subData.emGameEvaluation);

            // Kept in step with the same check in the NoticeGame result handler.
            ClientEvaluation clientEvaluation = new ClientEvaluation();
            clientEvaluation.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);
            List<int> tmpList = SWDApplication.instance.roleSystem.GetNoticeGUIDs();
            clientEvaluation.CheckData(tmpList);



            // Finish handling runs only when iFinish is positive and the notice exists in
            // NoticeDB; otherwise events, finish counts and wage data stay as they were.
            if (subData.iFinish > 0)
            {
                S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(subData.iDBFID);
                    
                if (tmpData != null)
                {
                    // A positive OpenEventFlag triggers that exact event. Otherwise a general
                    // Working trigger check runs instead, so only one of the two happens per
                    // finish.
                    if (tmpData.OpenEventFlag > 0)
                    {
                        MustActNoticeEvent = tmpData.OpenEventFlag;
                        SWDApplication.instance.eventSystem.TriggerEvent(MustActNoticeEvent);
                    }
                    else
                    {
                        MustActNoticeEvent = 0;
                        SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_Working);
                    }
                    // The finish count is recorded whichever event branch ran, and before the
                    // close-up check below.
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.AddNoticeFinishCount(tmpData.NoteObject); // 演出任務完成次數
                    // The notice-target close-up check runs only when no explicit event was
                    // triggered, which keeps it from competing with the scripted event.
                    if (tmpData.OpenEventFlag <= 0)
                    {
                        SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_NoticeTargetType);
                    }
                    // Cleared first so no wage from an earlier notice is kept. It is filled again
                    // only when iReferenceServerData is positive, so a zero value leaves
                    // NoticeFinishWage null.
                    SWDApplication.instance.noticeSystem.NoticeFinishWage = null;
                    if (subData.iReferenceServerData > 0)
                    {
                        S_NoticeFinishWage tmpWageData = new S_NoticeFinishWage();
                        tmpWageData.iWage = subData.iWage;
                        tmpWageData.iWageContribution = subData.iWageContribution;
                        tmpWageData.iWageStarAgencyViews = subData.iWageStarAgencyViews;
                        tmpWageData.iWageViews = subData.iWageViews;
                        tmpWageData.iReferenceServerData = subData.iReferenceServerData;
                        SWDApplication.instance.noticeSystem.NoticeFinishWage = tmpWageData;
                    }
                }
            }

            // These checks run after finish counts and events are updated, so quests and titles
            // see the new totals.
            SWDApplication.instance.questSystem.CheckAccomplish();
            SWDApplication.instance.titleSystem.CheckChangeTitle(false);
            JsonSlot_Notice.noticeGameSuccess = true;
            // SetDemote receives the raw iDemote, not the derived evaluation.
            SWDApplication.instance.noticeSystem.SetDemote(subData.iDemote, true);
            SWDApplication.instance.noticeSystem.gameEvaluation = subData.emGameEvaluation;
            SWDApplication.UniWarningDebug("Run Notice Success");

            // 取出屬性
            SWDApplication.instance.noticeSystem.noticeAbilityUp.Clear();
            // The bonus item is always appended as the last entry, even when it is 0. For example,
            // iItemGUID {a, b} becomes {a, b, bonus}, and the counts get the same extra entry, so
            // the two arrays stay parallel. iItemGUID and iItemCount must not be null, because the
            // List constructor throws on null.
            List<int> itemGUIDs = new List<int>(subData.iItemGUID);
            itemGUIDs.Add(subData.iBonusItemGUID);
            List<int> itemCounts = new List<int>(subData.iItemCount);
            itemCounts.Add(subData.iBonusItemCount);
            Work_WorkExcuteInfo.itemGUIDs = itemGUIDs.ToArray();
            Work_WorkExcuteInfo.itemCounts = itemCounts.ToArray();
            // sAbility is read without a null check, unlike sActivityBonusAbility below.
            for (int j = 0; j < subData.sAbility.Length; j++)
            {
                SWDApplication.instance.noticeSystem.noticeAbilityUp.Add(subData.sAbility[j]);
            }
            SWDApplication.instance.noticeSystem.noticeExpUp = subData.iArtsExp;
            SWDApplication.instance.noticeSystem.BonusAbility.Clear();
            // When sActivityBonusAbility is null, BonusAbility stays empty and NoticeExpUpBonus
            // keeps its previous value.
            if (subData.sActivityBonusAbility != null)
            {
                for (int j = 0; j < subData.sActivityBonusAbility.Length; j++)
                {
                    SWDApplication.instance.noticeSystem.BonusAbility.Add(subData.sActivityBonusAbility[j]);
                }
                SWDApplication.instance.noticeSystem.NoticeExpUpBonus = subData.iActivityBonusArtsExp;
            }
            SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_EventFlag);
            // A coroutine cannot be started from this handler object, so it runs on the
            // SWDApplication instance; the score UI is told 0.77 s later.
            SWDApplication.instance.StartCoroutine(OnExecuteSuccess());

        }
        // serverResult is set whether or not Result is 0.
        Work_PressureDetect.serverResult = true;
        // 場景事件: 演出中
        SWDApplication.instance.eventSystem.workScene = 0;
    }

    // 等待動態條動完才顯示分數成功
    IEnumerator OnExecuteSuccess()
    {
        // The fixed 0.77 s delay lets the progress bar finish before the result shows.
        // iNewPersonalBest is read after the wait, so a reply arriving during the delay would
        // change what is shown.
        yield return new WaitForSeconds(0.77f);
        // If scoreUI is not assigned, the result is only logged as a warning and no UI update
        // happens.
        if (SWDApplication.instance.noticeSystem.scoreUI != null)
        {
            SWDApplication.instance.noticeSystem.scoreUI.OnExecuteSuccess(iNewPersonalBest);
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:得分頁面實例未參照!");
        }
    }
    /// <summary>
    /// Same pattern as OnExecuteSuccess: it waits 0.77 s, then calls scoreUI.OnExecuteFailure, or
    /// logs a warning when scoreUI is null.
    /// </summary>
    IEnumerator OnExecuteFailure()
    {
        // Uses the same delay as the success path, so either outcome appears at the same point in
        // the bar animation.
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
    /// Reports one finished notice game with its evaluation, helper mode, score and personal-best
    /// type. The RunNotice result handler calls it for paid runs with a fixed score of 0.
    /// </summary>
    public static void NoticeGame(int iDBFID, 
                                  ENUM_RunSchedulesType emType,
                                  ENUM_GameEvaluation emGameEvaluation, 
                                  ENUM_HelpFriendCheck emCheckType, 
                                  int iScore,
                                  ENUM_NoticePersonalBestType empPBType )
    {
        // A blocked send returns before any request is built, so the game result is not reported
        // and workScene is not changed.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_NoticeGame;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }

        JSONPG_CtoM_NoticeGame requestData = new JSONPG_CtoM_NoticeGame((int)eProtocol,
                                                                        SWDApplication.instance.gsScript.GetRID(),
                                                                        SWDApplication.instance.gsScript.GetSID(),
                                                                        SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        requestData.iDBFID = iDBFID;
        requestData.emType = emType;
        requestData.emGameEvaluation = emGameEvaluation;
        requestData.emCheckType = emCheckType;
        requestData.iScore = iScore;
        requestData.empPBType = empPBType;
        // iEnablePersonalBes is always sent as 1; callers cannot turn it off.
        requestData.iEnablePersonalBes = 1;

        // Sent before the NoticeDB lookup, so a missing entry only skips the scene update.
        SWDApplication.instance.mainServerService.send(requestData);
        // 場景事件: 演出中
        S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(iDBFID);
        if (tmpData == null)
            return;
        // GetNoticeScene is called once and stored; only a positive scene replaces workScene.
        int companyScene = SWDApplication.instance.noticeSystem.GetNoticeScene(tmpData.CompanyGUID);
        if (tmpData != null)
        {
            if (companyScene > 0)
            {
                SWDApplication.instance.eventSystem.workScene = companyScene;
            }
        }
    }
    /// <summary>
    /// Handles the single-game reply with the same steps as the multi-run handler. It takes the
    /// evaluation straight from the packet instead of deriving it from iDemote, and it builds a
    /// fixed two-entry item list.
    /// </summary>
    private void _JSONPG_MtoC_NoticeGameResult(object data)
    {
        JSONPG_MtoC_NoticeGameResult subData = (JSONPG_MtoC_NoticeGameResult)data;
        subData.SetBase(true, 0);

        if (subData.Result == 0)
        {
            // Only the value 1 counts as a new personal best.
            iNewPersonalBest = (subData.iNewPersonalBest == 1);

            // 取出原始資料(最低)
            SWDApplication.instance.noticeSystem.oriGameEvaluation = (ENUM_GameEvaluation)Mathf.Min((int)SWDApplication.instance.noticeSystem.oriGameEvaluation, (int)subData.emGameEvaluation);

            // Re-checks the saved evaluations against the current notice GUIDs, as the multi-run
            // handler does.
            ClientEvaluation clientEvaluation = new ClientEvaluation();
            clientEvaluation.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);
            List<int> tmpList = SWDApplication.instance.roleSystem.GetNoticeGUIDs();
            clientEvaluation.CheckData(tmpList);

            // Finish effects need a positive iFinish and a NoticeDB entry; the event, close-up and
            // wage rules match the multi-run handler.
            if (subData.iFinish > 0)
            {
                S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(subData.iDBFID);
                if (tmpData != null)
                {
                    if (tmpData.OpenEventFlag > 0)
                    {
                        MustActNoticeEvent = tmpData.OpenEventFlag;
                        SWDApplication.instance.eventSystem.TriggerEvent(MustActNoticeEvent);
                    }
                    else
                    {
                        MustActNoticeEvent = 0;
                        SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_Working);
                    }
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.AddNoticeFinishCount(tmpData.NoteObject); // 演出任務完成次數
                    if (tmpData.OpenEventFlag <= 0)
                    {
                        SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_NoticeTargetType);
                    }
                    SWDApplication.instance.noticeSystem.NoticeFinishWage = null;
                    if (subData.iReferenceServerData > 0)
                    {
                        S_NoticeFinishWage tmpWageData = new S_NoticeFinishWage();
                        tmpWageData.iWage = subData.iWage;
                        tmpWageData.iWageContribution = subData.iWageContribution;
                        tmpWageData.iWageStarAgencyViews = subData.iWageStarAgencyViews;
                        tmpWageData.iWageViews = subData.iWageViews;
                        tmpWageData.iReferenceServerData = subData.iReferenceServerData;
                        SWDApplication.instance.noticeSystem.NoticeFinishWage = tmpWageData;
                    }
                }
            }

            // Quest and title checks run after the finish bookkeeping above so they see the
            // updated counts.
            SWDApplication.instance.questSystem.CheckAccomplish();
            SWDApplication.instance.titleSystem.CheckChangeTitle(false);
            JsonSlot_Notice.noticeGameSuccess = true;
            SWDApplication.instance.noticeSystem.SetDemote(subData.iDemote, true);
            SWDApplication.instance.noticeSystem.gameEvaluation = subData.emGameEvaluation;
            SWDApplication.UniWarningDebug("Run Notice Success");

            // 取出屬性
            SWDApplication.instance.noticeSystem.noticeAbilityUp.Clear();
            // The reward is one item plus the bonus item, as parallel two-element arrays: index 0
            // holds the game item and index 1 holds the bonus, even when either value is 0.
            Work_WorkExcuteInfo.itemGUIDs = new int[] { subData.iItemGUID, subData.iBonusItemGUID };
            Work_WorkExcuteInfo.itemCounts = new int[] { subData.iItemCount, subData.iBonusItemCount };
            // sAbility is read without a null check; a null array here would throw before the
            // bonus abilities and the coroutine are reached.
            for (int j = 0; j < subData.sAbility.Length; j++)
            {
                SWDApplication.instance.noticeSystem.noticeAbilityUp.Add(subData.sAbility[j]);
            }
            SWDApplication.instance.noticeSystem.noticeExpUp = subData.iArtsExp;
            SWDApplication.instance.noticeSystem.BonusAbility.Clear();
            // With no activity bonus, BonusAbility stays cleared and NoticeExpUpBonus keeps its
            // earlier value.
            if (subData.sActivityBonusAbility != null)
            {
                for (int j = 0; j < subData.sActivityBonusAbility.Length; j++)
                {
                    SWDApplication.instance.noticeSystem.BonusAbility.Add(subData.sActivityBonusAbility[j]);
                }
                SWDApplication.instance.noticeSystem.NoticeExpUpBonus = subData.iActivityBonusArtsExp;
            }
            SWDApplication.instance.closeUpSystem.CheckTriggerCloseUp(ENUM_CheckTriggerCloseUpType.ENUM_CheckTriggerCloseUpType_EventFlag);
            SWDApplication.instance.StartCoroutine(OnExecuteSuccess());

        }
        // serverResult is set whether or not Result is 0.
        Work_PressureDetect.serverResult = true;
        // 場景事件: 演出中
        SWDApplication.instance.eventSystem.workScene = 0;
    }

    /* ========== 延長檢查流程 單商演出 ========== */
    public static void NoticeExtendTimeLimit(int iNoticeDBFID, int iCostDiamond)
    {
        // Asks the server to extend notice iNoticeDBFID at the cost of iCostDiamond diamonds.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_NoticeExtendTimeLimit;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }
        // The notice ID is stored only after the unlock check passes, so a blocked call leaves the
        // earlier ID in place. Only one pending extension is tracked, and a second call before the
        // reply replaces it.
        ExtendNoticeGUID = iNoticeDBFID;
        JSONPG_CtoM_NoticeExtendTimeLimit requestData = new JSONPG_CtoM_NoticeExtendTimeLimit((int)eProtocol,
                                                                                              SWDApplication.instance.gsScript.GetRID(),
                                                                                              SWDApplication.instance.gsScript.GetSID(),
                                                                                              SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        requestData.iNoticeDBFID = iNoticeDBFID;
        requestData.iCostDiamond = iCostDiamond;

        // Unlike the run senders, this leaves workScene alone.
        SWDApplication.instance.mainServerService.send(requestData);
    }
    /// <summary>
    /// Handles the extend reply: on success it passes the stored notice ID to breachNotice and then
    /// clears the ID.
    /// </summary>
    private void _JSONPG_MtoC_NoticeExtendTimeLimitResult(object data)
    {
        JSONPG_MtoC_NoticeExtendTimeLimitResult subData = (JSONPG_MtoC_NoticeExtendTimeLimitResult)data;
        subData.SetBase(true, 0);

        // On a failed Result, ExtendNoticeGUID keeps its value until the next successful reply or
        // the next extend call.
        if (subData.Result == 0)
        {
            // SetNoticeGUID runs before ActiveOnClick so the click handler works on the extended
            // notice.
            SWDApplication.instance.noticeSystem.breachNotice.SetNoticeGUID(ExtendNoticeGUID);
            SWDApplication.instance.noticeSystem.breachNotice.ActiveOnClick();
            // Reset to 0 only after breachNotice has used the ID.
            ExtendNoticeGUID = 0;
        }
    }

    /* ========== 更新列表狀態 ========== */
    public static void GetNoticeInfo(int companyGUID)
    {
        // Requests notice info for one company; the reply carries no fields that this handler
        // reads beyond Result.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_GetNoticeInfo;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }
        JSONPG_CtoM_GetNoticeInfo requestData = new JSONPG_CtoM_GetNoticeInfo((int)eProtocol,
                                                                              SWDApplication.instance.gsScript.GetRID(),
                                                                              SWDApplication.instance.gsScript.GetSID(),
                                                                              SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // Only the company GUID is sent.
        requestData.iCompanyGUID = companyGUID;
        SWDApplication.instance.mainServerService.send(requestData);
    }
    /// <summary>
    /// Handles the info reply: on success it notifies the entry scene if one exists and, for one
    /// specific selected company, rebuilds the star agency notice list.
    /// </summary>
    private void _JSONPG_MtoC_GetNoticeInfoResult(object data)
    {
        JSONPG_MtoC_GetNoticeInfoResult subData = (JSONPG_MtoC_GetNoticeInfoResult)data;
        subData.SetBase(true, 0);

        // A failed Result does nothing, so neither the entry scene nor the star agency list is
        // refreshed.
        if (subData.Result == 0)
        {
            // The entry scene is optional; when its instance is null the call is skipped.
            if (Leisure_EntryScene.instance != null)
            {
                Leisure_EntryScene.instance.OnOpenCompanySuccess(true);
            }
            // This compares the client's current selection, not a value from the reply; only
            // selectedCompany equal to 9 rebuilds the star agency list.
            if (SWDApplication.instance.tempDataSystem.selectedCompany == 9)
            {
                SWDApplication.instance.starAgencySystem.m_StarAgencyManager.SetupNoticeList();
            }
        }
    }

    /* ========== 拿演出 ========== */
    public static void TakeNotice(int companyGUID, int noticeGUID, ENUM_TakeNoticeType type, int costDiamond)
    {
        // Takes notice noticeGUID from company companyGUID in the way given by type, spending
        // costDiamond diamonds.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_TakeNotice;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }
        JSONPG_CtoM_TakeNotice requestData = new JSONPG_CtoM_TakeNotice((int)eProtocol,
                                                                        SWDApplication.instance.gsScript.GetRID(),
                                                                        SWDApplication.instance.gsScript.GetSID(),
                                                                        SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // All four values are sent exactly as passed, with no local checks.
        requestData.iCompanyGUID = companyGUID;
        requestData.iNoticeGUID = noticeGUID;
        requestData.emType = type;
        requestData.iCostDiamond = costDiamond;

        // Nothing changes on the client until the reply arrives.
        SWDApplication.instance.mainServerService.send(requestData);
    }
    /// <summary>
    /// Handles the take reply: on success it refreshes the notice list and sets setNoticeSuccess.
    /// </summary>
    private void _JSONPG_MtoC_TakeNoticeResult(object data)
    {
        JSONPG_MtoC_TakeNoticeResult subData = (JSONPG_MtoC_TakeNoticeResult)data;
        subData.SetBase(true, 0);

        // On failure, setNoticeSuccess keeps whatever value it had before.
        if (subData.Result == 0)
        {
            SWDApplication.instance.noticeSystem.RefreshNoticeList();
            // RefreshNoticeList runs before the flag is set. Nothing in this class resets
            // setNoticeSuccess to false.
            setNoticeSuccess = true;
        }
    }

    /* ========== 重新整理演出商單 ========== */
    public static void RefreshNoticeList(int iCompanyGUID, int iCostDiamond)
    {
        // Asks the server for a new notice list for iCompanyGUID, spending iCostDiamond diamonds.
        PacketID eProtocol = PacketID.ENUM_JSONPG_CtoM_RefreshNoticeList;
        // 傳送封包前的封包時間檢查
        // 是否解鎖 _PacketUnlockTime 判斷
        if (!CheckPacketUnlockTime(eProtocol))
        {
            return;
        }
        JSONPG_CtoM_RefreshNoticeList requestData = new JSONPG_CtoM_RefreshNoticeList((int)eProtocol,
                                                                                      SWDApplication.instance.gsScript.GetRID(),
                                                                                      SWDApplication.instance.gsScript.GetSID(),
                                                                                      SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        // Only the company GUID and diamond cost are sent.
        requestData.iCompanyGUID = iCompanyGUID;
        requestData.iCostDiamond = iCostDiamond;

        SWDApplication.instance.mainServerService.send(requestData);

    }
    /// <summary>
    /// Handles the refresh reply: on success it reloads the local notice list through noticeSystem.
    /// </summary>
    private void _JSONPG_MtoC_RefreshNoticeListResult(object data)
    {
        JSONPG_MtoC_RefreshNoticeListResult subData = (JSONPG_MtoC_RefreshNoticeListResult)data;
        subData.SetBase(true, 0);

        // A failed Result leaves the current list unchanged.
        if (subData.Result == 0)
        {
            SWDApplication.instance.noticeSystem.RefreshNoticeList();
        }
    }
}
