/*
 * Client-side send and receive for the masters contest: ranking, history, voting, canvassing and
 * registration. Each static request method returns early while CheckPacketUnlockTime reports the
 * packet ID as locked. Otherwise it builds a request stamped with the player's RID, SID and
 * timestamp from the application singleton and sends it through mainServerService. The instance
 * handlers registered in initServerHandler cast the incoming object to its result class and call
 * SetBase(true, 0). They then branch on Result and hand data to mastersSystem, leaderboardSystem
 * or roleSystem, or set shared flags such as mastersSystem.isTimeOut and
 * leaderboardSystem.requestMastersDataSuccess. A ranking reply that arrives while the leaderboard
 * is open chains into a history request for the first-place entry. That request's reply is what
 * finally sets requestMastersDataSuccess.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no fields of its own; all state it reads or writes lives on SWDApplication.instance and
/// its subsystems, so handlers act on whatever that state is when a reply arrives.
/// </summary>
public class JsonSlot_Masters : BaseHandler
{
    /// <summary>
    /// Passes both arguments straight to BaseHandler; the register type decides how BaseHandler
    /// wires the listeners below.
    /// </summary>
    public JsonSlot_Masters(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {}

    /// <summary>
    /// Registers every outgoing request ID with a second argument of 0, then binds each result ID
    /// to a handler; all eight requests here have a matching listener.
    /// </summary>
    protected override void initServerHandler()
    {
        //發送-----------------------------------------------------------
        //報名
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_Registration, 0);
        //投票
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_Vote, 0);
        //領取投票獎勵
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_VoteReward, 0);
        //取得歷史排行
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetMastersRanking, 0);
        //取得參賽歷史資料
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetMastersHistory, 0);
        //取得公主賽資訊
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetMastersInfo, 0);
        //拉票
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_MastersCanvassing, 0);
        //我的排名
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_AskRank, 0);

        //接收-----------------------------------------------------------
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_RegistrationResult, typeof(JSONPG_MtoC_RegistrationResult), _JSONPG_MtoC_RegistrationResult);
        // Each listener pairs a result packet ID with the class its payload is parsed into and the
        // instance method that receives it, so the type here must match the cast inside that
        // handler.
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_VoteResult, typeof(JSONPG_MtoC_VoteResult), _JSONPG_MtoC_VoteResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_VoteRewardResult, typeof(JSONPG_MtoC_VoteRewardResult), _JSONPG_MtoC_VoteRewardResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetMastersRankingResult, typeof(JSONPG_MtoC_GetMastersRankingResult), _JSONPG_MtoC_GetMastersRankingResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetMastersHistoryResult, typeof(JSONPG_MtoC_GetMastersHistoryResult), _JSONPG_MtoC_GetMastersHistoryResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetMastersInfoResult   , typeof(JSONPG_MtoC_GetMastersInfoResult   ), _JSONPG_MtoC_GetMastersInfoResult   );
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_MastersCanvassingResult, typeof(JSONPG_MtoC_MastersCanvassingResult), _JSONPG_MtoC_MastersCanvassingResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_AskRankResult, typeof(JSONPG_MtoC_AskRankResult), _JSONPG_MtoC_AskRankResult);
    }

    /// <summary>
    /// 報名
    /// </summary>
    public static void Registration(int iWeeklyScheduleDBFID, ENUM_MastersRegistrationState emState)
    {
        // The same packet ID is used both for the lock check and as the packet's own ID field, so
        // the two must stay in step.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_Registration;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            // A locked packet is dropped silently: no request goes out, no reply arrives, and the
            // caller is not told.
            return;
        }

        //建立資料
        JSONPG_CtoM_Registration packet = new JSONPG_CtoM_Registration(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        // The week record ID and the requested state are the only fields beyond the base header.
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.emState = emState;
        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the registration reply by checking the result code and notifying mastersSystem.
    /// </summary>
    private void _JSONPG_MtoC_RegistrationResult(System.Object data)
    {
        JSONPG_MtoC_RegistrationResult packetResult = data as JSONPG_MtoC_RegistrationResult;
        // Every handler in this class calls SetBase(true, 0) before reading Result.
        packetResult.SetBase(true, 0);

        switch (packetResult.Result)
        {
            // A new registration and a changed registration both lead to the same
            // ReceiveJoinMasters callback.
            case ((int)ENUM_ClientPacketResult.ENUM_RegistrationResult_RegistrationSuccess):
                SWDApplication.instance.mastersSystem.ReceiveJoinMasters();
                break;
            case ((int)ENUM_ClientPacketResult.ENUM_RegistrationResult_ChangeSuccess):
                SWDApplication.instance.mastersSystem.ReceiveJoinMasters();
                break;
            // A time error only raises the isTimeOut flag on mastersSystem; no callback is made,
            // so anything waiting on ReceiveJoinMasters must watch that flag instead.
            case ((int)ENUM_ClientPacketResult.ENUM_RegistrationResult_TimeError):
                SWDApplication.instance.mastersSystem.isTimeOut = true;
                break;
            // Any other result code only logs a warning and leaves mastersSystem untouched.
            default:
                Debug.LogWarning(" 報名失敗！");
                break;
        }


    }

    /// <summary>
    /// 投票
    /// </summary>
    public static void Vote(int iWeeklyScheduleDBFID, ENUM_MastersVoteType emType, ENUM_MastersBallotGrid emBallotGrid, int iSelectRoleID)
    {
        // Sends one vote for the given week, vote type, ballot grid and selected role.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_Vote;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_Vote packet = new JSONPG_CtoM_Vote(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.emType = emType;
        packet.emBallotGrid = emBallotGrid;
        packet.iSelectRoleID = iSelectRoleID;

        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the vote reply; result codes other than the four listed fall through and change
    /// nothing.
    /// </summary>
    private void _JSONPG_MtoC_VoteResult(System.Object data)
    {
        JSONPG_MtoC_VoteResult packetResult = data as JSONPG_MtoC_VoteResult;
        packetResult.SetBase(true, 0);

        switch (packetResult.Result)
        {
            case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                SWDApplication.instance.mastersSystem.ReviewOperaSwitch(true);
                // iBingo is read as a flag: exactly 1 gives true, and any other value, 0 included,
                // gives false.
                SWDApplication.instance.mastersSystem.ReceiveVoteDecide(packetResult.iBingo == 1 ? true : false);
                break;
            // Too few votes and no vote are treated alike: the review switch is turned off and no
            // vote decision is delivered.
            case ((int)ENUM_ClientPacketResult.ENUM_VoteResult_TooFew):
            case ((int)ENUM_ClientPacketResult.ENUM_VoteResult_NoVote):
                //投票數量有誤
                SWDApplication.instance.mastersSystem.ReviewOperaSwitch(false);
                break;
            case ((int)ENUM_ClientPacketResult.ENUM_VoteResult_TimeError):
                SWDApplication.instance.mastersSystem.isTimeOut = true;
                break;
        }
    }

    /// <summary>
    /// 領取投票獎勵
    /// </summary>
    public static void VoteReward(int iWeeklyScheduleDBFID, ENUM_MastersVoteRewardGrid emGrid)
    {
        // Requests the vote reward for one grid of the given week.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_VoteReward;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_VoteReward packet = new JSONPG_CtoM_VoteReward(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.emGrid = emGrid;
        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the reward reply; codes other than success and time error are ignored.
    /// </summary>
    private void _JSONPG_MtoC_VoteRewardResult(System.Object data)
    {
        JSONPG_MtoC_VoteRewardResult packetResult = data as JSONPG_MtoC_VoteRewardResult;
        packetResult.SetBase(true, 0);

        switch (packetResult.Result)
        {
            case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                // The grid enum is passed on as an int together with the reward GUID list from the
                // reply.
                SWDApplication.instance.mastersSystem.ReceiveGiftDecide((int)packetResult.emGrid, packetResult.sRewardGUID);
                break;
            case ((int)ENUM_ClientPacketResult.ENUM_VoteRewardResult_TimeError):
                SWDApplication.instance.mastersSystem.isTimeOut = true;
                break;
        }
    }

    /// <summary>
    /// 取得歷史排行
    /// </summary>
    public static void GetMastersRanking(int iWeeklyScheduleDBFID, int iLastRefreshTS)
    {
        // iLastRefreshTS is sent as given, so the caller decides which refresh time the request is
        // based on.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_GetMastersRanking;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_GetMastersRanking packet = new JSONPG_CtoM_GetMastersRanking(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.iLastRefreshTS = iLastRefreshTS;
        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the ranking reply; the same result code is routed two ways depending on the UI state
    /// at the moment the reply arrives.
    /// </summary>
    private void _JSONPG_MtoC_GetMastersRankingResult(System.Object data)
    {
        JSONPG_MtoC_GetMastersRankingResult packetResult = data as JSONPG_MtoC_GetMastersRankingResult;
        packetResult.SetBase(true, 0);

        //如果排行榜 == 開啟中
        if (SWDApplication.instance.leaderboardSystem.IsLeaderboardOpen())
        {
            // While the leaderboard is open, success converts the ranking into leaderboard rows
            // and a time error shows a confirm window instead of setting isTimeOut.
            switch (packetResult.Result)
            {
                case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                    MastersToLeaderboard();
                    break;
                case ((int)ENUM_ClientPacketResult.ENUM_GetMastersRankingResult_TimeError):
                    //跳 時間超時 的提示視窗
                    SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
                    break;
            }
        }
        else
        {
            // With the leaderboard closed, success goes to mastersSystem and a time error sets
            // isTimeOut, as in the other handlers.
            switch (packetResult.Result)
            {
                case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                    SWDApplication.instance.mastersSystem.ReceiveGetAllRankData();
                    break;
                case ((int)ENUM_ClientPacketResult.ENUM_GetMastersRankingResult_TimeError):
                    SWDApplication.instance.mastersSystem.isTimeOut = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Turns mastersSystem.rankDatas into leaderboard rows and starts the avatar request for first
    /// place.
    /// </summary>
    private void MastersToLeaderboard()
    {
        // Reads the list as it stands when this runs; nothing from the reply packet is copied in
        // here.
        List<S_MastersRanking> mastersData = SWDApplication.instance.mastersSystem.rankDatas;

        //排行榜無資料回傳
        if (mastersData == null)
        {
            // A null list shows system sentence 7040 and still marks the masters data request as
            // done, so a waiting leaderboard gets a completion flag without rows.
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(7040));
            SWDApplication.instance.leaderboardSystem.requestMastersDataSuccess = true;
            return;
        }

        // An empty list gets the same message and completion flag as a null one.
        if (mastersData.Count == 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(7040));
            SWDApplication.instance.leaderboardSystem.requestMastersDataSuccess = true;
            return;
        }

        //主角
        for (int i = 0; i < mastersData.Count; i++)
        {
            //建立一個排行榜用的主角資料
            S_LeaderboardData data = new S_LeaderboardData();
            // Every row is tagged with the same leaderboard type, and the entry's vote count
            // becomes the row value.
            data.emType = ENUM_LeaderboardType.ENUM_LeaderboardType_9;
            data.iRank = mastersData[i].iRank;
            data.iRoleID = mastersData[i].iRoleID;
            data.strRoleName = mastersData[i].strRoleName;
            data.iValue = mastersData[i].iVotes;
            data.iLevel = mastersData[i].iLevel;

            // Each row is added on its own, in list order, so the leaderboard sees entries in the
            // order rankDatas holds them.
            SWDApplication.instance.roleSystem.AddLeaderboardData(data);

            //取第一名的頭像
            if (data.iRank == 1)
                GetMastersHistory(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Now, data.iRoleID);
        }
    }

    /// <summary>
    /// 取得參賽歷史資料
    /// </summary>
    public static bool GetMastersHistory(int iWeeklyScheduleDBFID, ENUM_GetMastersHistoryType emType, int roleGuid)
    {
        //如果公主賽開關關閉 不請求
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_2) == 0)
            return false;

        // Returns false when the feature switch is 0 or the packet is locked, and true only after
        // the request is sent.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_GetMastersHistory;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return false;
        }

        //建立資料
        JSONPG_CtoM_GetMastersHistory packet = new JSONPG_CtoM_GetMastersHistory(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        // roleGuid goes into iRoleID, and the reply echoes the role ID used to match the avatar.
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.emType = emType;
        packet.iRoleID = roleGuid;
        SWDApplication.instance.mainServerService.send(packet);
        return true;
    }

    /// <summary>
    /// Handles a history reply; only Result 0 is processed, and every other value is ignored
    /// without a flag or message.
    /// </summary>
    private void _JSONPG_MtoC_GetMastersHistoryResult(System.Object data)
    {
        JSONPG_MtoC_GetMastersHistoryResult packetResult = data as JSONPG_MtoC_GetMastersHistoryResult;
        packetResult.SetBase(true, 0);

        if (packetResult.Result == 0)
        {
            // With the leaderboard open, the appearance fields are copied as received, without the
            // salon and wear checks applied in the other branch.
            if (SWDApplication.instance.leaderboardSystem.IsLeaderboardOpen())
            {
                S_LeaderboardAvatar leaderboardAvatar = new S_LeaderboardAvatar();
                leaderboardAvatar.iRoleID = packetResult.iRoleID;
                leaderboardAvatar.iHairColor = packetResult.iHairColor;
                leaderboardAvatar.sSalonID = packetResult.sSalonID;
                leaderboardAvatar.sWearID = packetResult.sWearID;

                SWDApplication.instance.roleSystem.UpdateLeaderboardAvatar(leaderboardAvatar);

                // This is where the flag the leaderboard waits on is set after a ranking fetch. If
                // no ranking row has rank 1, or its history request is not sent, this path never
                // sets the flag.
                SWDApplication.instance.leaderboardSystem.requestMastersDataSuccess = true;
            }
            else
            {
                // Builds a history record from the reply; the checks below may reset it to null
                // before it is dispatched.
                S_MastersHistory history = new S_MastersHistory();
                history.emType = packetResult.emType;
                history.iLastTime = packetResult.iLastTime;
                history.iWeeklyScheduleDBFID = packetResult.iWeeklyScheduleDBFID;
                history.iVotes = packetResult.iVotes;
                history.iRank = packetResult.iRank;
                history.iRegisterID = packetResult.iRegisterID;
                history.iRoleID = packetResult.iRoleID;
                history.strRoleName = packetResult.strRoleName;
                history.iHairColor = packetResult.iHairColor;
                history.sSalonID = packetResult.sSalonID;
                history.sWearID = packetResult.sWearID;

                //防空值

                //沙龍If空值
                if (history.sSalonID == null)
                {
                    SWDApplication.UniWarningDebug("Warning:取參賽資料錯誤 沙龍資料空值! 角色編號:" + history.iRoleID);
                    history = null;
                }
                else
                {
                    //沙龍If 0編號
                    bool success = false;
                    // The record is kept only if at least one salon ID is non-zero; for example
                    // {0, 0, 0} is discarded while {0, 5, 0} is kept, and an empty array also
                    // counts as all zero.
                    for (int i = 0; i < history.sSalonID.Length; i++)
                    {
                        if (history.sSalonID[i] != 0)
                        {
                            success = true;
                            break;
                        }
                    }

                    if (!success)
                    {
                        SWDApplication.UniWarningDebug("Warning:取參賽資料錯誤 沙龍資料編號都是0! 角色編號:" + history.iRoleID);
                        history = null;
                    }
                }

                //服裝If空值
                if (history != null)
                {
                    if (history.sWearID == null)
                    {
                        SWDApplication.UniWarningDebug("Warning:取參賽資料錯誤 服裝資料空值! 角色編號:" + history.iRoleID);
                        history = null;
                    }
                    else
                    {
                        //服裝If 0編號
                        bool success = false;
                        // The wear check follows the same rule: a null array, an empty one or one
                        // of only zeros discards the record.
                        for (int i = 0; i < history.sWearID.Length; i++)
                        {
                            if (history.sWearID[i] != 0)
                            {
                                success = true;
                                break;
                            }
                        }

                        if (!success)
                        {
                            SWDApplication.UniWarningDebug("Warning:取參賽資料錯誤 服裝資料編號都是0! 角色編號:" + history.iRoleID);
                            history = null;
                        }
                    }
                }

                //舊版排行榜
                switch (packetResult.emType)
                {
                    //歷史排行參賽者
                    case ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_History:
                        SWDApplication.instance.mastersSystem.ReceiveGetRoleData(history);
                        break;
                    //本週模特兒
                    case ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Now:
                        SWDApplication.instance.mastersSystem.ReceiveGetUserRoleData(history);
                        break;
                    //拉票印花
                    case ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Canvassing:
                        // Canvassing data is used only when the record survived the checks and
                        // carries a non-zero week record ID.
                        if (history != null && history.iWeeklyScheduleDBFID != 0)
                        {
                            //更換印花
                            if (SWDApplication.instance.mastersSystem.isRequestAuto)
                            {
                                //廣告
                                SWDApplication.instance.mastersSystem.autoRoleData = history;
                                if (SWDApplication.instance.mastersSystem.rightNowAD)
                                {
                                    AutoMessageSystem.instance.PlayMastersAD();
                                }
                            }
                            else
                            {
                                // Outside auto mode the record becomes mapRoleData, and the
                                // billboard is refreshed: wear first, then the ad timer, then the
                                // billboard is switched on.
                                SWDApplication.instance.mastersSystem.mapRoleData = history;

                                SWDApplication.instance.mastersSystem.newsManager.ChangeWear();
                                SWDApplication.instance.mastersSystem.SetMapADTime();
                                SWDApplication.instance.mastersSystem.newsManager.BillboardSwitch(true);
                            }
                        }
                        else
                        {
                            // When the data is unusable, auto mode still plays the ad if
                            // rightNowAD is set, using whatever autoRoleData already held.
                            if (SWDApplication.instance.mastersSystem.isRequestAuto && SWDApplication.instance.mastersSystem.rightNowAD)
                            {
                                AutoMessageSystem.instance.PlayMastersAD();
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 取得公主賽資訊
    /// </summary>
    public static void GetMastersInfo()
    {
        // Sends only the base header; the request carries no extra fields.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_GetMastersInfo;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_GetMastersInfo packet = new JSONPG_CtoM_GetMastersInfo(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the info reply; only Result 0 updates state, and any other value leaves the stored
    /// minimum unchanged.
    /// </summary>
    private void _JSONPG_MtoC_GetMastersInfoResult(System.Object data)
    {
        JSONPG_MtoC_GetMastersInfoResult packetResult = data as JSONPG_MtoC_GetMastersInfoResult;
        packetResult.SetBase(true, 0);

        if (packetResult.Result == 0)
        {
            // Stores the smallest week record ID reported by the server on mastersSystem.
            SWDApplication.instance.mastersSystem.iMinWeeklyScheduleDBFID = packetResult.iMinWeeklyScheduleDBFID;
        }
    }

    /// <summary>
    /// 拉票
    /// </summary>
    public static void MastersCanvassing(int iWeeklyScheduleDBFID, int iMastersCanvassingDBFID)
    {
        //如果公主賽開關關閉 不請求
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_2) == 0)
            return;

        // Like GetMastersHistory, this first checks the feature switch, so it can return early for
        // two reasons without any sign to the caller.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_MastersCanvassing;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_MastersCanvassing packet = new JSONPG_CtoM_MastersCanvassing(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        packet.iMastersCanvassingDBFID = iMastersCanvassingDBFID;
        SWDApplication.instance.mainServerService.send(packet);
    }

    /// <summary>
    /// Handles the canvassing reply; codes other than the three listed are ignored.
    /// </summary>
    private void _JSONPG_MtoC_MastersCanvassingResult(System.Object data)
    {
        JSONPG_MtoC_MastersCanvassingResult packetResult = data as JSONPG_MtoC_MastersCanvassingResult;
        packetResult.SetBase(true, 0);

        switch (packetResult.Result)
        {
            case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                SWDApplication.instance.mastersSystem.ReceiveBuyVote();
                break;
            // This registration-success code gets the same ReceiveBuyVote callback as plain
            // success.
            case ((int)ENUM_ClientPacketResult.ENUM_MastersCanvassingResult_RegistrationSuccess):
                SWDApplication.instance.mastersSystem.ReceiveBuyVote();
                break;
            case ((int)ENUM_ClientPacketResult.ENUM_MastersCanvassingResult_TimeError):
                SWDApplication.instance.mastersSystem.isTimeOut = true;
                break;
        }
    }

    /// <summary>
    /// 我的排名
    /// </summary>
    public static void AskRank(int iWeeklyScheduleDBFID)
    {
        // Sends only the week record ID on top of the base header.
        PacketID PKID = PacketID.ENUM_JSONPG_CtoM_AskRank;

        //檢查是否鎖住封包一段時間
        if (!CheckPacketUnlockTime(PKID))
        {
            return;
        }

        //建立資料
        JSONPG_CtoM_AskRank packet = new JSONPG_CtoM_AskRank(
            (int)PKID,
            SWDApplication.instance.gsScript.GetRID(),
            SWDApplication.instance.gsScript.GetSID(),
            SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );
        packet.iWeeklyScheduleDBFID = iWeeklyScheduleDBFID;
        SWDApplication.instance.mainServerService.send(packet);
    }

    //封包.我的排名結果
    private void _JSONPG_MtoC_AskRankResult(System.Object data)
    {
        // Handles the player's own rank reply by sending the rank and vote count to mastersSystem.
        JSONPG_MtoC_AskRankResult packetResult = data as JSONPG_MtoC_AskRankResult;
        packetResult.SetBase(true, 0);

        switch (packetResult.Result)
        {
            case ((int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success):
                // Rank and votes are passed as received, with no range check in this handler.
                SWDApplication.instance.mastersSystem.ReceiveCheckRank(packetResult.iRank, packetResult.iVotes);
                break;
            // A time error only sets isTimeOut, and codes other than the two listed are ignored.
            case ((int)ENUM_ClientPacketResult.ENUM_AskRankResult_TimeError):
                SWDApplication.instance.mastersSystem.isTimeOut = true;
                break;
        }
    }
}
