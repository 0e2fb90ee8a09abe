/*
 * Runs the gift-giving window for the NPC picked by SetNPCID. It tracks that NPC's favorability
 * against a maximum built from data tables, and shows the gifting buttons only for NPCs with a
 * positive maximum favorability level. A click creates the gift UI prefab and a copy of the first
 * disabled object's sprite, hides the notice window's own objects and any trader UI, slides the
 * sprite copy onto the UI's role texture, then turns the UI on. Send records favorability, level
 * and gift preference before the server request; OnGiftSuccess then uses them to pick the NPC's
 * reply and to detect a level-up. OnDialogFinished refreshes the display, and CloseUI undoes
 * everything and clears the opening flag.
 */
using UnityEngine;
using System.Collections;

public class Notice_Gifting : MonoBehaviour {

    [SerializeField]
    private GameObject[] disableGOs;
    /// <summary>
    /// Parent of this object, set in Awake; each gift UI instance is parented under it.
    /// </summary>
    private Transform rootTrans;
    private Notice_GiftingUIManager uiManager;
    /// <summary>
    /// Copy of disableGOs[0] made on each opening; it is the sprite that slides into place, and it
    /// is destroyed by CloseUI or when the UI could not be created.
    /// </summary>
    private UISprite uiSprNPC;

    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private UISprite uiSprFavorabilityBar;
    [SerializeField]
    private UILabel uiLabFavorability;
    /// <summary>
    /// 送禮交談窗避免玩家重複開啟
    /// </summary>
    private bool opening = false;

    public int npcID { get; private set; }
    /// <summary>
    /// Only updated when the NPC's max favorability level is positive, so for other NPCs it keeps
    /// its earlier value.
    /// </summary>
    public int maxFavorability { get; private set; }

    [SerializeField]
    private UILabel m_UILabFriendly;

    public enum EBoxType
    {
        /// <summary>
        /// 等待
        /// </summary>
        Hold,
        /// <summary>
        /// 交付
        /// </summary>
        Gift,
    }

    /// <summary>
    /// Found by name in ExecuteChange and kept so that CloseUI can turn the same object back on.
    /// </summary>
    GameObject goSpecialTraderUI;

    /// <summary>
    /// 收禮時，NPC反應對話文字索引。
    /// </summary>
    private string m_DialogContent;

	private void Awake() 
    {
		// Registers this instance with the notice system; Send, OnGiftSuccess and
		// GetPreferenceType read npcID back through that reference.
		SWDApplication.instance.noticeSystem.gifting = this;
        rootTrans=this.transform.parent;
	}

    private void OnEnable()
    {
        // Buttons start hidden each time this is enabled; SetNPCID turns them on for a qualifying
        // NPC.
        ButtonSwitch(false);
    }

