/*
 * Receives role-synchronisation packets from the server and applies each one to client-side game
 * state. initServerHandler binds every packet ID to a payload type and a private handler. When a
 * packet arrives, its handler casts the payload back to that type and calls SetBase(true) on it.
 * It then copies the fields into roleSystem's player data, or hands them to another subsystem
 * reached through SWDApplication.instance, such as the fans, room, battle, masters or grow
 * systems. Most data kinds come as clear, update and delete packets, beside one whole-record load
 * of the base role data and two enum-keyed single-value setters; relative times in seconds become
 * absolute DateTime values on the server clock.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI; 

/// <summary>
/// Holds no fields of its own: every handler reads and writes state owned by the
/// SWDApplication.instance subsystems or by static managers. The final state therefore depends on
/// the order in which the server sends packets. For example, a clear packet followed by three
/// updates leaves three entries, while the same updates followed by the clear leave none.
/// </summary>
public class JsonSlot_RoleSync : BaseHandler
{
    /// <summary>
    /// Both arguments go to BaseHandler unchanged. The constructor registers no listener; that
    /// happens only in the initServerHandler override below.
    /// </summary>
    public JsonSlot_RoleSync(SWDApplication gameApplication
        , SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }

    /// <summary>
    /// Binds each packet ID to the payload type to build and the handler to call with it. The Type
    /// given for an ID must be the type its handler casts to with 'as'. If the two differ, the cast
    /// yields null and the handler's first member access throws a NullReferenceException. Adding a
    /// packet therefore takes both a registration here and a handler whose cast names the same
    /// type.
    /// </summary>
    protected override void initServerHandler()
    {
        // The integer setter comes first. Its single handler switches on emType to reach dozens of
        // separate role values, so this one registration covers most single-stat changes the
        // server pushes.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MinPacketID, 
            typeof(JSONPG_MtoC_RoleSync_SetValueForInt),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_SetValueForInt));

        // Unsigned counterpart of the setter above. Its handler only writes whole uint flag words.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_SetValueForUINT, 
            typeof(JSONPG_MtoC_RoleSync_SetValueForUINT),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_SetValueForUINT));
        
        // The base-record packet replaces almost every field of sRoleBaseData at once. SyncFinish,
        // registered next, only calls roleSystem.SetRoleSyncFinish and carries no role data.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_BaseRoleData, 
            typeof(JSONPG_MtoC_RoleSync_BaseRoleData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_BaseRoleData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_SyncFinish, 
            typeof(JSONPG_MtoC_RoleSync_SyncFinish),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_SyncFinish));

        // Clothes updates build a fresh S_ClothesData per packet and hand it to roleSystem.
        // Clothes deletion, registered next, identifies the piece by iDBFID alone.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateClothesData, 
            typeof(JSONPG_MtoC_RoleSync_UpdateClothesData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateClothesData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelClothesData, 
            typeof(JSONPG_MtoC_RoleSync_DelClothesData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelClothesData));

        // The reward update also recomputes rewardSystem's counters after storing the record. The
        // reward delete handler only removes by ui64Serial and calls no rewardSystem method.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateRewardData, 
            typeof(JSONPG_MtoC_RoleSync_UpdateRewardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateRewardData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelRewardData, 
            typeof(JSONPG_MtoC_RoleSync_DelRewardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelRewardData));

        // The social update routes one record to the friend list or the apply list according to
        // its emSocialState. The two delete packets below key on different IDs: friends by
        // iTargetRoleID, applies and visits by iID.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSocialData, 
            typeof(JSONPG_MtoC_RoleSync_UpdateSocialData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateSocialData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelFriendData, 
            typeof(JSONPG_MtoC_RoleSync_DelFriendData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelFriendData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelApplyData, 
            typeof(JSONPG_MtoC_RoleSync_DelApplyData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelApplyData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateEntertain, 
            typeof(JSONPG_MtoC_RoleSync_UpdateEntertain),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateEntertain));

        // Three bulk clears follow. Clothes are cleared for one group only; rewards and both
        // social lists are emptied in full.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearClothesData, 
            typeof(JSONPG_MtoC_RoleSync_ClearClothesData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearClothesData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearRewardData, 
            typeof(JSONPG_MtoC_RoleSync_ClearRewardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearRewardData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearSocialData, 
            typeof(JSONPG_MtoC_RoleSync_ClearSocialData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearSocialData));

        // Wear, salon and outfit updates share one payload shape: a slot position enum, passed on
        // as an int, plus the iDBFID placed in that slot.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateWearData,
            typeof(JSONPG_MtoC_RoleSync_UpdateWearData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateWearData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSalonData,
            typeof(JSONPG_MtoC_RoleSync_UpdateSalonData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateSalonData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOutfitData,
            typeof(JSONPG_MtoC_RoleSync_UpdateOutfitData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateOutfitData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateClothesStorage,
            typeof(JSONPG_MtoC_RoleSync_UpdateClothesStorage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateClothesStorage));

        // These three packets each overwrite their own 15-entry ability block: wear, suit or
        // furniture. The base abilities set by the integer setter and the base-record load are
        // left untouched.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_WearAbilityData,
            typeof(JSONPG_MtoC_RoleSync_WearAbilityData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_WearAbilityData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_SuitAbilityData,
            typeof(JSONPG_MtoC_RoleSync_SuitAbilityData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_SuitAbilityData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_FurnitureAbilityData,
            typeof(JSONPG_MtoC_RoleSync_FurnitureAbilityData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_FurnitureAbilityData));

        // Event and notice flags are written word by word into fixed-size flag containers. Each
        // handler stops at the container's size, so extra words in a packet are dropped.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateEventFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdateEventFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateEventFlag));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdateNoticeFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateNoticeFlag));

        // The finish and breach records write fixed-length counter tables indexed by enum
        // position. The payload arrays must be at least as long as the loops in their handlers.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_WorkFinishRecord,
            typeof(JSONPG_MtoC_RoleSync_WorkFinishRecord),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_WorkFinishRecord));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_NoticeFinishRecord,
            typeof(JSONPG_MtoC_RoleSync_NoticeFinishRecord),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_NoticeFinishRecord));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_NoticeBreachRecord,
            typeof(JSONPG_MtoC_RoleSync_NoticeBreachRecord),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_NoticeBreachRecord));

        // Portrait, CG-memory, suit-reward and furniture-reward flags each replace words of a flag
        // container kept in sRoleBaseData, clipped to that container's size.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdatePortraitFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdatePortraitFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdatePortraitFlag));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag,
            typeof(JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag));

        // From here, quests, notices, close-ups, offline messages, awards, short messages, items,
        // explore, favorability and achievements mostly follow one clear/update/delete pattern.
        // Explore, favorability and achievements have clear and update only. A clear empties the
        // roleSystem collection, an update passes one freshly built record to roleSystem, and a
        // delete removes one record by its key.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearQuestData,
            typeof(JSONPG_MtoC_RoleSync_ClearQuestData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearQuestData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateQuestData,
            typeof(JSONPG_MtoC_RoleSync_UpdateQuestData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateQuestData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelQuestData,
            typeof(JSONPG_MtoC_RoleSync_DelQuestData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelQuestData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearNoticeData,
            typeof(JSONPG_MtoC_RoleSync_ClearNoticeData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearNoticeData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticeData,
            typeof(JSONPG_MtoC_RoleSync_UpdateNoticeData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateNoticeData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelNoticeData,
            typeof(JSONPG_MtoC_RoleSync_DelNoticeData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelNoticeData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearCloseUpData,
            typeof(JSONPG_MtoC_RoleSync_ClearCloseUpData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearCloseUpData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCloseUpData,
            typeof(JSONPG_MtoC_RoleSync_UpdateCloseUpData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateCloseUpData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelCloseUpData,
            typeof(JSONPG_MtoC_RoleSync_DelCloseUpData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelCloseUpData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearOfflineMessage,
            typeof(JSONPG_MtoC_RoleSync_ClearOfflineMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearOfflineMessage));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOfflineMessage,
            typeof(JSONPG_MtoC_RoleSync_UpdateOfflineMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateOfflineMessage));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelOfflineMessage,
            typeof(JSONPG_MtoC_RoleSync_DelOfflineMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelOfflineMessage));

        // Clearance and support events are single records inside sRoleBaseData rather than lists.
        // Their handlers overwrite the stored record in place and only show an incident when the
        // sync type is Add.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearanceEvent,
            typeof(JSONPG_MtoC_RoleSync_ClearanceEvent),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearanceEvent));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_SupportEvent,
            typeof(JSONPG_MtoC_RoleSync_SupportEvent),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_SupportEvent));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearAwardsData,
            typeof(JSONPG_MtoC_RoleSync_ClearAwardsData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearAwardsData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateAwardsData,
            typeof(JSONPG_MtoC_RoleSync_UpdateAwardsData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateAwardsData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelAwardsData,
            typeof(JSONPG_MtoC_RoleSync_DelAwardsData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelAwardsData));

        // Both exchange notices only build a confirm-window message from static data tables. They
        // change no stored role state.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClothesExchange,
            typeof(JSONPG_MtoC_RoleSync_ClothesExchange),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClothesExchange));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ItemExchange,
            typeof(JSONPG_MtoC_RoleSync_ItemExchange),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ItemExchange));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearShortMessage,
            typeof(JSONPG_MtoC_RoleSync_ClearShortMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearShortMessage));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateShortMessage,
            typeof(JSONPG_MtoC_RoleSync_UpdateShortMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateShortMessage));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelShortMessage,
            typeof(JSONPG_MtoC_RoleSync_DelShortMessage),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelShortMessage));


        // All four masters packets feed mastersSystem, apart from the voter result, which writes
        // iCorrectCount on the role. RankingCommon creates or refreshes rankTemp and sets
        // getRankTime; each MastersRanking packet adds one ranking row.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MastersVoter,
            typeof(JSONPG_MtoC_RoleSync_MastersVoter),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_MastersVoter));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MastersBallot,
            typeof(JSONPG_MtoC_RoleSync_MastersBallot),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_MastersBallot));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MastersRankingCommon,
            typeof(JSONPG_MtoC_RoleSync_MastersRankingCommon),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_MastersRankingCommon));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MastersRanking,
            typeof(JSONPG_MtoC_RoleSync_MastersRanking),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_MastersRanking));

        // Fans data goes to fansEventSystem as a flag word plus the event payload, without being
        // copied into roleSystem.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFansData,
           typeof(JSONPG_MtoC_RoleSync_UpdateFansData),
           new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateFansData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearItemData,
            typeof(JSONPG_MtoC_RoleSync_ClearItemData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearItemData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateItemData,
            typeof(JSONPG_MtoC_RoleSync_UpdateItemData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateItemData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelItemData,
            typeof(JSONPG_MtoC_RoleSync_DelItemData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelItemData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearExploreData,
            typeof(JSONPG_MtoC_RoleSync_ClearExploreData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearExploreData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateExploreData,
            typeof(JSONPG_MtoC_RoleSync_UpdateExploreData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateExploreData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearFavorabilityData,
            typeof(JSONPG_MtoC_RoleSync_ClearFavorabilityData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearFavorabilityData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateFavorabilityData,
            typeof(JSONPG_MtoC_RoleSync_UpdateFavorabilityData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateFavorabilityData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearAchievementData,
            typeof(JSONPG_MtoC_RoleSync_ClearAchievementData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearAchievementData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateAchievementData,
            typeof(JSONPG_MtoC_RoleSync_UpdateAchievementData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateAchievementData));

        // A leaderboard clear removes one board type only, chosen by emType. Each update adds one
        // row, and the target-avatar packet updates a separate avatar record.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearLeaderboard,
            typeof(JSONPG_MtoC_RoleSync_ClearLeaderboard),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearLeaderboard));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateLeaderboardData,
            typeof(JSONPG_MtoC_RoleSync_UpdateLeaderboardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateLeaderboardData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateTargetAvatarData,
            typeof(JSONPG_MtoC_RoleSync_UpdateTargetAvatarData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateTargetAvatarData));

        // Battle targets, data, reports and records go to battleSystem rather than roleSystem.
        // Only targets have clear and delete packets; the other three are update-only.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearBattleTarget,
            typeof(JSONPG_MtoC_RoleSync_ClearBattleTarget),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearBattleTarget));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleTarget,
            typeof(JSONPG_MtoC_RoleSync_UpdateBattleTarget),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateBattleTarget));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelBattleTarget,
            typeof(JSONPG_MtoC_RoleSync_DelBattleTarget),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelBattleTarget));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleData,
            typeof(JSONPG_MtoC_RoleSync_UpdateBattleData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateBattleData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleReport,
            typeof(JSONPG_MtoC_RoleSync_UpdateBattleReport),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateBattleReport));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateBattleRecord,
            typeof(JSONPG_MtoC_RoleSync_UpdateBattleRecord),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateBattleRecord));

        // Store and company packets each carry one table row with a reset count, a flag word and
        // an optional list. They go to shoppingMallSystem and noticeSystem respectively.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateGoodsStoreData,
            typeof(JSONPG_MtoC_RoleSync_UpdateGoodsStoreData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateGoodsStoreData));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateCompanyData,
            typeof(JSONPG_MtoC_RoleSync_UpdateCompanyData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateCompanyData));

        // Notify has four behaviours chosen by emType: a GM debug line, a confirm window, a news
        // event, or a confirm window whose button restarts the app.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_Notify,
            typeof(JSONPG_MtoC_RoleSync_Notify),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_Notify));

        // Login reward info also writes a limited-sale reset time into the role prefs, computed
        // from the server clock when the packet arrives.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_LoginRewardInfo,
            typeof(JSONPG_MtoC_RoleSync_LoginRewardInfo),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_LoginRewardInfo));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_Broadcast,
            typeof(JSONPG_MtoC_RoleSync_Broadcast),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_Broadcast));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_NotifyMessages,
            typeof(JSONPG_MtoC_RoleSync_NotifyMessages),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_NotifyMessages));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_QuestDailyCount,
            typeof(JSONPG_MtoC_RoleSync_QuestDailyCount),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_QuestDailyCount));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DateData,
            typeof(JSONPG_MtoC_RoleSync_DateData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DateData));

        // Both of these packets only produce UI reactions. ConnectionsFull also leaves the current
        // scene.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_MissPunish,
            typeof(JSONPG_MtoC_RoleSync_MissPunish),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_MissPunish));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ConnectionsFull,
            typeof(JSONPG_MtoC_RoleSync_ConnectionsFull),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ConnectionsFull));

        // Each furniture packet replaces roomSystem's whole furniture list rather than adding to
        // it.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_FurnitureData, 
            typeof(JSONPG_MtoC_RoleSync_FurnitureData), 
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_FurnitureData));

        // Every handler from TargetAwards through the four grow packets applies its payload only
        // when Result is 0. Any other Result is ignored silently.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_TargetAwards,
            typeof(JSONPG_MtoC_RoleSync_TargetAwards),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_TargetAwards));

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateGrowData, typeof(JSONPG_MtoC_RoleSync_UpdateGrowData), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateGrowData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_DelGrowData, typeof(JSONPG_MtoC_RoleSync_DelGrowData), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_DelGrowData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_GrowRankingCommon, typeof(JSONPG_MtoC_RoleSync_GrowRankingCommon), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_GrowRankingCommon));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_GrowRanking, typeof(JSONPG_MtoC_RoleSync_GrowRanking), new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_GrowRanking));

        // The handler name lacks the 'Update' that the packet type carries. Its cast still targets
        // JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag, the type given here, so the pairing holds.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag,
            typeof(JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_PayDoubleFlag));

        // Operational rewards are kept on m_PlayerRoleData itself, through ClearOperationalReward
        // and SetOperationalReward, not in sRoleBaseData.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_ClearOperationalRewardData,
            typeof(JSONPG_MtoC_RoleSync_ClearOperationalRewardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_ClearOperationalRewardData));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateOperationalRewardData,
            typeof(JSONPG_MtoC_RoleSync_UpdateOperationalRewardData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateOperationalRewardData));

        // Personal bests for work and notices are passed to roleSystem as an enum type plus a
        // score.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest,
            typeof(JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest));
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest,
            typeof(JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest));

        // Activity reports go to the ActivityNpgSys singleton. The handler first computes a sort
        // key that places the player's own reports apart from other players' reports.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateActivityNpgReport,
            typeof(JSONPG_MtoC_RoleSync_UpdateActivityNpgReport),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateActivityNpgReport));

        // The limited-store packet resets the stored buy counts before copying the new ones.
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_RoleSync_UpdateLimtedStoreData,
            typeof(JSONPG_MtoC_RoleSync_UpdateLimtedStoreData),
            new SwdServerService.ReceivedDataDelegate(_JSONPG_MtoC_RoleSync_UpdateLimtedStoreData));
    }

    // ###########################################################################################
    //
    // PacketID=18/20  整數型態同步
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_SetValueForInt(System.Object data)
    {
        // Every handler opens the same way: the payload arrives as object and 'as' turns it back
        // into the type registered for this packet ID. With a matching registration the result is
        // never null.
        JSONPG_MtoC_RoleSync_SetValueForInt bigData = data as JSONPG_MtoC_RoleSync_SetValueForInt;

        // SetBase(true) is called before any field is read, as in every handler of this class.
        bigData.SetBase(true);

        // emType picks the single role value that iValue replaces; an emType with no case here is
        // ignored without error. The cases use three styles: roleSystem setters, direct writes
        // into m_PlayerRoleData.sRoleBaseData, and a few with follow-up calls into other systems.
        // A new value type needs its own case here.
        switch (bigData.emType)
        {
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Acting:                        //演技
                // Each of the 15 ability cases hands iValue to SetAbility with the matching
                // ENUM_AbilityType. These are the same 15 slots that the base-record load fills by
                // array position.
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Acting);                           
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Song:                          //唱歌   
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Song);                    
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Manners:                       //儀態              
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Manners);                 
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Eloquence:                     //口才            
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Eloquence);           
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Dynamic:                       //機動          
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Dynamic);          
                break; 
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Wit:                           //機智      
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Wit);      
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Confidence:                    //自信      
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Confidence);       
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Physical:                     //體力    
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Physical);       
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Sexy:                          //性感   
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Sexy);                      
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Rebellion:                     //叛逆    
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Rebellion);    
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Affinity:                     //人氣 
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Affinity);    
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Fashion:                      //時尚    
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Fashion);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Fame:                         //名聲    
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Fame);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Views:                        //魅力 
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Views);
                // Views is one of only two cases, with Level, that also notify fansSystem. The
                // call comes after SetAbility, so the new value is already stored when the fans
                // system is told.
                SWDApplication.instance.fansSystem.OnPopularityOrLevelUpdate();
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Pressure:                     //抗壓性
                SWDApplication.instance.roleSystem.SetAbility(bigData.iValue, ENUM_AbilityType.ENUM_AbilityType_Pressure);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Acting:                 //演技 
                // Gift values use SetGifts with ENUM_GiftsType. The eight gift cases mirror the
                // first eight ability names but are stored separately from the abilities.
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Acting);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Song:                   //唱歌   
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Song);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Manners:                //儀態   
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Manners);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Eloquence:              //口才   
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Eloquence);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Dynamic:                //機動   
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Dynamic); 
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Wit:                    //機智   
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Wit);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Confidence:             //自信 
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Confidence);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Gifts_Physical:               //體力
                SWDApplication.instance.roleSystem.SetGifts(bigData.iValue, ENUM_GiftsType.ENUM_GiftsType_Physical);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Savvy_Acting:               //演技經驗
                // Savvy and savvy experience are two separate values per career. The five cases
                // here go to SetSavvy, while the five Exp cases below go to SetSavvyExp with the
                // same ENUM_SavvyType members.
                SWDApplication.instance.roleSystem.SetSavvy(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Acting);                
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Savvy_Song:                   //唱歌經驗
                SWDApplication.instance.roleSystem.SetSavvy(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Song);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Savvy_Model:                  //模特兒經驗
                SWDApplication.instance.roleSystem.SetSavvy(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Model);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Savvy_Host:                   //主持經驗
                SWDApplication.instance.roleSystem.SetSavvy(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Host);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Savvy_Dance:                  //舞蹈經驗
                SWDApplication.instance.roleSystem.SetSavvy(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Dance);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Exp_Acting:                  //演技經驗
                // Experience counterparts of the savvy cases above. The inline comments repeat the
                // savvy wording, but these cases call SetSavvyExp.
                SWDApplication.instance.roleSystem.SetSavvyExp(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Acting);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Exp_Song:                    //唱歌經驗
                SWDApplication.instance.roleSystem.SetSavvyExp(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Song);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Exp_Model:                   //模特兒經驗 
                SWDApplication.instance.roleSystem.SetSavvyExp(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Model);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Exp_Host:                    //主持經驗
                SWDApplication.instance.roleSystem.SetSavvyExp(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Host);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Exp_Dance:                   //舞蹈經驗
                SWDApplication.instance.roleSystem.SetSavvyExp(bigData.iValue, ENUM_SavvyType.ENUM_SavvyType_Dance);                   
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Status:                      //狀態
                // Status, brokerage, level, money, diamonds, AP and login days all go through
                // SetRole_ setters rather than direct field writes.
                SWDApplication.instance.roleSystem.SetRole_Status(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Brokerage:                   //經紀等級                      
                SWDApplication.instance.roleSystem.SetRole_Brokerage(bigData.iValue);               
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Level:                       //等級                                   
                //判斷
                if (bigData.iValue > SWDApplication.instance.roleSystem.GetRole_Level())
                {
                    // Reached only when the incoming level is strictly higher than the stored one:
                    // 11 over 10 sets the flag, while 10 over 10 or 9 over 10 does not. The check
                    // must run before SetRole_Level below; afterwards both values are equal and no
                    // rise could be seen.
                    SWDApplication.instance.roleSystem.SetIsShowUpgradeEffect(true);
                }       
                // The level is stored whether it went up, stayed the same or went down. Only the
                // upgrade effect depends on the comparison above.
                SWDApplication.instance.roleSystem.SetRole_Level(bigData.iValue);
                // A level change refreshes fansSystem after the new level is stored, the same call
                // as in the Views case.
                SWDApplication.instance.fansSystem.OnPopularityOrLevelUpdate();
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Money:                       //金錢   
                SWDApplication.instance.roleSystem.SetRole_Money(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Diamond:                     //鑽石   
                SWDApplication.instance.roleSystem.SetRole_Diamond(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_AP:                          //行動點數
                SWDApplication.instance.roleSystem.SetRole_AP(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LoginDays:                   //登陸天數
                SWDApplication.instance.roleSystem.SetRole_LoginDays(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastProvideAP:               //最後一次發送行動點數
                // From here on, many cases write straight into sRoleBaseData instead of calling a
                // roleSystem setter. Setter-based and direct cases are mixed, so a new case should
                // follow whichever style its field already uses elsewhere.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastProvideAP = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CareersResetCount:           //經歷重置次數
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCareersResetCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_RewardDataCount:             //獎勵訊息數量
                SWDApplication.instance.roleSystem.SetRole_RewardDataCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FriendCount:                 //好友數量
                SWDApplication.instance.roleSystem.SetRole_FriendCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ApplyCount:                  //申請數量
                SWDApplication.instance.roleSystem.SetRole_ApplyCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastAPRevertTime:            //最後AP回復時間
                SWDApplication.instance.roleSystem.SetRole_LastAPRevertTime(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Title:                       //稱號
                SWDApplication.instance.roleSystem.SetRole_Title(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_TitleLevel:                  //稱號等級
                SWDApplication.instance.roleSystem.SetRole_TitleLevel(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxClothesCount:             //衣櫥最大數量
                // Clothes capacity, cup count, clothes count and furniture count go through
                // roleSystem setters, unlike the neighbouring direct writes.
                SWDApplication.instance.roleSystem.SetMaxClothesCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CupCount:                    //獎盃總數
                SWDApplication.instance.roleSystem.SetCupCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ClothesCount:                    //衣櫥總數
                SWDApplication.instance.roleSystem.SetClothesCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_RoomLevel:                   //房間等級
                // Room level is stored on the role first; the room system then gets background
                // updates at the same level.
                SWDApplication.instance.roleSystem.SetRoomLevel(bigData.iValue);
                // Three background updates are added for one level change, for the Deep, Closet
                // and Trophy areas, each with the new level. A room level of 3 adds (3, Deep), (3,
                // Closet) and (3, Trophy) in that order.
                SWDApplication.instance.roomSystem.AddUpdateBG(bigData.iValue, ERoomBG.Deep);
                SWDApplication.instance.roomSystem.AddUpdateBG(bigData.iValue, ERoomBG.Closet);
                SWDApplication.instance.roomSystem.AddUpdateBG(bigData.iValue, ERoomBG.Trophy);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ClothesImage:                //選擇衣櫥光環
                // The integer is cast straight to ENUM_ClothesImage. The cast keeps whatever value
                // arrives, including one that has no named member.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage = (ENUM_ClothesImage)bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FurnitureCount:              //家具總數
                SWDApplication.instance.roleSystem.SetFurnitureCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ArtsExp:
                // ArtsExp and AppendGifts use roleSystem setters, although sArtistData.iArtsExp
                // and iAppendGifts are written directly in the base-record load.
                SWDApplication.instance.roleSystem.SetRole_ArtsExp(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_AppendGifts:
                SWDApplication.instance.roleSystem.SetAppendGifts(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastClearanceEvent:                      //最後一次好友通關
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastClearanceEvent = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastSupportEvent:                           //最後一次好友站台
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastSupportEvent = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_SalonLevel:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSalonLevel = bigData.iValue;
                break;            
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_TakeNoticeCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iTakeNoticeCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ResetTakeNoticeCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iResetTakeNoticeCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ItemMallBuyApCount:                  //當日購買AP數量
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_VipLevel:                           //VIP等級
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipLevel = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_VipExp:                           //VIP經驗
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVipExp = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Portrait:                           //頭像
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iPortrait = bigData.iValue;
                break;            
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_StarAgency:                        //代言商
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgency = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ItemMallBuyMoneyResetCount:                  
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyMoneyResetCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ItemMallBuyItemResetCount:                  
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyItemResetCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ItemMallBuyApResetCount:                  
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iItemMallBuyApResetCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_StarAgencyTakeNoticeCount:                  
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyTakeNoticeCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_StarAgencyInvestCount:                  
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iStarAgencyInvestCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_Contribution:                               //代言商領取報酬次數
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iContribution = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitStorageUnlock:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitStorageUnlock = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearStorageUnlock:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearStorageUnlock = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitStorageUse:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitStorageUse = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearStorageUse:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearStorageUse = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_OutfitSlot:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iOutfitSlot = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WearSlot:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWearSlot = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FreeTakeFansCount:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFreeTakeFansCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ChargeTakeFansCount:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iChargeTakeFansCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_FreeRefreshFansCount:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFreeRefreshFansCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ChargeRefreshFansCount:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iChargeRefreshFansCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_DayDiamondCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iDayDiamondCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_IqiyiVipRewardYearDay:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iIqiyiVipRewardYearDay = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_IsIqiyiVip:
                // Only zero maps to "0". Every other value, including negative ones, maps to "1":
                // 0 gives "0", while 1, 5 and -1 all give "1". Nothing is stored in sRoleBaseData
                // for this case.
                if (bigData.iValue == 0)
                {
                    SWDApplication.instance.PPSGetVipType("0");
                }
                else
                {
                    SWDApplication.instance.PPSGetVipType("1");
                }
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_VisitRewardTimes:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVisitRewardTimes = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ProgressFlag:
                // The int is reinterpreted as uint before storing. With C#'s default unchecked
                // conversion a negative value keeps its bits, so -1 becomes 4294967295 with all 32
                // flags set.
                SWDApplication.instance.roleSystem.SetRole_ProgressFlag((uint)bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CorrectCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MastersState:
                // The integer is cast to ENUM_MastersRegistrationState as it stands, and the field
                // is written before OnMastersStateChange runs. mastersSystem is notified after the
                // new state is already in place.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState = (ENUM_MastersRegistrationState)bigData.iValue;
                SWDApplication.instance.mastersSystem.OnMastersStateChange();
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CanvassingCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCanvassingCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_AchievementNotifyCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_SystemYearDay:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CloseSpecialTraderTime:                       
                // iValue counts seconds from now, not a timestamp. It is added to the current
                // server time, so 3600 stores a DateTime one hour after the packet was handled.
                // The field name starts with i but holds a DateTime.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime = S_Tools.GetServerDateTime().AddSeconds(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxResetGoods2:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetGoods2 = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CraftLevel:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftLevel = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_CraftExp:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCraftExp = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_NowActivityLoginRewardGUID:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityLoginRewardGUIDPart:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityLoginRewardGUIDPart = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastActivityLoginRewardDay:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastActivityLoginRewardDay = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_LastLoginYearDay:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastLoginYearDay = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MainQuest:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMainQuest = bigData.iValue;
                break;


            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxBuyApCount:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBuyApCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxBattleTimes:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBattleTimes = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxVisitRewardTimes:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxVisitRewardTimes = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxTakeNoticeTimes:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxTakeNoticeTimes = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxResetBattle:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetBattle = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxResetGoods:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetGoods = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxResetTakeNotice:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetTakeNotice = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxFriendCount:
                // MaxFriendCount is the only one of the Max caps that goes through a roleSystem
                // setter; the other caps are direct writes.
                SWDApplication.instance.roleSystem.SetMaxFriendCount(bigData.iValue);
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxAP:                       
                // AP capacity, battle bonus and wage bonus are plain stores. The current AP itself
                // is set through SetRole_AP in its own case above.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxAP = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_BattleBonus:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iBattleBonus = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_WageBonus:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iWageBonus = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxOutfitStorage:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxOutfitStorage = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxWearStorage:                       
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxWearStorage = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_MaxResetTakeFans:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetTakeFans = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_iMonthly:
                // The three monthly values and the buy-to-win count are separate fields, each
                // replaced on its own by its own emType.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMonthly = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_iMonthlyGet:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMonthlyGet = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_iMonthlyCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMonthlyCount = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_iBuyToWinCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iBuyToWinCount = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityNpg_LastGUID:
                // The activity GUID and count arrive as two separate packets, so they can hold
                // values from different updates until both have arrived.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastGUID = bigData.iValue;
                break;

            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_ActivityNpg_LastCount:
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityNpg_LastCount = bigData.iValue;
                break;
            case ENUM_SetRoleValueType_int.ENUM_SetRoleValueType_int_iQuestDailyCount:
                // This case writes iQuestDailyCount on the role record. The QuestDailyCount packet
                // below goes to questSystem instead.
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iQuestDailyCount = bigData.iValue;
                break;
        }
    }

    // ###########################################################################################
    //
    // PacketID=19/20 unsigned整數型態同步
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_SetValueForUINT(System.Object data)
    {
        // Same opening as the integer setter, for the unsigned payload type.
        JSONPG_MtoC_RoleSync_SetValueForUINT bigData = data as JSONPG_MtoC_RoleSync_SetValueForUINT;

        bigData.SetBase(true);

        // Only two unsigned targets exist, and any other emType is ignored. Each case replaces a
        // whole 32-bit flag word, so every flag in that word changes at once: writing 5 sets bits
        // 0 and 2 and clears all the others.
        switch (bigData.emType)
        {
            case ENUM_SetRoleValueType_UINT.ENUM_SetRoleValueType_UINT_QuestDailyRewardFlag:                   //任務每日獎勵旗標
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.sRewardFlag.flagData = bigData.uiValue;
                break;
            case ENUM_SetRoleValueType_UINT.ENUM_SetRoleValueType_UINT_VIPRewardFlag:                           //VIP每日獎勵次數
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sVIPRewardFlag.flagData = bigData.uiValue;
                break;
        }
    }
    // ###########################################################################################
    //
    // PacketID=0102HEX 角色基本資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_BaseRoleData(System.Object data)
    {
        // Whole base-record load: almost every sRoleBaseData field is overwritten from this one
        // packet. Fields the packet does not carry keep their previous values. Loops over
        // fixed-size arrays expect the payload arrays to be at least as long as the loop counts.
        JSONPG_MtoC_RoleSync_BaseRoleData bigData = data as JSONPG_MtoC_RoleSync_BaseRoleData;

        bigData.SetBase(true);

        // The loading screen opens only when this packet arrives while the Star_Login scene is
        // loaded. During play, the same packet updates the data without any screen change.
        if (UnityEngine.Application.loadedLevelName.Equals("Star_Login"))
        {
            SWDApplication.instance.OpenLoading();
        }

        // Every assignment below writes a field of this sRoleBaseData taken from the player data.
        // The rest of the method only copies packet fields across, with a few setter calls mixed
        // in.
        S_RoleBaseData sRoleBaseData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData;

        sRoleBaseData.iTimestamp = bigData.iTimestamp;
        sRoleBaseData.strAccountID = bigData.strAccountID;
        sRoleBaseData.strRoleName = bigData.strRoleName;
        sRoleBaseData.iRolePassword = bigData.iRolePassword;
        sRoleBaseData.strBabyName = bigData.strBabyName;
        sRoleBaseData.strNickName = bigData.strNickName;

        sRoleBaseData.sArtistData.emArtsLocation = bigData.emArtsLocation;
        sRoleBaseData.sArtistData.iArtsExp = bigData.iArtsExp;
        sRoleBaseData.sArtistData.emStatus = bigData.emStatus;
        sRoleBaseData.sArtistData.iAge = bigData.iAge;
        sRoleBaseData.sArtistData.iBirthdayM = bigData.iBirthdayM;
        sRoleBaseData.sArtistData.iBirthdayD = bigData.iBirthdayD;
        sRoleBaseData.sArtistData.emConstellationType = bigData.emConstellationType;
        sRoleBaseData.sArtistData.emSex = bigData.emSex;
        sRoleBaseData.sArtistData.iHeight = bigData.iHeight;
        sRoleBaseData.sArtistData.iweight = bigData.iweight;
        sRoleBaseData.sArtistData.iBrokerage = bigData.iBrokerage;

        for (int i = 0 ; i < 15 ;i++)
        {
            // Ability i in the payload becomes ENUM_AbilityType value i, for positions 0 to 14.
            // sAbility must hold at least 15 entries, or the indexer throws before later fields
            // are copied.
            sRoleBaseData.sArtistData.sAbility.Set(bigData.sAbility[i], (ENUM_AbilityType)i);
        }
        for (int i = 0 ; i < 8;i++)
        {
            // Same positional mapping for gifts: eight entries, index i becomes ENUM_GiftsType i.
            sRoleBaseData.sArtistData.sGifts.Set(bigData.sGifts[i], (ENUM_GiftsType)i);
        }
        for (int i = 0 ; i < 5;i++)
        {
            // Savvy and savvy experience each read five entries, both mapped onto ENUM_SavvyType
            // by position.
            sRoleBaseData.sArtistData.sSavvy.Set(bigData.sSavvy[i], (ENUM_SavvyType)i);
        }
        for (int i = 0 ; i < 5;i++)
        {               
            sRoleBaseData.sArtistData.sExp.Set(bigData.sExp[i], (ENUM_SavvyType)i);            
        }
        
        sRoleBaseData.emBloodType = bigData.emBloodType;        
        sRoleBaseData.iHairColor = bigData.iHairColor;
        // The progress flag arrives as a signed int and is reinterpreted as uint, the same
        // conversion the integer setter uses for its ProgressFlag case.
        sRoleBaseData.sRoleProgressFlag.flagData = (uint)bigData.sRoleProgressFlag;
        // CheckStarAgencyOpen runs right after iLevel is written on the same line. It runs before
        // the fields further down, such as iStarAgency, are copied from this packet.
        sRoleBaseData.iLevel = bigData.iLevel; SWDApplication.instance.userGuideSystem.CheckStarAgencyOpen();
        sRoleBaseData.iMoney = bigData.iMoney;
        sRoleBaseData.iDiamond = bigData.iDiamond;
        sRoleBaseData.iAP = bigData.iAP;
        sRoleBaseData.iLoginDays = bigData.iLoginDays;        
        sRoleBaseData.iRewardDataCount = bigData.iRewardDataCount;
        sRoleBaseData.iFriendCount = bigData.iFriendCount;
        sRoleBaseData.iApplyCount = bigData.iApplyCount;
        sRoleBaseData.iTitle = bigData.iTitle;
        sRoleBaseData.iTitleLevel = bigData.iTitleLevel;
        // Savvy titles go through a roleSystem setter, one call per savvy type. The payload
        // carries them as five named fields, _0 to _4, not as an array.
        SWDApplication.instance.roleSystem.SetRole_SavvyTitle(ENUM_SavvyType.ENUM_SavvyType_Acting, bigData.iSavvyTitle_0);//演技
        SWDApplication.instance.roleSystem.SetRole_SavvyTitle(ENUM_SavvyType.ENUM_SavvyType_Song, bigData.iSavvyTitle_1);//唱歌
        SWDApplication.instance.roleSystem.SetRole_SavvyTitle(ENUM_SavvyType.ENUM_SavvyType_Model, bigData.iSavvyTitle_2);//模特
        SWDApplication.instance.roleSystem.SetRole_SavvyTitle(ENUM_SavvyType.ENUM_SavvyType_Host, bigData.iSavvyTitle_3);//主持
        SWDApplication.instance.roleSystem.SetRole_SavvyTitle(ENUM_SavvyType.ENUM_SavvyType_Dance, bigData.iSavvyTitle_4);//舞蹈
        sRoleBaseData.iClothesCount = bigData.iClothesCount;
        sRoleBaseData.iFurnitureCount = bigData.iFurnitureCount;
        sRoleBaseData.iMaxClothesCount = bigData.iMaxClothesCount; 
        sRoleBaseData.iLastLoginYearDay = bigData.iLastLoginYearDay;
        sRoleBaseData.iAchievementNotifyCount = bigData.iAchievementNotifyCount;

        sRoleBaseData.iCareersResetCount = bigData.iCareersResetCount;

        // Portrait flags are copied only when the array exists and has at least two words, and
        // only the first two are used. A null or one-word array leaves the stored portrait flags
        // unchanged.
        if (bigData.sPortraitFlag != null && bigData.sPortraitFlag.Length >= 2)
        {
            sRoleBaseData.sPortraitFlag.flagData[0].flagData = bigData.sPortraitFlag[0];
            sRoleBaseData.sPortraitFlag.flagData[1].flagData = bigData.sPortraitFlag[1];
        }

        if (bigData.sCGMemoriesFlag != null)
        {
            // The CG-memory copy length is the smaller of the payload length and the container
            // size. A payload of 10 words against a container of 8 copies words 0 to 7; a payload
            // of 3 copies only 0 to 2 and leaves the rest as they were.
            var maxlength = bigData.sCGMemoriesFlag.Length;
            if (sRoleBaseData.sCGMemoriesFlag.GetIntSize() < maxlength)
                maxlength = sRoleBaseData.sCGMemoriesFlag.GetIntSize();

            for (int i = 0; i < maxlength; i++)
            {
                sRoleBaseData.sCGMemoriesFlag.flagData[i].flagData = bigData.sCGMemoriesFlag[i];
            }
        }

        // Suit and furniture reward flags each need at least four words, and exactly the first
        // four are copied. A shorter or null array leaves all four stored words untouched.
        if (bigData.sSuitRewardFlag != null && bigData.sSuitRewardFlag.Length >= 4)
        {
            sRoleBaseData.sSuitRewardFlag.flagData[0].flagData = bigData.sSuitRewardFlag[0];
            sRoleBaseData.sSuitRewardFlag.flagData[1].flagData = bigData.sSuitRewardFlag[1];
            sRoleBaseData.sSuitRewardFlag.flagData[2].flagData = bigData.sSuitRewardFlag[2];
            sRoleBaseData.sSuitRewardFlag.flagData[3].flagData = bigData.sSuitRewardFlag[3];
        }

        if (bigData.sFurnitureRewardFlag != null && bigData.sFurnitureRewardFlag.Length >= 4)
        {
            sRoleBaseData.sFurnitureRewardFlag.flagData[0].flagData = bigData.sFurnitureRewardFlag[0];
            sRoleBaseData.sFurnitureRewardFlag.flagData[1].flagData = bigData.sFurnitureRewardFlag[1];
            sRoleBaseData.sFurnitureRewardFlag.flagData[2].flagData = bigData.sFurnitureRewardFlag[2];
            sRoleBaseData.sFurnitureRewardFlag.flagData[3].flagData = bigData.sFurnitureRewardFlag[3];
        }

        sRoleBaseData.iTakeNoticeCount = bigData.iTakeNoticeCount;
        sRoleBaseData.iResetTakeNoticeCount = bigData.iResetTakeNoticeCount;
        // Daily counters and the provide/reset counts are plain copies, mirroring the matching
        // integer-setter cases that update them one at a time.
        sRoleBaseData.iItemMallBuyApCount = bigData.iItemMallBuyApCount;        
        sRoleBaseData.iSystemYearDay = bigData.iSystemYearDay;
        sRoleBaseData.iLastProvideAP = bigData.iLastProvideAP;
        sRoleBaseData.iVipLevel = bigData.iVipLevel;
        sRoleBaseData.iVipExp = bigData.iVipExp;
        sRoleBaseData.iPortrait = bigData.iPortrait;
        sRoleBaseData.iStarAgency = bigData.iStarAgency;
        sRoleBaseData.iItemMallBuyMoneyResetCount = bigData.iItemMallBuyMoneyResetCount;
        sRoleBaseData.iItemMallBuyItemResetCount = bigData.iItemMallBuyItemResetCount;
        sRoleBaseData.iItemMallBuyApResetCount = bigData.iItemMallBuyApResetCount;        
        sRoleBaseData.iStarAgencyTakeNoticeCount = bigData.iStarAgencyTakeNoticeCount;        
        sRoleBaseData.iStarAgencyInvestCount = bigData.iStarAgencyInvestCount;      
        sRoleBaseData.iContribution = bigData.iContribution;        
        sRoleBaseData.emClothesImage = bigData.emClothesImage;
        sRoleBaseData.iOutfitStorageUnlock = bigData.iOutfitStorageUnlock;
        sRoleBaseData.iWearStorageUnlock = bigData.iWearStorageUnlock;
        sRoleBaseData.iOutfitStorageUse = bigData.iOutfitStorageUse;
        sRoleBaseData.iWearStorageUse = bigData.iWearStorageUse;
        sRoleBaseData.iOutfitSlot = bigData.iOutfitSlot;
        sRoleBaseData.iWearSlot = bigData.iWearSlot;
        sRoleBaseData.iFreeTakeFansCount = bigData.iFreeTakeFansCount;
        sRoleBaseData.iChargeTakeFansCount = bigData.iChargeTakeFansCount;
        sRoleBaseData.iFreeRefreshFansCount = bigData.iFreeRefreshFansCount;
        sRoleBaseData.iChargeRefreshFansCount = bigData.iChargeRefreshFansCount;

        // The payload gives seconds remaining, converted here to an absolute time in the same way
        // as the integer setter's CloseSpecialTraderTime case. 0 stores the current server time.
        sRoleBaseData.iCloseSpecialTraderTime = S_Tools.GetServerDateTime().AddSeconds(bigData.iCloseSpecialTraderTime);

        sRoleBaseData.iCraftLevel = bigData.iCraftLevel;
        sRoleBaseData.iCraftExp = bigData.iCraftExp;        

        // The Max caps, bonuses and storage limits are copied as plain values. The integer
        // setter's MaxFriendCount case uses SetMaxFriendCount instead.
        sRoleBaseData.iMaxBuyApCount = bigData.iMaxBuyApCount;
        sRoleBaseData.iMaxBattleTimes = bigData.iMaxBattleTimes;
        sRoleBaseData.iMaxVisitRewardTimes = bigData.iMaxVisitRewardTimes;
        sRoleBaseData.iMaxTakeNoticeTimes = bigData.iMaxTakeNoticeTimes;
        sRoleBaseData.iMaxResetBattle = bigData.iMaxResetBattle;
        sRoleBaseData.iMaxResetGoods = bigData.iMaxResetGoods;        
        sRoleBaseData.iMaxResetGoods2 = bigData.iMaxResetGoods2;
        sRoleBaseData.iMaxResetTakeNotice = bigData.iMaxResetTakeNotice;
        sRoleBaseData.iMaxResetTakeFans = bigData.iMaxResetTakeFans;
        sRoleBaseData.iMaxFriendCount = bigData.iMaxFriendCount;
        sRoleBaseData.iMaxAP = bigData.iMaxAP;
        sRoleBaseData.iBattleBonus = bigData.iBattleBonus;
        sRoleBaseData.iWageBonus = bigData.iWageBonus;
        sRoleBaseData.iMaxOutfitStorage = bigData.iMaxOutfitStorage;
        sRoleBaseData.iMaxWearStorage = bigData.iMaxWearStorage;

        sRoleBaseData.iNowActivityLoginRewardGUID = bigData.iNowActivityLoginRewardGUID;
        sRoleBaseData.iActivityLoginRewardGUIDPart = bigData.iActivityLoginRewardGUIDPart;
        sRoleBaseData.iLastActivityLoginRewardDay = bigData.iLastActivityLoginRewardDay;
                        
        sRoleBaseData.iMonthly = bigData.iMonthly;
        sRoleBaseData.iMonthlyGet = bigData.iMonthlyGet;
        sRoleBaseData.iMonthlyCount = bigData.iMonthlyCount;
        sRoleBaseData.iBuyToWinCount = bigData.iBuyToWinCount;

        sRoleBaseData.iActivityNpg_LastGUID = bigData.iActivityNpg_LastGUID;
        sRoleBaseData.iActivityNpg_LastCount = bigData.iActivityNpg_LastCount;

        sRoleBaseData.iQuestDailyCount = bigData.iQuestDailyCount;
        sRoleBaseData.iVisitRewardTimes = bigData.iVisitRewardTimes;

        // Pay-double flags follow the same four-word rule as the suit and furniture reward flags
        // above.
        if (bigData.sPayDoubleFlag != null && bigData.sPayDoubleFlag.Length >= 4)
        {
            sRoleBaseData.sPayDoubleFlag.flagData[0].flagData = bigData.sPayDoubleFlag[0];
            sRoleBaseData.sPayDoubleFlag.flagData[1].flagData = bigData.sPayDoubleFlag[1];
            sRoleBaseData.sPayDoubleFlag.flagData[2].flagData = bigData.sPayDoubleFlag[2];
            sRoleBaseData.sPayDoubleFlag.flagData[3].flagData = bigData.sPayDoubleFlag[3];
        }        
        sRoleBaseData.iCupCount = bigData.iCupCount;
        sRoleBaseData.iRoomLevel = bigData.iRoomLevel;
        sRoleBaseData.iAppendGifts = bigData.iAppendGifts;
        sRoleBaseData.iLastClearanceEvent = bigData.iLastClearanceEvent;
        sRoleBaseData.iLastSupportEvent = bigData.iLastSupportEvent;
        sRoleBaseData.iSalonLevel = bigData.iSalonLevel;
        sRoleBaseData.iMainQuest = bigData.iMainQuest;
        // iSceneID, iNowDialogueID and iNowTeachID appear only in this full load; no
        // integer-setter case writes them.
        sRoleBaseData.iSceneID = bigData.iSceneID;
        sRoleBaseData.iCorrectCount = bigData.iCorrectCount;
        sRoleBaseData.emMastersState = bigData.emMastersState;

        sRoleBaseData.iCanvassingCount = bigData.iCanvassingCount;

        // The quest daily reward flag word and the daily count array are set from separate payload
        // fields. The count is assigned as a whole rather than copied entry by entry.
        sRoleBaseData.sQuestDaily.sRewardFlag.flagData = bigData.uiQuestDailyRewardFlag;
        sRoleBaseData.sQuestDaily.sCount = bigData.sQuestDailyCount;

        sRoleBaseData.iNowDialogueID = bigData.iNowDialogueID;
        sRoleBaseData.iNowTeachID = bigData.iNowTeachID;

        // The VIP reward flag word is replaced whole, as in the unsigned setter's VIPRewardFlag
        // case.
        sRoleBaseData.sVIPRewardFlag.flagData = bigData.sVIPRewardFlag;
        sRoleBaseData.iDayDiamondCount = bigData.iDayDiamondCount;
        sRoleBaseData.iIqiyiVipRewardYearDay = bigData.iIqiyiVipRewardYearDay;
        // Logs success only at the end. An exception part way through, for example from a short
        // ability array, leaves the fields before it updated and skips this line.
        SWDApplication.UniDebug("Sync Role Data Success ");
    }

    // ###########################################################################################
    //
    // PacketID=0106HEX 角色資料同步完成
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_SyncFinish(System.Object data)
    {
        JSONPG_MtoC_RoleSync_SyncFinish bigData = data as JSONPG_MtoC_RoleSync_SyncFinish;

        bigData.SetBase(true);

        // Marks the role sync as finished in roleSystem. This handler reads no payload fields.
        SWDApplication.instance.roleSystem.SetRoleSyncFinish();
        SWDApplication.UniDebug("Load Role Data Finish ");
    }

    // ###########################################################################################
    //
    // PacketID=0201HEX 衣物更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateClothesData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateClothesData bigData = data as JSONPG_MtoC_RoleSync_UpdateClothesData;

        bigData.SetBase(true);

        // A new record is built for every packet, so an update replaces whatever UpdateClothesData
        // keeps for this iDBFID rather than merging into it.
        S_ClothesData sClothesData = new S_ClothesData();
        sClothesData.iDBFID = bigData.iDBFID;
        sClothesData.iTime = bigData.iTime;
        sClothesData.iUpgradeCount = bigData.iUpgradeCount;
        
        // The upgrade lock flag is reinterpreted from int to uint before storing, so a negative
        // value keeps its bit pattern.
        sClothesData.SetUpgradeLockFlag((uint)bigData.iUpgradeLockFlag);

        sClothesData.iAddValue1 = bigData.iAddValue1;
        sClothesData.iAddValue2 = bigData.iAddValue2;
        sClothesData.iAddValue3 = bigData.iAddValue3;
        sClothesData.iAddValue4 = bigData.iAddValue4;
        
        SWDApplication.instance.roleSystem.UpdateClothesData(sClothesData);
    }
    // ###########################################################################################
    //
    // PacketID=0202HEX 衣物刪除
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelClothesData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelClothesData bigData = data as JSONPG_MtoC_RoleSync_DelClothesData;

        bigData.SetBase(true);

        // Only iDBFID identifies the clothes piece to remove; no group or position is sent.
        SWDApplication.instance.roleSystem.DeleteClothesData(bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // PacketID=0303HEX 獎勵更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateRewardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateRewardData bigData = data as JSONPG_MtoC_RoleSync_UpdateRewardData;

        bigData.SetBase(true);

        // Builds the reward record from scratch. Strings missing from the payload keep the new
        // struct's defaults.
        S_RewardData sRewardData = new S_RewardData();
        sRewardData.ui64Serial = bigData.ui64Serial;
        sRewardData.iRewardGUID = bigData.iRewardGUID;
        sRewardData.emItemType = bigData.emItemType;
        sRewardData.iItemGUID = bigData.iItemGUID;
        sRewardData.iItemCount = bigData.iItemCount;
        // A non-null name is copied first. The check below then replaces a null or empty name with
        // the name from the reward table.
        if (bigData.strName != null)
        {
            sRewardData.strName = bigData.strName;
        }
        // Covers both null and an empty server name. For example, strName "" with iRewardGUID 42
        // takes RewardDB entry 42's Name if that entry exists. If there is no entry, the name
        // stays empty or unset.
        if (string.IsNullOrEmpty(bigData.strName))
        {
            S_Reward_Tmp reward_Tmp = GameDataDB.RewardDB.GetData(bigData.iRewardGUID);
            if (reward_Tmp != null)
            {
                sRewardData.strName = reward_Tmp.Name;
            }
        }
        sRewardData.iRewardMessageGUID = bigData.iRewardMessageGUID;
        // Content and activation code are copied only when non-null, with no table fallback.
        if (bigData.strContent != null)
        {
            sRewardData.strContent = bigData.strContent;
        }
        if (bigData.strActivationCode != null)
        {
            sRewardData.strActivationCode = bigData.strActivationCode;
        }

        SWDApplication.instance.roleSystem.UpdateRewardData(sRewardData);

        // After the record is stored, rewardSystem recomputes the uncollected count, refreshes the
        // reward count and sets its got flag. This order means the recount sees the new record.
        SWDApplication.instance.rewardSystem.SetUncollectedCount();
        SWDApplication.instance.rewardSystem.YieldSetRewardCount();
        SWDApplication.instance.rewardSystem.SetGot(true);

        return;
    }
    // ###########################################################################################
    //
    // PacketID=0304HEX 獎勵刪除
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelRewardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelRewardData bigData = data as JSONPG_MtoC_RoleSync_DelRewardData;

        bigData.SetBase(true);

        // Deletion is keyed by the 64-bit serial, not by iRewardGUID, so two rewards from the same
        // table entry can be removed one at a time.
        SWDApplication.instance.roleSystem.DeleteRewardData(bigData.ui64Serial);
    }
    // ############################################################################################
    //
    // PacketID=0403HEX 單一好友更新
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateSocialData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateSocialData bigData = data as JSONPG_MtoC_RoleSync_UpdateSocialData;

        bigData.SetBase(true);

        // All social fields are copied before the state is checked, so the same record shape
        // serves both friend and apply lists.
        S_SocialData sSocialData = new S_SocialData();
        sSocialData.iID = bigData.iID;
        sSocialData.emSocialState = bigData.emSocialState;
        sSocialData.iTimestamp = bigData.iTimestamp;
        sSocialData.iTargetRoleID = bigData.iTargetRoleID;
        sSocialData.iServerDBFID = bigData.iServerDBFID;
        sSocialData.strRoleName = bigData.strRoleName;
        sSocialData.iLevel = bigData.iLevel;
        sSocialData.iTitle = bigData.iTitle;
        sSocialData.iLastLoginYearDay = bigData.iLastLoginYearDay;
        sSocialData.iFriendFull = bigData.iFriendFull;
        sSocialData.iHairColor = bigData.iHairColor;
        sSocialData.sSalonID = bigData.sSalonID;
        
        // Friend records go to the friend list; Apply and Visit share the apply list. Any other
        // state is dropped without being stored.
        switch (bigData.emSocialState)
        {
            case ENUM_SocialState.ENUM_SocialState_Friend:
                {
                    SWDApplication.instance.roleSystem.UpdateFriendData(sSocialData);
                }
                break;
            case ENUM_SocialState.ENUM_SocialState_Apply:
            case ENUM_SocialState.ENUM_SocialState_Visit:
                {                    
                    SWDApplication.instance.roleSystem.UpdateApplyData(sSocialData);
                }
                break;
        }
    }
    // ############################################################################################
    //
    // PacketID=0404HEX 刪除單一好友
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_DelFriendData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelFriendData bigData = data as JSONPG_MtoC_RoleSync_DelFriendData;

        bigData.SetBase(true);

        // Friend and DeleteFriend both remove by iTargetRoleID. Other states in this packet are
        // ignored.
        switch (bigData.emSocialState)
        {
            case ENUM_SocialState.ENUM_SocialState_Friend:
            case ENUM_SocialState.ENUM_SocialState_DeleteFriend:
                {
                    SWDApplication.instance.roleSystem.DeleteFriendData(bigData.iTargetRoleID);
                }
                break;
        }
    }
    // ############################################################################################
    //
    // PacketID=0405HEX 刪除單一申請或訪問
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_DelApplyData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelApplyData bigData = data as JSONPG_MtoC_RoleSync_DelApplyData;

        bigData.SetBase(true);

        // Apply and Visit entries are removed by iID, not by target role ID as the friend deletion
        // above does.
        switch (bigData.emSocialState)
        {
            case ENUM_SocialState.ENUM_SocialState_Apply:
            case ENUM_SocialState.ENUM_SocialState_Visit:
                {                                        
                    SWDApplication.instance.roleSystem.DeleteApplyData(bigData.iID);
                }
                break;
        }
    }

    // ###########################################################################################
    //
    // PacketID=0504HEX 娛樂模式更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateEntertain(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateEntertain bigData = data as JSONPG_MtoC_RoleSync_UpdateEntertain;

        bigData.SetBase(true);
    }


    // ###########################################################################################
    //
    // PacketID=0601HEX 清除指定分類的衣物
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearClothesData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearClothesData bigData = data as JSONPG_MtoC_RoleSync_ClearClothesData;

        bigData.SetBase(true);

        // Only clothes of the given group are cleared; other groups stay.
        SWDApplication.instance.roleSystem.DelGroupClothesData(bigData.emGroup);
        return;
    }

    // ###########################################################################################
    //
    // PacketID=0602HEX 獎勵清除
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearRewardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearRewardData bigData = data as JSONPG_MtoC_RoleSync_ClearRewardData;

        bigData.SetBase(true);

        // The reward list is emptied directly on m_PlayerRoleData. No rewardSystem counter is
        // recomputed here.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sRewardData.Clear();
        SWDApplication.UniDebug("Role Reward Datas Cleared");
    }
    // ############################################################################################
    //
    // PacketID=0603HEX 移除所有好友與訪問
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearSocialData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearSocialData bigData = data as JSONPG_MtoC_RoleSync_ClearSocialData;

        bigData.SetBase(true);

        // Friends and applies are both emptied. Updates arriving after this rebuild the two lists
        // one record at a time.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData.Clear();
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Clear();
        SWDApplication.UniDebug("Role Social Datas Cleared");
    }

    // ###########################################################################################
    //
    // PacketID=0901HEX 穿搭變更
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateWearData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateWearData bigData = data as JSONPG_MtoC_RoleSync_UpdateWearData;

        bigData.SetBase(true);
        
        // The position enum is passed as its int value together with the clothes iDBFID to place
        // there.
        SWDApplication.instance.roleSystem.UpdateWearData((int)bigData.emPosition, bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // PacketID=0902HEX Salon更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateSalonData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateSalonData bigData = data as JSONPG_MtoC_RoleSync_UpdateSalonData;

        bigData.SetBase(true);

        // Same shape as the wear update, going to the salon slots.
        SWDApplication.instance.roleSystem.UpdateSalonData((int)bigData.emPosition, bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // PacketID=0903HEX Outfit更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateOutfitData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateOutfitData bigData = data as JSONPG_MtoC_RoleSync_UpdateOutfitData;

        bigData.SetBase(true);

        // Same shape again, going to the outfit slots.
        SWDApplication.instance.roleSystem.UpdateOutfitData((int)bigData.emPosition, bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // PacketID=0904HEX+序號 穿搭收納更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateClothesStorage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateClothesStorage bigData = data as JSONPG_MtoC_RoleSync_UpdateClothesStorage;

        bigData.SetBase(true);

        // Starts from an empty string so UpdateClothesStorage never receives null. A null or empty
        // payload name both arrive there as "".
        string name = string.Empty;
        if (!string.IsNullOrEmpty(bigData.strName))
        {
            name = bigData.strName;
        }
        // The clothes image, the slot number and the whole list of clothes IDs for that slot are
        // passed together.
        SWDApplication.instance.roleSystem.UpdateClothesStorage(bigData.emClothesImage, bigData.iSlot, bigData.sClothesDBFID, name);
    }
    // ###########################################################################################
    //
    // PacketID= 1002HEX 穿戴能力值
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_WearAbilityData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_WearAbilityData bigData = data as JSONPG_MtoC_RoleSync_WearAbilityData;

        bigData.SetBase(true);
        // Index i in the payload becomes ENUM_AbilityType i for all 15 positions. sAbility must
        // hold at least 15 entries.
        for( int i = 0 ; i < 15 ; i ++){
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWearAbility.Set(bigData.sAbility[i], (ENUM_AbilityType)i);    
        }
        
    }

    // ###########################################################################################
    //
    // PacketID=1003HEX 套裝能力值
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_SuitAbilityData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_SuitAbilityData bigData = data as JSONPG_MtoC_RoleSync_SuitAbilityData;

        bigData.SetBase(true);
        for (int i = 0; i < 15; i++)
        {
            // Same 15-position mapping as the wear block, written into sSuitAbility.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitAbility.Set(bigData.sAbility[i], (ENUM_AbilityType)i);
        }
    }
    // ###########################################################################################
    //
    // PacketID=1004HEX 家具能力值
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_FurnitureAbilityData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_FurnitureAbilityData bigData = data as JSONPG_MtoC_RoleSync_FurnitureAbilityData;

        bigData.SetBase(true);
        for (int i = 0; i < 15; i++)
        {
            // Same mapping again, written into sFurnitureAbility.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureAbility.Set(bigData.sAbility[i], (ENUM_AbilityType)i);
        }
    }

    // ###########################################################################################
    //
    // PacketID=1102HEX EventFlag更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateEventFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateEventFlag bigData = data as JSONPG_MtoC_RoleSync_UpdateEventFlag;

        bigData.SetBase(true);

        // Loops over the payload words but writes only indices below GetIntSize. With 12 words and
        // a size of 10, words 10 and 11 are dropped; with 4 words, slots 4 to 9 keep their old
        // values.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sEventFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sEventFlag.SetSlotValue(i, bigData.sFlag[i]);
            }
        }
    }

    // ###########################################################################################
    //
    // PacketID=1103HEX NoticeFlag更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateNoticeFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateNoticeFlag bigData = data as JSONPG_MtoC_RoleSync_UpdateNoticeFlag;

        bigData.SetBase(true);

        // Same clipping rule as the event flags, applied to sNoticeFlag.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.SetSlotValue(i, bigData.sFlag[i]);
            }            
        }
    }

    // ###########################################################################################
    //
    // PacketID=1104HEX 工作完成紀錄
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_WorkFinishRecord(System.Object data)
    {
        JSONPG_MtoC_RoleSync_WorkFinishRecord bigData = data as JSONPG_MtoC_RoleSync_WorkFinishRecord;

        bigData.SetBase(true);

        //WageLv1
        for (int i = 0; i < 8; i++)
        {
            // Ten tables follow, five wage and five train, each filled with exactly eight entries
            // mapped to its own enum by position. Every one of these payload arrays must hold at
            // least eight values.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv1.Set((ENUM_WorkWageLv1Type)i, bigData.sWorkWageLv1[i]);
        }

        //WageLv2        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv2.Set((ENUM_WorkWageLv2Type)i, bigData.sWorkWageLv2[i]);
        }

        //WageLv3        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv3.Set((ENUM_WorkWageLv3Type)i, bigData.sWorkWageLv3[i]);
        }
        
        //WageLv4        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv4.Set((ENUM_WorkWageLv4Type)i, bigData.sWorkWageLv4[i]);
        }
        
        //WageLv5        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv5.Set((ENUM_WorkWageLv5Type)i, bigData.sWorkWageLv5[i]);
        }

        //TrainLv1        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkTrainLv1.Set((ENUM_WorkTrainLv1Type)i, bigData.sWorkTrainLv1[i]);
        }

        //TrainLv2        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkTrainLv2.Set((ENUM_WorkTrainLv2Type)i, bigData.sWorkTrainLv2[i]);
        }

        //TrainLv3        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkTrainLv3.Set((ENUM_WorkTrainLv3Type)i, bigData.sWorkTrainLv3[i]);
        }

        //TrainLv4        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkTrainLv4.Set((ENUM_WorkTrainLv4Type)i, bigData.sWorkTrainLv4[i]);
        }

        //TrainLv5        
        for (int i = 0; i < 8; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkTrainLv5.Set((ENUM_WorkTrainLv5Type)i, bigData.sWorkTrainLv5[i]);
        }

        // The five star tables are optional: a null array leaves the stored star values as they
        // were, while a present array must hold eight entries.
        if (bigData.sWorkWageLv1_Star != null)
        {
            for (int i = 0; i < 8; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv1_Star.Set((ENUM_WorkWageLv1Type)i, bigData.sWorkWageLv1_Star[i]);
            }
        }
        
        if (bigData.sWorkWageLv2_Star != null)
        {
            for (int i = 0; i < 8; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv2_Star.Set((ENUM_WorkWageLv2Type)i, bigData.sWorkWageLv2_Star[i]);
            }
        }
        
        if (bigData.sWorkWageLv3_Star != null)
        {
            for (int i = 0; i < 8; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv3_Star.Set((ENUM_WorkWageLv3Type)i, bigData.sWorkWageLv3_Star[i]);
            }
        }
        
        if (bigData.sWorkWageLv4_Star != null)
        {
            for (int i = 0; i < 8; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv4_Star.Set((ENUM_WorkWageLv4Type)i, bigData.sWorkWageLv4_Star[i]);
            }
        }
        
        if (bigData.sWorkWageLv5_Star != null)
        {
            for (int i = 0; i < 8; i++)
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sWorkWageLv5_Star.Set((ENUM_WorkWageLv5Type)i, bigData.sWorkWageLv5_Star[i]);
            }
        }
    }

    // ###########################################################################################
    //
    // PacketID=1105HEX 通告完成紀錄
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_NoticeFinishRecord(System.Object data)
    {
        JSONPG_MtoC_RoleSync_NoticeFinishRecord bigData = data as JSONPG_MtoC_RoleSync_NoticeFinishRecord;

        bigData.SetBase(true);

        // Fourteen notice-target counters, index i becoming ENUM_NoticeTargetType i.
        for (int i = 0; i < 14; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sNoticeTarget.Set((ENUM_NoticeTargetType)i, bigData.sNoticeTarget[i]);
        }
    }
    // ###########################################################################################
    //
    // PacketID=1106HEX 毀約次數
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_NoticeBreachRecord(System.Object data)
    {
        JSONPG_MtoC_RoleSync_NoticeBreachRecord bigData = data as JSONPG_MtoC_RoleSync_NoticeBreachRecord;

        bigData.SetBase(true);

        // Nine breach counters, keyed by ENUM_CompanyType position rather than by a notice enum.
        for (int i = 0; i < 9; i++)
        {
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sNoticeBreach.Set((ENUM_CompanyType)i, bigData.sNoticeBreach[i]);
        }

    }

    // ###########################################################################################
    //
    // PacketID=1107HEX 頭像開啟
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdatePortraitFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdatePortraitFlag bigData = data as JSONPG_MtoC_RoleSync_UpdatePortraitFlag;

        bigData.SetBase(true);

        // Same clipping as the other flag handlers, applied to sPortraitFlag.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPortraitFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPortraitFlag.SetSlotValue(i, bigData.sFlag[i]);
            }
        }
    }
    // ###########################################################################################
    //
    // CG回憶開啟
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag bigData = data as JSONPG_MtoC_RoleSync_UpdateCGMemoriesFlag;

        bigData.SetBase(true);

        // Computes the copy length up front instead of checking inside the loop, with the same
        // result: the smaller of the payload length and the container size.
        var maxlength = bigData.sFlag.Length;
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sCGMemoriesFlag.GetIntSize() < maxlength)
            maxlength = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sCGMemoriesFlag.GetIntSize();

        for (int i = 0; i < maxlength; i++)
        {
            // Uses SetSlotValue, while the base-record load writes sCGMemoriesFlag words through
            // flagData directly.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sCGMemoriesFlag.SetSlotValue(i, bigData.sFlag[i]);
        }
    }

    // ###########################################################################################
    //
    // PacketID=1108HEX 穿搭獎勵領取紀錄
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag bigData = data as JSONPG_MtoC_RoleSync_UpdateSuitRewardFlag;

        bigData.SetBase(true);

        // Same clipping rule, written into sSuitRewardFlag.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.SetSlotValue(i, bigData.sFlag[i]);
            }
        }
    }
    // ###########################################################################################
    //
    // PacketID=1109HEX 家具獎勵領取紀錄
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag(System.Object data)
    {
        JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag bigData = data as JSONPG_MtoC_RoleSync_FurnitureSuitRewardFlag;

        bigData.SetBase(true);

        // Same clipping rule, written into sFurnitureRewardFlag.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.SetSlotValue(i, bigData.sFlag[i]);
            }
        }
    }

    // ###########################################################################################
    //
    // PacketID=1301HEX 全部刪除任務
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearQuestData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearQuestData bigData = data as JSONPG_MtoC_RoleSync_ClearQuestData;
        bigData.SetBase(true);
        // Clears every quest at once. Updates arriving afterwards rebuild the list.
        SWDApplication.instance.roleSystem.ClearQuestData();
    }

    // ###########################################################################################
    //
    // PacketID=1302HEX 更新任務
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateQuestData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateQuestData bigData = data as JSONPG_MtoC_RoleSync_UpdateQuestData;

        bigData.SetBase(true);

        // The sync type travels with the record into UpdateQuestData, so roleSystem also sees
        // whether this was an add or a change.
        S_QuestData sQuestData = new S_QuestData();
        sQuestData.iDBFID = bigData.iDBFID;
        sQuestData.emState = bigData.emState;
        sQuestData.emSyncType = bigData.emSyncType;
        SWDApplication.instance.roleSystem.UpdateQuestData(sQuestData);
        // The event trigger check runs only for Add and only after UpdateQuestData, so the new
        // quest is already stored when events are evaluated.
        if (bigData.emSyncType == ENUM_SyncQuestDataType.ENUM_SyncQuestDataType_Add)
        {
            SWDApplication.instance.eventSystem.CheckTriggerEvent(ENUM_EventTriggerType.ENUM_EventTriggerType_Quest);
        }
    }

    // ###########################################################################################
    //
    // PacketID=1303HEX 刪除任務
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelQuestData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelQuestData bigData = data as JSONPG_MtoC_RoleSync_DelQuestData;

        bigData.SetBase(true);

        // Removes one quest by iDBFID.
        SWDApplication.instance.roleSystem.DeleteQuestData(bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // PacketID=1401HEX 全部通告刪除
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearNoticeData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearNoticeData bigData = data as JSONPG_MtoC_RoleSync_ClearNoticeData;
        bigData.SetBase(true);
        
        // Clears all notices at once.
        SWDApplication.instance.roleSystem.ClearNoticeData();
    }

    // ###########################################################################################
    //
    // PacketID=1402HEX 通告更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateNoticeData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateNoticeData bigData = data as JSONPG_MtoC_RoleSync_UpdateNoticeData;

        bigData.SetBase(true);

        S_NoticeData sNoticeData = new S_NoticeData();
        sNoticeData.iDBFID = bigData.iDBFID;
        sNoticeData.iTotalCount = bigData.iTotalCount;
        sNoticeData.iFailureCount = bigData.iFailureCount;

        // iEndTime is seconds from now. It becomes sEndTimeForClient by adding it to the current
        // server time, so 600 means ten minutes after this packet.
        sNoticeData.sEndTimeForClient = S_Tools.GetServerDateTime().AddSeconds(bigData.iEndTime);
        SWDApplication.instance.roleSystem.UpdateNoticeData(sNoticeData);

        SWDApplication.UniWarningDebug(" 同步 單一通告資料sNoticeData.iTimes" + sNoticeData.iTotalCount);
        // Reads the record back by iDBFID right after storing it, so the log shows the value
        // roleSystem now holds.
        SWDApplication.UniWarningDebug("RoleData : "+SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[bigData.iDBFID].iTotalCount);
    }

    // ###########################################################################################
    //
    // PacketID=1403HEX 通告刪除
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelNoticeData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelNoticeData bigData = data as JSONPG_MtoC_RoleSync_DelNoticeData;

        bigData.SetBase(true);

        // Removes one notice by iDBFID.
        SWDApplication.instance.roleSystem.DeleteNoticeData(bigData.iDBFID);
        SWDApplication.UniWarningDebug(" 刪除 單一通告資料");
    }

    // ###########################################################################################
    //
    // PacketID=1501HEX 清除所有特寫資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearCloseUpData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearCloseUpData bigData = data as JSONPG_MtoC_RoleSync_ClearCloseUpData;

        bigData.SetBase(true);

        // Clears all close-up records.
        SWDApplication.instance.roleSystem.ClearCloseUpData();
        SWDApplication.UniWarningDebug(" 清除所有特寫資料");
    }

    // ###########################################################################################
    //
    // PacketID=1502HEX 更新單一特寫資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateCloseUpData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateCloseUpData bigData = data as JSONPG_MtoC_RoleSync_UpdateCloseUpData;

        bigData.SetBase(true);

        // The close-up record carries the pose, hair colour and the salon and wear ID lists needed
        // to show that look.
        S_CloseUpData sCloseUpData = new S_CloseUpData();
        sCloseUpData.iDBFID = bigData.iDBFID;
        sCloseUpData.iPoser = bigData.iPoser;
        sCloseUpData.iHairColor = bigData.iHairColor;
        sCloseUpData.sSalonID = bigData.sSalonID;
        sCloseUpData.sWearID = bigData.sWearID;

        SWDApplication.instance.roleSystem.UpdateCloseUpData(sCloseUpData);

        SWDApplication.UniWarningDebug(" 同步 單一特寫資料sCloseUpData.iDBFID" + sCloseUpData.iDBFID);
    }
    // ###########################################################################################
    //
    // PacketID=1503HEX 刪除單一特寫資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelCloseUpData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelCloseUpData bigData = data as JSONPG_MtoC_RoleSync_DelCloseUpData;

        bigData.SetBase(true);

        // Removes one close-up record by iDBFID.
        SWDApplication.instance.roleSystem.DeleteCloseUpData(bigData.iDBFID);
        SWDApplication.UniWarningDebug(" 刪除 單一特寫資料");
    }

    // ###########################################################################################
    //
    // PacketID=1601HEX 清除所有離線訊息
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearOfflineMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearOfflineMessage bigData = data as JSONPG_MtoC_RoleSync_ClearOfflineMessage;

        bigData.SetBase(true);

        // Clears all offline messages.
        SWDApplication.instance.roleSystem.ClearOfflineMessage();
        SWDApplication.UniWarningDebug(" 清除所有離線訊息");
    }

    // ###########################################################################################
    //
    // 更新單一離線訊息資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateOfflineMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateOfflineMessage bigData = data as JSONPG_MtoC_RoleSync_UpdateOfflineMessage;

        bigData.SetBase(true);

        S_OfflineMessage sOfflineMessage = new S_OfflineMessage();
        sOfflineMessage.iID = bigData.iID;
        sOfflineMessage.iSenderRoleID = bigData.iSenderRoleID;
        sOfflineMessage.strSenderRoleName = bigData.strSenderRoleName;
        sOfflineMessage.iReceiverRoleID = bigData.iReceiverRoleID;
        sOfflineMessage.strReceiverRoleName = bigData.strReceiverRoleName;
        sOfflineMessage.emType = bigData.emType;
        // tEndTime is seconds from now and becomes an absolute DateTime on the server clock.
        sOfflineMessage.sEndTime = S_Tools.GetServerDateTime().AddSeconds(bigData.tEndTime);
        sOfflineMessage.iDBFID = bigData.iDBFID;

        SWDApplication.instance.roleSystem.UpdateOfflineMessage(sOfflineMessage);

        // The news button is refreshed only when incidentSystem already has its incidentMager.
        // Otherwise the message is stored without any UI update.
        if (SWDApplication.instance.incidentSystem.incidentMager != null)
        {
            SWDApplication.instance.incidentSystem.ButtonNews();
        }

        SWDApplication.UniWarningDebug(" 同步 單一離線訊息");
    }
    // ###########################################################################################
    //
    // 刪除單一離線訊息
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelOfflineMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelOfflineMessage bigData = data as JSONPG_MtoC_RoleSync_DelOfflineMessage;

        bigData.SetBase(true);

        // Removes one offline message by iID, not by iDBFID.
        SWDApplication.instance.roleSystem.DeleteOfflineMessage(bigData.iID);
        SWDApplication.UniWarningDebug(" 刪除 單一離線訊息");
    }

    // ###########################################################################################
    //
    // PacketID=1801HEX 好友通關更新
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearanceEvent(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearanceEvent bigData = data as JSONPG_MtoC_RoleSync_ClearanceEvent;

        bigData.SetBase(true);

        // Writes into the clearance event kept in sRoleBaseData rather than building a new record.
        S_ClearanceEvent sClearanceEvent = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent;
        sClearanceEvent.iDBFID = bigData.iDBFID;
        // Copies up to the shorter of the two arrays. With 5 stored slots and 3 incoming IDs,
        // slots 0 to 2 are overwritten and slots 3 and 4 keep their previous IDs.
        for (int i = 0; i < sClearanceEvent.sSendRoleID.Length; i++)
        {
            if (i >= bigData.sSendRoleID.Length)
                break;
            sClearanceEvent.sSendRoleID[i] = bigData.sSendRoleID[i];
        }
        // Same shorter-array rule for the receiver IDs.
        for (int i = 0; i < sClearanceEvent.sReceiveRoleID.Length; i++)
        {
            if (i >= bigData.sReceiveRoleID.Length)
                break;
            sClearanceEvent.sReceiveRoleID[i] = bigData.sReceiveRoleID[i];
        }
        sClearanceEvent.iCount = bigData.iCount;
        // tEndTime is seconds from now, turned into an absolute end time.
        sClearanceEvent.sEndTime = S_Tools.GetServerDateTime().AddSeconds(bigData.tEndTime);

        SWDApplication.UniWarningDebug(" 同步 好友通關(狗仔)");

        //顯示事件
        if (bigData.emSyncType == ENUM_SyncClearanceEventType.ENUM_SyncClearanceEventType_Add)
        {
            // Only an Add shows the event. The template comes from SupportDB using the event's
            // iDBFID and is handed to incidentSystem even when the lookup finds nothing.
            S_Support_Tmp sSupport_Tmp = GameDataDB.SupportDB.GetData(bigData.iDBFID);
            SWDApplication.instance.incidentSystem.SetSupportTmp(sSupport_Tmp);
        }
    }
    // ###########################################################################################
    //
    // PacketID=1802HEX 好友站台
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_SupportEvent(System.Object data)
    {
        JSONPG_MtoC_RoleSync_SupportEvent bigData = data as JSONPG_MtoC_RoleSync_SupportEvent;

        bigData.SetBase(true);

        // Writes into the support event kept in sRoleBaseData, in the same way as the clearance
        // event above.
        S_SupportEvent sSupportEvent = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent;
        sSupportEvent.iDBFID = bigData.iDBFID;
        // Same shorter-array copy as the clearance event: extra incoming IDs are ignored and
        // unfilled stored slots keep their old values.
        for ( int i = 0 ; i < sSupportEvent.sSendRoleID.Length ; i++ )
        {
            if ( i >= bigData.sSendRoleID.Length )
                break;
            sSupportEvent.sSendRoleID[i] = bigData.sSendRoleID[i];
        }
        for (int i = 0; i < sSupportEvent.sReceiveRoleID.Length; i++)
        {
            if (i >= bigData.sReceiveRoleID.Length)
                break;
            sSupportEvent.sReceiveRoleID[i] = bigData.sReceiveRoleID[i];
        }
        sSupportEvent.sEndTime = S_Tools.GetServerDateTime().AddSeconds(bigData.tEndTime);
        // The support event carries iLessenViews, which the clearance event does not have.
        sSupportEvent.iLessenViews = bigData.iLessenViews;

        SWDApplication.UniWarningDebug(" 同步 好友站台(緋聞)");

        //顯示事件
        if (bigData.emSyncType == ENUM_SyncSupportEventType.ENUM_SyncSupportEventType_Add)
        {
            // Same Add-only display as the clearance event, with the template also taken from
            // SupportDB.
            S_Support_Tmp sSupport_Tmp = GameDataDB.SupportDB.GetData(bigData.iDBFID);
            SWDApplication.instance.incidentSystem.SetSupportTmp(sSupport_Tmp);
        }
    }

    // ###########################################################################################
    //
    // PacketID=1A01HEX 清除所有套組獎品
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearAwardsData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearAwardsData bigData = data as JSONPG_MtoC_RoleSync_ClearAwardsData;

        bigData.SetBase(true);

        // Clears all award sets.
        SWDApplication.instance.roleSystem.ClearAwardsData();
    }

    // ###########################################################################################
    //
    // PacketID=1A02HEX 更新套組獎品
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateAwardsData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateAwardsData bigData = data as JSONPG_MtoC_RoleSync_UpdateAwardsData;

        bigData.SetBase(true);

        // Each award record carries only an ID and a count.
        S_AwardsData sAwardsData = new S_AwardsData();
        sAwardsData.iDBFID = bigData.iDBFID;
        sAwardsData.iCount = bigData.iCount;

        SWDApplication.instance.roleSystem.UpdateAwardsData(sAwardsData);
    }
    // ###########################################################################################
    //
    // PacketID=1A03HEX 刪除套組獎品
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelAwardsData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelAwardsData bigData = data as JSONPG_MtoC_RoleSync_DelAwardsData;

        bigData.SetBase(true);

        // Removes one award set by iDBFID.
        SWDApplication.instance.roleSystem.DeleteAwardsData(bigData.iDBFID);
    }

    // ###########################################################################################
    //
    // 清除所有簡訊
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearShortMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearShortMessage bigData = data as JSONPG_MtoC_RoleSync_ClearShortMessage;

        bigData.SetBase(true);

        // Clears all short messages.
        SWDApplication.instance.roleSystem.ClearShortMessage();
    }

    // ###########################################################################################
    //
    // 更新單一簡訊
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateShortMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateShortMessage bigData = data as JSONPG_MtoC_RoleSync_UpdateShortMessage;

        bigData.SetBase(true);

        S_ShortMessage sShortMessage = new S_ShortMessage();
        sShortMessage.iSMID = bigData.iSMID;
        sShortMessage.iDBFID = bigData.iDBFID;
        sShortMessage.emType = bigData.emType;

        SWDApplication.instance.roleSystem.UpdateShortMessage(sShortMessage);

        // Only an Add refreshes the news button, and this handler calls ButtonNews without the
        // incidentMager check used for offline messages.
        if (bigData.emSyncType == ENUM_SyncShortMessageType.ENUM_SyncShortMessageType_Add)
        {
            SWDApplication.instance.incidentSystem.ButtonNews();
        }
    }

    // ###########################################################################################
    //
    // 刪除單一簡訊
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelShortMessage(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelShortMessage bigData = data as JSONPG_MtoC_RoleSync_DelShortMessage;

        bigData.SetBase(true);

        // Removes one short message by iSMID.
        SWDApplication.instance.roleSystem.DeleteShortMessage(bigData.iSMID);
    }

    // ###########################################################################################
    //
    // PacketID=1A06HEX 換穿訊息
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClothesExchange(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClothesExchange bigData = data as JSONPG_MtoC_RoleSync_ClothesExchange;

        bigData.SetBase(true);

        // An unknown clothes ID ends the handler without showing anything.
        S_Clothes_Tmp sClothes_Tmp = GameDataDB.ClothesDB.GetData(bigData.iClothesDBFID);
        if (sClothes_Tmp == null)
            return;

        string str = string.Empty;
        // The coin type picks the sentence used to format the selling price. Diamond uses sentence
        // 1114 and money uses 1115; any other coin type returns without a window.
        switch (sClothes_Tmp.CoinType)
        {
            case ENUM_ClothesSellingPriceType.ENUM_ENUM_ClothesSellingPriceType_Diamond:
                {
                    str = string.Format(SentenceManager.GetSystemSentence(1114), sClothes_Tmp.SellingPrice);
                }
                break;
            case ENUM_ClothesSellingPriceType.ENUM_ENUM_ClothesSellingPriceType_Money:
                {
                    str = string.Format(SentenceManager.GetSystemSentence(1115), sClothes_Tmp.SellingPrice);
                }
                break;
            default:
                return;
        }

        // Shown only after a supported coin type has produced a message.
        SWDApplication.instance.ShowConfirmWindow(str);

        return;
    }
    // ###########################################################################################
    //
    // PacketID=1A07HEX 物品兌換通知
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ItemExchange(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ItemExchange bigData = data as JSONPG_MtoC_RoleSync_ItemExchange;

        bigData.SetBase(true);
        S_Item_Tmp sItem_Tmp = GameDataDB.ItemDB.GetData(bigData.iItemDBFID);
        // Needs both the item template and its name. A missing template or a null name shows
        // nothing.
        if (sItem_Tmp == null || sItem_Tmp.Name == null)
            return;

        // The item name and ReturnMoney fill sentence 1116's placeholders in that order.
        string str = string.Format(SentenceManager.GetSystemSentence(1116), sItem_Tmp.Name, sItem_Tmp.ReturnMoney);

        SWDApplication.instance.ShowConfirmWindow(str);
        return;
    }


    // ###########################################################################################
    //
    // PacketID=1C07 選美大會自薦結果
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_MastersVoter(System.Object data)
    {
        JSONPG_MtoC_RoleSync_MastersVoter bigData = data as JSONPG_MtoC_RoleSync_MastersVoter;

        bigData.SetBase(true);
        // Only the correct count from this packet is kept, on the role record.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCorrectCount = bigData.iCorrectCount;

        return;
    }

    // ###########################################################################################
    //
    // PacketID=1C05 選美大會會場內容
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_MastersBallot(System.Object data)
    {
        JSONPG_MtoC_RoleSync_MastersBallot bigData = data as JSONPG_MtoC_RoleSync_MastersBallot;

        bigData.SetBase(true);
        // Each packet carries one entrant and is passed on to mastersSystem at once. The client
        // never stores it in roleSystem.
        S_MastersBallot sMastersBallot = new S_MastersBallot();

        sMastersBallot.iIndex       = bigData.iIndex;
        sMastersBallot.iRoleID      = bigData.iRoleID;
        sMastersBallot.iVotes       = bigData.iVotes;
        sMastersBallot.iHairColor   = bigData.iHairColor;
        sMastersBallot.sSalonID     = bigData.sSalonID;
        sMastersBallot.sWearID      = bigData.sWearID;
        

        SWDApplication.instance.mastersSystem.ReceiveGetEntrants(sMastersBallot);

        return;
    }

    // ###########################################################################################
    //
    // PacketID=1C0A 選美大會排名相關資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_MastersRankingCommon(System.Object data)
    {
        JSONPG_MtoC_RoleSync_MastersRankingCommon bigData = data as JSONPG_MtoC_RoleSync_MastersRankingCommon;

        bigData.SetBase(true);
        
        // The first packet builds rankTemp from all three timing fields. Later packets only clear
        // firstRequest and refresh the last-refresh time and own rank on the existing object.
        if (SWDApplication.instance.mastersSystem.rankTemp == null)
        {
            SWDApplication.instance.mastersSystem.rankTemp = new MastersSystem.RankTemp(
                bigData.iLastRefreshTS
                , bigData.iNextRefreshTime
                , bigData.iOwnerRank
                );
        }
        else
        {
            SWDApplication.instance.mastersSystem.rankTemp.firstRequest = false;
            SWDApplication.instance.mastersSystem.rankTemp.iLastRefreshTS = bigData.iLastRefreshTS;
            SWDApplication.instance.mastersSystem.rankTemp.iOwnerRank = bigData.iOwnerRank;
        }

        // Set in both branches: the next refresh is kept as an absolute time, iNextRefreshTime
        // seconds from now, so 300 means five minutes after this packet.
        SWDApplication.instance.mastersSystem.getRankTime = S_Tools.GetServerDateTime().AddSeconds(bigData.iNextRefreshTime);
                

        return;
    }

    // ###########################################################################################
    //
    // PacketID=1C0D 選美大會排名資訊
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_MastersRanking(System.Object data)
    {
        JSONPG_MtoC_RoleSync_MastersRanking bigData = data as JSONPG_MtoC_RoleSync_MastersRanking;

        bigData.SetBase(true);
        // Ranking rows arrive one per packet, each added on its own through AddRankData.
        S_MastersRanking sMastersRanking = new S_MastersRanking();
        sMastersRanking.iRoleID = bigData.iRoleID;
        sMastersRanking.strRoleName = bigData.strRoleName;
        sMastersRanking.iVotes = bigData.iVotes;
        sMastersRanking.iRank = bigData.iRank;
        sMastersRanking.iLevel = bigData.iLevel;
        sMastersRanking.iHairColor = bigData.iHairColor;
        sMastersRanking.sSalonID = bigData.sSalonID;

        SWDApplication.instance.mastersSystem.AddRankData(sMastersRanking);

        return;
    }
    private void _JSONPG_MtoC_RoleSync_UpdateFansData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateFansData bigData = data as JSONPG_MtoC_RoleSync_UpdateFansData;

        bigData.SetBase(true);
        
        // The flag word and the fans event data go through unchanged; the handler does no
        // processing of its own.
        SWDApplication.instance.fansEventSystem.UpdateSetFansData(bigData.uiFlag, bigData.sFansEvent);

        return;
    }


    // ############################################################################################
    //
    // PacketID=3101HEX 全部刪除道具
    //
    // ############################################################################################
    void _JSONPG_MtoC_RoleSync_ClearItemData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearItemData bigData = data as JSONPG_MtoC_RoleSync_ClearItemData;
        bigData.SetBase(true);

        // Clears all items.
        SWDApplication.instance.roleSystem.ClearItemData();
        SWDApplication.UniWarningDebug(" 清除所有道具資料");
    }

    // ############################################################################################
    //
    // PacketID=3102HEX 道具資料更新
    //
    // ############################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateItemData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateItemData bigData = data as JSONPG_MtoC_RoleSync_UpdateItemData;

        bigData.SetBase(true);

        // An item record is only an ID and a count.
        S_ItemData sItemData = new S_ItemData();
        sItemData.iDBFID = bigData.iDBFID;
        sItemData.iCount = bigData.iCount;
        SWDApplication.instance.roleSystem.UpdateItemData(sItemData);

        SWDApplication.UniWarningDebug(" 同步 單一道具資料sItemData.iTimes" + sItemData.iDBFID);
    }

    // ############################################################################################
    //
    // PacketID=3103HEX 道具資料刪除
    //
    // ############################################################################################
    void _JSONPG_MtoC_RoleSync_DelItemData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelItemData bigData = data as JSONPG_MtoC_RoleSync_DelItemData;

        bigData.SetBase(true);

        // Removes one item by iDBFID.
        SWDApplication.instance.roleSystem.DeleteItemData(bigData.iDBFID);
        SWDApplication.UniWarningDebug(" 刪除 單一道具資料");
    }

    // ###########################################################################################
    //
    // PacketID=3201HEX 清除所有探索
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearExploreData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearExploreData bigData = data as JSONPG_MtoC_RoleSync_ClearExploreData;

        bigData.SetBase(true);
        // Clears all explore data.
        SWDApplication.instance.roleSystem.ClearExploreData();
    }

    // ###########################################################################################
    //
    // PacketID=3202HEX 更新探索
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateExploreData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateExploreData bigData = data as JSONPG_MtoC_RoleSync_UpdateExploreData;

        bigData.SetBase(true);

        // Explore data is passed as an ID and a value rather than as a record.
        SWDApplication.instance.roleSystem.UpdateExploreData(bigData.iDBFID, bigData.iValue);
    }

    // ###########################################################################################
    //
    // PacketID=3501HEX 清除所有好感度資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearFavorabilityData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearFavorabilityData bigData = data as JSONPG_MtoC_RoleSync_ClearFavorabilityData;

        bigData.SetBase(true);
        // Clears all favorability data.
        SWDApplication.instance.roleSystem.ClearFavorabilityData();
    }

    // ###########################################################################################
    //
    // PacketID=3502HEX 更新單一好感度資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateFavorabilityData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateFavorabilityData bigData = data as JSONPG_MtoC_RoleSync_UpdateFavorabilityData;

        bigData.SetBase(true);

        S_FavorabilityData sFavorabilityData = new S_FavorabilityData();
        sFavorabilityData.iDBFID = bigData.iDBFID;
        sFavorabilityData.iLevel = bigData.iLevel;
        sFavorabilityData.iValue = bigData.iValue;
        // iInviteDate is copied as received; unlike the end times above, it is not converted with
        // the server clock.
        sFavorabilityData.iInviteDate = bigData.iInviteDate;

        SWDApplication.instance.roleSystem.UpdateFavorabilityData(sFavorabilityData);
    }

    // ###########################################################################################
    //
    // PacketID=3601HEX 清除所有成就
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearAchievementData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearAchievementData bigData = data as JSONPG_MtoC_RoleSync_ClearAchievementData;

        bigData.SetBase(true);
        // Clears all achievement data.
        SWDApplication.instance.roleSystem.ClearAchievementData();
    }

    // ###########################################################################################
    //
    // PacketID=3602HEX 更新單一成就
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateAchievementData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateAchievementData bigData = data as JSONPG_MtoC_RoleSync_UpdateAchievementData;

        bigData.SetBase(true);

        S_AchievementData sAchievementData = new S_AchievementData();
        // The achievement type travels with the record, together with its state and value.
        sAchievementData.emType = bigData.emType;
        sAchievementData.iDBFID = bigData.iDBFID;
        sAchievementData.emState = bigData.emState;
        sAchievementData.iValue = bigData.iValue;

        SWDApplication.instance.roleSystem.UpdateAchievementData(sAchievementData);
    }

    // ###########################################################################################
    //
    // PacketID=3B01HEX 清除排行榜
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearLeaderboard(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearLeaderboard bigData = data as JSONPG_MtoC_RoleSync_ClearLeaderboard;

        bigData.SetBase(true);
        // Removes one leaderboard type only, chosen by emType. Other boards stay.
        SWDApplication.instance.roleSystem.DeleteLeaderboardType(bigData.emType);
    }

    // ###########################################################################################
    //
    // PacketID=3B02HEX 更新排行榜
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateLeaderboardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateLeaderboardData bigData = data as JSONPG_MtoC_RoleSync_UpdateLeaderboardData;

        bigData.SetBase(true);

        S_LeaderboardData sLeaderboardData = new S_LeaderboardData();
        sLeaderboardData.emType = bigData.emType;
        sLeaderboardData.iRank = bigData.iRank;
        sLeaderboardData.iRoleID = bigData.iRoleID;
        sLeaderboardData.strRoleName = bigData.strRoleName;
        sLeaderboardData.iValue = bigData.iValue;
        sLeaderboardData.iLevel = bigData.iLevel;
        // Each packet adds one ranked row for the board named by emType.
        SWDApplication.instance.roleSystem.AddLeaderboardData(sLeaderboardData);
    }
    // ###########################################################################################
    //
    // PacketID=3B04HEX 排行榜活動表演者列表
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateTargetAvatarData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateTargetAvatarData bigData = data as JSONPG_MtoC_RoleSync_UpdateTargetAvatarData;

        bigData.SetBase(true);

        S_LeaderboardAvatar sLeaderboardAvatar = new S_LeaderboardAvatar();
        sLeaderboardAvatar.iRoleID = bigData.iRoleID;
        sLeaderboardAvatar.iHairColor = bigData.iHairColor;
        sLeaderboardAvatar.sSalonID = bigData.sSalonID;
        sLeaderboardAvatar.sWearID = bigData.sWearID;
        // The last-refresh timestamp is stored as received, with no conversion.
        sLeaderboardAvatar.iLastRefreshTS = bigData.iLastRefreshTS;

        SWDApplication.instance.roleSystem.UpdateLeaderboardAvatar(sLeaderboardAvatar);
    }

    // ###########################################################################################
    //
    // PacketID=3B05HEX 清除排行榜挑戰名單
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_ClearBattleTarget(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearBattleTarget bigData = data as JSONPG_MtoC_RoleSync_ClearBattleTarget;

        bigData.SetBase(true);
        // Clears the battle target list in battleSystem.
        SWDApplication.instance.battleSystem.ClearBattleTarget();
    }

    // ###########################################################################################
    //
    // PacketID=3B06HEX 更新排行榜挑戰名單
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateBattleTarget(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateBattleTarget bigData = data as JSONPG_MtoC_RoleSync_UpdateBattleTarget;

        bigData.SetBase(true);

        // One challenge target per packet, with rank, power and appearance fields.
        S_BattleTarget sBattleTarget = new S_BattleTarget();
        sBattleTarget.emType = bigData.emType;
        sBattleTarget.iRoleID = bigData.iRoleID;
        sBattleTarget.iRank = bigData.iRank;
        sBattleTarget.iPower = bigData.iPower;
        sBattleTarget.strRoleName = bigData.strRoleName;
        sBattleTarget.iHairColor = bigData.iHairColor;
        sBattleTarget.sSalonID = bigData.sSalonID;

        SWDApplication.instance.battleSystem.UpdateBattleTarget(sBattleTarget);
    }

    // ###########################################################################################
    //
    // PacketID=3B07HEX 刪除單一排行榜挑戰名單
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_DelBattleTarget(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DelBattleTarget bigData = data as JSONPG_MtoC_RoleSync_DelBattleTarget;

        bigData.SetBase(true);

        // Removes one target by iRoleID.
        SWDApplication.instance.battleSystem.DeleteBattleTarget(bigData.iRoleID);
    }

    // ###########################################################################################
    //
    // PacketID=3B08HEX 更新排行榜挑戰資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateBattleData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateBattleData bigData = data as JSONPG_MtoC_RoleSync_UpdateBattleData;

        bigData.SetBase(true);

        // Holds the player's own battle state, including the daily reset count and both player and
        // NPC power.
        S_BattleData sBattleData = new S_BattleData();
        sBattleData.iDBFID = bigData.iDBFID;
        sBattleData.iRank = bigData.iRank;
        sBattleData.iTimes = bigData.iTimes;
        sBattleData.iDailyResetCount = bigData.iDailyResetCount;
        sBattleData.iPower = bigData.iPower;
        sBattleData.iNpcPower = bigData.iNpcPower;

        SWDApplication.instance.battleSystem.UpdateBattleData(sBattleData);
    }
    // ###########################################################################################
    //
    // PacketID=3B0AHEX 更新排行榜戰報
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateBattleReport(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateBattleReport bigData = data as JSONPG_MtoC_RoleSync_UpdateBattleReport;

        bigData.SetBase(true);

        // A report row carries both sides' points and power together with the look of the
        // opponent.
        S_BattleReport sBattleReport = new S_BattleReport();
        sBattleReport.emType = bigData.emType;
        sBattleReport.iRound = bigData.iRound;
        sBattleReport.iOwnerPoint = bigData.iOwnerPoint;
        sBattleReport.iOwnerPower = bigData.iOwnerPower;
        sBattleReport.strTargetRoleName = bigData.strTargetRoleName;
        sBattleReport.iTargetPoint = bigData.iTargetPoint;
        sBattleReport.iTargetPower = bigData.iTargetPower;
        sBattleReport.iHairColor = bigData.iHairColor;
        sBattleReport.sSalonID = bigData.sSalonID;
        sBattleReport.sWearID = bigData.sWearID;
        sBattleReport.iNpcGUID = bigData.iNpcGUID;
        sBattleReport.iBattlePromptDBFID = bigData.iBattlePromptDBFID;

        SWDApplication.instance.battleSystem.UpdateBattleReport(sBattleReport);
    }

    // ###########################################################################################
    //
    // PacketID=3B0BHEX 更新排行榜挑戰紀錄
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateBattleRecord(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateBattleRecord bigData = data as JSONPG_MtoC_RoleSync_UpdateBattleRecord;

        bigData.SetBase(true);

        S_BattleRecord sBattleRecord = new S_BattleRecord();
        sBattleRecord.iID = bigData.iID;
        sBattleRecord.emBattleRecord = bigData.emBattleRecord;
        sBattleRecord.iNewRank = bigData.iNewRank;
        sBattleRecord.strTargetName = bigData.strTargetName;
        // iEventTime is stored as received, without conversion to DateTime.
        sBattleRecord.iEventTime = bigData.iEventTime;
        SWDApplication.instance.battleSystem.UpdateBattleRecord(sBattleRecord);
    }

    // ###########################################################################################
    //
    // PacketID=3C01HEX 更新商城賣場資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateGoodsStoreData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateGoodsStoreData bigData = data as JSONPG_MtoC_RoleSync_UpdateGoodsStoreData;

        bigData.SetBase(true);

        S_GoodsStoreData sGoodsStoreData = new S_GoodsStoreData();
        sGoodsStoreData.iDBFID = bigData.iDBFID;
        sGoodsStoreData.iResetCount = bigData.iResetCount;
        // The sold-out flag word is replaced whole for this store row.
        sGoodsStoreData.sSoldOutFlag.flagData = bigData.uiFlag;
        // The goods list is taken from the payload only when it is present; otherwise the new
        // record keeps its default.
        if (bigData.sGoods != null)
        {
            sGoodsStoreData.sGoods = bigData.sGoods;
        }
        SWDApplication.instance.shoppingMallSystem.UpdateGoodsStoreData(sGoodsStoreData);
    }

    // ###########################################################################################
    //
    // PacketID=3D01HEX 更新公司表資料
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_UpdateCompanyData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateCompanyData bigData = data as JSONPG_MtoC_RoleSync_UpdateCompanyData;

        bigData.SetBase(true);

        S_CompanyData sCompanyData = new S_CompanyData();
        sCompanyData.iDBFID = bigData.iDBFID;
        sCompanyData.iResetCount = bigData.iResetCount;
        // The company row's flag word goes into sTaktOutFlag and is replaced whole.
        sCompanyData.sTaktOutFlag.flagData = bigData.uiFlag;
        // Same optional-list rule as the goods store: a null notice list is not assigned.
        if (bigData.sNotice != null)
        {
            sCompanyData.sNotice = bigData.sNotice;
        }
        SWDApplication.instance.noticeSystem.UpdateCompanyData(sCompanyData);
    }

    // ###########################################################################################
    //
    // PacketID=3E01HEX 通知
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_Notify(System.Object data)
    {
        JSONPG_MtoC_RoleSync_Notify bigData = data as JSONPG_MtoC_RoleSync_Notify;

        bigData.SetBase(true);
        // Types without a case are ignored.
        switch (bigData.emType)
        {
            case ENUM_NotifyType.ENUM_NotifyType_GmDebug:
                {
                    // Expects a GameObject named GMTool in the scene. GameObject.Find returns null
                    // when there is none, and the following GetComponentsInChildren call would
                    // then throw.
                    Transform[] tm = GameObject.Find("GMTool").GetComponentsInChildren<Transform>();

                    // Every Transform that GetComponentsInChildren returns is checked, the root
                    // included, and each one carrying UI_GMInput receives the same message.
                    foreach (Transform t in tm)
                    {
                        UI_GMInput gmInput = t.GetComponent<UI_GMInput>();
                        if (gmInput != null)
                        {
                            gmInput.AddSystemMsgtoList(bigData.strMsg);
                        }
                    }
                }
                break;
            case ENUM_NotifyType.ENUM_NotifyType_OK:
                {
                    string msg = string.Empty;
                    // A positive sentence ID takes precedence over strMsg. With arguments the
                    // sentence is used as a format string; without them it is shown as is. An ID
                    // of 0 or less shows strMsg instead.
                    if (bigData.iSentenceDBFID > 0)
                    {
                        if (bigData.sArgs != null)
                            msg = string.Format(SentenceManager.GetSystemSentence(bigData.iSentenceDBFID), bigData.sArgs);
                        else
                            msg = SentenceManager.GetSystemSentence(bigData.iSentenceDBFID);
                    }
                    else
                    {
                        msg = bigData.strMsg;
                    }
                    SWDApplication.instance.ShowConfirmWindow(msg);
                }
                break;
            case ENUM_NotifyType.ENUM_NotifyType_SpecialTrader:
                {
                    // No payload field is read for this type; it only raises news event 31.
                    SWDApplication.instance.eventSystem.ReceiveNewsEvent(31);
                }
                break;
            case ENUM_NotifyType.ENUM_NotifyType_RestartApp:
            {
                string msg = string.Empty;
                // Builds the message with the same precedence as the OK case.
                if (bigData.iSentenceDBFID > 0)
                {
                    if (bigData.sArgs != null)
                        msg = string.Format(SentenceManager.GetSystemSentence(bigData.iSentenceDBFID), bigData.sArgs);
                    else
                        msg = SentenceManager.GetSystemSentence(bigData.iSentenceDBFID);
                }
                else
                {
                    msg = bigData.strMsg;
                }
                // The restart button is set only when ShowConfirmWindow returns a window. A null
                // return means the message shows nothing.
                UI_SetupConfirmWindow confirmTemp = SWDApplication.instance.ShowConfirmWindow(msg);
                if (confirmTemp != null)
                {
                    confirmTemp.SetButtonToRestartApp();
                }
            }
            break;

        }
    }

    // ###########################################################################################
    //
    // PacketID=4101HEX 登入獎勵資訊
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_LoginRewardInfo(System.Object data)
    {
        JSONPG_MtoC_RoleSync_LoginRewardInfo bigData = data as JSONPG_MtoC_RoleSync_LoginRewardInfo;

        bigData.SetBase(true);
        // The order is reset and the login flag enabled before any reward values are set.
        AutoMessageSystem.ResetOrder();
        // 登入完成flag開啟
        SWDApplication.instance.dailyLodSystem.EnableLoginFlag();

        // VIP items are given as parallel ID and count arrays; the blessing window receives only
        // the added views.
        UI_SetupVIPItemWindows.SetVIPItemValue(bigData.sItemDBFID, bigData.sItemCount);
        UI_SetupBlessingWindows.SetBlessingValue(bigData.iAddViews);

        // Uses one server-time reading, dTime, for both the midnight calculation and the offset,
        // so the two stay consistent.
        System.DateTime dTime = S_Tools.GetServerDateTime();
        // Midnight at the start of the next server day.
        System.DateTime dDataTime = dTime.Date.AddDays(1);

        // Time left until that midnight.
        System.TimeSpan dHour = dDataTime - dTime ;
        DateTime resetdDataTime = new DateTime();
        resetdDataTime = S_Tools.GetServerDateTime();
        // The reset time is the earlier of now plus two hours and the next midnight. At 22:30, 1.5
        // hours remain, so the time becomes 00:00. At 09:15, 14.75 hours remain, so it becomes
        // 11:15.
        if (dHour.TotalHours < 2)
        {
            resetdDataTime = dTime.AddHours(dHour.TotalHours);    
        }
        else
        {
            resetdDataTime = dTime.AddHours(2);  
        }
         
        // Six ints, in the order year, month, day, hour, minute and second.
        int[] limitedOnSaleDate = new int[6];
        limitedOnSaleDate[0] = resetdDataTime.Year;
        limitedOnSaleDate[1] = resetdDataTime.Month;
        limitedOnSaleDate[2] = resetdDataTime.Day;
        limitedOnSaleDate[3] = resetdDataTime.Hour;
        limitedOnSaleDate[4] = resetdDataTime.Minute;
        limitedOnSaleDate[5] = resetdDataTime.Second;
        // Stored in role prefs under LimitedOnSaleDate, replacing any earlier date.
        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.LimitedOnSaleDate, limitedOnSaleDate);
    }

    // ###########################################################################################
    //
    // PacketID=4102HEX 跑馬燈
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_Broadcast(System.Object data)
    {
        JSONPG_MtoC_RoleSync_Broadcast bigData = data as JSONPG_MtoC_RoleSync_Broadcast;

        bigData.SetBase(true);

        // One broadcast per packet, added to the broadcast content of OfflineMessagetSystem.
        S_SystemMessages sSystemMessages = new S_SystemMessages();
        sSystemMessages.strContents = bigData.strContents;
        sSystemMessages.iTime = bigData.iTime;
        SWDApplication.instance.OfflineMessagetSystem.AddBroarcastContent(sSystemMessages);
    }

    // ###########################################################################################
    // ############################################################################################
    //
    // PacketID=4103HEX 留言板變更
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_NotifyMessages(System.Object data)
    {
        JSONPG_MtoC_RoleSync_NotifyMessages bigData = data as JSONPG_MtoC_RoleSync_NotifyMessages;

        bigData.SetBase(true);
        // Passes the sender, portrait, unread count and event time of one message-board title
        // directly.
        SWDApplication.instance.messageBoardSystem.NotifyPersonMessagesTitle(bigData.iRoleID, bigData.strRoleName, bigData.iPortrait, bigData.iUnreadCount, bigData.iEventTime);
    }

    // ###########################################################################################
    //
    // PacketID=4104HEX 任務每日獎勵次數
    //
    // ###########################################################################################

    void _JSONPG_MtoC_RoleSync_QuestDailyCount(System.Object data)
    {
        JSONPG_MtoC_RoleSync_QuestDailyCount bigData = data as JSONPG_MtoC_RoleSync_QuestDailyCount;

        bigData.SetBase(true);
        // Goes to questSystem per daily type; this is separate from the integer setter's
        // iQuestDailyCount on the role record.
        SWDApplication.instance.questSystem.SetQuestDailyCount(bigData.emQuestDailyType, bigData.iCount);
    }

    // ############################################################################################
    //
    // PacketID=4201HEX 異動時的約會資訊
    //
    // ############################################################################################
    private void _JSONPG_MtoC_RoleSync_DateData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_DateData bigData = data as JSONPG_MtoC_RoleSync_DateData;

        bigData.SetBase(true);

        // The date record is rebuilt from the payload and passed to loveDateSystem whole.
        S_DateData sDateData = new S_DateData();
        sDateData.iHeroID = bigData.iHeroID;
        sDateData.iSceneID = bigData.iSceneID;
        sDateData.iPresentItem = bigData.iPresentItem;
        sDateData.emState = bigData.emState;
        sDateData.iSecond = bigData.iSecond;
        sDateData.iTimestamp = bigData.iTimestamp;

        SWDApplication.instance.loveDateSystem.SyncDateData(sDateData);
    }

    // ###########################################################################################
    //
    // PacketID=4204HEX 約會時,消除好感度
    //
    // ###########################################################################################
    private void _JSONPG_MtoC_RoleSync_MissPunish(System.Object data)
    {
        JSONPG_MtoC_RoleSync_MissPunish bigData = data as JSONPG_MtoC_RoleSync_MissPunish;

        bigData.SetBase(true);

        // Shows nothing unless loveDateSystem has a selected target; a GUID of 0 skips the
        // message, and so does a target missing from NpcDataDB.
        if (SWDApplication.instance.loveDateSystem.selectTargetGUID != 0)
        {
            S_NpcData_Tmp sNpcData = GameDataDB.NpcDataDB.GetData(SWDApplication.instance.loveDateSystem.selectTargetGUID);
            if (sNpcData != null)
            {
                // Sentence 20022 is filled with the NPC's ArtsName and the subtracted
                // favorability, in that order.
                string str = string.Format(SentenceManager.GetSystemSentence(20022), sNpcData.ArtsName, bigData.iSubtractFavorability);

                SWDApplication.instance.ShowAbilityChange(str);
            }
        }
    }

    // ###########################################################################################
    //
    // PacketID=F204HEX 伺服器人數已滿
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_ConnectionsFull(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ConnectionsFull bigData = data as JSONPG_MtoC_RoleSync_ConnectionsFull;

        bigData.SetBase(true);

        // The window is shown first and the scene load is requested right after, in the same call.
        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1017));

        // Switches to the Star_CloseSystem scene with Unity's LoadLevel.
        Application.LoadLevel("Star_CloseSystem");
    }

    // ###########################################################################################
    // ###########################################################################################
    //
    // PacketID=3F01HEX 家具資料更新
    //
    // ############################################################################################
    void _JSONPG_MtoC_RoleSync_FurnitureData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_FurnitureData bigData = data as JSONPG_MtoC_RoleSync_FurnitureData;

        bigData.SetBase(true);

        // The list is cleared first, so the packet's IDs become the entire furniture list; an
        // empty payload leaves it empty.
        SWDApplication.instance.roomSystem.m_FurnitureDataList.Clear();
        foreach (int item in bigData.sFurnitureData)
        {
            SWDApplication.instance.roomSystem.m_FurnitureDataList.Add(item);
        }
    }

    // ###########################################################################################
    //
    // PacketID=3F02HEX 來訪領取目標獎勵
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_TargetAwards(System.Object data){

        JSONPG_MtoC_RoleSync_TargetAwards bigData = data as JSONPG_MtoC_RoleSync_TargetAwards;

        bigData.SetBase(true);

        // A nonzero Result skips the update, and VisitManager's singleton receives only successful
        // awards.
        if (bigData.Result == 0){
            S_AwardsData sAwardsData = new S_AwardsData();
            sAwardsData.iDBFID = bigData.iDBFID;
            sAwardsData.iCount = bigData.iCount;

            VisitManager.instance.UpdateTargetAwards(sAwardsData);
        }        
    }

    // ###########################################################################################
    //
    // PacketID=4301HEX 已獲得成長積分基礎屬性
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateGrowData(System.Object data){

        JSONPG_MtoC_RoleSync_UpdateGrowData bigData = data as JSONPG_MtoC_RoleSync_UpdateGrowData;

        bigData.SetBase(true);

        // Only a successful Result builds and stores the grow record.
        if (bigData.Result == 0)
        {
            S_GrowData sGrowData = new S_GrowData();
            
            sGrowData.iDBFID = bigData.iDBFID;
            // iLastRceivedYearDay is copied under the same spelling on both sides.
            sGrowData.iLastRceivedYearDay = bigData.iLastRceivedYearDay;
            sGrowData.iTodayScore = bigData.iTodayScore;                        
            sGrowData.iTotalScore = bigData.iTotalScore;

            SWDApplication.instance.growSystem.SetGrowData(sGrowData);
        }
    }

    // ###########################################################################################
    //
    // PacketID=4302HEX 刪除成長積分資料
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_DelGrowData(System.Object data){

        JSONPG_MtoC_RoleSync_DelGrowData bigData = data as JSONPG_MtoC_RoleSync_DelGrowData;

        bigData.SetBase(true);

        // Removes one grow entry by iDBFID, again only when Result is 0.
        if (bigData.Result == 0){
            SWDApplication.instance.growSystem.DelGrowData(bigData.iDBFID);
        }
    }

    // ###########################################################################################
    //
    // PacketID=4303HEX 成長排行通用資料
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_GrowRankingCommon(System.Object data){

        JSONPG_MtoC_RoleSync_GrowRankingCommon bigData = data as JSONPG_MtoC_RoleSync_GrowRankingCommon;

        bigData.SetBase(true);

        // Passes the grow board ID with its two refresh times, unconverted, unlike the masters
        // ranking, which turns its next-refresh time into a DateTime.
        if (bigData.Result == 0){
            SWDApplication.instance.growSystem.SetGrowRankingCommon(bigData.iDBFID, bigData.iLastRefreshTS, bigData.iNextRefreshTime);
        }
    }

    // ###########################################################################################
    //
    // PacketID=4304HEX 成長排行資料
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_GrowRanking(System.Object data){

        JSONPG_MtoC_RoleSync_GrowRanking bigData = data as JSONPG_MtoC_RoleSync_GrowRanking;

        bigData.SetBase(true);

        if (bigData.Result == 0){
            
            S_GrowRankData sGrowRankData = new S_GrowRankData();

            sGrowRankData.iRoleID = bigData.iRoleID;
            sGrowRankData.strRoleName = bigData.strRoleName;
            sGrowRankData.iLevel = bigData.iLevel;
            sGrowRankData.iScore = bigData.iScore;
            sGrowRankData.iRank = bigData.iRank;

            // Rows are keyed by the grow board iDBFID, so several boards can be filled from
            // separate packets.
            SWDApplication.instance.growSystem.SetGrowRanking(bigData.iDBFID, sGrowRankData);
        }
    }

    // ###########################################################################################
    //
    // PacketID=4305HEX 儲值雙倍資訊
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_PayDoubleFlag(System.Object data)
    {

        JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag bigData = data as JSONPG_MtoC_RoleSync_UpdatePayDoubleFlag;

        bigData.SetBase(true);

        // Same clipping rule as the other flag handlers, written into sPayDoubleFlag.
        for (int i = 0; i < bigData.sFlag.Length; i++)
        {
            if (i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPayDoubleFlag.GetIntSize())
            {
                SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPayDoubleFlag.SetSlotValue(i, bigData.sFlag[i]);
            }
        }    
    }
    // ###########################################################################################
    //
    // PacketID=4306HEX 運營獎勵通用資料
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_ClearOperationalRewardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_ClearOperationalRewardData bigData = data as JSONPG_MtoC_RoleSync_ClearOperationalRewardData;

        bigData.SetBase(true);

        // Clears the operational rewards kept on m_PlayerRoleData.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.ClearOperationalReward();        
    }
    void _JSONPG_MtoC_RoleSync_UpdateOperationalRewardData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateOperationalRewardData bigData = data as JSONPG_MtoC_RoleSync_UpdateOperationalRewardData;

        bigData.SetBase(true);
        
        S_OperationalReward sOperationalReward = new S_OperationalReward();


        sOperationalReward.emType       = bigData.emType;
        sOperationalReward.iGroup       = bigData.iGroup;
        sOperationalReward.iValue       = bigData.iValue;
        // The flag word is replaced whole, and today's claim count travels in the same record.
        sOperationalReward.sFlag.flagData = bigData.OperationalRewardFlag;    
        sOperationalReward.iToDayGet    = bigData.iToDayGet;

        // Stored under emType, so each type keeps only its latest record.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.SetOperationalReward(bigData.emType,sOperationalReward);
    }

    // ###########################################################################################
    //
    // PacketID=4401HEX
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest bigData = data as JSONPG_MtoC_RoleSync_UpdateWorkPersonalBest;

        bigData.SetBase(true);

        // Passes the work type and score as received.
        SWDApplication.instance.roleSystem.SetWorkPersonalBest(bigData.emType, bigData.iScore);        
    }

    // ###########################################################################################
    //
    // PacketID=4402HEX
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest bigData = data as JSONPG_MtoC_RoleSync_UpdateNoticePersonalBest;

        bigData.SetBase(true);

        // Same as the work best, for notices.
        SWDApplication.instance.roleSystem.SetNoticePersonalBest(bigData.emType, bigData.iScore);
    }

    // ###########################################################################################
    //
    // PacketID=4403HEX
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateActivityNpgReport(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateActivityNpgReport bigData = data as JSONPG_MtoC_RoleSync_UpdateActivityNpgReport;

        bigData.SetBase(true);

        S_ActivityNpgReport sActivityNpgReport = new S_ActivityNpgReport();
        sActivityNpgReport.iID = bigData.iID;
        sActivityNpgReport.iRoleID = bigData.iRoleID;
        sActivityNpgReport.strRoleName = bigData.strRoleName;
        sActivityNpgReport.iPayDiamond = bigData.iPayDiamond;
        sActivityNpgReport.iRewardDiamond = bigData.iRewardDiamond;

        // Compares the report's role with the player's own RID to choose the sort key.
        if (SWDApplication.instance.gsScript.GetRID() == bigData.iRoleID)
        {
            // The player's own reports have int.MaxValue subtracted. An iID of 5 becomes
            // -2147483642, below every non-negative ID used by other players' reports.
            sActivityNpgReport.iSortID = bigData.iID - int.MaxValue;
        }
        else
        {
            sActivityNpgReport.iSortID = bigData.iID;
        }

        ActivityNpgSys.instance.UpdateActivityNpgReport(sActivityNpgReport);
    }

    // ###########################################################################################
    //
    // PacketID=4601HEX 限時暢貨
    //
    // ###########################################################################################
    void _JSONPG_MtoC_RoleSync_UpdateLimtedStoreData(System.Object data)
    {
        JSONPG_MtoC_RoleSync_UpdateLimtedStoreData bigData = data as JSONPG_MtoC_RoleSync_UpdateLimtedStoreData;

        bigData.SetBase(true);

        // Works on the limited-store data kept in sRoleBaseData.
        S_LimtedStoreData sLimtedStoreData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sLimtedStoreData;
        
        // Init runs before the copy, so whatever Init sets stays in place whenever the payload is
        // rejected.
        sLimtedStoreData.Init();
        // Buy counts are copied only when the array holds exactly eight entries. A null array or
        // any other length leaves the state Init produced.
        if (bigData.sBuyCount != null && bigData.sBuyCount.Length == 8){
            for (int i = 0; i < 8; i++)
            {
                sLimtedStoreData.sBuyCount[i] = bigData.sBuyCount[i];
            }
        }
    }
}
