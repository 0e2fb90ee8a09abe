/*
 * Sends battle requests through mainServerService and routes each reply into battleSystem. Replies
 * reach the private handlers only through the bindings made in initServerHandler. Every static
 * sender first checks CheckPacketUnlockTime. It then builds the request from the packet ID, RID,
 * SID and the player's role timestamp, fills its own fields and sends it. A locked packet is
 * dropped with no callback. Each handler casts the payload, calls SetBase(true, 0), and treats
 * Result 0 as success.
 */
using UnityEngine;

public class JsonSlot_Battle : BaseHandler
    {
        public JsonSlot_Battle(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
        {

        }

        /// <summary>
        /// Binds the five request IDs with their registered numbers: 2000 for target selection and
        /// records, 0 for the rest. It also binds the five reply IDs to their payload types and
        /// handlers.
        /// </summary>
        protected override void initServerHandler()
        {
            registerServerSender(PacketID.ENUM_JSONPG_CtoM_BattleOpenUI, 0);
            registerServerSender(PacketID.ENUM_JSONPG_CtoM_ResetTimes, 0);
            registerServerSender(PacketID.ENUM_JSONPG_CtoM_BattleSelectTarget, 2000);
            registerServerSender(PacketID.ENUM_JSONPG_CtoM_BattlePlay, 0);
            registerServerSender(PacketID.ENUM_JSONPG_CtoM_BattleRecord, 2000);

            registerServerListener(PacketID.ENUM_JSONPG_MtoC_BattleOpenUIResult, typeof(JSONPG_MtoC_BattleOpenUIResult), _JSONPG_MtoC_BattleOpenUIResult);
            registerServerListener(PacketID.ENUM_JSONPG_MtoC_ResetTimesResult, typeof(JSONPG_MtoC_ResetTimesResult), _JSONPG_MtoC_ResetTimesResult);
            registerServerListener(PacketID.ENUM_JSONPG_MtoC_BattleSelectTargetResult, typeof(JSONPG_MtoC_BattleSelectTargetResult), _JSONPG_MtoC_BattleSelectTargetResult);
            registerServerListener(PacketID.ENUM_JSONPG_MtoC_BattlePlayResult, typeof(JSONPG_MtoC_BattlePlayResult), _JSONPG_MtoC_BattlePlayResult);
            registerServerListener(PacketID.ENUM_JSONPG_MtoC_BattleRecordResult, typeof(JSONPG_MtoC_BattleRecordResult), _JSONPG_MtoC_BattleRecordResult);
        }

        /// <summary>
        /// Requests the battle UI data; forceReload is passed through unchanged as an int.
        /// </summary>
        public static void BattleOpenUI(int forceReload)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoM_BattleOpenUI;
            // While the packet is still locked the request is skipped silently, so callers get
            // neither a reply nor an error.
            if (!CheckPacketUnlockTime(id))
                return;

            // Convert.ToInt32 turns the PacketID enum into its integer value for the base
            // request's first argument.
            JSONPG_CtoM_BattleOpenUI v = new JSONPG_CtoM_BattleOpenUI(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
            v.iForceReload = forceReload;
            SWDApplication.instance.mainServerService.send(v);
        }

        private void _JSONPG_MtoC_BattleOpenUIResult(object data)
        {
            JSONPG_MtoC_BattleOpenUIResult v = data as JSONPG_MtoC_BattleOpenUIResult;
            v.SetBase(true, 0);

            // The countdown is applied before the Result check, so failed replies still update it.
            SWDApplication.instance.battleSystem.SetCountdown(v.iCountdown);

            if (v.Result == 0)
            {
                // Any nonzero iListEmpty means the server's rival list is empty; only 0 means it has rivals.
                bool listEmpty = (v.iListEmpty != 0);
                SWDApplication.instance.battleSystem.BattleOpenUIResult(listEmpty);
            }
        }

        /// <summary>
        /// Requests a reset of battle times; the request has no fields beyond the base request.
        /// </summary>
        public static void ResetTimes()
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoM_ResetTimes;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoM_ResetTimes v = new JSONPG_CtoM_ResetTimes(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
            SWDApplication.instance.mainServerService.send(v);
        }

        private void _JSONPG_MtoC_ResetTimesResult(object data)
        {
            JSONPG_MtoC_ResetTimesResult v = data as JSONPG_MtoC_ResetTimesResult;
            v.SetBase(true, 0);

            if (v.Result == 0)
            {
                // On success the battle system receives the new times and the daily reset count,
                // and then system sentence 16064 is shown in a confirm window.
                SWDApplication.instance.battleSystem.ResetTimesResult(v.iTimes, v.iDailyResetCount);

                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(16064));
            }
        }

        /// <summary>
        /// targerRoleID is stored, as given, in iTargerRoleID alongside the battle type.
        /// </summary>
        public static void BattleSelectTarget(ENUM_BattleType type, int targerRoleID)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoM_BattleSelectTarget;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoM_BattleSelectTarget v = new JSONPG_CtoM_BattleSelectTarget(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
            v.emType = type;
            v.iTargerRoleID = targerRoleID;
            SWDApplication.instance.mainServerService.send(v);
        }

        private void _JSONPG_MtoC_BattleSelectTargetResult(object data)
        {
            JSONPG_MtoC_BattleSelectTargetResult v = data as JSONPG_MtoC_BattleSelectTargetResult;
            v.SetBase(true, 0);

            // As in the open-UI reply, the countdown is set whether or not Result is 0.
            SWDApplication.instance.battleSystem.SetCountdown(v.iCountdown);

            if (v.Result == 0)
            {
                SWDApplication.instance.battleSystem.BattleSelectTargetResult();
            }
        }

        public static void BattlePlay(ENUM_BattleCardType type)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoM_BattlePlay;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoM_BattlePlay v = new JSONPG_CtoM_BattlePlay(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
            v.emType = type;
            SWDApplication.instance.mainServerService.send(v);
        }

        private void _JSONPG_MtoC_BattlePlayResult(object data)
        {
            JSONPG_MtoC_BattlePlayResult v = data as JSONPG_MtoC_BattlePlayResult;
            v.SetBase(true, 0);

            SWDApplication.instance.battleSystem.SetCountdown(v.iCountdown);

            if (v.Result == 0)
            {
                // On success the flat reply fields are regrouped into one S_BattlePlayResult.
                // Owner-prefixed fields fill sOwnerBattlePlaer and Target-prefixed fields fill
                // sTargetBattlePlaer. Battle type, game result, old and new rank and added views
                // are then copied across.
                S_BattlePlayResult result = new S_BattlePlayResult();

                result.sOwnerBattlePlaer.iPoint = v.iOwnerPoint;
                result.sOwnerBattlePlaer.iPower = v.iOwnerPower;
                result.sOwnerBattlePlaer.emCardType = v.emOwnerCardType;
                result.sOwnerBattlePlaer.emCardBonus = v.emOwnerCardBonus;
                result.sOwnerBattlePlaer.iTotaldBonus = v.iOwnerTotaldBonus;
                result.sOwnerBattlePlaer.emMoraResult = v.emOwnerMoraResult;

                result.sTargetBattlePlaer.iPoint = v.iTargetPoint;
                result.sTargetBattlePlaer.iPower = v.iTargetPower;
                result.sTargetBattlePlaer.emCardType = v.emTargetCardType;
                result.sTargetBattlePlaer.emCardBonus = v.emTargetCardBonus;
                result.sTargetBattlePlaer.iTotaldBonus = v.iTargetTotaldBonus;
                result.sTargetBattlePlaer.emMoraResult = v.emTargetMoraResult;

                result.emBattleType = v.emBattleType;
                result.emeGameResult = v.emeGameResult;

                result.iOldRank = v.iOldRank;
                result.iNewRank = v.iNewRank;
                result.iAddViews = v.iAddViews;

                SWDApplication.instance.battleSystem.BattlePlayResult(result);

                // After the result is handed to battleSystem, quest 131 is checked. If the player
                // has it and it is not yet accomplished, it is set to accomplished through
                // JsonSlot_Quest. If the key is missing, this step is skipped.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(131))
                {
                    var s = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[131];
                    if (s.emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
                    {
                        JsonSlot_Quest.SetQuest(s.iDBFID, ENUM_SetQuestStage.ENUM_SetQuestStage_Accomplish);
                    }
                }
            }
            else
            {
                // A failed play tears down the battle UI and releases unused memory instead of
                // showing a result.
                SWDApplication.instance.battleSystem.RemoveBattleUI();
                SWDApplication.ReleaseUnusedMemory();
            }
        }

        /// <summary>
        /// Asks for battle records; lastID is passed through as iLastID.
        /// </summary>
        public static void BattleRecord(int lastID)
        {
            PacketID id = PacketID.ENUM_JSONPG_CtoM_BattleRecord;
            if (!CheckPacketUnlockTime(id))
                return;

            JSONPG_CtoM_BattleRecord v = new JSONPG_CtoM_BattleRecord(System.Convert.ToInt32(id), SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
            v.iLastID = lastID;
            SWDApplication.instance.mainServerService.send(v);
        }

        /// <summary>
        /// Nothing happens for a record reply unless Result is 0.
        /// </summary>
        private void _JSONPG_MtoC_BattleRecordResult(object data)
        {
            JSONPG_MtoC_BattleRecordResult v = data as JSONPG_MtoC_BattleRecordResult;
            v.SetBase(true, 0);

            if (v.Result == 0)
            {
                // The correction time is stored before the record UI is opened.
                SWDApplication.instance.battleSystem.SetCorrectionTime(v.iCorrectionTime);
                SWDApplication.instance.battleSystem.OpenBattleRecordUI();
            }
        }
    }