    public void OnClickGifting() 
    {
        //如果交談對話正在進行
        if (SWDApplication.instance.dialogueSystem.isActiveDialogue)
        {
            return;
        }
        if (SWDApplication.instance.questSystem.getCurrentQuest() < 118)
        {
            return;
        }
        // Checked before the opening flag, so a full NPC gets the confirm window on every click
        // and no UI is built.
        if (FavorabilityFull())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Gifting_FavorabilityFull);
            return;
        }
        // Only CloseUI clears this flag, so clicks made while the window is open return here.
        if (opening) return;
        opening = true;
		// CreateUI must run first, because CreateRoleTexture copies the sprite into
		// uiManager.RoleTexture.
		CreateUI();
        CreateRoleTexture();
        if (null == uiManager)
        {   
            if (null != uiSprNPC)
            {
                Destroy(uiSprNPC.gameObject);
            }
            SWDApplication.UniWarningDebug("沒有送禮界面！");
            return;
        }
        // The coroutine runs on the application instance, so its lifetime is tied to that object
        // rather than to this component.
        SWDApplication.instance.StartCoroutine(ExecuteChange());
    }

    

    /// <summary>
    /// Clones disableGOs[0] under the same parent, at the same local position and unit scale, so
    /// the copy sits exactly over the original. It stays visible after ExecuteChange hides the
    /// originals, and its atlas and sprite name are copied to the UI's role texture.
    /// </summary>
    private void CreateRoleTexture() 
    {
        if (null == disableGOs) return;
        if (disableGOs.Length < 1) return;
        if (null == disableGOs[0]) return;
        GameObject go = Instantiate(disableGOs[0]) as GameObject;
        go.transform.parent = disableGOs[0].transform.parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = disableGOs[0].transform.localPosition;
        uiSprNPC = go.GetComponent<UISprite>();
        if (null != uiSprNPC && null != uiManager) 
        {
            if (null == uiManager.RoleTexture) return;
            uiManager.RoleTexture.atlas = uiSprNPC.atlas;
            uiManager.RoleTexture.spriteName = uiSprNPC.spriteName;
        }
    }

    /// <summary>
    /// A missing "UIGifts" prefab leaves uiManager unchanged. Otherwise the manager is set up in
    /// order: back-reference, hold boxes, cleared gift boxes, listeners, favorability display.
    /// </summary>
    private void CreateUI() 
    {
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("UIGifts");
        if (null == prefab) return;
        GameObject instantiate = Instantiate(prefab) as GameObject;
        instantiate.transform.parent = rootTrans;
        instantiate.transform.localScale = Vector3.one;
        uiManager = instantiate.GetComponent<Notice_GiftingUIManager>();
		if (null != uiManager) 
        {
            uiManager.SetGifting(this);
            uiManager.CreateHoldBoxs();
            uiManager.ClearGiftBoxs();
            uiManager.ListenGiftBoxs();
            uiManager.SetFavorability();
		}
    }

    /// <summary>
    /// 執行場景轉換
    /// </summary>
    private IEnumerator ExecuteChange() 
    {
        //關閉該Notice窗內所有UI
        if(disableGOs != null)
        {
            for(int index = 0; index < disableGOs.Length; index++)
            {
                if (disableGOs[index] != null)
                {
                    disableGOs[index].SetActive(false);
                }
            }
        }

		// GameObject.Find only returns active objects, so a trader UI that is already hidden is
		// not tracked and CloseUI leaves it alone.
		goSpecialTraderUI = GameObject.Find("SpecialTraderUI(Clone)");
		if (goSpecialTraderUI != null)
		{
			goSpecialTraderUI.SetActive(false);
		}

        // Without a sprite copy or role texture the move is skipped and the UI is shown at once.
        if (null != uiSprNPC && null != uiManager.RoleTexture)
        {
            Transform trans = uiSprNPC.transform;
            Vector3 initPos = trans.position;
            Vector3 destPos = uiManager.RoleTexture.transform.position;

            float t = 0f;
            // t grows by 1.75 × deltaTime per frame, so the move takes about 1 / 1.75 ≈ 0.57 s,
            // about 34 frames at 60 fps. Vector3.Lerp clamps a final t above 1, so the sprite ends
            // exactly on destPos.
            while (t < 1f)
            {
                // If the copy is destroyed mid-move, for example by CloseUI, the coroutine stops
                // without calling UISwitch.
                if (trans == null)
                {
                    yield break;
                }

                t += Time.deltaTime * 1.75f;
                trans.position = Vector3.Lerp(initPos, destPos, t);
                yield return 0;
            }
        }
        uiManager.UISwitch(true);
    }

    /// <summary>
    /// Destroys the gift UI and the sprite copy, re-enables the hidden notice objects and trader
    /// UI, then allows a new opening.
    /// </summary>
    public void CloseUI() 
    {
        if (null != uiManager)
        {
            Destroy(uiManager.gameObject);
        }
        if (null != uiSprNPC)
        {
            Destroy(uiSprNPC.gameObject);
        }

        if (disableGOs != null)
        {
            for (int index = 0; index < disableGOs.Length; index++)
            {
                if (disableGOs[index] != null)
                {
                    disableGOs[index].SetActive(true);
                }
            }
        }

		if (null != goSpecialTraderUI)
		{
			goSpecialTraderUI.SetActive(true);
		}

        opening = false;

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// 上次送禮加成總和
    /// </summary>
    private int[] m_AddValue;
    /// <summary>
    /// NPC好感狀態
    /// </summary>
    private ENUM_NPCFriendlyType m_CurrNPCFriendlyType;

    /// <summary>
    /// 禮物喜愛類別
    /// </summary>
    private ENUM_GiftPreferenceType m_CurrPreferenceType;

    /// <summary>
    /// 送禮前的好感度
    /// </summary>
    private int m_LastValue;
    /// <summary>
    /// 送禮前的好感度等級、
    /// </summary>
    private int m_PrevLevel;
    /// <summary>
    /// 發送道具至伺服器請求
    /// </summary>
    /// <param name="ids"></param>
    /// <param name="counts"></param>
    public void Send(int[] ids, int[] counts)
    {
        // Snapshot taken before the request; OnGiftSuccess compares the level after the gift
        // against m_PrevLevel and passes m_LastValue to the level-up display.
        m_LastValue = GetCurrNPCFavorability();
        m_PrevLevel = S_FavorabilityLevel_Tmp.GetLevel(m_LastValue);
        m_CurrPreferenceType = GetPreferenceType(ids);
        JsonSlot_Explore.Gift(SWDApplication.instance.noticeSystem.gifting.npcID, ids, counts);
    }

    /// <summary>
    /// 送禮成功回應
    /// </summary>
    /// <param name="sAddValue"></param>
    public void OnGiftSuccess(int[] sAddValue) 
    {
        //關閉操作
        uiManager.SetOperable(false); 
        // Kept until OnDialogFinished shows these gains and then sets the field to null.
        m_AddValue = sAddValue;
        m_CurrNPCFriendlyType = GetFriendly();

        // The reply text comes from the NPC's gift dialogue row, chosen by friendliness and the
        // preference found in Send. If there is no row, or the row gives an empty string, system
        // sentence 9105 is used.
        S_NpcGiftDialogue_Tmp npcGbTemp = GameDataDB.NpcGiftDialogueDB.GetData(SWDApplication.instance.noticeSystem.gifting.npcID);
        if (npcGbTemp != null)
        {
            m_DialogContent = npcGbTemp.GetGiftDialog(m_CurrNPCFriendlyType, m_CurrPreferenceType);
        }
        else
        {
            m_DialogContent = SentenceManager.GetSystemSentence(9105);
        }
        if (string.IsNullOrEmpty(m_DialogContent))
        {
            SWDApplication.UniWarningDebug("Warning:未設置NPC送禮回話內容! GUID:"+ SWDApplication.instance.noticeSystem.gifting.npcID);
            m_DialogContent = SentenceManager.GetSystemSentence(9105);
        }

        if (null != uiManager)
        {
            uiManager.StartDialog(m_DialogContent);
        }

        //送禮後檢查等級是否有被提升。
        int currLevel = S_FavorabilityLevel_Tmp.GetLevel(GetCurrNPCFavorability());
        S_NpcData_Tmp npcTemp = GameDataDB.NpcDataDB.GetData(this.npcID);
        currLevel = Mathf.Min(currLevel, npcTemp.MaxFavorabilityLevel);
        if (currLevel > m_PrevLevel)
        {
            SWDApplication.instance.ShowFavorability(SWDApplication.instance.noticeSystem.gifting.npcID, m_LastValue, null);
        }
    }

    /// <summary>
    /// 回傳喜愛類別
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    private ENUM_GiftPreferenceType GetPreferenceType(int[] ids)
    {
        // Returns type 2 when ids is null, the NPC has no gift row, or every id is 0. Zero ids are
        // empty slots and are skipped. Otherwise it returns the smallest per-item value; for
        // example, items giving 1 and 2 yield type 1.
        if (null == ids)
        {
            return ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2;
        }
        //查詢NPC喜愛度設置
        S_NpcGift_Tmp npcGbTemp = GameDataDB.NpcGiftDB.GetData(SWDApplication.instance.noticeSystem.gifting.npcID);
        if (npcGbTemp == null)
        {
            return ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2;
        }
        //紀錄送禮的道具的喜愛度類別
        System.Collections.Generic.List<int> sList = new System.Collections.Generic.List<int>();
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] == 0) continue;
            sList.Add(GetPreferenceType(ids[i]));
        }

        if (sList.Count == 0)
        {
            return ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2;
        }
        //比較送禮道具中的喜愛度類別並返回反應類別
        return (ENUM_GiftPreferenceType)Mathf.Min(sList.ToArray());
    }

    /// <summary>
    /// 取得偏好類別
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int GetPreferenceType(int id)
    {
        //查詢NPC喜愛度設置
        S_NpcGift_Tmp npcGbTemp = GameDataDB.NpcGiftDB.GetData(SWDApplication.instance.noticeSystem.gifting.npcID);
        if (npcGbTemp == null)
        {
            return (int)ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1;
        }
        

        //比對送禮中的道具，找出IDs[i] = npcgbTemp中的物品編號
        int preference = 100; //超出喜歡類別的喜愛度等級數
        // The id is compared with the five item GUID fields in order, and the first match supplies
        // its Bounds value. Every path that reaches the thresholds below has overwritten the
        // initial 100.
        if (id == npcGbTemp.ItmeGUID_0) 
        {
            preference = npcGbTemp.Bounds_0;
        }
        else if (id == npcGbTemp.ItmeGUID_1)
        {
            preference = npcGbTemp.Bounds_1;
        }
        else if (id == npcGbTemp.ItmeGUID_2)
        {
            preference = npcGbTemp.Bounds_2;
        }
        else if (id == npcGbTemp.ItmeGUID_3)
        {
            preference = npcGbTemp.Bounds_3;
        }
        else if (id == npcGbTemp.ItmeGUID_4)
        {
            preference = npcGbTemp.Bounds_4;
        }
        else
        {
            return (int)ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1;
        }

        //回傳禮物喜愛度類別
        if (preference > 100)
        {
            return (int)ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1;
        }
        else if (preference < 50)
        {
            return (int)ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_2;
        }
        else
        {
            return (int)ENUM_GiftPreferenceType.ENUM_GiftPreferenceType_1;
        }
    }

	/// <summary>
	/// NPC好感狀態
	/// </summary>
	public ENUM_NPCFriendlyType GetFriendly()
	{
        // The ratio is compared with 0.2 and 0.5. For example, 30/100 = 0.3 gives type 2. With
        // maxFavorability 0 the float division gives Infinity or NaN; both fail the comparisons,
        // so the result is type 3.
        float value = (float)GetCurrNPCFavorability() / (float)maxFavorability;
		if (value <= 0.2)
		{
			return ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_1;
		}
		else if (value <= 0.5f)
		{
			return ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_2;
		}
		else
		{
			return ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_3;
		}
	}

    /// <summary>
    /// Called once the NPC reply finishes: refreshes the bar, shows the gains saved in
    /// OnGiftSuccess, resets the hold boxes and re-enables input.
    /// </summary>
    public void OnDialogFinished() 
    {
        SetFavorability();
        if (null != uiManager)
        {
            uiManager.ShowNumber(m_AddValue);
            m_AddValue = null;
            uiManager.ResetHoldBox();
        }
        //取消UI禁止操作狀態
        uiManager.SetOperable(true);
    }

    /// <summary>
    /// A missing NPC row hides the buttons. A non-positive max level leaves the buttons and
    /// maxFavorability as they were.
    /// </summary>
    public void SetNPCID(int id) 
    {
        npcID = id;
        S_NpcData_Tmp npcTemp= GameDataDB.NpcDataDB.GetData(npcID);
        if (null == npcTemp) 
        {
            ButtonSwitch(false);
            return;
        }

        if (npcTemp.MaxFavorabilityLevel > 0)
        {
            maxFavorability = GetNPCMaxFavorability(npcID);
            ButtonSwitch(true);
        }
    }

    /// <summary>
    /// Uses the smaller of the NPC's max level and the global max level, then returns the
    /// favorability for the next level from that level. Returns 0 when the NPC has no data row.
    /// </summary>
    public static int GetNPCMaxFavorability(int npcID)
    {
        S_NpcData_Tmp npcTemp = GameDataDB.NpcDataDB.GetData(npcID);
        if (null == npcTemp)
        {
            return 0;
        }
        int maxLevel = npcTemp.MaxFavorabilityLevel;
        maxLevel = Mathf.Min(maxLevel, S_FavorabilityLevel_Tmp.GetMaxLevel()); ;
        return S_FavorabilityLevel_Tmp.GetNextFavorabilityForLevel(maxLevel);
    }

    private void ButtonSwitch(bool sw) 
    {
        if (null != buttons)
        {
            buttons.SetActive(sw);
        }
        if (sw)
        {
            SetFavorability();
        }
    }
    
    /// <summary>
    /// The label shows the raw "current/max" values, while the bar fill is clamped to 0..1. For
    /// example, 150 out of 100 shows "150/100" with a full bar.
    /// </summary>
    private void SetFavorability() 
    {
        if (null != uiLabFavorability)
        {
            uiLabFavorability.text = GetCurrNPCFavorability() + "/" + maxFavorability;
        }
        float value = (float)GetCurrNPCFavorability() / (float)maxFavorability;
        value = Mathf.Clamp01(value);
        if (null != uiSprFavorabilityBar) 
        {
            uiSprFavorabilityBar.fillAmount = value;
        }
        m_NpcFavorabilityBar.SetValue(npcID);
    }

    
    public int GetCurrNPCFavorability()
    {
        return SWDApplication.instance.roleSystem.GetFavorabilityValue(npcID);
    }

    public bool FavorabilityFull()
    {
        // True whenever maxFavorability is 0 and favorability is non-negative.
        return (GetCurrNPCFavorability() >= maxFavorability);
    }

	/// <summary>
	/// Maps each friendliness type to its system sentence; any other value writes an empty string
	/// to the label.
	/// </summary>
	public void SetFriendly(ENUM_NPCFriendlyType type)
	{
		if (null == m_UILabFriendly) return;
		string content = string.Empty;
		switch (type)
		{
			case ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_1:
                content = SentenceManager.GetSystemSentence(9106);
				break;
			case ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_2:
                content = SentenceManager.GetSystemSentence(9107);
				break;
			case ENUM_NPCFriendlyType.ENUM_NPCFriendlyType_3:
                content = SentenceManager.GetSystemSentence(9108);
				break;
			default:
				break;
		}

		m_UILabFriendly.text = content;
	}

    [SerializeField]
    private UI_FavorabilityBar m_NpcFavorabilityBar;

}
