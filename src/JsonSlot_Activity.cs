using UnityEngine;
using System.Security.Cryptography;
#if (UNITY_ANDROID)
using UnityEngine.Android;
#endif
#if (TALKINGDATA)
using TalkingDataGASDK;
#endif
/***********************************************以下是 遊戲伺服器的拋送 封包結構說明************************************************/

public class JsonSlot_Activity : BaseHandler
{
    public JsonSlot_Activity(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
    {
    }
    public static bool IsReceiveAwardsResult = false;
    protected override void initServerHandler()
    {
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ActivityInfo, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ResetActivityPoint, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ActivityGameCheck, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ActivityGameEvaluation, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_Lottery01, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_WheelInfo, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_WheelGame, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_WheelRewardBroadcast, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_DrawingBoxInfo, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_DrawingBoxGame, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_DrawingBoxRewardBroadcast, 0);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ActivityInfoResult, typeof(JSONPG_MtoC_ActivityInfoResult), this._JSONPG_MtoC_ActivityInfoResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ResetActivityPointResult, typeof(JSONPG_MtoC_ResetActivityPointResult), this._JSONPG_MtoC_ResetActivityPointResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ActivityGameCheckResult, typeof(JSONPG_MtoC_ActivityGameCheckResult), this._JSONPG_MtoC_ActivityGameCheckResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ActivityGameEvaluationResult, typeof(JSONPG_MtoC_ActivityGameEvaluationResult), this._JSONPG_MtoC_ActivityGameEvaluationResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_Lottery01Result, typeof(JSONPG_MtoC_Lottery01Result), this._JSONPG_MtoC_Lottery01Result);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_WheelInfoResult, typeof(JSONPG_MtoC_WheelInfoResult), this._JSONPG_MtoC_WheelInfoResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_WheelGameResult, typeof(JSONPG_MtoC_WheelGameResult), this._JSONPG_MtoC_WheelGameResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_WheelRewardBroadcastResult, typeof(JSONPG_MtoC_WheelRewardBroadcastResult), this._JSONPG_MtoC_WheelRewardBroadcastResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_DrawingBoxInfoResult, typeof(JSONPG_MtoC_DrawingBoxInfoResult), this._JSONPG_MtoC_DrawingBoxInfoResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_DrawingBoxGameResult, typeof(JSONPG_MtoC_DrawingBoxGameResult), this._JSONPG_MtoC_DrawingBoxGameResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_DrawingBoxRewardBroadcastResult, typeof(JSONPG_MtoC_DrawingBoxRewardBroadcastResult), this._JSONPG_MtoC_DrawingBoxRewardBroadcastResult);
    }

    /// <summary>
    /// 要求活動資訊
    /// </summary>
    public static void ActivityInfo(int iDBFID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ActivityInfo;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ActivityInfo PacketData = new JSONPG_CtoM_ActivityInfo((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ActivityInfoResult(object data)
    {
        JSONPG_MtoC_ActivityInfoResult PacketData = (JSONPG_MtoC_ActivityInfoResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_0, new int[] {
                                                            PacketData.iActivityCoupons,        // 綠卷
                                                            PacketData.iActivityPoint,          // 點數
                                                            PacketData.iActivityResetCount,     // 重置點數次數
                                                            PacketData.iActivityFivefoldRuleCount,
                                                            PacketData.iDBFID});
                //東西抓回來開啟
                SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_0, new int[] {
                                                            PacketData.iActivityCoupons,        // 綠卷
                                                            PacketData.iActivityPoint,          // 點數
                                                            PacketData.iActivityResetCount,     // 重置點數次數
                                                            PacketData.iDBFID});
                break;

            case ENUM_ClientPacketResult.ENUM_ActivityInfoResult_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_0);
                break;
        };
    }

    /// <summary>
    /// 重置點數
    /// </summary>
    public static void ResetActivityPoint(int iDBFID, int iCostDiamond)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ResetActivityPoint;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ResetActivityPoint PacketData = new JSONPG_CtoM_ResetActivityPoint((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ResetActivityPointResult(object data)
    {
        JSONPG_MtoC_ResetActivityPointResult PacketData = (JSONPG_MtoC_ResetActivityPointResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnResetActivityPointSuccess(PacketData.iActivityPoint, PacketData.iActivityResetCount);
                break;
            case ENUM_ClientPacketResult.ENUM_ResetActivityPointResult_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_0);
                break;
        };
    }

    /// <summary>
    /// 通關檢查
    /// </summary>
    public static void ActivityGameCheck(int iDBFID, int iCostDiamond)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ActivityGameCheck;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ActivityGameCheck PacketData = new JSONPG_CtoM_ActivityGameCheck((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.iCostDiamond = iCostDiamond;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ActivityGameCheckResult(object data)
    {
        JSONPG_MtoC_ActivityGameCheckResult PacketData = (JSONPG_MtoC_ActivityGameCheckResult)data;
        PacketData.SetBase();
        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnActivityGameCheckResult(true);
                break;
            case ENUM_ClientPacketResult.ENUM_ActivityGameCheckResult_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_0);
                SWDApplication.instance.activitySystem.OnActivityGameCheckResult(false);
                break;
            default:
                SWDApplication.instance.activitySystem.OnActivityGameCheckResult(false);
                break;
        }
    }

    /// <summary>
    /// 通關結果
    /// </summary>
    public static void ActivityGameEvaluation(int iDBFID, ENUM_GameEvaluation emGameEvaluation, int iScore)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ActivityGameEvaluation;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ActivityGameEvaluation PacketData = new JSONPG_CtoM_ActivityGameEvaluation((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.emGameEvaluation = emGameEvaluation;
        PacketData.iScore = iScore;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ActivityGameEvaluationResult(object data)
    {
        JSONPG_MtoC_ActivityGameEvaluationResult PacketData = (JSONPG_MtoC_ActivityGameEvaluationResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnActivityGameEvaluationSuccess(PacketData.iAddCoupons
                                                                                       , PacketData.iActivityPoint
                                                                                       , PacketData.iActivityCoupons
                                                                                       , PacketData.iActivityFivefoldRuleCount);
                
                //東西抓回來開啟
                SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_0, new int[] {
                                                            PacketData.iActivityCoupons,        // 綠卷
                                                            PacketData.iActivityPoint,          // 點數
                                                            PacketData.iActivityFivefoldRuleCount,
                                                            PacketData.iDBFID});
                break;
            case ENUM_ClientPacketResult.ENUM_ActivityGameEvaluationResultt_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_0);
                break;
        }
    }

    /// <summary>
    /// 雞蛋
    /// </summary>
    public static void Lottery01(int iDBFID, ENUM_QequestLotteryType emType, int iPosition)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_Lottery01;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_Lottery01 PacketData = new JSONPG_CtoM_Lottery01((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.emType = emType;
        PacketData.iPosition = iPosition;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_Lottery01Result(object data)
    {
        JSONPG_MtoC_Lottery01Result PacketData = (JSONPG_MtoC_Lottery01Result)data;
        PacketData.SetBase();
        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnGetLotteryInformation(data);
                break;
            case ENUM_ClientPacketResult.ENUM_Lottery01Result_DateErrorB:
                ActivityFestivalSystem.instance.uiPlaying = false;
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_0);
                break;
            default:
                ActivityFestivalSystem.instance.uiPlaying = false;
                break;
        };
    }

    //----------------------------------轉轉輪----------------------------------
    /// <summary>
    /// 轉轉輪 起始
    /// </summary>
    public static void WheelInfo(int iDBFID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_WheelInfo;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_WheelInfo PacketData = new JSONPG_CtoM_WheelInfo((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_WheelInfoResult(object data)
    {
        JSONPG_MtoC_WheelInfoResult PacketData = (JSONPG_MtoC_WheelInfoResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:

                // 取得資訊成功
                SWDApplication.instance.activitySystem.OnGetInformation(ENUM_ActivityType.ENUM_ActivityType_2,
                    new int[] {
                        PacketData.iMoneyWheelICount,       // 金幣轉盤i計數
                        PacketData.iDiamondWheelICount,   // 鑽石轉盤i計數
                        PacketData.iMoneyFreeCount,       // 金幣免費計數
                        PacketData.iDiamondFreeCount,     // 鑽石免費計數
                        PacketData.iDBFID
                });
                SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_2,
                    new int[] {
                        PacketData.iMoneyFreeCount,       // 金幣免費計數
                        PacketData.iDiamondFreeCount,     // 鑽石免費計數
                        PacketData.iDBFID
                });
                break;

            case ENUM_ClientPacketResult.ENUM_WheelInfoResult_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_2);
                break;
        };
    }

    /// <summary>
    /// 轉轉輪 玩法
    /// </summary>
    public static void WheelGame(int iDBFID, ENUM_ActivityWheelCostType emType, int iCostValue, bool bRunning)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_WheelGame;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_WheelGame PacketData = new JSONPG_CtoM_WheelGame((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.emType = emType;
        PacketData.iCostValue = iCostValue;
        PacketData.iRunning = bRunning ? 1 : 0;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_WheelGameResult(object data)
    {
        JSONPG_MtoC_WheelGameResult PacketData = (JSONPG_MtoC_WheelGameResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.activitySystem.OnGetWheelSuccess(PacketData.iMoneyWheelICount, PacketData.iDiamondWheelICount, PacketData.iMostRewardGUID, PacketData.sRewardGUID, PacketData.iMoneyFreeCount, PacketData.iDiamondFreeCount);
                SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_2,
                    new int[] {
                        PacketData.iMoneyFreeCount,       // 金幣免費計數
                        PacketData.iDiamondFreeCount,     // 鑽石免費計數
                        PacketData.iDBFID
                });
                break;

            case ENUM_ClientPacketResult.ENUM_WheelGameResult_DateErrorB:
                SWDApplication.instance.activitySystem.NotifyTimeOut(ENUM_ActivityType.ENUM_ActivityType_2);
                break;
        };
    }

    /// <summary>
    /// 轉轉輪 跨玩家同步最大獎項
    /// </summary>
    public static void WheelRewardBroadcast(ENUM_ActivityWheelCostType emType, int iRewardGUID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_WheelRewardBroadcast;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_WheelRewardBroadcast PacketData = new JSONPG_CtoM_WheelRewardBroadcast((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.emType = emType;
        PacketData.iRewardGUID = iRewardGUID;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_WheelRewardBroadcastResult(object data)
    {
        JSONPG_MtoC_WheelRewardBroadcastResult PacketData = (JSONPG_MtoC_WheelRewardBroadcastResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                break;
        };
    }

    //----------------------------------抽抽樂----------------------------------
    /// <summary>
    /// 抽抽樂 起始
    /// </summary>
    public static void DrawingBoxInfo()
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_DrawingBoxInfo;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_DrawingBoxInfo PacketData = new JSONPG_CtoM_DrawingBoxInfo((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_DrawingBoxInfoResult(object data)
    {
        JSONPG_MtoC_DrawingBoxInfoResult PacketData = (JSONPG_MtoC_DrawingBoxInfoResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.drawingBoxSystem.SetDrawingBoxFreeAll(PacketData.iNextFreeTimes);
                SWDApplication.instance.drawingBoxSystem.OnRequireEnterDataSuccess(PacketData.iTotalPrizePoint);
                break;
        };
    }

    /// <summary>
    /// 抽抽樂 玩法
    /// </summary>
    public static void DrawingBoxGame(int iDBFID, ENUM_ActivityDrawingBoxCostType emType, int iCostValue, bool bRunning)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_DrawingBoxGame;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_DrawingBoxGame PacketData = new JSONPG_CtoM_DrawingBoxGame((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.emType = emType;
        PacketData.iCostValue = iCostValue;
        PacketData.iRunning = bRunning ? 1 : 0;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_DrawingBoxGameResult(object data)
    {
        JSONPG_MtoC_DrawingBoxGameResult PacketData = (JSONPG_MtoC_DrawingBoxGameResult)data;
        PacketData.SetBase();

        switch ((ENUM_ClientPacketResult)PacketData.Result)
        {
            case ENUM_ClientPacketResult.ENUM_ClientPacketResult_Success:
                SWDApplication.instance.drawingBoxSystem.SetDrawingBoxFree(PacketData.iDBFID, PacketData.iNextFreeTime);
                SWDApplication.instance.drawingBoxSystem.OnRequireDrawDataSuccess(PacketData.iTotalPrizePoint,
                    PacketData.emType, PacketData.iRunning, PacketData.sDrawingBoxDataGUID, PacketData.sAlternates);
                break;
            case ENUM_ClientPacketResult.ENUM_DrawingBoxGameResult_DateErrorA:
            case ENUM_ClientPacketResult.ENUM_DrawingBoxGameResult_DateErrorB:
                SWDApplication.instance.drawingBoxSystem.OnTimeOver();
                SWDApplication.instance.drawingBoxSystem.OnReturnSystem();
                break;
            case ENUM_ClientPacketResult.ENUM_DrawingBoxGameResult_FreeCooldown:
                SWDApplication.instance.drawingBoxSystem.SetDrawingBoxFree(PacketData.iDBFID, PacketData.iNextFreeTime);
                SWDApplication.instance.drawingBoxSystem.OnReturnSystem();
                break;
            default:
                SWDApplication.instance.drawingBoxSystem.OnReturnSystem();
                break;
        };
    }

    /// <summary>
    /// 抽抽樂 跨玩家同步最大獎項
    /// </summary>
    public static void DrawingBoxRewardBroadcast(int iDBFID, int[] sDrawingBoxDataGUID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_DrawingBoxRewardBroadcast;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_DrawingBoxRewardBroadcast PacketData = new JSONPG_CtoM_DrawingBoxRewardBroadcast((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.sDrawingBoxDataGUID = sDrawingBoxDataGUID;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_DrawingBoxRewardBroadcastResult(object data)
    {
        JSONPG_MtoC_DrawingBoxRewardBroadcastResult PacketData = (JSONPG_MtoC_DrawingBoxRewardBroadcastResult)data;
        PacketData.SetBase();
    }
}

/// <summary>
/// 要求NPG回報
/// </summary>
public class JSONPG_CtoM_ActivityNpgReport : JSONPG_RequestBase
{
    public int iLastReportID;

    public JSONPG_CtoM_ActivityNpgReport(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 回覆結果
/// </summary>
public class JSONPG_MtoC_ActivityNpgReportResult : JSONPG_ResultBase
{
    public int iDBFID;
    public int iCount;
    public JSONPG_MtoC_ActivityNpgReportResult() { }
}

/// <summary>
/// 要求NPG換算
/// </summary>
public class JSONPG_CtoM_ActivityNpgPlay : JSONPG_RequestBase
{
    public int iDBFID;
    public int iPayDiamond;

    public JSONPG_CtoM_ActivityNpgPlay(int setPKID, int setRID, int setSID, int setTS)
        : base(setPKID, setRID, setSID, setTS)
    { }
}

/// <summary>
/// 回覆結果
/// </summary>
public class JSONPG_MtoC_ActivityNpgPlayResult : JSONPG_ResultBase
{
    public int iRewardDiamond;
    public JSONPG_MtoC_ActivityNpgPlayResult() { }
}


public class JsonSlot_ActivityNpg : BaseHandler
{
    public JsonSlot_ActivityNpg(SWDApplication gameApplication, SWDApplication.RegisterServerListenerType registerServerListenerType) : base(gameApplication, registerServerListenerType)
    {
    }
    protected override void initServerHandler()
    {
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ActivityNpgReport, 0);
        this.registerServerSender(PacketID.ENUM_JSONPG_CtoM_ActivityNpgPlay, 0);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ActivityNpgReportResult, typeof(JSONPG_MtoC_ActivityNpgReportResult), this._JSONPG_MtoC_ActivityNpgReportResult);
        this.registerServerListener(PacketID.ENUM_JSONPG_MtoC_ActivityNpgPlayResult, typeof(JSONPG_MtoC_ActivityNpgPlayResult), this._JSONPG_MtoC_ActivityNpgPlayResult);
    }

    /// <summary>
    /// 要求回報資料
    /// </summary>
    public static void GetActivityNpgInfo(int iLastReportID)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ActivityNpgReport;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ActivityNpgReport PacketData = new JSONPG_CtoM_ActivityNpgReport((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iLastReportID = iLastReportID;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ActivityNpgReportResult(object data)
    {
        JSONPG_MtoC_ActivityNpgReportResult PacketData = (JSONPG_MtoC_ActivityNpgReportResult)data;
        PacketData.SetBase();

        if (PacketData.Result == 0)
        {
            ActivityNpgSys.instance.ActivityNpgReportResult(PacketData.iDBFID, PacketData.iCount);
            ActivityNpgSys.instance.OpenSystem();
        }
    }



    /// <summary>
    /// 要求進行轉換
    /// </summary>
    public static void ActivityNpgPlay(int iDBFID, int iPayDiamond)
    {
        PacketID id = PacketID.ENUM_JSONPG_CtoM_ActivityNpgPlay;
        if (!CheckPacketUnlockTime(id))
            return;

        JSONPG_CtoM_ActivityNpgPlay PacketData = new JSONPG_CtoM_ActivityNpgPlay((int)id
                                                                           , SWDApplication.instance.gsScript.GetRID()
                                                                           , SWDApplication.instance.gsScript.GetSID()
                                                                           , SWDApplication.instance.roleSystem.m_PlayerRoleData.GetTimestamp());
        PacketData.iDBFID = iDBFID;
        PacketData.iPayDiamond = iPayDiamond;
        SWDApplication.instance.mainServerService.send(PacketData);
    }

    private void _JSONPG_MtoC_ActivityNpgPlayResult(object data)
    {
        JSONPG_MtoC_ActivityNpgPlayResult PacketData = (JSONPG_MtoC_ActivityNpgPlayResult)data;
        PacketData.SetBase();

        if (PacketData.Result == 0)
        {
            ActivityNpgSys.instance.ActivityNpgPlayResult(PacketData.iRewardDiamond);
        }
    }
}
