/*
 * Runs the leisure scene screen. InitialScene loads a scene row by ID and hands off to a love date
 * or fans event when one starts; otherwise it switches the salon, shop, normal, contact and
 * explore panels by scene type and sets the background. A click on the explore box goes through
 * OnClickScene, which checks level, event flag and AP before asking for exploration. SetGetMessage
 * then shows the reward panel, and ExploreShowResult reveals its parts over a few seconds. Update
 * polls every frame for a pending speak event in this scene and for the salon zoom trigger.
 */
using UnityEngine;
using System.Collections;
using System;

public class Leisure_SceneContent : MonoBehaviour
{
    /// <summary>
    /// Set by InitialScene. Update compares it against the speak event's scene and checks it for
    /// 301, and SetGetMessage uses it to look up the explore percentage and scene art.
    /// </summary>
    public int sceneID;

    /// <summary>
    /// True only between OnEnable and OnDisable, so other code can tell whether this screen is
    /// currently live.
    /// </summary>
    public static bool operability = false;

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened copy of this component.
    /// </summary>
    public static Leisure_SceneContent instance { get; private set; }
    public GameObject salonContent;
    public Avatar_WearZoom salonContentSoom;
    public GameObject shopContent;
    public GameObject normalContet;
    public GameObject exploreView;
    public GameObject vip_iqiyiContent;
    public UISprite sceneBackground;
    public GameObject returnButtonAlign;
    /// <summary>
    /// 全場景都會顯示的NPC頭像
    /// </summary>
    public UISprite npcPortrait;
    /// <summary>
    /// 當場景的NPC放開時,設定的Npc姓名
    /// </summary>
    [SerializeField]
    private UILabel m_UILabName;
    public GameObject getItem;
    [SerializeField]
    private UILabel uiLabScene;
    [SerializeField]
    private UISprite uiSprSceneBg;
    [SerializeField]
    private UILabel uiLabPressure;
    [SerializeField]
    private UISprite uiSprGetICON;
    [SerializeField]
    private UILabel uiLabGetMessage;
    [SerializeField]
    private GameObject[] enableObjects;

