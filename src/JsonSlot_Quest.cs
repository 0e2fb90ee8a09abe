///////////////////////////////////////////////////////////////////////////////////////////////////
//功能：封包 - 任務
/////////////////////////////////////////////////////////////////////////////////////////////////// 
using UnityEngine;

/// <summary>
/// Sends quest stage changes and daily reward claims and handles their results; only the daily
/// reward request is always gated by CheckPacketUnlockTime.
/// </summary>
public class JsonSlot_Quest : BaseHandler
{
    public JsonSlot_Quest(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType) { }
    /// <summary>
    /// Static, so one value is shared by every instance; it is set to true only after a successful
    /// Delete result, and nothing in this class sets it back to false.
    /// </summary>
    public static bool IsReceiveQuestResult = false;

    protected override void initServerHandler()
    {
        //attach sender & listener
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_SetQuest, 0);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_QuestDailyReward, 0);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_SetQuestResult, typeof(JSONPG_MtoC_SetQuestResult), _JSONPG_MtoC_SetQuestResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_QuestDailyRewardResult, typeof(JSONPG_MtoC_QuestDailyRewardResult), _JSONPG_MtoC_QuestDailyRewardResult);
    }

    /// <summary>
    /// 設置任務狀態
    /// </summary>
    /// <param name="iDBFID">任務ID</param>
    /// <param name="questStage">帶入任務狀態</param>
    public static void SetQuest(int iDBFID, ENUM_SetQuestStage questStage)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_SetQuest;
        // The unlock check applies only to Delete. A Delete while CheckPacketUnlockTime returns
        // false sends nothing, but any other stage is sent at once with no check.
        if (questStage == ENUM_SetQuestStage.ENUM_SetQuestStage_Delete)
        {
            if (!CheckPacketUnlockTime(eType)) { return; }
        }
        var sender = new JSONPG_CtoM_SetQuest
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iDBFID = iDBFID;
        sender.emStage = questStage;

        SWDApplication.instance.mainServerService.send(sender);
        Debug.LogWarning("SetQuest : " + iDBFID);
    }

    private void _JSONPG_MtoC_SetQuestResult(object data)
    {
        JSONPG_MtoC_SetQuestResult _result = data as JSONPG_MtoC_SetQuestResult;
        _result.SetBase(true, 0);

        // On success quest progress is rechecked first and then the delete flag is raised; a
        // failed result changes nothing here.
        if (_result.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            // 刷新任務狀態
            SWDApplication.instance.questSystem.CheckAccomplish();

            if (_result.emStage == ENUM_SetQuestStage.ENUM_SetQuestStage_Delete)
            {
                IsReceiveQuestResult = true;
            }
            Debug.LogWarning("---------SetQuestResult-----------" + _result.iDBFID);
        }
    }

    /// <summary>
    /// 設置每日任務狀態
    /// </summary>
    /// <param name="questDailyDBFID">Quest DBFID</param>
    public static void QuestDailyReward(int questDailyDBFID)
    {
        PacketID eType = PacketID.ENUM_JSONPG_CtoM_QuestDailyReward;
        // Unlike SetQuest, this request is gated for every call.
        if (!CheckPacketUnlockTime(eType)) { return; }
        var sender = new JSONPG_CtoM_QuestDailyReward
            (
            (int)eType, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp()
            );

        sender.iQuestDailyDBFID = questDailyDBFID;
        SWDApplication.instance.mainServerService.send(sender);
    }

    private void _JSONPG_MtoC_QuestDailyRewardResult(object data)
    {
        JSONPG_MtoC_QuestDailyRewardResult _result = data as JSONPG_MtoC_QuestDailyRewardResult;
        _result.SetBase(true, 0);
        // Only success refreshes the daily list; the handler does not read the result's
        // iRewardGUID.
        if (_result.Result == (int)ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success)
        {
            SWDApplication.instance.questSystem.RefreshDailyList();
            SWDApplication.UniDebug(" 每日任務列表刷新");
        }
    }
}
