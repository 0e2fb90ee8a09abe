using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 遊戲的中樞，掛在GameRoot上：建立各系統與四個伺服器連線，註冊封包，走登入流程
/// </summary>
public class SWDApplication : MonoBehaviour
{
    public static SWDApplication instance = null;

    /// <summary>
    /// 封包要由哪一個伺服器連線接收，順序同ENUM_GameServerPortType
    /// </summary>
    public enum RegisterServerListenerType
    {
        RegisterServerListenerType_VersionServer,
        RegisterServerListenerType_GatewayServer,
        RegisterServerListenerType_MainServer,
        RegisterServerListenerType_ChatServer,
    }

    public delegate void OnFinishedHandler(object obj);

    #region 伺服器連線
    public SwdServerService versionServerService;
    public SwdServerService gatewayServerService;
    public SwdServerService mainServerService;
    public SwdServerService chatServerService;

    /// <summary>
    /// 封包冷卻時間(毫秒)，由BaseHandler.registerServerSender填入
    /// </summary>
    public Dictionary<PacketID, int> sPacketCoolDown = new Dictionary<PacketID, int>();
    #endregion

    #region 系統
    public GameSetting gsScript;
    public SoundSetting soundSetting;
    public CaptureTool captureTool;
    public DownLoadDataHttp nowDownLoadData;
    public QuickSDKEventHandler m_QuicksdkEventListener;

    public TempDataSystem tempDataSystem;
    public RoleSystem roleSystem;
    public AvatarSystem avatarSystem;
    public ActivitySystem activitySystem;
    public NoticeSystem noticeSystem;
    public MastersSystem mastersSystem;
    public DialogueSystem dialogueSystem;
    public LoveDateSystem loveDateSystem;
    public DrawingBoxSystem drawingBoxSystem;
    public ShoppingMallSystem shoppingMallSystem;
    public WardrobeSystem wardrobeSystem;
    public IncidentSystem incidentSystem;
    public UserGuideSystem userGuideSystem;
    public EventSystem eventSystem;
    public CloseUpSystem closeUpSystem;
    public FansEventSystem fansEventSystem;
    public StarAgencySystem starAgencySystem;
    public QuestSystem questSystem;
    public RoomSystem roomSystem;
    public SuitSystem suitSystem;
    public BattleSystem battleSystem;
    public DailyLodSystem dailyLodSystem;
    public LeaderboardSystem leaderboardSystem;
    public RewardSystem rewardSystem;
    public PatchSystem patchSystem;
    public ExploreSystem exploreSystem;
    public TitleSystem titleSystem;
    public GrowSystem growSystem;
    public DyeSystem dyeSystem;
    public CGMemoriesSystem cgmemoriesSystem;
    public MessageBoardSystem messageBoardSystem;
    public StrengthenSystem strengthenSystem;
    public BuyToWinSystem buyToWinSystem;
    public BonusLimitedSystem bonusLimitedSystem;
    public OfflineMessagetSystem OfflineMessagetSystem;
    public VipSystem vipSystem;
    public AwardsSystem awardsSystem;
    public RoleInforSystem roleInforSystem;
    public AchieveSystem achieveSystem;
    public CraftSystem craftSystem;
    public FansSystem fansSystem;
    public ScheduleSystem scheduleSystem;
    #endregion

    #region 狀態
    public ENUM_SDKType sdkType = ENUM_SDKType.ENUM_SDKType_None;
    public LanguageType language = LanguageType.English;
    public ENUM_LOAD_ASSETBUNDLE readAssetBundleType;
    public ENUM_DeviceType deviceType = ENUM_DeviceType.ENUM_DeviceType_Android;
    public string version = "1.0";
    public S_Version_Tmp versionTmp = null;
    public S_LocalList_Tmp localListTmp = null;
    public int localListGUID = 1;
    public int IPType = 1;
    public int appPlatForm;
    public string loadedLevelName = string.Empty;
    public double timeOutDuration = 10;
    public bool SDKLogin = false;
    public bool UseCNLogin = false;
    public bool facebookLogin = false;
    public bool useViewTool = false;
    public bool patchDBF = false;

    public GameObject connectDisplay;
    public GameObject LoadingImage;
    #endregion

    #region 除錯輸出
    public static void UniDebug(object message)
    {
        Debug.Log(message);
    }

