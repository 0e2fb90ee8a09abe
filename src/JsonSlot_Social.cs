/*
 * Client-side handler for the friend and visit features: static methods build request packets and
 * send them to the main server, and instance callbacks registered in initServerHandler receive the
 * matching result packets and pass the data on to UI managers and game systems. Every sender takes
 * the same steps: check BaseHandler.CheckPacketUnlockTime, build the packet from its packet ID,
 * GetRID, GetSID and the player's timestamp, fill its fields, and send it through
 * mainServerService. Each callback casts its object argument to the result type registered for its
 * packet ID, then branches on Result. The two static flags, IsActiveSocialPacket and
 * IsRefreshSocialUI, are the state the senders and callbacks share with the rest of the client.
 */
using UnityEngine;

public class JsonSlot_Social : BaseHandler
{
    /// <summary>
    /// Takes no state of its own; both arguments are passed straight to BaseHandler.
    /// </summary>
    public JsonSlot_Social(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType) { }

    /// <summary>
    /// Set by SearchRoleID when a search is sent. Cleared when the search fails, when it succeeds
    /// with the skip-search switch on, and on every apply-for-social reply.
    /// </summary>
    static public bool IsActiveSocialPacket = false;
    /// <summary>
    /// Raised by the delete, examine and visit-reward callbacks; no member of this class sets it
    /// back to false.
    /// </summary>
    static public bool IsRefreshSocialUI;

