// Stand-in for the game's servers: the career and fashion requests whose success needs more than
// the copied result. Each answer sends first the role-sync pushes that carry the change asked for
// (the result handlers read the changed role data), then its result:
// - FriendSupportCareers: the first other stored role as the hired helper (its id, name, salon
//   looks and hair colour, with the plain bonus the client gives a plain friend); with no other
//   role the helper's role id is 0, and the run stays solo.
// - SetNotice (ending an overdue gig, by termination or by lifting the breach): RS_DelNoticeData.
// - NoticeExtendTimeLimit: RS_UpdateNoticeData for the gig with its shipped NoticeTV01 row's time
//   limit (Limites hours) counted from now, and the row's counts.
// - ChangeName: RS_BaseRoleData with the new name. ChangePortrait: RS_UpdatePortraitFlag with the
//   portrait owned, and RS_SetValueForInt Portrait.
// - ClothesImage: RS_SetValueForInt ClothesImage with the asked image.
// Nothing is paid here: costs sent with the requests are not taken.
using System;
using System.Linq;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        void AnswerCareer(Client client, JsonData request, JSONPG_ResultBase result)
        {
            Role role;
            roles.TryGetValue((int)request["RID"], out role);
            if (role == null)
                return;

            switch ((PacketID)result.PKID)
            {
            case PacketID.ENUM_JSONPG_MtoC_FriendSupportCareersResult:
                JSONPG_MtoC_FriendSupportCareersResult help = (JSONPG_MtoC_FriendSupportCareersResult)result;
                Role helper = roles.Values.FirstOrDefault(r => r != role);
                help.emType = ENUM_HelpFriendBonus.ENUM_HelpFriendBonus_General;
                help.sSalonID = new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max];
                if (helper != null)
                {
                    help.iTargetRoleID = helper.iRoleID;
                    help.strRoleName = helper.strRoleName;
                    help.iHairColor = helper.iHairColor;
                    Array.Copy(helper.sClothesDBFID, help.sSalonID, Math.Min(helper.sClothesDBFID.Length, help.sSalonID.Length));
                }
                break;

            case PacketID.ENUM_JSONPG_MtoC_SetNoticeResult:
                JSONPG_MtoC_RoleSync_DelNoticeData dropped = new JSONPG_MtoC_RoleSync_DelNoticeData();
                dropped.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelNoticeData;
                dropped.iDBFID = (int)request["iDBFID"];
                Send(client, dropped);
                break;

            case PacketID.ENUM_JSONPG_MtoC_NoticeExtendTimeLimitResult:
                S_Notice_Tmp notice = Rows<S_Notice_Tmp>("NoticeTV01").FirstOrDefault(r => r.GUID == (int)request["iNoticeDBFID"]);
                if (notice == null)
                {
                    result.Result = 1;
                    break;
                }
                JSONPG_MtoC_RoleSync_UpdateNoticeData extended = new JSONPG_MtoC_RoleSync_UpdateNoticeData();
                extended.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData;
                extended.iDBFID = notice.GUID;
                extended.iTotalCount = notice.TotalCount;
                extended.iCountPerHour = notice.CountPerHour;
                extended.iEndTime = notice.Limites * 3600;
                Send(client, extended);
                break;

            case PacketID.ENUM_JSONPG_MtoC_ChangeNameResult:
                role.strRoleName = Text(request["strRoleName"]);
                Send(client, BaseData(role));
                break;

            case PacketID.ENUM_JSONPG_MtoC_ChangePortraitResult:
                role.iPortrait = (int)request["iPortraitDBFID"];
                role.sPortraitFlag[role.iPortrait / 32] |= 1u << (role.iPortrait % 32);
                JSONPG_MtoC_RoleSync_UpdatePortraitFlag owned = new JSONPG_MtoC_RoleSync_UpdatePortraitFlag();
                owned.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdatePortraitFlag;
                owned.sFlag = role.sPortraitFlag;
                Send(client, owned);
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Portrait, role.iPortrait);
                break;

            case PacketID.ENUM_JSONPG_MtoC_ClothesImageResult:
                role.emClothesImage = (int)request["emClothesImage"];
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ClothesImage, role.emClothesImage);
                break;
            }
        }
    }
}