    public static void UniWarningDebug(object message)
    {
        Debug.LogWarning(message);
    }

    public static void UniErrorDebug(object message)
    {
        Debug.LogError(message);
    }
    #endregion

    #region 工具
    public static void ReleaseUnusedMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public static string ConvertColorToHexCode(Color color)
    {
        Color32 c = color;
        return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
    }

    public static string GetHexadecimalString(int value)
    {
        return value.ToString("X");
    }

    public static string GetDecimalString(string hex)
    {
        return Convert.ToInt64(hex, 16).ToString();
    }

    public static Font GetBaseFont()
    {
        return null;
    }

    public static void ClearUnusedSprite()
    {
    }

    public void RemoveUnusedSprite()
    {
    }

    public static void EnableTouch()
    {
    }

    public static void DisableTouch()
    {
    }

    public void GameObjectEnableTouch()
    {
    }
    #endregion

    #region 視窗
    public UI_SetupConfirmWindow ShowConfirmWindow(string text)
    {
        return null;
    }

    public UI_SetupConfirmWindow ShowConfirmWindow(ConfirmWindowType type)
    {
        return null;
    }

    public void ShowCheckWindow(CheckWindowType type, int parameter)
    {
    }

    public void ShowCheckWindow(string text, UI_SetupConfirmWindow.OnDecideHandler onDecide)
    {
    }

    public void ShowShortageWindow(ShortageWindowType type, int itemID = 0)
    {
    }

    public void ShowLessItemWindow(int itemID)
    {
    }

    public void ShowAbilityChange(string text, OnFinishedHandler onFinished = null, object obj = null)
    {
    }

    public void ShowFavorability(int npcID, int lastValue, Callback callback)
    {
    }

    public void ShowItemExplain(int GUID, ENUM_DrawingBoxDataAwardType type)
    {
    }

    public void ShowSampleMark(bool show)
    {
    }

    public void SampleDetect()
    {
    }

    public void OpenLoading()
    {
    }

    public void CloseLoading()
    {
    }

    public void InitialLoadingImage()
    {
    }

    public void SwitchConnecttingEnable(bool enable)
    {
    }

    public void OpenAnnouncementUI()
    {
    }

    public void LoadLevelWithDelay(string levelName)
    {
    }
    #endregion

    #region 連線
    public bool CheckPacketUnlockTime(PacketID id)
    {
        return true;
    }

    public void StartPackageTimer()
    {
    }

    public void EndPackageTimer()
    {
    }

    public bool InitVersionConnect()
    {
        return false;
    }

    public void ConnectMainServer()
    {
    }

    public void DisconnectVersionServer()
    {
        versionServerService.disconnect();
    }

    public void DisconnectGatewayServer()
    {
        gatewayServerService.disconnect();
    }

    public void DisconnectMainServer()
    {
        mainServerService.disconnect();
    }

    public void DisconnectChatServer()
    {
        chatServerService.disconnect();
    }

    public void DisconnectAllServer()
    {
        DisconnectVersionServer();
        DisconnectGatewayServer();
        DisconnectMainServer();
        DisconnectChatServer();
    }
    #endregion

    #region 初始化
    public void InitlocalList()
    {
    }

    public void InitialVersionTmp()
    {
    }

    public void InitResourceSystem()
    {
    }

    public void ReinitializeGameDB()
    {
    }

    public void ReloadAllAssetBundlePath()
    {
    }

    public void InitialDialogueSystem(GameObject obj)
    {
    }

    public string RandomRoleName()
    {
        return string.Empty;
    }
    #endregion

    #region 平台與SDK
    public string GetAndriodIMEI()
    {
        return string.Empty;
    }

    public string GetAndroidMacAddress()
    {
        return string.Empty;
    }

    public string GetiOSIDFA()
    {
        return string.Empty;
    }

    public string GetiOSMacAddress()
    {
        return string.Empty;
    }

    public void QuickSDKReceiveUserInfo(string uid, string token)
    {
    }

    public void QuickSDKLoginError(string errMsg)
    {
    }

    public void QuickSDKPaymentResult(string msg)
    {
    }

    public void PPSGetVipType(string vipType)
    {
    }

    public bool PPSIsVip()
    {
        return false;
    }

    public void YSDKGetBalance(bool isPay, S_PayListInGame_Tmp payListTmp)
    {
    }
    #endregion
}
