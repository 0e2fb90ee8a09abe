/*
 * Manages fan mail events. It stores the server's mail list and promise flags, sends refresh,
 * promise and reward requests through JsonSlot_Fans, and drives the gift selection UI. A promised
 * mail whose template scene matches the current scene can start an event once the player holds its
 * cost items; starting sets the focused mail GUID and the processing flag. OpenSelectUI opens the
 * reward boxes, PostSelectGift sends each box choice to the server, and the server's reply comes
 * back through OnGiftSelectSuccess. FinishScene clears the state and then either closes the room
 * UI or loads the leisure map.
 */
using UnityEngine;
using System.Collections.Generic;

public class FansEventSystem
{
    public const int MAX_GIFT_SELECT_COUNT = 4;

    public delegate void OnChangeOptionHandler(int GUID);

    public enum EScene
    {
        Room,
        MapScene
    }

    /// <summary>
    /// Scene the selection UI was last opened for; PostSelectGift and FinishScene branch on it.
    /// </summary>
    EScene m_CurrScene = EScene.Room;

    FansEventUIManager m_UIManaget;
    /// <summary>
    /// Last mail state from the server. It stays null until UpdateSetFansData runs, and until then
    /// the mail list is empty.
    /// </summary>
    S_FansData m_FansData;
    /// <summary>
    /// Gift selection UI, set either by CreateGiftSelectUI or by the UI itself through
    /// SetGiftSelect.
    /// </summary>
    FansEventUI_GiftSelect m_GiftSelect;

    //目前focus到的信件GUID
    public int currFocusGUID { get; private set; }
    //正在處理中的狀態，每次進房間中或切場景時若有信件未播放完則為 true
    public bool isProcessing { get; private set; }
    //目前開啟的獎勵箱數量
    public int openedBoxsCount { get; private set; }

    /// <summary>
    /// 初始化數據
    /// </summary>
    void ResetValue()
    {
        // currFocusGUID and m_CurrScene are left unchanged here.
        isProcessing = false;
        openedBoxsCount = 0;
    }

    /// <summary>
    /// 設置UI管理
    /// </summary>
    /// <param name="uiManaget"></param>
    public void SetUIManaget(FansEventUIManager uiManaget)
    {
        m_UIManaget = uiManaget;
        if (m_UIManaget != null)
        {
            // Registers OnChangeOption so that focus changes in the mail UI update currFocusGUID.
            m_UIManaget.ListenerChangeOption(OnChangeOption);
        }
    }

    /// <summary>
    /// InnerListener - 改變目前focus的信件資料
    /// </summary>
    /// <param name="GUID"></param>
    void OnChangeOption(int GUID)
    {
        currFocusGUID = GUID;
    }

    //--------------------------------------

    /// <summary>
    /// 送出更新粉絲信件信息需求
    /// </summary>
    public void PostRefresh()
    {
        // Sends a free refresh when CheckHaveFreeRefresh allows it; otherwise it sends the current
        // diamond price.
        if (CheckHaveFreeRefresh())
        {
            JsonSlot_Fans.RefreshFansList(ENUM_RefreshFansType.ENUM_RefreshFansType_Free, 0);
        }
        else
        {
            JsonSlot_Fans.RefreshFansList(ENUM_RefreshFansType.ENUM_RefreshFansType_CostDiamond, GetRefreshCostDiamond());
        }
    }

    public void OnReceiveRefreshSuccess()
    {
        // Triggers event flag 612 on a successful refresh, but only while the role does not
        // already have it set.
        if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(612))
        {
            JsonSlot_Event.TriggerEventFlag(612, 0);
        }

        if (m_UIManaget == null)
        {
            SWDApplication.UniWarningDebug("ERROR:重新創件粉絲信件資料失敗，未設置介面管理參照!");
            return;
        }

