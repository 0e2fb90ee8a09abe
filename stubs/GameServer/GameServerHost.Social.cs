// Stand-in for the game's servers, social part: the answers that carry more than the request's own
// fields. Visit gives the visited stored role's looks and room (name, level, title, hair colour,
// wear, salon, room level and its 10 furniture slots; an unknown role answers NoPlayer); Registration
// (masters) answers RegistrationSuccess for a first entry and ChangeSuccess for a changed one and
// pushes the asked registration state; GetTargetAvatarData pushes RS_UpdateTargetAvatarData of the
// asked stored role; JoinStarAgency and LiftStarAgency push the role's agency (the joined one, or 0);
// PreviousMessage (chat) sends again, as SyncMessage, the messages it relayed of that board before
// the oldest one the client holds (all of them when it holds none). VisitTopic gives no reward.
// ExamineSocial removes the friend request (RS_DelApplyData, ApplyCount) and, accepted, pushes the
// asking role as a friend (RS_UpdateSocialData) and the FriendCount; DeleteSocial pushes
// RS_DelFriendData for that role and the FriendCount; an unknown request or friend answers NoPlayer.
// AskFriendship stands for another player's friend request: it stores it and pushes it as an apply
// entry (RS_UpdateSocialData, ApplyCount).
// SearchRoleID (friend search) gives the found stored role's name, level, title and looks (hair
// colour, salon); an unknown role answers NoPlayer. GetMastersHistory gives the asked stored role's
// name, hair colour, salon and wear. RequestClearance and RequestSupport push the role's incident
// (RS_ClearanceEvent or RS_SupportEvent, after its Support row's Type) with the asked roles and the
// time it has left; an incident the role does not keep answers Fail. StartIncident stands for the
// server's own start of an incident: it keeps it with its end and pushes it (Add).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>The chat messages relayed so far, in order.</summary>
        readonly List<JSONPG_CHtoC_SyncMessage> relayedMessages = new List<JSONPG_CHtoC_SyncMessage>();

        /// <summary>A role's friends and the friend requests it has had, as the stand-in keeps them.</summary>
        class SocialRole
        {
            public List<int> friends = new List<int>();
            // Request id (the apply entry's iID): the asking role's id.
            public Dictionary<int, int> applies = new Dictionary<int, int>();
            // Support row id of a started incident: its end.
            public Dictionary<int, DateTime> incidents = new Dictionary<int, DateTime>();
        }

        /// <summary>
        /// Starts an incident of a shipped Support row for the named role, ending in the given
        /// seconds, as the server's own start of one would, and pushes it; false when the role or
        /// the row is not there.
        /// </summary>
        public bool StartIncident(string roleName, int supportID, int seconds)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                if (role == null || !Rows<S_Support_Tmp>("Support").Any(r => r.GUID == supportID))
                    return false;
                role.social.incidents[supportID] = DateTime.Now.AddSeconds(seconds);
                foreach (Client client in clients.Where(c => c.service == "main"))
                    SendIncident(client, role, supportID, null);
                return true;
            }
        }

        /// <summary>
        /// A kept incident of the role as its push, RS_ClearanceEvent or RS_SupportEvent after the
        /// Support row's Type, with the time left and the asked roles (null: just started, an Add
        /// with nobody asked); nobody has answered. False when the role keeps no such incident.
        /// </summary>
        bool SendIncident(Client client, Role role, int supportID, int[] asked)
        {
            DateTime end;
            if (role == null || !role.social.incidents.TryGetValue(supportID, out end))
                return false;
            int left = (int)(end - DateTime.Now).TotalSeconds;
            int[] answered = new int[(int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max];
            if (Rows<S_Support_Tmp>("Support").First(r => r.GUID == supportID).Type == ENUM_SupportType.ENUM_SupportType_Clearance)
                Send(client, new JSONPG_MtoC_RoleSync_ClearanceEvent { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearanceEvent, emSyncType = asked == null ? ENUM_SyncClearanceEventType.ENUM_SyncClearanceEventType_Add : ENUM_SyncClearanceEventType.ENUM_SyncClearanceEventType_Sync, iDBFID = supportID, sSendRoleID = asked ?? answered, sReceiveRoleID = answered, tEndTime = left });
            else
                Send(client, new JSONPG_MtoC_RoleSync_SupportEvent { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SupportEvent, emSyncType = asked == null ? ENUM_SyncSupportEventType.ENUM_SyncSupportEventType_Add : ENUM_SyncSupportEventType.ENUM_SyncSupportEventType_Sync, iDBFID = supportID, sSendRoleID = asked ?? answered, sReceiveRoleID = answered, tEndTime = left });
            return true;
        }

        /// <summary>
        /// Stores a friend request from one stored role to the named role, as that player's asking
        /// would, and pushes it as an apply entry; false when either role is not stored.
        /// </summary>
        public bool AskFriendship(int roleID, string targetName)
        {
            lock (sync)
            {
                Role asker;
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == targetName);
                if (role == null || !roles.TryGetValue(roleID, out asker))
                    return false;
                int id = nextID++;
                role.social.applies[id] = roleID;
                foreach (Client client in clients.Where(c => c.service == "main"))
                {
                    Send(client, SocialData(id, ENUM_SocialState.ENUM_SocialState_Apply, asker));
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ApplyCount, role.social.applies.Count);
                }
                return true;
            }
        }

        /// <summary>A friend or apply entry for another stored role: its name, level, title and looks.</summary>
        static JSONPG_MtoC_RoleSync_UpdateSocialData SocialData(int id, ENUM_SocialState state, Role target)
        {
            JSONPG_MtoC_RoleSync_UpdateSocialData data = new JSONPG_MtoC_RoleSync_UpdateSocialData();
            data.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSocialData;
            data.iID = id;
            data.emSocialState = state;
            data.iTargetRoleID = target.iRoleID;
            data.strRoleName = target.strRoleName;
            data.iLevel = target.iLevel;
            data.iTitle = target.iTitle;
            data.iHairColor = target.iHairColor;
            data.sSalonID = target.sSalonID;
            return data;
        }

        /// <summary>
        /// Fills the social answers from the stored roles and sends the pushes that carry the change
        /// asked for, ahead of the answer itself.
        /// </summary>
        void AnswerSocial(Client client, JsonData request, JSONPG_ResultBase result)
        {
            Role target;
            Role role;
            roles.TryGetValue(request.ContainsKey("RID") ? (int)request["RID"] : 0, out role);
            switch (result)
            {
            case JSONPG_MtoC_ExamineSocialResult examine:
                int id = (int)request["iID"], asker;
                if (role == null || !role.social.applies.TryGetValue(id, out asker))
                {
                    examine.Result = (int)ENUM_ClientPacketResult.ENUM_ExamineSocialResult_NoPlayer;
                    break;
                }
                role.social.applies.Remove(id);
                Send(client, new JSONPG_MtoC_RoleSync_DelApplyData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelApplyData, emSocialState = ENUM_SocialState.ENUM_SocialState_Apply, iID = id });
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ApplyCount, role.social.applies.Count);
                if (examine.emType != ENUM_ExamineSocialType.ENUM_ExamineSocialType_Yes || !roles.TryGetValue(asker, out target))
                    break;
                role.social.friends.Add(asker);
                Send(client, SocialData(id, ENUM_SocialState.ENUM_SocialState_Friend, target));
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FriendCount, role.social.friends.Count);
                break;

            case JSONPG_MtoC_DeleteSocialResult delete:
                int friend = (int)request["iTargetRoleID"];
                if (role == null || !role.social.friends.Remove(friend))
                {
                    delete.Result = (int)ENUM_ClientPacketResult.ENUM_DeleteSocialResult_NoPlayer;
                    break;
                }
                Send(client, new JSONPG_MtoC_RoleSync_DelFriendData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelFriendData, emSocialState = ENUM_SocialState.ENUM_SocialState_Friend, iTargetRoleID = friend });
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FriendCount, role.social.friends.Count);
                break;

            case JSONPG_MtoC_SearchRoleIDResult search:
                if (!roles.TryGetValue(search.iTargetRoleID, out target))
                {
                    search.Result = (int)ENUM_ClientPacketResult.ENUM_SearchRoleIDResult_NoPlayer;
                    break;
                }
                search.strRoleName = target.strRoleName;
                search.iLevel = target.iLevel;
                search.iTitle = target.iTitle;
                search.iHairColor = target.iHairColor;
                search.sSalonID = target.sSalonID;
                break;

            case JSONPG_MtoC_RequestClearanceResult clearance:
                if (!SendIncident(client, role, (int)request["iDBFID"], JsonMapper.ToObject<int[]>(request["sTargetRoleID"].ToJson())))
                    clearance.Result = (int)ENUM_ClientPacketResult.ENUM_RequestClearanceResult_Fail;
                break;

            case JSONPG_MtoC_RequestSupportResult support:
                if (!SendIncident(client, role, (int)request["iDBFID"], JsonMapper.ToObject<int[]>(request["sTargetRoleID"].ToJson())))
                    support.Result = (int)ENUM_ClientPacketResult.ENUM_RequestSupportResult_Fail;
                break;

            case JSONPG_MtoC_GetMastersHistoryResult history:
                if (!roles.TryGetValue(history.iRoleID, out target))
                    break;
                history.strRoleName = target.strRoleName;
                history.iHairColor = target.iHairColor;
                history.sSalonID = target.sSalonID;
                history.sWearID = target.sWearID;
                break;

            case JSONPG_MtoC_VisitResult visit:
                if (!roles.TryGetValue(visit.iTargetRoleID, out target))
                {
                    visit.Result = (int)ENUM_ClientPacketResult.ENUM_VisitResult_NoPlayer;
                    break;
                }
                visit.strRoleName = target.strRoleName;
                visit.iLevel = target.iLevel;
                visit.iTitle = target.iTitle;
                visit.iHairColor = target.iHairColor;
                visit.sWearID = target.sWearID;
                visit.sSalonID = target.sSalonID;
                visit.iRoomLevel = target.iRoomLevel;
                visit.sFurnitureData = target.sFurnitureData;
                break;

            case JSONPG_MtoC_VisitTopicResult topic:
                topic.emRewardType = ENUM_FriendVisitRewardType.ENUM_FriendVisitRewardType_None;
                break;

            case JSONPG_MtoC_RegistrationResult registration:
                ENUM_MastersRegistrationState state = (ENUM_MastersRegistrationState)(int)request["emState"];
                registration.Result = (int)(state == ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_Change
                    ? ENUM_ClientPacketResult.ENUM_RegistrationResult_ChangeSuccess : ENUM_ClientPacketResult.ENUM_RegistrationResult_RegistrationSuccess);
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MastersState, (int)state);
                break;

            case JSONPG_MtoC_GetTargetAvatarDataResult avatar:
                if (!roles.TryGetValue(avatar.iRoleID, out target))
                    break;
                JSONPG_MtoC_RoleSync_UpdateTargetAvatarData looks = new JSONPG_MtoC_RoleSync_UpdateTargetAvatarData();
                looks.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateTargetAvatarData;
                looks.iRoleID = target.iRoleID;
                looks.iHairColor = target.iHairColor;
                looks.sSalonID = target.sSalonID;
                looks.sWearID = target.sWearID;
                Send(client, looks);
                break;

            case JSONPG_MtoC_JoinStarAgencyResult join:
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_StarAgency, (int)request["iDBFID"]);
                break;

            case JSONPG_MtoC_LiftStarAgencyResult lift:
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_StarAgency, 0);
                break;

            case JSONPG_CHtoC_PreviousMessageResult previous:
                ENUM_MessageBoardMsg board = (ENUM_MessageBoardMsg)(int)request["emMsgType"];
                long oldest;
                if (!long.TryParse(Text(request["ui64OldestID"]), out oldest) || oldest <= 0)
                    oldest = long.MaxValue;
                foreach (JSONPG_CHtoC_SyncMessage message in relayedMessages)
                    if (message.emMsgType == board && long.Parse(message.ui64ID) < oldest
                        && (board == ENUM_MessageBoardMsg.ENUM_MessageBoardMsg_World || message.iTargetID == (int)request["iTargetID"]))
                        Send(client, message);
                break;
            }
        }
    }
}