    /// <summary>
    /// Registers the ten request IDs this class sends and the eleven result IDs it handles. The
    /// type given with each listener is the type its callback casts the data argument to, so the
    /// pair must be changed together.
    /// </summary>
    protected override void initServerHandler()
    {
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SearchRoleID,0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ApplyForSocial,0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_DeleteSocial, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ExamineSocial, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_Visit, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_VisitTopic, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ComeToVisitReward, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_ViewingTargetAwards, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_GetRecommendList, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SocialShareReward, 0);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SearchRoleIDResult, typeof(JSONPG_MtoC_SearchRoleIDResult), _JSONPG_MtoC_SearchRoleIDResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ApplyForSocialResult, typeof(JSONPG_MtoC_ApplyForSocialResult), _JSONPG_MtoC_ApplyForSocialResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_DeleteSocialResult, typeof(JSONPG_MtoC_DeleteSocialResult), _JSONPG_MtoC_DeleteSocialResult);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ExamineSocialResult, typeof(JSONPG_MtoC_ExamineSocialResult), _JSONPG_MtoC_ExamineSocialResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_VisitResult, typeof(JSONPG_MtoC_VisitResult), _JSONPG_MtoC_VisitResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_VisitTopicResult, typeof(JSONPG_MtoC_VisitTopicResult), _JSONPG_MtoC_VisitTopicResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ComeToVisitRewardResult, typeof(JSONPG_MtoC_ComeToVisitRewardResult), _JSONPG_MtoC_ComeToVisitRewardResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_ViewingTargetAwardsResult, typeof(JSONPG_MtoC_ViewingTargetAwardsResult), _JSONPG_MtoC_ViewingTargetAwardsResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_GetRecommendListResult, typeof(JSONPG_MtoC_GetRecommendListResult), _JSONPG_MtoC_GetRecommendListResult);
        // FriendRecommendData has no sender of its own in this class; each such packet carries one
        // recommended player and is handled on its own.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_FriendRecommendData, typeof(JSONPG_MtoC_FriendRecommendData), _JSONPG_MtoC_FriendRecommendData);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SocialShareRewardResult, typeof(JSONPG_MtoC_SocialShareRewardResult), _JSONPG_MtoC_SocialShareRewardResult);
    }

    /// <summary>
    /// Starts the add-friend flow by looking up a role ID. The reply goes to
    /// _JSONPG_MtoC_SearchRoleIDResult, which either applies for friendship at once or hands the
    /// found player to Friend_AddManager, depending on a function switch.
    /// </summary>
    static public void SearchRoleID(int iTargetRoleID, int iGameDbIdentity)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_SearchRoleID;
        // When the unlock check fails the method returns without sending and without setting
        // IsActiveSocialPacket.
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_SearchRoleID SearchRoleIDPacket = new JSONPG_CtoM_SearchRoleID((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SearchRoleIDPacket.iTargetRoleID = iTargetRoleID;

        SWDApplication.instance.mainServerService.send(SearchRoleIDPacket);

        SWDApplication.UniWarningDebug("SearchRoleID : " + iTargetRoleID);
        IsActiveSocialPacket = true;
    }

    void _JSONPG_MtoC_SearchRoleIDResult(object data)
    {
        JSONPG_MtoC_SearchRoleIDResult RecvPacket = data as JSONPG_MtoC_SearchRoleIDResult;
        RecvPacket.SetBase(true, 0);

        // Result 0 means the role was found; any other value is treated as no such player and only
        // clears the flag.
        if (RecvPacket.Result == 0)
        {
            // The copied profile feeds both branches below: its iFriendFull drives the apply step,
            // and the whole struct goes to Friend_AddManager when the search is not skipped.
            S_SocialData SearchData = new S_SocialData();
            {
                SearchData.iTargetRoleID = RecvPacket.iTargetRoleID;
                SearchData.strRoleName = RecvPacket.strRoleName;
                SearchData.iServerDBFID = RecvPacket.iServerDBFID;
                SearchData.iLevel = RecvPacket.iLevel;
                SearchData.iTitle = RecvPacket.iTitle;
                SearchData.iLastLoginYearDay = RecvPacket.iLastLoginYearDay;
                SearchData.iFriendFull = RecvPacket.iFriendFull;
                SearchData.iHairColor = RecvPacket.iHairColor;
                SearchData.sSalonID = RecvPacket.sSalonID;
            }
            Debug.LogWarning("ENUM_SearchRoleIDResult_Success");
            
            // Switch value 0 applies for friendship straight away; any other value passes the
            // found player to Friend_AddManager and ends the request.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_SkipFriendSearch) == 0)
            {
                // Example: iFriendFull 1 becomes true, so ApplyForSocial shows system sentence
                // 1084 and sends nothing; iFriendFull 0 with the player's own list full shows
                // sentence 1085 instead.
                ApplyForSocial(RecvPacket.iTargetRoleID, (SearchData.iFriendFull == 0) ? false : true);
            }
            else
            {
                Friend_AddManager.instance.OnSearchSuccess(SearchData);
                IsActiveSocialPacket = false;
            }


        }
        else
        {
            Debug.LogWarning("ENUM_ApplyForSocialResult_NoPlayer");
            IsActiveSocialPacket = false;
        }
    }

    /// <summary>
    /// Checks both friend lists before any network traffic: the target's fullness comes from the
    /// caller, the player's own from roleSystem.CheckFriendFull, and either one ends the call with
    /// a confirm window. It is public, so it can also be called with a known role ID without a
    /// search.
    /// </summary>
    static public void ApplyForSocial(int iTargetRoleID, bool bTargetFriendFull)
    {
        if (bTargetFriendFull)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1084));
            return;
        }

        if (SWDApplication.instance.roleSystem.CheckFriendFull())
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1085));
            return;
        }

        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_ApplyForSocial;
        // The unlock check comes after both full checks, so a full list still shows its message
        // while this packet is locked.
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_ApplyForSocial SendPacket = new JSONPG_CtoM_ApplyForSocial((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.iTargetRoleID = iTargetRoleID;
        SWDApplication.UniWarningDebug("Apply Role ID : " + iTargetRoleID);
        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_ApplyForSocialResult(object data)
    {
        JSONPG_MtoC_ApplyForSocialResult RecvPacket = data as JSONPG_MtoC_ApplyForSocialResult;
        RecvPacket.SetBase(true, 0);

        // Result 0 and ENUM_ApplyForSocialResult_Apply are both treated as success; VisitManager
        // is null-checked before it is told.
        if (RecvPacket.Result == 0 || RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ApplyForSocialResult_Apply)
        {
            SWDApplication.UniWarningDebug("Apply Friend Success");
            if (VisitManager.instance != null)
            {
                VisitManager.instance.OnAddFriendSuccess();
            }
        }

        // Friend_AddManager is told the invite finished whatever the Result was, and
        // IsActiveSocialPacket is cleared on every reply.
        if (Friend_AddManager.instance != null)
        {
            Friend_AddManager.instance.OnInviteSuccess();
        }
        IsActiveSocialPacket = false;
    }

    static public void DeleteSocial(int iTargetRoleID)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_DeleteSocial;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_DeleteSocial DeleteSocialPacket = new JSONPG_CtoM_DeleteSocial((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        DeleteSocialPacket.iTargetRoleID = iTargetRoleID;
        SWDApplication.instance.mainServerService.send(DeleteSocialPacket);
    }

    void _JSONPG_MtoC_DeleteSocialResult(object data)
    {
        JSONPG_MtoC_DeleteSocialResult RecvPacket = data as JSONPG_MtoC_DeleteSocialResult;
        RecvPacket.SetBase(true, 0);

        // ENUM_DeleteSocialResult_NoPlayer is handled like success, so the list is refreshed
        // either way; any other Result leaves the flag untouched.
        if (RecvPacket.Result == 0 || RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_DeleteSocialResult_NoPlayer) 
        {
            IsRefreshSocialUI = true;
        }
    }

    /// <summary>
    /// Answers a pending friend request; emType chooses accept or reject, and the callback reads
    /// emType from the reply to pick which confirm window to show.
    /// </summary>
    static public void ExamineSocial(int iID, ENUM_ExamineSocialType emType)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_ExamineSocial;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_ExamineSocial SendPacket = new JSONPG_CtoM_ExamineSocial((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.iID = iID;
        SendPacket.emType = emType;
        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_ExamineSocialResult(object data)
    {
        JSONPG_MtoC_ExamineSocialResult RecvPacket = data as JSONPG_MtoC_ExamineSocialResult;
        RecvPacket.SetBase(true, 0);

        // The refresh flag is raised before Result is checked, so the social UI refreshes even
        // when the answer failed.
        IsRefreshSocialUI = true;

        // Only a success shows a window, and an emType other than Yes or No shows nothing.
        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            if (RecvPacket.emType == ENUM_ExamineSocialType.ENUM_ExamineSocialType_Yes) // 同意
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Social_AddSuccess);
                SWDApplication.UniWarningDebug(" 已成功加入好友");
            }
            else if (RecvPacket.emType == ENUM_ExamineSocialType.ENUM_ExamineSocialType_No) // 拒絕
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Social_RejcetSuccess);
                SWDApplication.UniWarningDebug(" 已拒絕加入好友");
            }
        }
    }

    /// <summary>
    /// Requests another player's room data; emType names the feature asking, and the reply is
    /// routed by the type it carries in _JSONPG_MtoC_VisitResult. iPeriod is copied into the packet
    /// unchanged.
    /// </summary>
    static public void Visit(ENUM_VisitType emType, int iTargetRoleID, int iPeriod)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_Visit;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_Visit SendPacket = new JSONPG_CtoM_Visit((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.emType = emType;
        SendPacket.iTargetRoleID = iTargetRoleID;
        SendPacket.iPeriod = iPeriod;
        SWDApplication.instance.mainServerService.send(SendPacket);
    }


    void _JSONPG_MtoC_VisitResult(object data)
    {
        JSONPG_MtoC_VisitResult RecvPacket = data as JSONPG_MtoC_VisitResult;
        RecvPacket.SetBase(true, 0);

        if (RecvPacket.Result == 0)
        {
            // Leaderboard visits reset the player's default wear data with ENUM_CLothesImage_None
            // before the data is routed; no other visit type does this.
            if (RecvPacket.emType == ENUM_VisitType.ENUM_VisitType_Leaderboard)
            {
                SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
            }
            // One S_VisitData is built for every visit type; iFriendFull becomes bFriendFull, 0
            // giving false and any other value true.
            S_VisitData visitData = new S_VisitData();
            visitData.visitType = RecvPacket.emType;
            visitData.iTargetRoleID = RecvPacket.iTargetRoleID;
            visitData.sWearID = RecvPacket.sWearID;
            visitData.bFriendFull = (RecvPacket.iFriendFull == 0) ? false : true;
            visitData.iHairColor = RecvPacket.iHairColor;
            visitData.sSalonID = RecvPacket.sSalonID;
            visitData.iRoomLevel = RecvPacket.iRoomLevel;
            visitData.strRoleName = RecvPacket.strRoleName;
            visitData.iLevel = RecvPacket.iLevel;
            visitData.iTitle = RecvPacket.iTitle;
            visitData.sFurnitureData = RecvPacket.sFurnitureData;
            // Each visit type goes to exactly one receiver; a type not listed here is dropped
            // without a log.
            switch (RecvPacket.emType)
            {
                case ENUM_VisitType.ENUM_VisitType_Friend:
                    {
                        SWDApplication.instance.roomSystem.OnReceiveFriendRoomData(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_CompetitionRealTime:
                    {
                        SWDApplication.instance.mastersSystem.ReceiveGetUserRoomData(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_HistoryRealTime:
                    {
                        SWDApplication.instance.mastersSystem.ReceiveGetWinnerRoomData(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_AppearPlayer:
                    {
                        SWDApplication.instance.exploreSystem.OnVisitSuccess(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_Leaderboard:
                    {
                        SWDApplication.instance.leaderboardSystem.VisitTargetRoom(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_Support:
                    {
                        SWDApplication.instance.incidentSystem.incidentMager.solveTable.OnReceiveFriendData(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_Grow:
                    {
                        // Only the Grow receiver is null-checked here; when
                        // ActivityGrowSystem.instance is null the visit data is dropped.
                        if(ActivityGrowSystem.instance != null)
                            ActivityGrowSystem.instance.VisitRankRoom(visitData);
                    }
                    break;
                case ENUM_VisitType.ENUM_VisitType_StarAgency:
                    {
                        SWDApplication.instance.starAgencySystem.VisitRankRoom(visitData);
                    }
                    break;
            }
        }
        else
        {
            Debug.LogWarning("Warning : 要求拜訪結果失敗!");
        }
    }

    /// <summary>
    /// Sends the player's answer to a visit question about the target role; the callback passes the
    /// outcome to VisitManager.OnQuitionResult.
    /// </summary>
    static public void VisitTopic(int iTargetRoleID, ENUM_FriendVisitRewardAnswer emAnswer)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_VisitTopic;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_VisitTopic SendPacket = new JSONPG_CtoM_VisitTopic((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.iTargetRoleID = iTargetRoleID;
        SendPacket.emAnswer = emAnswer;
        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_VisitTopicResult(object data)
    {
        JSONPG_MtoC_VisitTopicResult RecvPacket = data as JSONPG_MtoC_VisitTopicResult;
        RecvPacket.SetBase(true, 0);

        // Every handled result reports iAddWit, but only success also passes the reward type and
        // value. OverCount and Fail both send ENUM_FriendVisitRewardType_None with value 0, and
        // any other Result is ignored.
        switch ((ENUM_ClientPacketResult)RecvPacket.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                {
                    VisitManager.instance.OnQuitionResult(RecvPacket.emRewardType, RecvPacket.iRewardValue, RecvPacket.iAddWit);
                    break;
                }
            case ENUM_ClientPacketResult.ENUM_VisitTopicResult_OverCount:
                {
                    VisitManager.instance.OnQuitionResult(ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_None, 0, RecvPacket.iAddWit);
                    break;
                }
            case ENUM_ClientPacketResult.ENUM_VisitTopicResult_Fail:
                {
                    VisitManager.instance.OnQuitionResult(ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_None, 0, RecvPacket.iAddWit);
                    break;
                }
        }
    }

    /// <summary>
    /// Claims the reward identified by iID; on success the reply's target role and iAddVisit amount
    /// are shown in a visit message.
    /// </summary>
    static public void ComeToVisitReward(int iID)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_ComeToVisitReward;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_ComeToVisitReward SendPacket = new JSONPG_CtoM_ComeToVisitReward((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.iID = iID;

        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_ComeToVisitRewardResult(object data)
    {
        JSONPG_MtoC_ComeToVisitRewardResult RecvPacket = data as JSONPG_MtoC_ComeToVisitRewardResult;
        RecvPacket.SetBase(true, 0);

        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            IsRefreshSocialUI = true;

            SWDApplication.UniWarningDebug(" 成功領取人氣 : " + RecvPacket.iAddVisit + "!");
            // Example: a reply with iAddVisit 5 logs the amount 5 and passes the same 5, with the
            // reply's iTargetRoleID, to OpenVisitMessage as a VisitFriend message.
            Friend_SetupFriendList.instanceApplyFriend.OpenVisitMessage(Friend_SetupFriendList.EExecuteMessageType.VisitFriend, RecvPacket.iTargetRoleID, RecvPacket.iAddVisit);
        }
    }

    static public void ViewingTargetAwards(int iTargetRoleID)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_ViewingTargetAwards;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_ViewingTargetAwards SendPacket = new JSONPG_CtoM_ViewingTargetAwards((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.iTargetRoleID = iTargetRoleID;

        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_ViewingTargetAwardsResult(object data)
    {
        JSONPG_MtoC_ViewingTargetAwardsResult RecvPacket = data as JSONPG_MtoC_ViewingTargetAwardsResult;
        RecvPacket.SetBase(true, 0);

        // On success VisitManager shows the target's awards if it exists; this callback reads no
        // award data from the reply.
        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            if (VisitManager.instance != null)
            {
                VisitManager.instance.ShowTargetAwards();
            }

        }
    }

    // 交友推薦

    static public void GetRecommendList()
    {
        // Asks for friend recommendations; each recommended player arrives as a separate
        // FriendRecommendData packet, and a successful list result calls
        // Friend_AddManager.OnGetListSuccess.
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_GetRecommendList;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_GetRecommendList SendPacket = new JSONPG_CtoM_GetRecommendList((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());

        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_GetRecommendListResult(object data)
    {
        JSONPG_MtoC_GetRecommendListResult RecvPacket = data as JSONPG_MtoC_GetRecommendListResult;
        RecvPacket.SetBase(true, 0);

        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            // Friend_AddManager.instance is used here without a null check, unlike VisitManager in
            // the other callbacks.
            Friend_AddManager.instance.OnGetListSuccess();
        }
    }

    void _JSONPG_MtoC_FriendRecommendData(object data)
    {
        JSONPG_MtoC_FriendRecommendData RecvPacket = data as JSONPG_MtoC_FriendRecommendData;
        RecvPacket.SetBase(true, 0);

        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            // Builds the same S_SocialData shape as the search callback, so search hits and
            // recommendations reach Friend_AddManager as one type; packets whose Result is not
            // success are dropped.
            S_SocialData RecommendData = new S_SocialData();
            {
                RecommendData.iTargetRoleID = RecvPacket.iTargetRoleID;
                RecommendData.strRoleName = RecvPacket.strRoleName;
                RecommendData.iServerDBFID = RecvPacket.iServerDBFID;
                RecommendData.iLevel = RecvPacket.iLevel;
                RecommendData.iTitle = RecvPacket.iTitle;
                RecommendData.iLastLoginYearDay = RecvPacket.iLastLoginYearDay;
                RecommendData.iFriendFull = RecvPacket.iFriendFull;
                RecommendData.iHairColor = RecvPacket.iHairColor;
                RecommendData.sSalonID = RecvPacket.sSalonID;
            }
            Friend_AddManager.instance.OnGetOnce(RecommendData);
        }
    }

    /// <summary>
    /// Reports a share of the given ENUM_SocialType; the callback only logs on success and changes
    /// no client state.
    /// </summary>
    static public void SocialShareReward(ENUM_SocialType type)
    {
        PacketID emPKID = PacketID.ENUM_JSONPG_CtoM_SocialShareReward;
        if (BaseHandler.CheckPacketUnlockTime(emPKID) == false) return;

        JSONPG_CtoM_SocialShareReward SendPacket = new JSONPG_CtoM_SocialShareReward((int)emPKID, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SendPacket.emType = type;
        SWDApplication.instance.mainServerService.send(SendPacket);
    }

    void _JSONPG_MtoC_SocialShareRewardResult(object data)
    {
        JSONPG_MtoC_SocialShareRewardResult RecvPacket = data as JSONPG_MtoC_SocialShareRewardResult;
        RecvPacket.SetBase(true, 0);

        if (RecvPacket.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            Debug.Log("SocialShareRewardResult Success");
        }
    }
}
