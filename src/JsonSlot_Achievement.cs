/*
 * Sends achievement requests to the main server and records the replies in static state.
 * initServerHandler registers the two outgoing packets and binds each reply packet type to its
 * callback. OpenAchievement sends the last stored refresh timestamp; a successful reply replaces
 * that timestamp, sets RequestAchieveDataSuccess and adds the achievement UI. AchievementReward
 * sends a type, and its reply sets ReceiveRewardSuccess. Nothing here sets either flag back to
 * false.
 */
using UnityEngine;

public class JsonSlot_Achievement : BaseHandler
{
    public JsonSlot_Achievement(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType)
        : base(gameApplication, registerServerListenerType)
    {
    }
    public static bool RequestAchieveDataSuccess = false;
    public static bool ReceiveRewardSuccess = false;
    /// <summary>
    /// Starts at 0, so the first open request sends 0; after each reply with Result 0 it holds the
    /// server's value for the next request.
    /// </summary>
    public static int LastRefreshTS = 0;
    protected override void initServerHandler()
    {
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_OpenAchievement, 1000);
        registerServerSender(PacketID.ENUM_JSONPG_CtoM_AchievementReward, 0);

        registerServerListener(PacketID.ENUM_JSONPG_MtoC_OpenAchievementResult, typeof(JSONPG_MtoC_OpenAchievementResult), _JSONPG_MtoC_OpenAchievementResult);
        registerServerListener(PacketID.ENUM_JSONPG_MtoC_AchievementRewardResult, typeof(JSONPG_MtoC_AchievementRewardResult), _JSONPG_MtoC_AchievementRewardResult);
    }
    //-------------------------------------------------------
    // ENUM_JSONPG_CtoM_OpenAchievement
    //-------------------------------------------------------
    public static void OpenAchievement()
    {
        PacketID reqId = PacketID.ENUM_JSONPG_CtoM_OpenAchievement;
        // When the check fails the method returns without sending, so no reply arrives and no flag
        // changes.
        if (false == CheckPacketUnlockTime(reqId))
            return;

        JSONPG_CtoM_OpenAchievement kReqValue = new JSONPG_CtoM_OpenAchievement((int)reqId, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        kReqValue.iLastRefreshTS = LastRefreshTS;
        SWDApplication.instance.mainServerService.send(kReqValue);
    }
    void _JSONPG_MtoC_OpenAchievementResult(object data)
    {
        JSONPG_MtoC_OpenAchievementResult dataJsonPacket = data as JSONPG_MtoC_OpenAchievementResult;

        dataJsonPacket.SetBase(true);
        // Any nonzero Result leaves LastRefreshTS, the flag and the UI untouched.
        if (dataJsonPacket.Result == 0)
        {
            LastRefreshTS = dataJsonPacket.iLastRefreshTS;
            RequestAchieveDataSuccess = true;
            SWDApplication.instance.achieveSystem.AddAchieveUI();
        }
    }
    //--------------
    // ENUM_JSONPG_CtoM_AchievementReward
    //--------------
    public static void AchievementReward(ENUM_AchievementType emType)
    {
        PacketID reqId = PacketID.ENUM_JSONPG_CtoM_AchievementReward;
        if (false == CheckPacketUnlockTime(reqId))
            return;

        JSONPG_CtoM_AchievementReward kReqValue = new JSONPG_CtoM_AchievementReward((int)reqId, SWDApplication.instance.gsScript.GetRID(), SWDApplication.instance.gsScript.GetSID(), SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        kReqValue.emType = emType;
        SWDApplication.instance.mainServerService.send(kReqValue);
    }
    void _JSONPG_MtoC_AchievementRewardResult(object data)
    {
        JSONPG_MtoC_AchievementRewardResult dataJsonPacket = data as JSONPG_MtoC_AchievementRewardResult;

        dataJsonPacket.SetBase(true);
        // Result 180300 is accepted alongside 0; any other code leaves ReceiveRewardSuccess
        // unchanged.
        if (dataJsonPacket.Result == 0 || dataJsonPacket.Result == 180300)
        {
            ReceiveRewardSuccess = true;
        }
    }
}
