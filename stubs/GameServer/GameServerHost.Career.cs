// Stand-in for the game's servers: the career and fashion requests whose success needs more than
// the copied result. Each answer sends first the role-sync pushes that carry the change asked for
// (the result handlers read the changed role data), then its result:
// - FriendSupportCareers: the first other stored role as the hired helper (its id, name, salon
//   looks and hair colour, with the plain bonus the client gives a plain friend); with no other
//   role the helper's role id is 0, and the run stays solo.
// - TakeNotice and NoticeExtendTimeLimit: RS_UpdateNoticeData for the gig with its shipped
//   NoticeTV01 row's time limit (Limites hours) counted from now, and the row's counts. A free
//   take (ENUM_TakeNoticeType_Free) counts one more of the role's takes and pushes
//   RS_SetValueForInt TakeNoticeCount; the login's base data carries the count.
// - SetNotice (ending an overdue gig, by termination or by lifting the breach): RS_DelNoticeData.
// - Gift: RS_UpdateFavorabilityData with the NPC's stored favorability raised by each given item's
//   shipped Item row FavorabilityValue times its count, capped at the NpcData row's
//   MaxFavorability; sAddValue holds each slot's raise (-1 for an empty slot).
// - ChangeName: RS_BaseRoleData with the new name. ChangePortrait: RS_UpdatePortraitFlag with the
//   portrait owned, and RS_SetValueForInt Portrait.
// - ClothesImage: RS_SetValueForInt ClothesImage with the asked image.
// - Wear: kept as the role's wear; a wear loaded from (or saved to) a storage slot (iSlot > 0)
//   keeps that slot as the role's worn one of its kind and pushes RS_SetValueForInt WearSlot or
//   OutfitSlot (the login's base data carries both). ClothesStorage: RS_UpdateClothesStorage of
//   the asked slot with the role's last Wear and the slot's kept name (StorageName keeps it).
//   StorageUnlock: RS_SetValueForInt WearStorageUnlock or OutfitStorageUnlock with the role's
//   unlock count one higher, and WearStorageUse or OutfitStorageUse with its usable slots one more
//   (a new role can use one slot of each; the login sends the counts and every slot up to the
//   role's caps).
// - SuitReward and FurnitureSuitReward: RS_UpdateSuitRewardFlag or RS_FurnitureSuitRewardFlag with
//   the role's flags and the shipped Suit or FurnitureSuit row's Flag bit.
// - Salon: RS_UpdateSalonData for each bought style, kept as the role's looks with the hair colour.
// - ChangeFurniture: the sent layout kept as the role's room, and RS_FurnitureData with it (the
//   login sends it too).
// - ChangeTitle: the role's title levels, kept with the asked level at emSavvyType, as sSavvyTitle;
//   a switch (iChaangeTitle 1) keeps the title as the role's worn one and pushes RS_SetValueForInt
//   Title. A new role wears the Acting group's Level_0 title of the shipped ArtistTitleGroup row.
// - AchievementReward: RS_UpdateAchievementData of the role's achievement of that type with its
//   state Received; a type the role holds no achievement of answers Condition. Accomplish stands
//   for the server's own counting: it keeps a shipped Achievement row as the role's accomplished
//   achievement of the row's Type with the given count, and pushes it. The login sends the kept
//   achievements; a role with no rank yet holds the first shipped Achievement row of Type 0 (rank
//   D) in progress, with no points.
// The login sends the role's arena data (RS_UpdateBattleData): the first shipped Battle row's zone,
// no rank, no battles used yet.
// Nothing is paid here: costs sent with the requests are not taken.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>What a role has done in career and fashion that the stand-in keeps.</summary>
        class CareerRole
        {
            public int[] savvyTitle = new int[(int)ENUM_SavvyType.ENUM_SavvyType_Max];
            // The free gig takes the role has made.
            public int takeNoticeCount;
            public Dictionary<ENUM_AchievementType, JSONPG_MtoC_RoleSync_UpdateAchievementData> achievements = new Dictionary<ENUM_AchievementType, JSONPG_MtoC_RoleSync_UpdateAchievementData>();
            public Dictionary<int, int> favorability = new Dictionary<int, int>();
            public int wearStorageUnlock;
            public int outfitStorageUnlock;
            // The storage slots of the worn wear and outfit, as last loaded (0: none).
            public int wearSlot;
            public int outfitSlot;
            // The wardrobe storage slots by kind and slot number, as their RS_UpdateClothesStorage carries them.
            public Dictionary<(ENUM_ClothesImage, int), JSONPG_MtoC_RoleSync_UpdateClothesStorage> storage = new Dictionary<(ENUM_ClothesImage, int), JSONPG_MtoC_RoleSync_UpdateClothesStorage>();
            public uint[] suitRewardFlag = new uint[4];
            public uint[] furnitureSuitRewardFlag = new uint[4];
        }

        /// <summary>
        /// RS_UpdateNoticeData for a taken gig from its shipped NoticeTV01 row: its counts and its
        /// time limit (Limites hours) from now; false when the gig has no row.
        /// </summary>
        bool SendNotice(Client client, int gig)
        {
            S_Notice_Tmp notice = Rows<S_Notice_Tmp>("NoticeTV01").FirstOrDefault(r => r.GUID == gig);
            if (notice == null)
                return false;
            JSONPG_MtoC_RoleSync_UpdateNoticeData taken = new JSONPG_MtoC_RoleSync_UpdateNoticeData();
            taken.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData;
            taken.iDBFID = notice.GUID;
            taken.iTotalCount = notice.TotalCount;
            taken.iCountPerHour = notice.CountPerHour;
            taken.iEndTime = notice.Limites * 3600;
            Send(client, taken);
            return true;
        }

        /// <summary>The role's storage slot as RS_UpdateClothesStorage carries it; empty and unnamed until something is stored.</summary>
        static JSONPG_MtoC_RoleSync_UpdateClothesStorage StorageSlot(Role role, ENUM_ClothesImage image, int slot)
        {
            JSONPG_MtoC_RoleSync_UpdateClothesStorage stored;
            if (!role.career.storage.TryGetValue((image, slot), out stored))
            {
                stored = new JSONPG_MtoC_RoleSync_UpdateClothesStorage();
                stored.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateClothesStorage;
                stored.emClothesImage = image;
                stored.iSlot = slot;
                stored.sClothesDBFID = new int[20];
                stored.strName = string.Empty;
                role.career.storage[(image, slot)] = stored;
            }
            return stored;
        }

        /// <summary>The title a new role wears: Level_0 of the shipped ArtistTitleGroup row of the Acting group (0 without it).</summary>
        int FirstTitle()
        {
            S_ArtistTitleGroup_Tmp acting = Rows<S_ArtistTitleGroup_Tmp>("ArtistTitleGroup").FirstOrDefault(r => r.GUID == (int)ENUM_SavvyType.ENUM_SavvyType_Acting);
            return acting == null ? 0 : acting.Level_0;
        }

        /// <summary>The role's arena data as the login sends it: the first shipped Battle row's zone, no rank, no battles used.</summary>
        JSONPG_MtoC_RoleSync_UpdateBattleData BattleData()
        {
            S_Battle_Tmp zone = Rows<S_Battle_Tmp>("Battle").FirstOrDefault();
            return new JSONPG_MtoC_RoleSync_UpdateBattleData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleData, iDBFID = zone == null ? 0 : zone.GUID };
        }

        /// <summary>
        /// The role's kept achievements as the login sends them; a role with no rank yet holds the
        /// first shipped Achievement row of Type 0 in progress, with no points.
        /// </summary>
        IEnumerable<JSONPG_MtoC_RoleSync_UpdateAchievementData> Achievements(Role role)
        {
            S_Achievement_Tmp rank = Rows<S_Achievement_Tmp>("Achievement").FirstOrDefault(r => r.Type == ENUM_AchievementType.ENUM_AchievementType_0);
            if (rank != null && !role.career.achievements.ContainsKey(rank.Type))
                role.career.achievements[rank.Type] = new JSONPG_MtoC_RoleSync_UpdateAchievementData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateAchievementData, emType = rank.Type, iDBFID = rank.GUID };
            return role.career.achievements.Values;
        }

        static JSONPG_MtoC_RoleSync_FurnitureData FurnitureData(Role role)
        {
            return new JSONPG_MtoC_RoleSync_FurnitureData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_FurnitureData, sFurnitureData = role.sFurnitureData };
        }

        /// <summary>
        /// Keeps a shipped Achievement row as the named role's accomplished achievement of the row's
        /// Type with the given count, as the server's own counting would, and pushes it; false when
        /// the role or the row is not there.
        /// </summary>
        public bool Accomplish(string roleName, int achievementID, int value)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                S_Achievement_Tmp row = Rows<S_Achievement_Tmp>("Achievement").FirstOrDefault(r => r.GUID == achievementID);
                if (role == null || row == null)
                    return false;
                JSONPG_MtoC_RoleSync_UpdateAchievementData achievement = new JSONPG_MtoC_RoleSync_UpdateAchievementData();
                achievement.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateAchievementData;
                achievement.emType = row.Type;
                achievement.iDBFID = row.GUID;
                achievement.emState = ENUM_AchievementState.ENUM_AchievementState_Accomplish;
                achievement.iValue = value;
                role.career.achievements[row.Type] = achievement;
                Push("main", achievement);
                return true;
            }
        }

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

            case PacketID.ENUM_JSONPG_MtoC_TakeNoticeResult:
                if (!SendNotice(client, (int)request["iNoticeGUID"]))
                    result.Result = 1;
                else if ((int)request["emType"] == (int)ENUM_TakeNoticeType.ENUM_TakeNoticeType_Free)
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_TakeNoticeCount, ++role.career.takeNoticeCount);
                break;

            case PacketID.ENUM_JSONPG_MtoC_NoticeExtendTimeLimitResult:
                if (!SendNotice(client, (int)request["iNoticeDBFID"]))
                    result.Result = 1;
                break;

            case PacketID.ENUM_JSONPG_MtoC_GiftResult:
                int npc = (int)request["iNpcDBFID"];
                S_NpcData_Tmp npcRow = Rows<S_NpcData_Tmp>("NpcData").FirstOrDefault(r => r.GUID == npc);
                if (npcRow == null)
                {
                    result.Result = 1;
                    break;
                }
                int[] gifts = JsonMapper.ToObject<int[]>(request["sItemDBFID"].ToJson());
                int[] counts = JsonMapper.ToObject<int[]>(request["sItemCount"].ToJson());
                List<S_Item_Tmp> items = Rows<S_Item_Tmp>("Item");
                int[] added = new int[gifts.Length];
                int favorability;
                role.career.favorability.TryGetValue(npc, out favorability);
                for (int i = 0; i < gifts.Length; i++)
                {
                    S_Item_Tmp item = items.FirstOrDefault(r => r.GUID == gifts[i]);
                    added[i] = item == null ? -1 : item.FavorabilityValue * counts[i];
                    favorability += Math.Max(added[i], 0);
                }
                role.career.favorability[npc] = Math.Min(favorability, npcRow.MaxFavorability);
                ((JSONPG_MtoC_GiftResult)result).sAddValue = added;
                JSONPG_MtoC_RoleSync_UpdateFavorabilityData liked = new JSONPG_MtoC_RoleSync_UpdateFavorabilityData();
                liked.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFavorabilityData;
                liked.iDBFID = npc;
                liked.iValue = role.career.favorability[npc];
                Send(client, liked);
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

            case PacketID.ENUM_JSONPG_MtoC_WearResult:
                role.sWearID = JsonMapper.ToObject<int[]>(request["sClothesDBFID"].ToJson());
                int wornSlot = (int)request["iSlot"];
                if (wornSlot <= 0)
                    break;
                if ((int)request["emClothesImage"] == (int)ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitSlot, role.career.outfitSlot = wornSlot);
                else
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearSlot, role.career.wearSlot = wornSlot);
                break;

            case PacketID.ENUM_JSONPG_MtoC_ClothesStorageResult:
                JSONPG_MtoC_RoleSync_UpdateClothesStorage stored = StorageSlot(role, (ENUM_ClothesImage)(int)request["emClothesImage"], (int)request["iSlot"]);
                stored.sClothesDBFID = role.sWearID;
                Send(client, stored);
                break;

            case PacketID.ENUM_JSONPG_MtoC_StorageNameResult:
                StorageSlot(role, (ENUM_ClothesImage)(int)request["emClothesImage"], (int)request["iSlot"]).strName = Text(request["strName"]);
                break;

            case PacketID.ENUM_JSONPG_MtoC_StorageUnlockResult:
                if ((int)request["emClothesImage"] == (int)ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
                {
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitStorageUnlock, ++role.career.outfitStorageUnlock);
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitStorageUse, role.career.outfitStorageUnlock + 1);
                }
                else
                {
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearStorageUnlock, ++role.career.wearStorageUnlock);
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearStorageUse, role.career.wearStorageUnlock + 1);
                }
                break;

            case PacketID.ENUM_JSONPG_MtoC_SuitRewardResult:
                S_Suit_Tmp suit = Rows<S_Suit_Tmp>("Suit").FirstOrDefault(r => r.GUID == (int)request["iSuitDBFID"]);
                if (suit == null)
                {
                    result.Result = 1;
                    break;
                }
                role.career.suitRewardFlag[suit.Flag / 32] |= 1u << (suit.Flag % 32);
                Send(client, new JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag, sFlag = role.career.suitRewardFlag });
                break;

            case PacketID.ENUM_JSONPG_MtoC_FurnitureSuitRewardResult:
                S_FurnitureSuit_Tmp furnitureSuit = Rows<S_FurnitureSuit_Tmp>("FurnitureSuit").FirstOrDefault(r => r.GUID == (int)request["iSuitDBFID"]);
                if (furnitureSuit == null)
                {
                    result.Result = 1;
                    break;
                }
                role.career.furnitureSuitRewardFlag[furnitureSuit.Flag / 32] |= 1u << (furnitureSuit.Flag % 32);
                Send(client, new JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag, sFlag = role.career.furnitureSuitRewardFlag });
                break;

            case PacketID.ENUM_JSONPG_MtoC_SalonResult:
                int[] styles = JsonMapper.ToObject<int[]>(request["sClothesDBFID"].ToJson());
                role.iHairColor = (int)request["iHairColor"];
                for (int i = 0; i < styles.Length && i < role.sClothesDBFID.Length; i++)
                {
                    if (styles[i] == 0)
                        continue;
                    role.sClothesDBFID[i] = styles[i];
                    JSONPG_MtoC_RoleSync_UpdateSalonData salon = new JSONPG_MtoC_RoleSync_UpdateSalonData();
                    salon.PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSalonData;
                    salon.emPosition = (ENUM_SalonPosition)i;
                    salon.iDBFID = styles[i];
                    Send(client, salon);
                }
                break;

            case PacketID.ENUM_JSONPG_MtoC_ChangeTitleResult:
                role.career.savvyTitle[(int)request["emSavvyType"]] = (int)request["iTitleLevel"];
                ((JSONPG_MtoC_ChangeTitleResult)result).sSavvyTitle = role.career.savvyTitle;
                if ((int)request["iChaangeTitle"] == 1)
                {
                    role.iTitle = (int)request["iTitle"];
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Title, role.iTitle);
                }
                break;

            case PacketID.ENUM_JSONPG_MtoC_AchievementRewardResult:
                JSONPG_MtoC_RoleSync_UpdateAchievementData claimed;
                if (!role.career.achievements.TryGetValue((ENUM_AchievementType)(int)request["emType"], out claimed))
                {
                    result.Result = (int)ENUM_ClientPacketResult.ENUM_AchievementRewardResult_Condition;
                    break;
                }
                claimed.emState = ENUM_AchievementState.ENUM_AchievementState_Received;
                Send(client, claimed);
                break;

            case PacketID.ENUM_JSONPG_MtoC_ChangeFurnitureResult:
                role.sFurnitureData = JsonMapper.ToObject<int[]>(request["sItemDBFID"].ToJson());
                Send(client, FurnitureData(role));
                break;
            }
        }
    }
}
