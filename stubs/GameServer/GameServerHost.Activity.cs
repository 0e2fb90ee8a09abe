// Stand-in for the game's servers: the answers to the activity and story requests. Before the
// result goes out it fills what the client's handler reads on success and sends the role-sync
// pushes that carry the change asked for; it decides no prices, rewards or odds.
// - ActivityNpgReport: iDBFID of the ActivityNpg row open today, iCount the steps the role bought.
//   ActivityNpgPlay: the bought count (ActivityNpg_LastGUID/LastCount) one step on.
// - GetOperationalReward: the role's operational reward data of the row's type with the row's
//   claimed flag set; the row's prizes (m_AllReward) given.
// - DateInvitation: RS_DateData (hero, place, state Go, 1800 seconds) before the result;
//   DateDating moves the date one state on (Go, Dating, DatingTalk, DatingGame), DateSettle to Finish.
// - RefreshFansList: the shipped FansEvent rows as the role's letters and the used refresh count,
//   Result FansClearListSuccess (free) or FansRefreshListSuccess (paid). TakeFans: the letter's
//   promise flag and the used take count, Result FansPromiseSuccess.
// - QuestDailyReward: the QuestDailyRewardFlag push with the quest's bit.
// - TakePictures: RS_UpdateCloseUpData for the photo (the role's hair colour and salon looks; it
//   keeps no worn clothes, so those stay empty).
// - ReceiveActivityLoginReward: the login calendar one day on (NowActivityLoginRewardGUID, its
//   part and LastActivityLoginRewardDay, today); past a row's last day, the next row's first. The
//   day's prize (the row's m_AllReward at the new part) is given.
// - ProvideAP: LastProvideAP for the ProvideAP row whose hours hold the server hour now (year day *
//   100 + its GUID) and iAddAP, the row's AP; no row open now answers ProvideAPResult_TimeError.
// - GrowReward: RS_UpdateGrowData of the grow contest with today (the server's year day) as its
//   last claim day; the ActivityGrow row's item (ItemGUID, ItemCount) is added to the role's items
//   and answered as iItemGUID and iItemCount.
// - GetFirstPayReward: the role's progress flag (SetValueForInt ProgressFlag) with bFirstPayReward set;
//   the prizes of the ActivityLoginReward row DefineValueInt 2701 names given.
// - SetQuest: the asked stage kept as the quest's state (New: in progress, Accomplish: accomplished)
//   and RS_UpdateQuestData of it (Update); an accomplished quest's NextQuest row is added as the
//   role's next quest in progress (RS_UpdateQuestData Add, which sets off the client's quest
//   events); when the accomplished quest is the role's main quest, its NextQuest becomes the main
//   quest, pushed (SetValueForInt MainQuest) before the Add. Delete drops the quest
//   (RS_DelQuestData). A quest with no Quest row answers DbfError.
// A prize given is an item added to the role's items or a piece of clothing given (kept and sent as owned).
// A new role's main quest is the first quest of the shipped chain (the Quest row no row names as
// its NextQuest). The login sends the role's kept quests (RS_UpdateQuestData Sync) before
// SyncFinish; after a new role's first SyncFinish it adds its main quest as an Add.
// The login's base data carries the server's year day, the role's calendar and free-AP claims, its
// progress flag and its main quest.
// SetOperationalReward stands for the payments or logins an operational reward counts: it stores
// the role's progress on one and pushes it. SetGrowScore stands for the scores the role earned in
// a grow contest: it stores them and pushes the grow data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>What a role has done in the activities and story that the stand-in keeps.</summary>
        class ActivityRole
        {
            public int npgCount;
            public JSONPG_MtoC_RoleSync_DateData date;
            public int[] fansEvents = new int[0];
            public uint fansPromiseFlag;
            public int freeTakeFans;
            public int chargeTakeFans;
            public int freeRefreshFans;
            public int chargeRefreshFans;
            public uint questDailyRewardFlag;
            public Dictionary<ENUM_OperationalRewardType, JSONPG_MtoC_RoleSync_UpdateOperationalRewardData> operationalRewards = new Dictionary<ENUM_OperationalRewardType, JSONPG_MtoC_RoleSync_UpdateOperationalRewardData>();
            // The login calendar: the row the role is on, the last day of it claimed (-1: none yet,
            // as the client's role starts) and the year day of that claim.
            public int loginRewardGUID = 1;
            public int loginRewardPart = -1;
            public int loginRewardDay;
            // The free-AP window claimed last, as year day * 100 + its row's GUID.
            public int lastProvideAP;
            // The grow contests' data by contest id, and the role's progress flags (ENUM_RoleProgressFlag bits).
            public Dictionary<int, JSONPG_MtoC_RoleSync_UpdateGrowData> grow = new Dictionary<int, JSONPG_MtoC_RoleSync_UpdateGrowData>();
            public uint progressFlag;
            // The role's quests with their states, whether its first quest was given, and the main quest it is on.
            public Dictionary<int, ENUM_QuestState> quests = new Dictionary<int, ENUM_QuestState>();
            public bool questsStarted;
            public int mainQuest;
        }

        /// <summary>The server's day (UTC+8, as the client counts it) as its day of the year, which the daily claims compare with.</summary>
        static int YearDay()
        {
            return S_Tools.GetServerDateTime().DayOfYear;
        }

        /// <summary>The role's login calendar, free-AP claims, progress flag and main quest, as the base data carries them.</summary>
        static void ActivityBaseData(Role role, JSONPG_MtoC_RoleSync_BaseRoleData data)
        {
            data.iNowActivityLoginRewardGUID = role.activity.loginRewardGUID;
            data.iActivityLoginRewardGUIDPart = role.activity.loginRewardPart;
            data.iLastActivityLoginRewardDay = role.activity.loginRewardDay;
            data.iLastProvideAP = role.activity.lastProvideAP;
            data.sRoleProgressFlag = (int)role.activity.progressFlag;
            data.iMainQuest = role.activity.mainQuest;
        }

        /// <summary>
        /// Sets the stored role's progress on an operational reward (what the payments or logins it
        /// counts would have brought) and pushes it; false when no such role is stored.
        /// </summary>
        public bool SetOperationalReward(string roleName, ENUM_OperationalRewardType type, int group, int value)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                if (role == null)
                    return false;
                JSONPG_MtoC_RoleSync_UpdateOperationalRewardData data = OperationalReward(role, type);
                data.iGroup = group;
                data.iValue = value;
                Push("main", data);
                return true;
            }
        }

        static JSONPG_MtoC_RoleSync_UpdateOperationalRewardData OperationalReward(Role role, ENUM_OperationalRewardType type)
        {
            JSONPG_MtoC_RoleSync_UpdateOperationalRewardData data;
            if (!role.activity.operationalRewards.TryGetValue(type, out data))
            {
                data = new JSONPG_MtoC_RoleSync_UpdateOperationalRewardData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOperationalRewardData, emType = type };
                role.activity.operationalRewards[type] = data;
            }
            return data;
        }

        /// <summary>
        /// Sets the stored role's scores in a grow contest (what its work there would have earned) and
        /// pushes its grow data; false when no such role is stored.
        /// </summary>
        public bool SetGrowScore(string roleName, int growID, int todayScore, int totalScore)
        {
            lock (sync)
            {
                Role role = roles.Values.FirstOrDefault(r => r.strRoleName == roleName);
                if (role == null)
                    return false;
                JSONPG_MtoC_RoleSync_UpdateGrowData data = GrowData(role, growID);
                data.iTodayScore = todayScore;
                data.iTotalScore = totalScore;
                Push("main", data);
                return true;
            }
        }

        static JSONPG_MtoC_RoleSync_UpdateGrowData GrowData(Role role, int growID)
        {
            JSONPG_MtoC_RoleSync_UpdateGrowData data;
            if (!role.activity.grow.TryGetValue(growID, out data))
            {
                data = new JSONPG_MtoC_RoleSync_UpdateGrowData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateGrowData, iDBFID = growID };
                role.activity.grow[growID] = data;
            }
            return data;
        }

        static JSONPG_MtoC_RoleSync_UpdateQuestData QuestData(int quest, ENUM_QuestState state, ENUM_SyncQuestDataType sync)
        {
            return new JSONPG_MtoC_RoleSync_UpdateQuestData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateQuestData, iDBFID = quest, emState = state, emSyncType = sync };
        }

        /// <summary>The role's kept quests, as the login sends them before SyncFinish.</summary>
        void SendQuests(Client client, Role role)
        {
            foreach (KeyValuePair<int, ENUM_QuestState> quest in role.activity.quests)
                Send(client, QuestData(quest.Key, quest.Value, ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Sync));
        }

        /// <summary>A quest added to the role in progress, sent as an Add.</summary>
        void AddQuest(Client client, Role role, int quest)
        {
            role.activity.quests[quest] = ENUM_QuestState.ENUM_QuestState_InProgress;
            Send(client, QuestData(quest, ENUM_QuestState.ENUM_QuestState_InProgress, ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Add));
        }

        /// <summary>The first quest of the shipped chain, the Quest row no row names as its NextQuest (0 without rows): a new role's main quest.</summary>
        int FirstQuest()
        {
            List<S_Quest_Tmp> quests = Rows<S_Quest_Tmp>("Quest");
            S_Quest_Tmp first = quests.FirstOrDefault(q => !quests.Any(r => r.NextQuest == q.GUID));
            return first == null ? 0 : first.GUID;
        }

        /// <summary>After a new role's first SyncFinish: its main quest, the first of the shipped chain, added.</summary>
        void GiveFirstQuest(Client client, Role role)
        {
            if (role.activity.questsStarted)
                return;
            role.activity.questsStarted = true;
            if (role.activity.mainQuest > 0)
                AddQuest(client, role, role.activity.mainQuest);
        }

        /// <summary>A prize of a reward row: an item added to the role's items, clothes given.</summary>
        void GivePrize(Client client, Role role, ENUM_GoodsType type, int id, int count)
        {
            if (type == ENUM_GoodsType.ENUM_GoodsType_Item)
                AddItem(client, role, id, count);
            else if (type == ENUM_GoodsType.ENUM_GoodsType_Clothes)
                GiveClothes(client, role, id);
        }

        void SendFans(Client client, ActivityRole activity)
        {
            Send(client, new JSONPG_MtoC_RoleSync_UpdateFansData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFansData, uiFlag = activity.fansPromiseFlag, sFansEvent = activity.fansEvents });
        }

        /// <summary>Fills the result of an activity or story request and sends the pushes that go before it.</summary>
        void AnswerActivity(Client client, JsonData request, JSONPG_ResultBase result)
        {
            Role role;
            if (!request.ContainsKey("RID") || !roles.TryGetValue((int)request["RID"], out role))
                return;
            ActivityRole activity = role.activity;

            switch (result)
            {
            case JSONPG_MtoC_ActivityNpgReportResult report:
                int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                S_ActivityNpg_Tmp fund = Rows<S_ActivityNpg_Tmp>("ActivityNpg").FirstOrDefault(r => r.Fund_Start <= today && today <= r.Fund_End);
                report.iDBFID = fund == null ? 0 : fund.GUID;
                report.iCount = activity.npgCount;
                break;

            case JSONPG_MtoC_ActivityNpgPlayResult play:
                activity.npgCount++;
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityNpg_LastGUID, (int)request["iDBFID"]);
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityNpg_LastCount, activity.npgCount);
                break;

            case JSONPG_MtoC_GetOperationalRewardResult claim:
                S_OperationalReward_Tmp tier = Rows<S_OperationalReward_Tmp>("OperationalReward").FirstOrDefault(r => r.GUID == (int)request["iORID"]);
                if (tier == null)
                    break;
                JSONPG_MtoC_RoleSync_UpdateOperationalRewardData data = OperationalReward(role, tier.emType);
                data.iGroup = tier.Group;
                data.OperationalRewardFlag |= 1u << tier.Flag;
                Send(client, data);
                foreach (S_OperationalReward_Tmp.OperationalRewardData prize in tier.m_AllReward)
                    GivePrize(client, role, prize.RewardType, prize.RewardGUID, prize.RewardCount);
                break;

            case JSONPG_MtoC_DateInvitationResult invitation:
                activity.date = new JSONPG_MtoC_RoleSync_DateData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DateData };
                activity.date.iHeroID = (int)request["iHeroDBFID"];
                activity.date.iSceneID = (int)request["iSceneDBFID"];
                activity.date.emState = ENUM_DateStateType.ENUM_DateStateType_Go;
                activity.date.iSecond = 1800;
                activity.date.iTimestamp = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
                Send(client, activity.date);
                break;

            case JSONPG_MtoC_DateDatingResult dating:
                if (activity.date != null && activity.date.emState >= ENUM_DateStateType.ENUM_DateStateType_Go && activity.date.emState < ENUM_DateStateType.ENUM_DateStateType_DatingGame)
                {
                    activity.date.emState++;
                    Send(client, activity.date);
                }
                break;

            case JSONPG_MtoC_DateSettleResult settle:
                if (activity.date != null)
                {
                    activity.date.emState = ENUM_DateStateType.ENUM_DateStateType_Finish;
                    Send(client, activity.date);
                }
                break;

            case JSONPG_MtoC_RefreshFansListResult refresh:
                activity.fansEvents = Rows<S_FansEvent_Tmp>("FansEvent").Select(r => r.GUID).ToArray();
                activity.fansPromiseFlag = 0;
                SendFans(client, activity);
                if ((int)request["emType"] == (int)ENUM_RefreshFansType.ENUM_RefreshFansType_Free)
                {
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FreeRefreshFansCount, ++activity.freeRefreshFans);
                    refresh.Result = (int)ENUM_Error_Code.ENUM_Error_Code_FansClearListSuccess;
                }
                else
                {
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ChargeRefreshFansCount, ++activity.chargeRefreshFans);
                    refresh.Result = (int)ENUM_Error_Code.ENUM_Error_Code_FansRefreshListSuccess;
                }
                break;

            case JSONPG_MtoC_TakeFansResult take:
                int letter = Array.IndexOf(activity.fansEvents, (int)request["iFansEventGUID"]);
                if (letter < 0)
                    break;
                activity.fansPromiseFlag |= 1u << letter;
                SendFans(client, activity);
                if ((int)request["emType"] == (int)ENUM_TakeFansType.ENUM_TakeFansType_Free)
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FreeTakeFansCount, ++activity.freeTakeFans);
                else
                    SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ChargeTakeFansCount, ++activity.chargeTakeFans);
                take.Result = (int)ENUM_Error_Code.ENUM_Error_Code_FansPromiseSuccess;
                break;

            case JSONPG_MtoC_QuestDailyRewardResult daily:
                activity.questDailyRewardFlag |= 1u << (int)request["iQuestDailyDBFID"];
                Send(client, new JSONPG_MtoC_RoleSync_SetValueForUINT { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForUINT, emType = ENUM_SetRoleValueType_UINT.ENUM_SetRoleValueType_UINT_QuestDailyRewardFlag, uiValue = activity.questDailyRewardFlag });
                break;

            case JSONPG_MtoC_ReceiveActivityLoginRewardResult loginReward:
                // The calendar moves one day on; past the row's last day, to the first day of the next row.
                List<S_ActivityLoginReward_Tmp> calendars = Rows<S_ActivityLoginReward_Tmp>("ActivityLoginReward");
                S_ActivityLoginReward_Tmp calendar = calendars.FirstOrDefault(r => r.GUID == activity.loginRewardGUID);
                if (calendar != null && activity.loginRewardPart >= calendar.m_AllReward.Count - 1)
                {
                    activity.loginRewardGUID++;
                    activity.loginRewardPart = -1;
                    calendar = calendars.FirstOrDefault(r => r.GUID == activity.loginRewardGUID);
                }
                activity.loginRewardPart++;
                activity.loginRewardDay = YearDay();
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_NowActivityLoginRewardGUID, activity.loginRewardGUID);
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityLoginRewardGUIDPart, activity.loginRewardPart);
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastActivityLoginRewardDay, activity.loginRewardDay);
                if (calendar != null && activity.loginRewardPart < calendar.m_AllReward.Count)
                {
                    S_ActivityLoginReward_Tmp.LoginRewardData day = calendar.m_AllReward[activity.loginRewardPart];
                    GivePrize(client, role, day.RewardType, day.RewardGUID, day.RewardCount);
                }
                break;

            case JSONPG_MtoC_ProvideAPResult provide:
                int hour = S_Tools.GetServerDateTime().Hour;
                S_ProvideAP_Tmp window = Rows<S_ProvideAP_Tmp>("ProvideAP").FirstOrDefault(r => r.BeginHour <= hour && hour <= r.EndHour);
                if (window == null)
                {
                    provide.Result = (int)ENUM_ClientPacketResult.ENUM_ProvideAPResult_TimeError;
                    break;
                }
                activity.lastProvideAP = YearDay() * 100 + window.GUID;
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastProvideAP, activity.lastProvideAP);
                provide.iAddAP = window.AddAP;
                break;

            case JSONPG_MtoC_GrowRewardResult growReward:
                JSONPG_MtoC_RoleSync_UpdateGrowData grow = GrowData(role, (int)request["iGrowGUID"]);
                grow.iLastRceivedYearDay = YearDay();
                Send(client, grow);
                S_ActivityGrow_Tmp contest = Rows<S_ActivityGrow_Tmp>("ActivityGrow").FirstOrDefault(r => r.GUID == grow.iDBFID);
                if (contest == null || contest.ItemGUID == 0)
                    break;
                AddItem(client, role, contest.ItemGUID, contest.ItemCount);
                growReward.iItemGUID = contest.ItemGUID;
                growReward.iItemCount = contest.ItemCount;
                break;

            case JSONPG_MtoC_GetFirstPayRewardResult firstPay:
                activity.progressFlag |= 1u << (int)ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward;
                SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ProgressFlag, (int)activity.progressFlag);
                S_DefineValueInt_Tmp firstPayRow = Rows<S_DefineValueInt_Tmp>("DefineValueInt").FirstOrDefault(d => d.GUID == 2701);
                S_ActivityLoginReward_Tmp gift = firstPayRow == null ? null : Rows<S_ActivityLoginReward_Tmp>("ActivityLoginReward").FirstOrDefault(r => r.GUID == firstPayRow.ValueInt);
                if (gift != null)
                    foreach (S_ActivityLoginReward_Tmp.LoginRewardData prize in gift.m_AllReward)
                        GivePrize(client, role, prize.RewardType, prize.RewardGUID, prize.RewardCount);
                break;

            case JSONPG_MtoC_SetQuestResult setQuest:
                List<S_Quest_Tmp> questRows = Rows<S_Quest_Tmp>("Quest");
                S_Quest_Tmp askedQuest = questRows.FirstOrDefault(r => r.GUID == setQuest.iDBFID);
                if (askedQuest == null)
                {
                    setQuest.Result = (int)ENUM_ClientPacketResult.ENUM_SetQuestResult_DbfError;
                    break;
                }
                if (setQuest.emStage == ENUM_SetQuestStage.ENUM_SetQuestStage_Delete)
                {
                    activity.quests.Remove(askedQuest.GUID);
                    Send(client, new JSONPG_MtoC_RoleSync_DelQuestData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_DelQuestData, iDBFID = askedQuest.GUID });
                    break;
                }
                ENUM_QuestState questState = setQuest.emStage == ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish ? ENUM_QuestState.ENUM_QuestState_Accomplish : ENUM_QuestState.ENUM_QuestState_InProgress;
                activity.quests[askedQuest.GUID] = questState;
                Send(client, QuestData(askedQuest.GUID, questState, ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Update));
                if (questState == ENUM_QuestState.ENUM_QuestState_Accomplish && questRows.Any(r => r.GUID == askedQuest.NextQuest) && !activity.quests.ContainsKey(askedQuest.NextQuest))
                {
                    if (activity.mainQuest == askedQuest.GUID)
                    {
                        activity.mainQuest = askedQuest.NextQuest;
                        SetInt(client, ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MainQuest, activity.mainQuest);
                    }
                    AddQuest(client, role, askedQuest.NextQuest);
                }
                break;

            case JSONPG_MtoC_TakePicturesResult photo:
                JSONPG_MtoC_RoleSync_UpdateCloseUpData closeUp = new JSONPG_MtoC_RoleSync_UpdateCloseUpData { PKID = (int)PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCloseUpData };
                closeUp.iDBFID = (int)request["iCloseUpDBFID"];
                closeUp.iPoser = (int)request["iPoser"];
                closeUp.iHairColor = role.iHairColor;
                closeUp.sSalonID = new int[(int)ENUM_SalonPosition.ENUM_SalonPosition_Max];
                Array.Copy(role.sClothesDBFID, closeUp.sSalonID, Math.Min(role.sClothesDBFID.Length, closeUp.sSalonID.Length));
                closeUp.sWearID = new int[(int)ENUM_WearPosition.ENUM_WearPosition_Max];
                closeUp.Item = ENUM_SyncCloseUpDataType.ENUM_SyncCloseUpDataType_Add;
                Send(client, closeUp);
                break;
            }
        }
    }
}
