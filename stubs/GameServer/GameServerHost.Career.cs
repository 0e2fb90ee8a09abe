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
using System.IO;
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
                JsonData notice = Row("NoticeTV01", (int)request["iNoticeDBFID"]);
                if (notice == null)
                {
                    result.Result = 1;
                    break;
                }
                JSONPG_MtoC_RoleSync_UpdateNoticeData extended = new JSONPG_MtoC_RoleSync_UpdateNoticeData();
                extended.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData;
                extended.iDBFID = (int)notice["GUID"];
                extended.iTotalCount = (int)notice["TotalCount"];
                extended.iCountPerHour = (int)notice["CountPerHour"];
                extended.iEndTime = (int)notice["Limites"] * 3600;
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
                Send(client, Value(ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Portrait, role.iPortrait));
                break;

            case PacketID.ENUM_JSONPG_MtoC_ClothesImageResult:
                role.emClothesImage = (int)request["emClothesImage"];
                Send(client, Value(ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ClothesImage, role.emClothesImage));
                break;
            }
        }

        static JSONPG_MtoC_RoleSync_SetValueForInt Value(ENUM_SetRoleValueType_int type, int value)
        {
            JSONPG_MtoC_RoleSync_SetValueForInt push = new JSONPG_MtoC_RoleSync_SetValueForInt();
            push.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForInt;
            push.emType = type;
            push.iValue = value;
            return push;
        }

        /// <summary>The stored role's base data as the login sends it, with the portrait and clothes image it holds.</summary>
        static JSONPG_MtoC_RoleSync_BaseRoleData BaseData(Role role)
        {
            JSONPG_MtoC_RoleSync_BaseRoleData data = new JSONPG_MtoC_RoleSync_BaseRoleData();
            data.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_BaseRoleData;
            data.strAccountID = role.strAccountID;
            data.strRoleName = role.strRoleName;
            data.iRolePassword = role.iRolePassword;
            data.strBabyName = string.Empty;
            data.strNickName = string.Empty;
            data.iBirthdayM = role.iBirthdayM;
            data.iBirthdayD = role.iBirthdayD;
            data.emBloodType = (ENUM_BloodType)role.emBloodType;
            data.iHairColor = role.iHairColor;
            data.iLevel = 1;
            data.sAbility = new int[15];
            data.sGifts = new int[8];
            data.sSavvy = new int[5];
            data.sExp = new int[5];
            data.sQuestDailyCount = new int[20];
            data.iPortrait = role.iPortrait;
            data.sPortraitFlag = role.sPortraitFlag;
            data.emClothesImage = (ENUM_ClothesImage)role.emClothesImage;
            return data;
        }

        /// <summary>The shipped row of that GUID in a data table (StreamingAssets/ServerData/DBF/&lt;table&gt;.dbfs), or null.</summary>
        static JsonData Row(string table, int guid)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "StreamingAssets", "ServerData", "DBF", table + ".dbfs");
                if (File.Exists(path))
                    return File.ReadAllLines(path).Where(line => line.Trim().Length > 0).Select(line => JsonMapper.ToObject(line))
                        .FirstOrDefault(row => (int)row["GUID"] == guid);
            }
            return null;
        }
    }
}