    public GameObject contactNotice;

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        // Re-registers with the explore system on every enable, so it always points at the
        // currently enabled copy.
        SWDApplication.instance.exploreSystem.sceneContent = this;
        operability = true;
    }
    void OnDisable()
    {
        operability = false;
    }

    /// <summary>
    /// Cached by InitialScene and read by Update. It stays null until InitialScene finds a row,
    /// which is why Update checks it before use.
    /// </summary>
    private S_Scene_Tmp sceneTmp;
    public void InitialScene(int guid)
    {

        sceneID = guid;
        // If the scene ID has no row, the whole method does nothing, and the panels and background
        // keep their previous state.
        sceneTmp = GameDataDB.SceneDB.GetData(sceneID);

        if (sceneTmp != null)
        {
            if (!string.IsNullOrEmpty(sceneTmp.MusicName))
            {
                SWDApplication.instance.soundSetting.SetSoundAndPlay(sceneTmp.MusicName, true);
            }

            #region 約會部分
            // Love dates take priority over fans events, and both take priority over the type
            // switch. Each early path hides every content panel, sets the background itself and
            // returns, so the code after the switch never runs for it.
            if (sceneTmp.LoveDateType > 0)
            {
                if (SWDApplication.instance.loveDateSystem.StartDate(guid) == true)
                {
                    MapSystem.instance.mapTableSystem.StatusUISwitch(false);
                    sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
                    sceneBackground.spriteName = sceneTmp.ImagePath;
                    exploreView.SetActive(false);
                    salonContent.SetActive(false);
                    shopContent.SetActive(false);
                    normalContet.SetActive(false);
                    return;
                }
            }
            #endregion

            #region 粉絲事件
            // Checked only when no love date started. Unlike the date path, it also starts the
            // dialogue that the fans event system gives for this scene.
            if (SWDApplication.instance.fansEventSystem.StartFansEvent(guid) == true)
            {
                MapSystem.instance.mapTableSystem.StatusUISwitch(false);
                sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
                sceneBackground.spriteName = sceneTmp.ImagePath;
                exploreView.SetActive(false);
                salonContent.SetActive(false);
                shopContent.SetActive(false);
                normalContet.SetActive(false);
                SWDApplication.instance.dialogueSystem.StartDialogue(SWDApplication.instance.fansEventSystem.GetSceneFansEventDialogGUID(guid));
                return;
            }
            #endregion
            exploreView.SetActive(false);
            // Special scenes choose content by fixed IDs. Masters scenes can stop early, which
            // leaves the background unchanged. Advertising scenes change no panels. Every other
            // type falls to default, which shows the normal content and adds contact or explore
            // UI.
            switch (sceneTmp.Type)
            {
                case ENUM_SceneType.ENUM_SceneType_Special:
                    if (sceneID == 301)
                    {
                        salonContent.SetActive(true);
                        shopContent.SetActive(false);
                    }
                    else if (sceneID == 308 || sceneID == 309)
                    {
                        salonContent.SetActive(false);
                        shopContent.SetActive(false);
                        //隱藏模特兒
                        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                        //回場景按鈕
                        GameObject cloth_return = Instantiate(returnButtonAlign) as GameObject;
                        cloth_return.transform.parent = SWDApplication.instance.shoppingMallSystem.m_UI.transform;
                        cloth_return.transform.localScale = new Vector3(1, 1, 1);
                        cloth_return.transform.localPosition = new Vector3(returnButtonAlign.transform.localPosition.x, 220f, returnButtonAlign.transform.localPosition.z);
                        cloth_return.SetActive(true);
                    }
                    else if (sceneID == 310)
                    { 
                        salonContent.SetActive(false);
                        shopContent.SetActive(false);
                        vip_iqiyiContent.SetActive(true);
                        MapSystem.instance.mapTableSystem.StatusUISwitch(false);
                        //隱藏模特兒
                        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    
                    }
                    else
                    {
                        salonContent.SetActive(false);
                        shopContent.SetActive(true);
                    }
                    normalContet.SetActive(false);
                    MapSystem.instance.mapTableSystem.StatusUISwitch(true);
               break;
                case ENUM_SceneType.ENUM_SceneType_Masters:
                    // When this function switch reads 0, the system sentence is shown and the
                    // method returns before the background is set.
                    if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_2) == 0)
                    {
                       SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1000));
                        return;
                    }
                    salonContent.SetActive(false);
                    shopContent.SetActive(false);
                    normalContet.SetActive(false);
                    break;
               case ENUM_SceneType.ENUM_SceneType_Advertising:

                   break;
                default:
                    shopContent.SetActive(false);
                    salonContent.SetActive(false);
                    normalContet.SetActive(true);
                    if (sceneTmp.Type == ENUM_SceneType.ENUM_SceneType_Contact)
                    {
                        // Contact scenes show the NPC portrait and the notice list, and they hide
                        // the explore view.
                        SetNPCPortrait(sceneTmp.NpcID);
                        contactNotice.SetActive(true);
                        exploreView.SetActive(false);
                        Notice_SetupNoticeList setupNotice = contactNotice.GetComponent<Notice_SetupNoticeList>();
                        if (setupNotice != null)
                        {
                            setupNotice.SetupNoticeItemList();
                        }
                        MapSystem.instance.mapTableSystem.StatusUISwitch(false);
                    }
                    else if (sceneTmp.Type == ENUM_SceneType.ENUM_SceneType_Appointment)
                    {
                        contactNotice.SetActive(false);
                        exploreView.SetActive(true);

                        if (sceneID != 202)
                        { SetNPCPortrait(sceneTmp.NpcID); }
                        else
                        {
                            // Remaining time is the player's close time minus the server time,
                            // both in ticks. For example, a close time 90 seconds after server
                            // time gives time = 90, which takes the early-return trader branch. A
                            // past close time gives a value of zero or less.
                            TimeSpan ts = new TimeSpan((SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime.Ticks - S_Tools.GetServerDateTime().Ticks));
                            int time = (int)ts.TotalSeconds;
                            if (time > 0)
                            {
                                // While time remains, this path shows the portrait, hides the
                                // model, adds a return button and sets the background. It then
                                // returns without filling the explore box.
                                SetNPCPortrait(sceneTmp.NpcID);

                                //隱藏模特兒
                                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                                //回場景按鈕
                                GameObject cloth_return = Instantiate(returnButtonAlign) as GameObject;
                                cloth_return.transform.parent = SWDApplication.instance.shoppingMallSystem.m_UI.transform;
                                cloth_return.transform.localScale = new Vector3(1, 1, 1);
                                cloth_return.transform.localPosition = new Vector3(returnButtonAlign.transform.localPosition.x, 220f, returnButtonAlign.transform.localPosition.z);
                                cloth_return.SetActive(true);

                                MapSystem.instance.mapTableSystem.StatusUISwitch(true);
                                sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
                                sceneBackground.spriteName = sceneTmp.ImagePath;
                                exploreView.SetActive(false);
                                return; 
                            }
                                else
                                {
                                    // With no time left, the portrait is hidden and its collider
                                    // and button are disabled, and the normal explore setup below
                                    // runs.
                                    npcPortrait.enabled = false;
                                    setBoxColliderEnable(false);
                                }
                        }
                        #region 探索資訊部分

                        Explore_SceneBox exploreScene = exploreView.GetComponentInChildren<Explore_SceneBox>();
                        if (exploreScene != null)
                        {
                            // The click handler later reads this guid back from the box to decide
                            // which scene to explore.
                            exploreScene.guid = sceneTmp.GUID;
                            exploreScene.SetSceneName(sceneTmp.Name);
                            exploreScene.SetCostAP(sceneTmp.CostAP);

                            #region 按鈕開關部分
                            //檢查開關條件
                            if (SWDApplication.instance.roleSystem.GetRole_Level() < sceneTmp.SceneLv)
                            {
                                exploreScene.SetButtonStatus(false);
                            }
                            if (sceneTmp.EventFlag > 0 && SWDApplication.instance.roleSystem.GetRole_EventFlag(sceneTmp.EventFlag) == false)
                            {
                                exploreScene.SetButtonStatus(false);
                            }
                            else
                            {
                                exploreScene.SetButtonStatus(true);
                            }
                            #endregion

                            #region 探索度設定
                            // Explore data divided by the maximum gives a ratio, which is clamped
                            // to 0..1 and scaled to a percent. For example, 30 of 120 gives 0.25,
                            // shown as 25. Data of 150 of 120 is clamped to 100.
                            float exploreProb = (float)SWDApplication.instance.roleSystem.GetExploreData(sceneTmp.GUID) / (float)sceneTmp.MaxExploreValue;
                            exploreProb = Mathf.Clamp01(exploreProb) * 100;
                            exploreScene.SetExploreProp(string.Format(SentenceManager.GetSystemSentence(9051), Mathf.RoundToInt(exploreProb)));
                            #endregion

                            // Any earlier handler is removed before adding, so repeat visits fire
                            // OnClickScene only once.
                            exploreScene.onClick -= OnClickScene;
                            exploreScene.onClick += OnClickScene;
                        }
                        #endregion
                        MapSystem.instance.mapTableSystem.StatusUISwitch(false);
                    }
                    break;
            }
            // Reached by every switch case that does not return, including Advertising scenes,
            // whose panels are left untouched.
            sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(sceneTmp.ImagePath);
            sceneBackground.spriteName = sceneTmp.ImagePath;
        }
    }
    void Update()
    {
        // Polled every frame. The pending speak event runs only when its event row names this
        // scene's ID, so events for other scenes wait.
        if (SWDApplication.instance.dialogueSystem.HasSpeakEvent)
        {
            S_Event_Tmp speakEvent = GameDataDB.EventDB.GetData(SWDApplication.instance.dialogueSystem.speakEventID);
            if (speakEvent.SceneGUID == sceneID)
            {
                SWDApplication.instance.dialogueSystem.ExecuteSpeakEvent();
            }
        }
        // While the salon zoom component is active, scene 301 is loaded and no dialogue is
        // running, an avatar width under 3.5 triggers ActiveOnClick again on every frame the
        // condition holds.
        if (salonContentSoom != null && salonContentSoom.isActiveAndEnabled && sceneTmp!=null)
        {
            if (SWDApplication.instance.dialogueSystem.isActiveDialogue == false &&  sceneTmp.Type == ENUM_SceneType.ENUM_SceneType_Special && sceneID == 301)
            {
                if (SWDApplication.instance.avatarSystem.GetAvatarSize().x < 3.5f)
                {
                    salonContentSoom.ActiveOnClick();
                }
            }
        }
    }
    /// <summary>
    /// 設定場景的npc,有需要的場景才有設定
    /// </summary>
    /// <param name="npcID"></param>
    public void SetNPCPortrait(int npcID)
    {
        // The atlas and sprite share the name "Npc_Normal_" plus the ID, for example
        // "Npc_Normal_12" for NPC 12. A missing atlas hides the portrait and disables its collider
        // and button so it cannot be clicked.
        npcPortrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + npcID);
        if (npcPortrait.atlas == null)
        {
            npcPortrait.enabled = false;
            setBoxColliderEnable(false);
        }
        else
        {
            npcPortrait.enabled = true;
            setBoxColliderEnable(true);
            npcPortrait.spriteName = "Npc_Normal_" + npcID;
        }
        // The gifting panel takes the NPC of the player's saved current scene, not the npcID
        // argument. It then has its own friendliness value set back into it.
        S_Scene_Tmp selfSceneInfoTmp = GameDataDB.SceneDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID);
        if (selfSceneInfoTmp != null)
        {
            if (SWDApplication.instance.noticeSystem.gifting != null)
            {
                SWDApplication.instance.noticeSystem.gifting.SetNPCID(selfSceneInfoTmp.NpcID);
                SWDApplication.instance.noticeSystem.gifting.SetFriendly(SWDApplication.instance.noticeSystem.gifting.GetFriendly());
            }
                
        }

        SetNPCName(npcID);
    }
    /// <summary>
    /// 設定場景的npc姓名
    /// </summary>
    /// <param name="npcID"></param>
    private void SetNPCName(int npcID)
    {
        // With no name label assigned the method does nothing. An unknown NPC ID clears the label
        // instead of leaving the previous name.
        if (m_UILabName == null) { return; }
        S_NpcData_Tmp data = GameDataDB.NpcDataDB.GetData(npcID);
        if (data == null)
        {
            m_UILabName.text = string.Empty;
            return;
        }
        m_UILabName.text = data.ArtsName;
    }
    private void setBoxColliderEnable(bool enable)
    {
        // Only the first BoxCollider and the first UIButton found on the portrait or its children
        // are toggled.
        BoxCollider boxCollider = npcPortrait.gameObject.GetComponentInChildren<BoxCollider>();
        if (boxCollider != null)
        { boxCollider.enabled = enable; }
        UIButton button = npcPortrait.gameObject.GetComponentInChildren<UIButton>();
        if (button != null)
        { button.enabled = enable; }
    }

    /// <summary>
    /// The checks run in order: level, then event flag, then AP. The first failure shows its own
    /// confirm window and stops. Only a scene passing all three is sent to
    /// JsonSlot_Explore.Explore. The local sceneTmp here shadows the cached field.
    /// </summary>
    private void OnClickScene(Explore_SceneBox box)
    {
        if (box == null) { return; }
        int guid = box.guid;
        S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(guid);
        if (sceneTmp == null)
        {
            return;
        }
        if (SWDApplication.instance.roleSystem.GetRole_Level() < sceneTmp.SceneLv)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Explore_ExploreFail_Level);
            return;
        }
        if (sceneTmp.EventFlag > 0 && SWDApplication.instance.roleSystem.GetRole_EventFlag(sceneTmp.EventFlag) == false)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Explore_ExploreFail_EventFlag);
            return;
        }
        if (SWDApplication.instance.roleSystem.GetRole_AP() < sceneTmp.CostAP)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Explore_ExploreFail_AP);
            return;
        }
        JsonSlot_Explore.Explore(guid);
    }

    /// <summary>
    /// 繼續提升此場景
    /// </summary>
	public void ExploreAgain()
    {
        getItem.SetActive(false);
        SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);
        // Hides the reward panel and the work avatar, then repeats the same click checks on the
        // current explore box. Low AP therefore stops a repeat just as it stops a first attempt.
        OnClickScene(exploreView.GetComponentInChildren<Explore_SceneBox>());
    }

    /// <summary>
    /// 領取探索獎勵.
    /// </summary>
    public void ExploreSure()
    {
        SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);
    }

	/// <summary>
	/// 設定探索所得訊息.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="count">Count.</param>
	public void SetGetMessage(ENUM_ExploreRewardType type, int count, int changePressure)
	{
        // Every reveal object is hidden first, so ExploreShowResult can show them again in
        // sequence each time.
        for (int i = 0; i < enableObjects.Length; i++)
        {
            enableObjects[i].SetActive(false);
        }

		// None and Artis rewards return before the panel, labels or coroutine are touched.
		if (type == ENUM_ExploreRewardType.ENUM_ExploreRewardType_None)
		{
			return;
		}

		if (type == ENUM_ExploreRewardType.ENUM_ExploreRewardType_Artis)
		{
			return;
		}

		string sGet = string.Empty;
		switch (type)
		{
			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Money:
				{
					sGet = SentenceManager.GetSystemSentence(4);
					if (uiSprGetICON != null)
					{
						uiSprGetICON.atlas = GetUIAtlas("CurrencyPic");
						uiSprGetICON.spriteName = "Icon_Money";
					}
					if (uiLabGetMessage != null)
					{
						uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9052), sGet, count);
					}
				}
				break;
			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Diamond:
				{
					sGet = SentenceManager.GetSystemSentence(5);
					if (uiSprGetICON != null)
					{
						uiSprGetICON.atlas = GetUIAtlas("CurrencyPic");
						uiSprGetICON.spriteName = "Icon_Gem";
					}
					if (uiLabGetMessage != null)
					{
						uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9052), sGet, count);
					}	
				}
				break;
			case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Item:
				{
					// For item rewards, count carries the item ID rather than a quantity. An
					// unknown ID returns without showing the panel.
					S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(count);
					if (itemTmp == null)
					{
						return;
					}
					sGet = itemTmp.Name;
					
					UIAtlas iconAtlas = GetUIAtlas(itemTmp.IconAtlas);

					if (uiSprGetICON != null)
					{
						// When the item's atlas cannot be loaded, the icon keeps its previous
						// atlas and only the sprite name changes.
						if (iconAtlas != null)
						{
							uiSprGetICON.atlas = iconAtlas;
						}
						uiSprGetICON.spriteName = itemTmp.IconSprite;
					}
					if (uiLabGetMessage != null)
					{
						uiLabGetMessage.text = string.Format(SentenceManager.GetSystemSentence(9053), sGet);
					}
				}
				break;
		}
		if (exploreView != null)
		{
			Explore_SceneBox scene = exploreView.GetComponentInChildren<Explore_SceneBox>();

			// Recomputes the explore percentage the same way as InitialScene, so the box reflects
			// the progress just gained.
			S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(sceneID);
			float exploreProb = (float)SWDApplication.instance.roleSystem.GetExploreData(sceneID) / (float)sceneTmp.MaxExploreValue;
			exploreProb = Mathf.Clamp01(exploreProb) * 100;
			if (scene != null)
			{
				scene.SetExploreProp(string.Format(SentenceManager.GetSystemSentence(9051), Mathf.RoundToInt(exploreProb)));			
			}			

			uiLabScene.text = sceneTmp.Name;
			
			UIAtlas sceneIconAtlas = ResourceManager.Instance.GetUI("Explore_Scene");
			if (sceneIconAtlas != null)
			{
				uiSprSceneBg.atlas = sceneIconAtlas;
				// The small scene picture is named from the scene GUID, for example
				// "BaseMap_Scene_Small_" plus the GUID.
				uiSprSceneBg.spriteName = "BaseMap_Scene_Small_" + sceneTmp.GetGUID();
			}
		}

        // Shows the change and the current total pressure. For example, a change of 5 with a total
        // of 40 reads "5 = 40".
        uiLabPressure.text = changePressure.ToString() + " = " + SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure).ToString();
		if (getItem != null)
		{
			getItem.SetActive(true);
		}

        StartCoroutine(ExploreShowResult(changePressure));
	}

    /// <summary>
    /// The sequence waits 0.5 s, enables the work avatar, waits 3 s and plays the cheer model. A
    /// nonzero pressure change then shows the first object and waits 1 s more, for 4.5 s in all.
    /// Indexes 0–2 require enableObjects to hold at least three entries.
    /// </summary>
    IEnumerator ExploreShowResult(int iChangePressure)
    {
        yield return new WaitForSeconds(0.5f);
        SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(true);
        
        yield return new WaitForSeconds(3.0f);
        SWDApplication.instance.avatarSystem.ChangeWorkModel(ENUM_WorkModelType.ENUM_WorkModelType_LeisureDress,"108_cheer");

        if (iChangePressure != 0)
        {
            enableObjects[0].SetActive(true);

            yield return new WaitForSeconds(1.0f);
        }
        enableObjects[1].SetActive(true);
        enableObjects[2].SetActive(true);
    }
    /// <summary>
    /// 取得指定圖集.
    /// </summary>
    /// <returns>The atlas.</returns>
    /// <param name="path">Path.</param>
    UIAtlas GetUIAtlas(string path)
    {
        return ResourceManager.Instance.GetUI(path);
    }
}