        m_UIManaget.ReCretaeBoxs();
    }

    //--------------------------------------

    //===檢查點===//
    /// <summary>
    /// 取得目前場景用來觸發的劇情GUID，如果回傳0則代表沒有劇情可觸發
    /// sceneGUID-目前場景ID
    /// </summary>
    public int GetSceneFansEventDialogGUID(int sceneGUID)
    {
        // Returns the dialogue of the first promised mail whose template scene equals sceneGUID.
        // It returns 0 when there is no such mail or the player lacks a cost item. A cost item
        // GUID that ItemDB does not know is not checked. For example, with CostItemCount_A of 3
        // and 2 held, the result is 0.
        if (m_AllFansEventDatas == null || m_AllFansEventDatas.Count == 0) return 0;

        S_FansEvent_Tmp theFansEvent = null;
        for (int i = 0; i < m_AllFansEventDatas.Count; i++)
        {
            if (!m_AllFansEventDatas[i].isPromise) continue;

            S_FansEvent_Tmp tmpData = GameDataDB.FansEventDB.GetData(m_AllFansEventDatas[i].GUID);
            if (tmpData == null) continue;
            if (tmpData.SceneGUID == sceneGUID)
            {
                theFansEvent = tmpData;
                break;
            }
        }

        if (theFansEvent == null) return 0;

        S_Item_Tmp chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_A);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_A) < theFansEvent.CostItemCount_A) return 0;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_B);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_B) < theFansEvent.CostItemCount_B) return 0;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_C);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_C) < theFansEvent.CostItemCount_C) return 0;
        }

        return theFansEvent.DialogueGUID;
    }

    /// <summary>
    /// 是否有該場景粉絲事件，有可啟動則回傳true，無劇情或條件未符則回傳false
    /// </summary>
    public bool HasFansEvent(int sceneID)
    {
        // Uses the same search and item checks as GetSceneFansEventDialogGUID, but returns whether
        // an event is ready instead of its dialogue.
        if (m_AllFansEventDatas == null || m_AllFansEventDatas.Count == 0) return false;

        S_FansEvent_Tmp theFansEvent = null;
        for (int i = 0; i < m_AllFansEventDatas.Count; i++)
        {
            if (!m_AllFansEventDatas[i].isPromise) continue;

            S_FansEvent_Tmp tmpData = GameDataDB.FansEventDB.GetData(m_AllFansEventDatas[i].GUID);
            if (tmpData == null) continue;
            if (tmpData.SceneGUID == sceneID)
            {
                theFansEvent = tmpData;
                break;
            }
        }

        if (theFansEvent == null) return false;

        S_Item_Tmp chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_A);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_A) < theFansEvent.CostItemCount_A) return false;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_B);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_B) < theFansEvent.CostItemCount_B) return false;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_C);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_C) < theFansEvent.CostItemCount_C) return false;
        }

        return true;
    }

    /// <summary>
    /// 啟動該場景粉絲事件，無劇情或條件未符回傳false
    /// </summary>
    public bool StartFansEvent(int sceneID)
    {
        // Uses the same search and item checks as HasFansEvent. On success it creates the gift
        // selection UI, focuses the matching mail and marks processing.
        if (m_AllFansEventDatas == null || m_AllFansEventDatas.Count == 0) return false;

        S_FansEvent_Tmp theFansEvent = null;
        for (int i = 0; i < m_AllFansEventDatas.Count; i++)
        {
            if (!m_AllFansEventDatas[i].isPromise) continue;

            S_FansEvent_Tmp tmpData = GameDataDB.FansEventDB.GetData(m_AllFansEventDatas[i].GUID);
            if (tmpData == null) continue;
            if (tmpData.SceneGUID == sceneID)
            {
                theFansEvent = tmpData;
                break;
            }
        }

        if (theFansEvent == null) return false;

        S_Item_Tmp chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_A);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_A) < theFansEvent.CostItemCount_A) return false;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_B);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_B) < theFansEvent.CostItemCount_B) return false;
        }
        chItemTmp = GameDataDB.ItemDB.GetData(theFansEvent.CostItemGUID_C);
        if (chItemTmp != null)
        {
            if (SWDApplication.instance.roleSystem.GetItemCount(theFansEvent.CostItemGUID_C) < theFansEvent.CostItemCount_C) return false;
        }

        // The UI is created before focusing so that SetReward can reach it. If the prefab is
        // missing, m_GiftSelect keeps its earlier value.
        CreateGiftSelectUI();

        currFocusGUID = theFansEvent.GUID;
        if (m_GiftSelect != null)
        {
            m_GiftSelect.SetReward(currFocusGUID);
        }
        // Marks processing so that a later OpenSelectUI for the map scene opens the boxes.
        isProcessing = true;

        return true;
    }

    //--------------------------------------

    /// <summary>
    /// 取目前約好信件場景編號
    /// </summary>
    public int GetScenePromiseGUID(int sceneID)
    {
        // Returns the GUID of the first promised mail for the scene, or 0. Unlike the checks
        // above, it ignores item costs.
        if (m_AllFansEventDatas == null || m_AllFansEventDatas.Count == 0) return 0;

        for (int i = 0; i < m_AllFansEventDatas.Count; i++)
        {
            if (!m_AllFansEventDatas[i].isPromise) continue;

            S_FansEvent_Tmp FansEventData = GameDataDB.FansEventDB.GetData(m_AllFansEventDatas[i].GUID);
            if (FansEventData == null) continue;

            if (FansEventData.SceneGUID == sceneID)
            {
                return m_AllFansEventDatas[i].GUID;
            }
        }

        return 0;
    }

    //--------------------------------------

    void CreateGiftSelectUI()
    {
        // Each call instantiates a new selection UI. m_GiftSelect becomes whatever component that
        // instance carries, which may be null.
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("FansEventGiftSelectUI");
        if (prefab == null)
        {
            SWDApplication.UniWarningDebug("ERROR:創建獎項選擇介面失敗，找不到介面預製物!");
            return;
        }
        GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        m_GiftSelect = obj.GetComponent<FansEventUI_GiftSelect>();
    }

    /// <summary>
    /// 開啟獎項選擇介面
    /// </summary>
    public void OpenSelectUI(EScene scene = EScene.MapScene)
    {
        // Stored first because PostSelectGift and FinishScene read it later.
        m_CurrScene = scene;

        float cameraSize = 0.25f; //相機正交大小

        switch (scene)
        {
            case EScene.Room:
                // In the room the event starts here: the UI is created and the focused mail is
                // set, as StartFansEvent does for the map scene.
                isProcessing = true;

                CreateGiftSelectUI();
                if (m_GiftSelect != null)
                {
                    m_GiftSelect.SetReward(currFocusGUID);
                }
                break;
            case EScene.MapScene:
                cameraSize = 1f; //相機正交大小
                break;
        }

        // In the map scene, the boxes open only if StartFansEvent has already set the processing
        // flag.
        if (!isProcessing) return;
        if (m_GiftSelect != null)
        {
            // Camera size is 0.25 for the room and 1 for the map scene.
            m_GiftSelect.OpenBoxs(cameraSize);
        }
    }

    /// <summary>
    /// 設置獎項選擇介面參照(由選擇介面設置)
    /// </summary>
    /// <param name="giftSelect"></param>
    public void SetGiftSelect(FansEventUI_GiftSelect giftSelect)
    {
        m_GiftSelect = giftSelect;
    }

    /// <summary>
    /// 執行選擇獎項
    /// </summary>
    public void PostSelectGift()
    {
        // Room selections use the quick run type, and map scene selections use the go-to-scene
        // type.
        int theMailGUID = currFocusGUID;
        ENUM_RunFansType chType = m_CurrScene == EScene.Room ? ENUM_RunFansType.ENUM_RunFansType_Quick : ENUM_RunFansType.ENUM_RunFansType_GoToScene;

        // The first box runs the mail through RunFans at the current promise price. Every later
        // box is sent as an extra reward request.
        if (openedBoxsCount == 0)
        {
            JsonSlot_Fans.RunFans(theMailGUID, chType, GetPromiseNeedDiamond());
        }
        else
        {
            JsonSlot_Fans.FansChargeReward(theMailGUID);
        }
    }

    public void OnGiftSelectSuccess(int iRewardCount)
    {
        // Chooses the reward for box iRewardCount, so index 2 gives ItemGUID_2 and ItemCount_2. An
        // index outside 0 to 3, or a missing template, leaves the item and count at 0.
        int chViewsValue = 0;
        int chItemGUID = 0;
        int chItemCount = 0;

        S_FansEvent_Tmp fansEvent = GameDataDB.FansEventDB.GetData(currFocusGUID);
        if (fansEvent != null)
        {
            // Views are granted only with the first opened box.
            chViewsValue = openedBoxsCount == 0 ? fansEvent.RewardViews : 0;

            switch (iRewardCount)
            {
                case 0:
                    chItemGUID = fansEvent.ItemGUID_0;
                    chItemCount = fansEvent.ItemCount_0;
                    break;
                case 1:
                    chItemGUID = fansEvent.ItemGUID_1;
                    chItemCount = fansEvent.ItemCount_1;
                    break;
                case 2:
                    chItemGUID = fansEvent.ItemGUID_2;
                    chItemCount = fansEvent.ItemCount_2;
                    break;
                case 3:
                    chItemGUID = fansEvent.ItemGUID_3;
                    chItemCount = fansEvent.ItemCount_3;
                    break;
            }
        }

        openedBoxsCount++;
        // The box count stops at 4. Any count above 0 makes PostSelectGift send extra reward
        // requests and makes GetOpenGiftDiamond return the configured price.
        openedBoxsCount = Mathf.Min(openedBoxsCount, 4);

        if (m_GiftSelect != null)
        {
            m_GiftSelect.OnGiftSelectSuccess(chViewsValue, chItemGUID, chItemCount);
        }
    }

    public void FinishScene()
    {
        // Clears processing and the box count before leaving. In the room the selection UI is
        // destroyed and the mail UI is re-checked; in the map scene the leisure map is loaded.
        ResetValue();

        switch (m_CurrScene)
        {
            case EScene.Room:
                if (m_GiftSelect != null)
                {
                    GameObject.Destroy(m_GiftSelect.gameObject);
                }
                if (m_UIManaget != null)
                {
                    m_UIManaget.CheckInitStatus(false);
                }
                break;
            case EScene.MapScene:
                SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
                break;
        }

    }

    //--------------------------------------

    List<FansEventData_Nise> m_AllFansEventDatas
    {
        get
        {
            // Each read builds a new list from m_FansData, so loops that touch this property
            // rebuild it on every access, and edits to the returned entries are not kept.
            List<FansEventData_Nise> chAllFansEventDatas = new List<FansEventData_Nise>();

            if (m_FansData == null) return chAllFansEventDatas;
            if (m_FansData.sFansEvent == null) return chAllFansEventDatas;


            // Only the first N mails are read, where N is the smaller of the configured maximum
            // and the array length. With a maximum of 5 and 8 mails, mails 0 to 4 are checked.
            int iMaxLength = UnityEngine.Mathf.Min(SentenceManager.GetDefineValueInt((int)ENUM_DefineID.FNASE_MAX_HAVE), m_FansData.sFansEvent.Length);
            for (int i = 0; i < iMaxLength; i++)
            {
                S_FansEvent_Tmp tmpData = GameDataDB.FansEventDB.GetData(m_FansData.sFansEvent[i]);
                // Mails without a template are skipped, but the promise flag is still read by the
                // array index i, not by the position in the list.
                if (tmpData == null) continue;

                FansEventData_Nise data = new FansEventData_Nise();

                data.GUID = m_FansData.sFansEvent[i];
                data.isPromise = m_FansData.ChecksPromiseFlag(i);

                chAllFansEventDatas.Add(data);
            }

            return chAllFansEventDatas;
        }
    }

    /// <summary>
    /// 取Mail清單
    /// </summary>
    public List<FansEventData_Nise> GetFansEventDatas()
    {
        return m_AllFansEventDatas;
    }

    /// <summary>
    /// 取手動更新所需消費寶石數
    /// </summary>
    public int GetRefreshCostDiamond()
    {
        if (CheckHaveFreeRefresh())
        {
            return 0;
        }

        S_ResetRule_Tmp RefreshData = GameDataDB.ResetRuleDB.GetData((int)ENUM_VipRuleType.ResetRule_RefreshFans);
        if (RefreshData == null)
        {
            return 0;
        }

        return RefreshData.GetResetPrice(GetTodayRefreshTimes());
    }

    /// <summary>
    /// 取得 Mail是否已赴約
    /// </summary>
    public bool GetMailPromised(int GUID)
    {
        // A GUID that is not in the mail list counts as promised.
        FansEventData_Nise MailData = GetMailData(GUID);
        if (MailData == null)
        {
            return true;
        }
        return MailData.isPromise;
    }

    FansEventData_Nise GetMailData(int GUID)
    {
        if (m_AllFansEventDatas == null)
        {
            return null;
        }
        for (int i = 0; i < m_AllFansEventDatas.Count; i++)
        {
            if (m_AllFansEventDatas[i] == null)
            {
                continue;
            }

            if (m_AllFansEventDatas[i].GUID == GUID)
            {
                return m_AllFansEventDatas[i];
            }
        }

        SWDApplication.UniWarningDebug("ERROR:取信件資料失敗，未擁有此信件! 樣版編號:" + GUID);
        return null;
    }

    /// <summary>
    /// 目前剩下自由赴約次數
    /// </summary>
    public int GetSurplusPromiseTimes_Free()
    {
        int iMaxPromiseTimes_Fress = SentenceManager.GetDefineValueInt((int)ENUM_DefineID.FANS_PROMISE_FREE); //每日免費赴約次數
        int iAlreadyPromiseTimes_Free = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFreeTakeFansCount; //已赴約次數

        // Free promises left, floored at 0. With 3 free per day and 1 used, 2 remain; with 1 free
        // and 2 used, 0 remain.
        return Mathf.Max(0, iMaxPromiseTimes_Fress - iAlreadyPromiseTimes_Free);
    }

    /// <summary>
    /// 目前赴約次數
    /// </summary>
    public int GetDiamondPromiseTimes()
    {
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iChargeTakeFansCount;
    }

    public int GetMaxDiamondPromiseTimes()
    {
        return SWDApplication.instance.vipSystem.GetCurrVipLevelValue(ENUM_VipRuleType.ResetRule_TakeFans);
    }

    /// <summary>
    /// 目前赴約所需消費寶石數
    /// </summary>
    public int GetPromiseNeedDiamond()
    {
        // Free promises cost nothing. Once the paid count reaches the VIP limit, the result is
        // int.MaxValue. Otherwise the price comes from the reset rule at the current paid count,
        // or 0 if that rule is missing.
        if (GetSurplusPromiseTimes_Free() > 0) return 0;

        //目前付費赴約次數是否已滿
        if (GetDiamondPromiseTimes() >= GetMaxDiamondPromiseTimes())
        {
            return int.MaxValue;
        }

        S_ResetRule_Tmp diamondPromiseData = GameDataDB.ResetRuleDB.GetData((int)ENUM_VipRuleType.ResetRule_TakeFans);
        if (diamondPromiseData == null) return 0;

        return diamondPromiseData.GetResetPrice(GetDiamondPromiseTimes());
    }

    //--------------------------------------

    /// <summary>
    /// 是否擁有免費手動更新次數
    /// </summary>
    public bool CheckHaveFreeRefresh()
    {
        // Returns true only when the free refresh counter equals 0.
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFreeRefreshFansCount == 0;
    }

    string GetNowTimeStr()
    {
        System.DateTime nowDate = S_Tools.GetServerDateTime();
        // Year as four digits, followed by month, day and hour as two digits each.
        return nowDate.Year.ToString("0000") + nowDate.Month.ToString("00") + nowDate.Day.ToString("00") + nowDate.Hour.ToString("00");
    }


    /// <summary>
    /// 擁有付費手動更新次數
    /// </summary>
    public int GetTodayRefreshTimes()
    {
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iChargeRefreshFansCount;
    }

    //--------------------------------------

    /// <summary>
    /// 送出赴約需求
    /// </summary>
    /// <param name="GUID"></param>
    public void PostPromise(int GUID)
    {
        // Both the price and the request type follow the free-promise count, so a free promise is
        // sent as type Free with price 0.
        int chCostDiamond = GetPromiseNeedDiamond();
        ENUM_TakeFansType chType = (GetSurplusPromiseTimes_Free() > 0 ? ENUM_TakeFansType.ENUM_TakeFansType_Free : ENUM_TakeFansType.ENUM_TakeFansType_CostDiamond);

        JsonSlot_Fans.TakeFans(GUID, chType, chCostDiamond);
    }

    /// <summary>
    /// 收到約好信件成功
    /// </summary>
    public void OnPromiseSuccess()
    {
        if (m_UIManaget != null)
        {
            m_UIManaget.CheckInitStatus(false);
        }
    }

    public int GetOpenGiftDiamond()
    {
        // The first box is free; every later box costs the configured FANS_OPEN_REWARD_DIAMOND
        // value.
        if (openedBoxsCount == 0) return 0;

        return SentenceManager.GetDefineValueInt((int)ENUM_DefineID.FANS_OPEN_REWARD_DIAMOND);
    }

    S_FansEvent_Tmp GetCurrMailTmp()
    {
        S_FansEvent_Tmp tmpData = GameDataDB.FansEventDB.GetData(currFocusGUID);
        if (tmpData == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到粉絲事件樣版，樣版編號:" + currFocusGUID);
        }
        return tmpData;
    }

    /// <summary>
    /// 取目前信件速成所需消費寶石數
    /// </summary>
    public int GetCurrFocusMailQuickDiamond()
    {
        // Returns 0 and logs a warning when the focused mail has no template.
        S_FansEvent_Tmp MailTmp = GetCurrMailTmp();

        if (MailTmp == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取目前信件速成所需消費寶石數失敗，找不到樣版資料!");
            return 0;
        }

        return MailTmp.QuickDiamond;
    }

    //--------------------------------------

    /// <summary>
    /// 更新設置粉絲事件資料
    /// </summary>
    public void UpdateSetFansData(uint uiFlag, int[] sFansEvent)
    {
        // Replaces the whole mail state. The promise bits come from uiFlag and the mail GUIDs from
        // sFansEvent, and the mail list pairs them by array index.
        m_FansData = new S_FansData();
        m_FansData.Init();
        m_FansData.sPromiseFlag.flagData = uiFlag;
        m_FansData.sFansEvent = sFansEvent;
    }

    public void PostGetFansInfo()
    {
        JsonSlot_Fans.GetFansInfo();
    }

    public void OnGetFansInfoSuccess()
    {
        if (m_UIManaget != null)
        {
            // Passes true after fresh info, whereas a promise or a room finish passes false.
            m_UIManaget.CheckInitStatus(true);
        }
    }

    public void OnAnimChangeEvent()
    {
        if (m_UIManaget != null)
        {
            m_UIManaget.OnAnimChangeEvent();
        }
    }
}
