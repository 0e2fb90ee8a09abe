using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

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
    public ENUM_LOAD_ASSETBUNDLE readAssetBundleType = ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL;
    public ENUM_DeviceType deviceType = ENUM_DeviceType.ENUM_DeviceType_Android;
    public string version = "1.0";
    public S_Version_Tmp versionTmp = null;
    public S_LocalList_Tmp localListTmp = null;
    public int localListGUID = 1;
    public int IPType { get { return localListGUID; } }
    /// <summary>
    /// 商店頁網址在SentenceDB的編號
    /// </summary>
    public int appPlatForm;
    public string loadedLevelName = string.Empty;
    public double timeOutDuration = 30;
    public bool SDKLogin = false;
    public bool UseCNLogin = false;
    public bool facebookLogin = false;
    public bool useViewTool = false;
    public bool patchDBF = true;

    public GameObject connectDisplay;
    public GameObject LoadingImage;
    #endregion

    // 封包冷卻：每個封包下次可發送的時間
    private Dictionary<PacketID, DateTime> m_PacketUnlockTime = new Dictionary<PacketID, DateTime>();
    // 等待回應的起始時間(Ticks)，0表示沒有等待中的封包；EndPackageTimer在收封包的執行緒上呼叫
    private long m_PackageTimerTicks = 0;
    // 畫面淡入淡出時暫停觸控(沒有觸控輸入，只記錄狀態)
    private static bool m_TouchEnable = true;

    #region Life_Cycle
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        UniDebug("SWDApplication Awake");

        // 伺服器連線
        versionServerService = new SwdServerService("VersionServer");
        gatewayServerService = new SwdServerService("GatewayServer");
        mainServerService = new SwdServerService("MainServer");
        chatServerService = new SwdServerService("ChatServer");
        gatewayServerService.onConnectFailed = OnConnectFailed;
        mainServerService.onConnectFailed = OnConnectFailed;

        // GameRoot上的元件
        gsScript = GetComponent<GameSetting>();
        soundSetting = gameObject.AddComponent<SoundSetting>();
        captureTool = gameObject.AddComponent<CaptureTool>();
        if (sdkType == ENUM_SDKType.ENUM_SDKType_quicksdk)
        {
            m_QuicksdkEventListener = gameObject.AddComponent<QuickSDKEventHandler>();
            m_QuicksdkEventListener.SetQuickSDKListener();
        }

        // 系統
        tempDataSystem = new TempDataSystem();
        roleSystem = new RoleSystem();
        roleSystem.Initialize();
        avatarSystem = new AvatarSystem();
        activitySystem = new ActivitySystem();
        noticeSystem = new NoticeSystem();
        mastersSystem = new MastersSystem();
        dialogueSystem = new DialogueSystem();
        loveDateSystem = new LoveDateSystem();
        drawingBoxSystem = new DrawingBoxSystem();
        shoppingMallSystem = new ShoppingMallSystem();
        wardrobeSystem = new WardrobeSystem();
        incidentSystem = new IncidentSystem();
        userGuideSystem = new UserGuideSystem();
        eventSystem = new EventSystem();
        closeUpSystem = new CloseUpSystem();
        fansEventSystem = new FansEventSystem();
        starAgencySystem = new StarAgencySystem();
        questSystem = new QuestSystem();
        roomSystem = new RoomSystem();
        suitSystem = new SuitSystem();
        battleSystem = new BattleSystem();
        dailyLodSystem = new DailyLodSystem();
        leaderboardSystem = new LeaderboardSystem(gameObject);
        rewardSystem = new RewardSystem();
        exploreSystem = new ExploreSystem();
        titleSystem = new TitleSystem();
        growSystem = new GrowSystem();
        dyeSystem = new DyeSystem();
        cgmemoriesSystem = new CGMemoriesSystem();
        messageBoardSystem = new MessageBoardSystem();
        strengthenSystem = new StrengthenSystem();
        buyToWinSystem = new BuyToWinSystem();
        bonusLimitedSystem = new BonusLimitedSystem();
        OfflineMessagetSystem = new OfflineMessagetSystem();
        vipSystem = new VipSystem();
        awardsSystem = new AwardsSystem();
        roleInforSystem = new RoleInforSystem();
        achieveSystem = new AchieveSystem();
        craftSystem = new CraftSystem();
        fansSystem = new FansSystem();
        scheduleSystem = new ScheduleSystem();

        // 場景上GameRoot下的物件：載入畫面(更新進度)、連線中畫面(connectDisplay)與Avatar
        patchSystem = new PatchSystem(gsScript, LoadingImage.GetComponent<PatchProgress>());
        Avatar_PartSelector avatar = GetComponentInChildren<Avatar_PartSelector>();
        avatarSystem.Initialize(avatar, avatar.avaterMainCamera);

        // 註冊封包(建構時註冊發送冷卻與接收處理)
        new JsonSlot_Patch(this, RegisterServerListenerType.RegisterServerListenerType_VersionServer);
        new JsonSlot_Account(this, RegisterServerListenerType.RegisterServerListenerType_GatewayServer);
        new JsonSlot_MessageBoard(this, RegisterServerListenerType.RegisterServerListenerType_ChatServer);
        new JsonSlot_ClientLogin(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_RoleSync(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Achievement(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Activity(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_ActivityNpg(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Battle(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_CloseUp(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Clothes(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Craft(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Date(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Dye(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Event(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Explore(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Fans(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Furniture(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Grow(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Item(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Leaderboard(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Masters(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Notice(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_OfflineMessage(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Quest(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Reward(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Schedule(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Social(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_StarAgency(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Store(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);
        new JsonSlot_Title(this, RegisterServerListenerType.RegisterServerListenerType_MainServer);

        // 讀取資料
        StartCoroutine(LoadGameDB());
    }

    /// <summary>
    /// 先讀伺服器列表(LocalList)，再比對更新列表(UpdateList)：有更新的資料表下載後由PatchSystem讀全部資料表，沒有就直接讀
    /// </summary>
    IEnumerator LoadGameDB()
    {
        yield return StartCoroutine(GameDataDB.LoadServerIP());
        UniDebug("LoadServerIP Done");
        // 下載的資料表放在persistentDataPath/DBF，先讀那裡，沒有的再讀StreamingAssets
        GameDataDB.Initialize(patchDBF ? Application.persistentDataPath + "/DBF/" : Application.streamingAssetsPath + "/ServerData/DBF/");
        yield return StartCoroutine(GameDataDB.DetectDBFUpdate());
        if (!GameDataDB.NewDBFDownloading)
            yield return StartCoroutine(GameDataDB.LoadDBFData());
        UniDebug("LoadGameDB Done : Update DBF " + GameDataDB.UpdateDBFCount);
    }

    void Update()
    {
        versionServerService.update();
        gatewayServerService.update();
        mainServerService.update();
        chatServerService.update();

        patchSystem.Update();
        roleSystem.update();
        noticeSystem.Update();
        dialogueSystem.Update();
        questSystem.Update();
        userGuideSystem.Update();
        scheduleSystem.Update();
        messageBoardSystem.Update();

        UpdateLoginState();
        CheckPackageTimeOut();

        // Android的返回鍵：交給渠道SDK的退出
        if (Input.GetKeyDown(KeyCode.Escape))
            tempDataSystem.SDKExitGame();
    }

    /// <summary>
    /// 登入流程：進入世界(Gateway) → 主伺服器/聊天室連線 → 創角或登入 → 登入完成
    /// 其他狀態由介面(Login_LoginEvent、Login_LoginHandler)與封包(JsonSlot_Account、JsonSlot_ClientLogin)切換
    /// </summary>
    void UpdateLoginState()
    {
        switch (tempDataSystem.loginState)
        {
            case ENUM_LoginState.ENUM_LoginState_EnterWorld:
                {
                    // 沒有SDK登入時用本機帳號
                    if (!SDKLogin)
                        roleSystem.Debug_LoginAuth();

                    // 選服時存的Gateway，沒有就用目前世界的WorldList
                    string ip = gsScript.LoadUserPrefString(GameDefine.VERSION_SERVER_IP);
                    int port = gsScript.LoadUserPrefInt(GameDefine.VERSION_SERVER_PORT);
                    if (string.IsNullOrEmpty(ip) || port <= 0)
                    {
                        S_WorldList_Tmp world = GameDataDB.WorldListDB.GetData(gsScript.GetWorldGUID());
                        if (world == null)
                        {
                            UniErrorDebug("No WorldList : " + gsScript.GetWorldGUID());
                            tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_Init;
                            break;
                        }
                        ip = world.GatewayIP;
                        port = world.Port;
                    }
                    UniDebug("[ENUM_LoginState_EnterWorld] Gateway " + ip + ":" + port);
                    gatewayServerService.connect(ip, port);
                    tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_RequestAccountRoleData;
                }
                break;

            case ENUM_LoginState.ENUM_LoginState_RequestAccountRoleData:
                if (gatewayServerService.isConnected())
                {
                    UniDebug("[ENUM_LoginState_RequestAccountRoleData]");
                    JsonSlot_Account.AccountRoleData();
                    tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_WaitAccountRoleData;
                }
                break;

            case ENUM_LoginState.ENUM_LoginState_InitMainConnect:
                // Gateway分配的主伺服器與聊天室；主伺服器連上後，沒有角色就創角，有角色就登入
                if (!mainServerService.isConnected())
                {
                    if (!m_MainConnecting)
                    {
                        UniDebug("[ENUM_LoginState_InitMainConnect] Main " + tempDataSystem.strMainIP + ":" + tempDataSystem.iMainPort
                            + " Chat " + tempDataSystem.strChatIP + ":" + tempDataSystem.iChatPort);
                        ConnectMainServer();
                        if (!chatServerService.isConnected())
                            chatServerService.connect(tempDataSystem.strChatIP, tempDataSystem.iChatPort);
                        m_MainConnecting = true;
                    }
                    break;
                }
                m_MainConnecting = false;
                if (tempDataSystem.iRoleID == 0)
                    tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_RequestCreateRole;
                else
                    tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_RequestLogin;
                break;

            case ENUM_LoginState.ENUM_LoginState_RequestLogin:
                UniDebug("[ENUM_LoginState_RequestLogin]");
                JsonSlot_ClientLogin.Login();
                tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_WaitLogin;
                break;

            case ENUM_LoginState.ENUM_LoginState_LoginFinish:
                // 斷線(重新連線視窗會中斷所有連線)：重連主伺服器並重新登入(重連後第一個封包的時間戳記要求重新同步)
                if (!mainServerService.isConnected())
                {
                    UniWarningDebug("MainServer Disconnected, Reconnect");
                    tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_InitMainConnect;
                }
                break;
        }
    }

    private bool m_MainConnecting = false;

    void OnConnectFailed(string reason)
    {
        UniWarningDebug("Connect Failed : " + reason);
        m_MainConnecting = false;
        // 回到初始狀態，可以再按一次登入
        tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_Init;
        ShowConfirmWindow(SentenceManager.GetSystemSentence(1006));
    }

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

    /// <summary>
    /// 顏色轉成NGUI的顏色標籤[RRGGBB]，文字後面以[-]結束
    /// </summary>
    public static string ConvertColorToHexCode(Color color)
    {
        return "[" + ColorByte(color.r) + ColorByte(color.g) + ColorByte(color.b) + "]";
    }

    static string ColorByte(float value)
    {
        return Mathf.RoundToInt(Mathf.Clamp01(value) * 255f).ToString("X2");
    }

    /// <summary>
    /// 角色ID以16進位顯示，GetDecimalString轉回10進位
    /// </summary>
    public static string GetHexadecimalString(int value)
    {
        return value.ToString("X");
    }

    public static string GetDecimalString(string hex)
    {
        // 只取輸入中的16進位數字
        string digits = string.Empty;
        foreach (char c in hex)
        {
            if (Uri.IsHexDigit(c))
                digits += c;
        }
        if (digits.Length == 0)
            return string.Empty;
        return Convert.ToInt64(digits, 16).ToString();
    }

    /// <summary>
    /// 安裝包內建的字型(沒有)，ResourceManager改讀字型包
    /// </summary>
    public static Font GetBaseFont()
    {
        return null;
    }

    public static void ClearUnusedSprite()
    {
        Resources.UnloadUnusedAssets();
    }

    public void RemoveUnusedSprite()
    {
        Resources.UnloadUnusedAssets();
    }

    public static void EnableTouch()
    {
        m_TouchEnable = true;
    }

    public static void DisableTouch()
    {
        m_TouchEnable = false;
    }

    public void GameObjectEnableTouch()
    {
        EnableTouch();
    }
    #endregion

    #region 視窗
    /// <summary>
    /// 產生視窗，預制對象上沒有該元件時不產生
    /// </summary>
    T CreateWindow<T>(string prefabName) where T : Component
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab(prefabName);
        if (prefab == null)
            return null;
        GameObject window = Instantiate(prefab) as GameObject;
        T setup = window.GetComponent<T>();
        if (setup == null)
            Destroy(window);
        return setup;
    }

    public UI_SetupConfirmWindow ShowConfirmWindow(string text)
    {
        UniWarningDebug("ShowConfirmWindow : " + text);
        UI_SetupConfirmWindow window = CreateWindow<UI_SetupConfirmWindow>("UI_SetupConfirmWindow");
        if (window != null)
            window.SetupConfirmMessage(text);
        return window;
    }

    public UI_SetupConfirmWindow ShowConfirmWindow(ConfirmWindowType type)
    {
        UniWarningDebug("ShowConfirmWindow : " + type);
        UI_SetupConfirmWindow window = CreateWindow<UI_SetupConfirmWindow>("UI_SetupConfirmWindow");
        if (window != null)
            window.SetupConfirmMessage(type);
        return window;
    }

    public void ShowCheckWindow(CheckWindowType type, int parameter)
    {
        UniWarningDebug("ShowCheckWindow : " + type + " " + parameter);
        UI_SetupConfirmWindow window = CreateWindow<UI_SetupConfirmWindow>("UI_SetupConfirmWindow");
        if (window != null)
            window.SetupCheckActionMessage(type, parameter);
    }

    public void ShowCheckWindow(string text, UI_SetupConfirmWindow.OnDecideHandler onDecide)
    {
        UniWarningDebug("ShowCheckWindow : " + text);
        UI_SetupConfirmWindow window = CreateWindow<UI_SetupConfirmWindow>("UI_SetupConfirmWindow");
        if (window != null)
            window.SetupCheckActionMessage(text, onDecide);
    }

    public void ShowShortageWindow(ShortageWindowType type, int itemID = 0)
    {
        UniWarningDebug("ShowShortageWindow : " + type);
        UI_SetupShortageWindow window = CreateWindow<UI_SetupShortageWindow>("UI_SetupShortageWindow");
        if (window != null)
            window.SetupShortageMessage(type, itemID);
    }

    public void ShowLessItemWindow(int itemID)
    {
        UniWarningDebug("ShowLessItemWindow : " + itemID);
        UI_SetupConfirmWindow window = CreateWindow<UI_SetupConfirmWindow>("UI_SetupConfirmWindow");
        if (window != null)
            window.SetupLessItemMessage(itemID);
    }

    /// <summary>
    /// 能力變化提示，關閉後呼叫onFinished；沒有視窗時直接呼叫
    /// </summary>
    public void ShowAbilityChange(string text, OnFinishedHandler onFinished = null, object obj = null)
    {
        UniWarningDebug("ShowAbilityChange : " + text);
        UI_SetupAbilityChange window = CreateWindow<UI_SetupAbilityChange>("UI_SetupAbilityChange");
        if (window != null)
            window.SetupAbilityChange(text, onFinished, obj);
        else if (onFinished != null)
            onFinished(obj);
    }

    /// <summary>
    /// 友好度等級提升時顯示升級視窗，關閉後呼叫callback；沒有提升或沒有視窗時直接呼叫
    /// </summary>
    public void ShowFavorability(int npcID, int lastValue, Callback callback)
    {
        UI_FavorabilityLevelUp.LevelUpData data = UI_FavorabilityLevelUp.CheckFavorabilityLevelUp(npcID, lastValue);
        UI_FavorabilityLevelUp window = (data != null) ? CreateWindow<UI_FavorabilityLevelUp>("UI_FavorabilityLevelUp") : null;
        if (window != null)
            window.OpenUI(data, callback);
        else if (callback != null)
            callback();
    }

    public void ShowItemExplain(int GUID, ENUM_DrawingBoxDataAwardType type)
    {
        ItemExplainUIManager window = CreateWindow<ItemExplainUIManager>("ItemExplainUIManager");
        if (window != null)
            window.OpenUI(type, GUID);
    }

    /// <summary>
    /// 樣本浮水印：讀完資料後顯示，登入成功後關閉
    /// </summary>
    public void ShowSampleMark(bool show)
    {
        connectDisplay.GetComponent<ConnectingDisplay>().ShowSampleMark(show);
    }

    public void SampleDetect()
    {
        ShowSampleMark(tempDataSystem.loginState != ENUM_LoginState.ENUM_LoginState_LoginFinish);
    }

    public void SwitchConnecttingEnable(bool enable)
    {
        connectDisplay.GetComponent<ConnectingDisplay>().SetConnectActive(enable);
    }

    public void OpenAnnouncementUI()
    {
        connectDisplay.GetComponent<ConnectingDisplay>().AddAnnouncementUI();
    }

    /// <summary>
    /// 載入畫面回到只顯示提示(關掉更新與讀檔進度)
    /// </summary>
    public void InitialLoadingImage()
    {
        PatchProgress progress = LoadingImage.GetComponent<PatchProgress>();
        progress.HidePercent();
        progress.HIdeLoadDBFProgress();
    }

    public void OpenLoading()
    {
        LoadingImage.SetActive(true);
    }

    public void CloseLoading()
    {
        LoadingImage.SetActive(false);
    }

    /// <summary>
    /// 開載入畫面，先進空白場景(Star_Empty)釋放資源，等資料讀完再由它載入loadedLevelName
    /// </summary>
    public void LoadLevelWithDelay(string levelName)
    {
        UniDebug("LoadLevelWithDelay : " + levelName);
        loadedLevelName = levelName;
        OpenLoading();
        Application.LoadLevel(GameDefine.SCENE_STARDOM_EMPTY);
    }
    #endregion

    #region 連線
    /// <summary>
    /// 封包冷卻(BaseHandler.registerServerSender註冊的毫秒數)；沒註冊的封包不能發送
    /// </summary>
    public bool CheckPacketUnlockTime(PacketID id)
    {
        int coolDown;
        if (!sPacketCoolDown.TryGetValue(id, out coolDown))
        {
            UniWarningDebug("Packet not registered : " + id);
            return false;
        }

        DateTime now = DateTime.Now;
        DateTime unlockTime;
        if (m_PacketUnlockTime.TryGetValue(id, out unlockTime) && now < unlockTime)
        {
            UniWarningDebug("Packet cooling down : " + id);
            return false;
        }
        m_PacketUnlockTime[id] = now.AddMilliseconds(coolDown);
        return true;
    }

    /// <summary>
    /// 送出封包時開始計時，收到封包時結束；超過timeOutDuration秒沒有回應就要求重新連線
    /// </summary>
    public void StartPackageTimer()
    {
        Interlocked.CompareExchange(ref m_PackageTimerTicks, DateTime.Now.Ticks, 0);
    }

    public void EndPackageTimer()
    {
        Interlocked.Exchange(ref m_PackageTimerTicks, 0);
    }

    void CheckPackageTimeOut()
    {
        long ticks = Interlocked.Read(ref m_PackageTimerTicks);
        if (ticks == 0 || tempDataSystem.loginState != ENUM_LoginState.ENUM_LoginState_LoginFinish)
            return;
        if ((DateTime.Now - new DateTime(ticks)).TotalSeconds > timeOutDuration)
        {
            EndPackageTimer();
            ShowConfirmWindow(ConfirmWindowType.ReconnectGameServer);
        }
    }

    /// <summary>
    /// 版本伺服器(LocalList的VersionIP/VersionPort)，有設定的是需要問版本的線路
    /// </summary>
    public bool InitVersionConnect()
    {
        if (localListTmp == null || string.IsNullOrEmpty(localListTmp.VersionIP) || localListTmp.VersionPort <= 0)
            return false;
        versionServerService.connect(localListTmp.VersionIP, localListTmp.VersionPort);
        return true;
    }

    public void ConnectMainServer()
    {
        mainServerService.connect(tempDataSystem.strMainIP, tempDataSystem.iMainPort);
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
        localListTmp = GameDataDB.LocalListDB.GetData(localListGUID);
    }

    public void InitialVersionTmp()
    {
        versionTmp = GameDataDB.LoadVersion(localListGUID);
        UniDebug("Version : " + version + "." + versionTmp.Local + "." + versionTmp.P1 + "." + versionTmp.P2);
    }

    /// <summary>
    /// 資源包清單；讀本機資源的不用下載
    /// </summary>
    public void InitResourceSystem()
    {
        if (readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL)
        {
            C_AssetBundleMgr.InitialResourceDone = true;
            return;
        }
        ReloadAllAssetBundlePath();
    }

    public void ReloadAllAssetBundlePath()
    {
        StartCoroutine(C_AssetBundleMgr.LoadAllAssetBundlePath());
    }

    /// <summary>
    /// 網路異常後重新讀取資料
    /// </summary>
    public void ReinitializeGameDB()
    {
        GameDataDB.NetworkError = false;
        StartCoroutine(LoadGameDB());
    }

    public void InitialDialogueSystem(GameObject obj)
    {
        dialogueSystem.Initialize(obj);
    }

    /// <summary>
    /// 隨機姓 + 隨機名
    /// </summary>
    public string RandomRoleName()
    {
        List<S_RandomFamilyName_Tmp> familyNames = new List<S_RandomFamilyName_Tmp>(GameDataDB.RandomFamilyNameDB.GetDataDictionary().Values);
        List<S_RandomWomansName_Tmp> womansNames = new List<S_RandomWomansName_Tmp>(GameDataDB.RandomWomansNameDB.GetDataDictionary().Values);
        string name = string.Empty;
        if (familyNames.Count > 0)
            name += familyNames[UnityEngine.Random.Range(0, familyNames.Count)].Name;
        if (womansNames.Count > 0)
            name += womansNames[UnityEngine.Random.Range(0, womansNames.Count)].Name;
        return name;
    }
    #endregion

    #region 平台與SDK
    /// <summary>
    /// 裝置資訊由Android端的Activity提供
    /// </summary>
    string GetAndroidActivityValue(string fieldName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo == null)
            return string.Empty;
        string value = jo.GetStatic<string>(fieldName);
        return (value != null) ? value : string.Empty;
    }

    public string GetAndriodIMEI()
    {
        return GetAndroidActivityValue("IMEI");
    }

    public string GetAndroidMacAddress()
    {
        return GetAndroidActivityValue("MacAddress");
    }

    /// <summary>
    /// iOS版沒有建置(只有Android)，沒有iOS的裝置資訊
    /// </summary>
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
        tempDataSystem.strGuid = uid;
        tempDataSystem.strToken = token;
        tempDataSystem.SDKLoginSuccess(true);
    }

    /// <summary>
    /// Android端Activity以訊息回覆的結果，"true"是成功
    /// </summary>
    public void ShareCloseUpPhotoCallback(string success)
    {
        tempDataSystem.ShareCloseUpPhotoCallback(success == "true");
    }

    public void SDKLogoutSuccess(string success)
    {
        tempDataSystem.SDKLogoutSuccess(success == "true");
    }

    public void callChangeAccount(string msg)
    {
        tempDataSystem.callChangeAccount();
    }

    public void QuickSDKLoginError(string errMsg)
    {
        ShowConfirmWindow(errMsg);
        tempDataSystem.SDKLoginSuccess(false);
    }

    public void QuickSDKPaymentResult(string msg)
    {
        ShowConfirmWindow(msg);
    }

    /// <summary>
    /// 愛奇藝會員："1"是會員
    /// </summary>
    public void PPSGetVipType(string vipType)
    {
        tempDataSystem.PPSVipType = vipType;
    }

    public bool PPSIsVip()
    {
        return tempDataSystem.PPSVipType == "1";
    }

    /// <summary>
    /// 應用寶查詢餘額
    /// </summary>
    public void YSDKGetBalance(bool isPay, S_PayListInGame_Tmp payListTmp)
    {
        JsonSlot_Store.GetBalanceForYsdk(tempDataSystem.strGuid, tempDataSystem.ysdkPayToken, tempDataSystem.ysdkPF, tempDataSystem.ysdkPFKey);
    }
    #endregion
}
