// Stand-in for the game's servers, social part: the answers that carry more than the request's own
// fields. Visit gives the visited stored role's looks and room (name, level, title, hair colour,
// wear, salon, room level and its 10 furniture slots; an unknown role answers NoPlayer); Registration
// (masters) answers RegistrationSuccess for a first entry and ChangeSuccess for a changed one and
// pushes the asked registration state; GetTargetAvatarData pushes RS_UpdateTargetAvatarData of the
// asked stored role; JoinStarAgency and LiftStarAgency push the role's agency (the joined one, or 0);
// PreviousMessage (chat) sends again, as SyncMessage, the messages it relayed of that board before
// the oldest one the client holds (all of them when it holds none). VisitTopic gives no reward.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>The chat messages relayed so far, in order.</summary>
        readonly List<JSONPG_CHtoC_SyncMessage> relayedMessages = new List<JSONPG_CHtoC_SyncMessage>();

        /// <summary>
        /// Fills the social answers from the stored roles and sends the pushes that carry the change
        /// asked for, ahead of the answer itself.
        /// </summary>
        void AnswerSocial(Client client, JsonData request, JSONPG_ResultBase result)
        {
            Role target;
            switch (result)
            {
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
