/*
 * Drives one scene entry point on the leisure map. InitialEntryScene loads the scene record and
 * icon. A click checks level, event flag and function switches, then sends an entry request
 * through JsonSlot_Schedule. The static instance is set to this component before each server
 * request and cleared by every result callback. OnEntrySceneSuccess picks the UI by scene type and
 * ID: usually it hides the map object and shows the scene object initialised for sceneGUID, and
 * sometimes it sends a further store request. Update shows a countdown label for scene 202.
 */
using UnityEngine;

public class Leisure_EntryScene : MonoBehaviour {

	public static Leisure_EntryScene instance { get; private set; }

	public GameObject mapObject;
	public GameObject sceneObject;

	public UISprite sceneIcon;

	public int sceneGUID;

	public UILabel lbTime;
	public GameObject questButton;

	/// <summary>
	/// Must hold a record before a click or an entry result arrives, since EntrySceneEvent and
	/// OnEntrySceneSuccess read it directly.
	/// </summary>
	S_Scene_Tmp sceneTmp;

	[SerializeField]
	private UISprite m_UISprEventTip;

	void Start () {
	}

	/// <summary>
	/// Stores the ID and looks up its record. When found, the icon takes the record's sprite and is
	/// resized to that sprite's atlas size. When the lookup gives null, the icon is left unchanged.
	/// </summary>
	public void InitialEntryScene (int sceneID) {
		sceneGUID = sceneID;
		sceneTmp = GameDataDB.SceneDB.GetData (sceneGUID);

		if (sceneTmp != null) {
			sceneIcon.spriteName = sceneTmp.IconPic;

			// The size is copied only when the sprite name exists in the icon's atlas.
			if (sceneIcon.GetAtlasSprite () != null) {
				sceneIcon.width = sceneIcon.GetAtlasSprite ().width;
				sceneIcon.height = sceneIcon.GetAtlasSprite ().height;
				SWDApplication.UniDebug ("Scene " + sceneGUID + " Icon : " + sceneTmp.IconPic);
			}
		}
	}

	void OnClick () {
		EntrySceneEvent ();
	}

	void EntrySceneEvent () {
		// Checks run in order, and the first failure shows a message and stops: role level below
		// SceneLv, then a required event flag not yet set, then, for arena scenes, function switch
		// 3 at 0. For example, level 9 against SceneLv 10 stops at the first check.
		if (SWDApplication.instance.roleSystem.GetRole_Level () < sceneTmp.SceneLv) {
			SWDApplication.instance.ShowConfirmWindow (GameDataDB.StringTablePacketDB.GetData (50303).Name);
			SWDApplication.UniWarningDebug ("Level Not Enough - Scene Level : " + sceneTmp.SceneLv);
			return;
		}

		// An EventFlag of 0 or less means no flag is required.
		if (sceneTmp.EventFlag > 0 && !SWDApplication.instance.roleSystem.GetRole_EventFlag (sceneTmp.EventFlag)) {
			SWDApplication.instance.ShowConfirmWindow (GameDataDB.StringTablePacketDB.GetData (50304).Name);
			return;
		}

		if (sceneTmp.Type == ENUM_SceneType.ENUM_SceneType_Arena) {
			if (GameDataDB.GetFunctionSwitchValue (ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_3) == 0) {
				SWDApplication.instance.ShowConfirmWindow (SentenceManager.GetSystemSentence (1000));
				return;
			}

			// Arena scenes skip the main-quest gate in SwitchMapObject and send the entry request
			// directly.
			instance = this;
			JsonSlot_Schedule.EntryScene (sceneGUID);
		}
		else {
			SwitchMapObject ();
		}
	}

	void SwitchMapObject () {
		// Scene ID 0 bypasses the main-quest open-function check; for any other ID a failed check
		// returns before any request is sent.
		if (0 != sceneGUID) {
			if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction (ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_1, sceneGUID)) {
				return;
			}
		}
		// Set before the request, so the static instance points at the component waiting for the
		// entry result.
		instance = this;
		JsonSlot_Schedule.EntryScene (sceneGUID);

		// After the entry request, quest 104's finished dialogue plays once. This needs the role
		// to hold quest 104 with state 0 and the pointer-104 role pref to still be 0. The pref is
		// set to 1 before the dialogue starts, so later entries skip it.
		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey (104) && (int)SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData [104].emState == 0 && SWDApplication.instance.gsScript.RoleGetInt (ENUM_RolePrefsInt.RolePrefs_InteractivePointer_104) == 0) {
			S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData (104);
			
			if (questTmp != null) {
				SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Quest;
				SWDApplication.instance.gsScript.RoleSetInt (ENUM_RolePrefsInt.RolePrefs_InteractivePointer_104, 1);
				SWDApplication.instance.dialogueSystem.StartDialogue (questTmp.FinishedDialogueID);
			}
		}
	}

	/// <summary>
	/// Result callback for the entry request. It clears the static instance in every case and
	/// changes nothing else on failure. On success it hides the quest button. Except for
	/// advertising scenes, it also unfreezes the avatar and resets wear and salon data before
	/// branching on scene type.
	/// </summary>
	public void OnEntrySceneSuccess (bool success) {
		instance = null;
		if (!success) {
			return;
		}
		questButton.SetActive (false);
		if (sceneTmp.Type != ENUM_SceneType.ENUM_SceneType_Advertising) {
			if (SWDApplication.instance.avatarSystem.GetAvatarFreeze ()) {
				SWDApplication.instance.avatarSystem.FreezeSwitch (false);
			}
			SWDApplication.instance.avatarSystem.ResetDefaultWearData (ENUM_ClothesImage.ENUM_CLothesImage_None);
			SWDApplication.instance.avatarSystem.ResetDefaultSalonData ();
		}

		// Function switch 3 is checked again at result time. When it is 0 the method returns after
		// the quest button has already been hidden and avatar data reset.
		if (sceneTmp.Type == ENUM_SceneType.ENUM_SceneType_Arena) {
			if (GameDataDB.GetFunctionSwitchValue (ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_3) == 0) {
				SWDApplication.instance.ShowConfirmWindow (SentenceManager.GetSystemSentence (1000));
				return;
			}

			// Arena entry sets the ArenaBG sprite from the Battle_2 atlas on the scene object's
			// Leisure_SceneContent background. It then hides the avatar camera, status UI and map,
			// asks the battle system to open its UI, and loops the battle BGM.
			Leisure_SceneContent sceneContent = sceneObject.GetComponent<Leisure_SceneContent> ();
			sceneContent.sceneBackground.atlas = ResourceManager.Instance.GetUI ("Battle_2");
			sceneContent.sceneBackground.spriteName = "ArenaBG";

			SWDApplication.instance.avatarSystem.SetAvatarCameraActive (false);

			MapSystem.instance.mapTableSystem.StatusUISwitch (false);
			mapObject.SetActive (false);
			SWDApplication.instance.battleSystem.RequestBattleOpenUI ();

			AudioClip bgm = ResourceManager.Instance.GetSound ("22_BattleBGM");
			SWDApplication.instance.soundSetting.SetSoundAndPlay (bgm, true);

			return;
		}

		switch (sceneTmp.Type) {
		case ENUM_SceneType.ENUM_SceneType_Special :
			// Scenes 308 and 309 use the same priority: an active date in this scene, then a fans
			// event, then function switch 9 at 0, which opens the shopping mall UI directly.
			// Otherwise 308 requests the daily goods store and 309 opens the department UI.
			if (sceneGUID == 308 || sceneGUID == 309) {
				// A date counts as running from Go onward, except in the Finish and Miss
				// states.
				if (SWDApplication.instance.loveDateSystem.m_DateData.iSceneID == sceneGUID && SWDApplication.instance.loveDateSystem.m_DateData.emState >= ENUM_DateStateType.ENUM_DateStateType_Go && SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Finish && SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Miss) {
					mapObject.SetActive (false);
					sceneObject.SetActive (true);
					Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
					if (scene_Content != null) {
						scene_Content.InitialScene (sceneGUID);
					}
					SWDApplication.instance.avatarSystem.SetAvatarActive (false);
				} else if (SWDApplication.instance.fansEventSystem.HasFansEvent (sceneGUID)) {
					mapObject.SetActive (false);
					sceneObject.SetActive (true);
					Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
					if (scene_Content != null) {
						scene_Content.InitialScene (sceneGUID);
					}
					SWDApplication.instance.avatarSystem.SetAvatarActive (false);
				} else if (GameDataDB.GetFunctionSwitchValue (ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_9) == 0) { // 進入百貨 or Department
					mapObject.SetActive (false);
					sceneObject.SetActive (true);
					SWDApplication.instance.shoppingMallSystem.AddShoppingMallUI (0, false);
					Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
					if (scene_Content != null) {
						scene_Content.InitialScene (sceneGUID);
					}
				} else {
					// Type 1 is the same value OnOpenShoppingMallSuccess passes to
					// AddShoppingMallUI.
					int type = 1;
					if (sceneGUID == 308) {
						// Scene 308 switches no objects here; the instance is set before the daily
						// store request goes out.
						instance = this;
						JsonSlot_Store.GoodsStoreData (type, ENUM_GoodsStoreType.ENUM_ENUM_GoodsStoreType_Daily);
					} else if (sceneGUID == 309) {
						mapObject.SetActive (false);
						sceneObject.SetActive (true);
						SWDApplication.instance.shoppingMallSystem.AddDepartmentUI ();
						Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
						if (scene_Content != null) {
							scene_Content.InitialScene (sceneGUID);
						}
						SWDApplication.UniWarningDebug ("Open Department Success");
					}
					// Status UI is turned off for both 308 and 309 in this branch, including
					// before the 308 store result.
					MapSystem.instance.mapTableSystem.StatusUISwitch (false);
				}
			}else if(sceneGUID == 310){
                if ( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_48) == 1 ){ //目前開啟遊玩兔兔交易開關

                    mapObject.SetActive(false);
                    sceneObject.SetActive(true);
                    Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent>();
                    if (scene_Content != null)
                    {
                        scene_Content.InitialScene(sceneGUID);
                    }
                }else if ( GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_48) == 0) {

                    // Reached only when switch 48 is 0; any value other than 0 or 1 leaves the map
                    // as it is.
                    SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1000));
                    return;
                } 
            } else {
				// Other special scenes are shops. The avatar is shown and, except in scene 301,
				// moved to its default position, and the dialogue system is flagged as in a shop,
				// a flag that Leisure_BackToLeisureMap clears.
				mapObject.SetActive (false);
				sceneObject.SetActive (true);
				Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
				if (scene_Content != null) {
					scene_Content.InitialScene (sceneGUID);
				}
                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
				if (sceneGUID == 301) {

				} else {
					SWDApplication.instance.avatarSystem.ResetDefaultPosition ();
				}
				SWDApplication.instance.dialogueSystem.isInShop = true;
			}
			break;
		case ENUM_SceneType.ENUM_SceneType_Contact :
			// Fetches notice info for the company matching the role's current scene ID rather than
			// sceneGUID; no objects are switched here.
			instance = this;
			SWDApplication.instance.tempDataSystem.selectedCompany = SWDApplication.instance.noticeSystem.GetCompanyByScene (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSceneID);
			JsonSlot_Notice.GetNoticeInfo (SWDApplication.instance.tempDataSystem.selectedCompany);
			SWDApplication.instance.avatarSystem.SetAvatarActive (false);
			break;
		case ENUM_SceneType.ENUM_SceneType_Masters :
			// Masters scenes need function switch 2 open. After the scene is shown, the masters UI
			// opens and the masters system receives the quest button reference.
			if (GameDataDB.GetFunctionSwitchValue (ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_2) == 0) {
				SWDApplication.instance.ShowConfirmWindow (SentenceManager.GetSystemSentence (1000));
				return;
			}
			mapObject.SetActive (false);
			sceneObject.SetActive (true);
			Leisure_SceneContent mastersContent = sceneObject.GetComponent<Leisure_SceneContent> ();
			if (mastersContent != null) {
				mastersContent.InitialScene (sceneGUID);
			}
			SWDApplication.instance.mastersSystem.uiManager.OnClickMastersButton ();
			SWDApplication.instance.mastersSystem.MapQuestButton = questButton;
			break;
		case ENUM_SceneType.ENUM_SceneType_Advertising :
			// Advertising scenes only open the news page: the map stays visible, and the avatar
			// data was not reset above.
			SWDApplication.instance.mastersSystem.newsManager.OpenNewsPage (false, SWDApplication.instance.mastersSystem.mapRoleData, null);
			break;	
		default :
			Leisure_SceneContent scene_Content3 = sceneObject.GetComponent<Leisure_SceneContent> ();

			// Scene 202 shows the scene for an active date or a fans event. Otherwise, while the
			// special trader close time is still ahead of server time, it requests store type 2
			// and breaks before the generic display below. With no time left it falls through to
			// that display.
			if (sceneGUID == 202) {
				if (SWDApplication.instance.loveDateSystem.m_DateData.iSceneID == sceneGUID && SWDApplication.instance.loveDateSystem.m_DateData.emState >= ENUM_DateStateType.ENUM_DateStateType_Go && SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Finish && SWDApplication.instance.loveDateSystem.m_DateData.emState != ENUM_DateStateType.ENUM_DateStateType_Miss) {
					mapObject.SetActive (false);
					sceneObject.SetActive (true);
					if (scene_Content3 != null) {
						scene_Content3.InitialScene (sceneGUID);
					}
					SWDApplication.instance.avatarSystem.SetAvatarActive (false);
				} else if (SWDApplication.instance.fansEventSystem.HasFansEvent (sceneGUID)) {
					mapObject.SetActive (false);
					sceneObject.SetActive (true);
					if (scene_Content3 != null) {
						scene_Content3.InitialScene (sceneGUID);
					}
					SWDApplication.instance.avatarSystem.SetAvatarActive (false);
				} else {
					// Remaining time is close time minus server time in ticks, truncated to whole
					// seconds. For example, a close time 90.7 seconds ahead gives 90, while half a
					// second ahead or any past time gives 0 or less.
					System.TimeSpan timeSpan = new System.TimeSpan (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime.Ticks - S_Tools.GetServerDateTime ().Ticks);
					int timeSecond = (int)timeSpan.TotalSeconds;

					if (timeSecond > 0) {
						int type2 = 2;
						instance = this;
						JsonSlot_Store.GoodsStoreData (type2, ENUM_GoodsStoreType.ENUM_ENUM_GoodsStoreType_Daily);
						break;
					}
				}
			}
			mapObject.SetActive (false);
			sceneObject.SetActive (true);
			if (scene_Content3 != null) {
				scene_Content3.InitialScene (sceneGUID);
			}
			SWDApplication.instance.avatarSystem.SetAvatarActive (false);
			break;
		}
	}

	/// <summary>
	/// Clears the instance in all cases. On success it swaps the map for the scene and adds
	/// shopping mall UI type 1 with true, unlike the type 0 call made when switch 9 is off.
	/// </summary>
	public void OnOpenShoppingMallSuccess (bool success) {
		int type = 1;
		instance = null;
		if (!success) {
			return;
		}

		mapObject.SetActive (false);
		sceneObject.SetActive (true);

		SWDApplication.instance.shoppingMallSystem.AddShoppingMallUI (type, true);
		Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
		if (scene_Content != null) {
			scene_Content.InitialScene (sceneGUID);
		}
		SWDApplication.UniWarningDebug ("Open ShoppingMall Success");
	}

	/// <summary>
	/// Clears the instance; on success it only swaps the map for the scene and initialises it with
	/// sceneGUID.
	/// </summary>
	public void OnOpenCompanySuccess (bool success) {
		instance = null;
		if (!success) {
			return;
		}
		
		mapObject.SetActive (false);
		sceneObject.SetActive (true);
		Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent> ();
		if (scene_Content != null) {
			scene_Content.InitialScene (sceneGUID);
		}
		SWDApplication.UniWarningDebug ("Open ShoppingMall Success");
	}

	/// <summary>
	/// Runs the click path from code and leaves the static instance alone, since EntrySceneEvent
	/// sets it whenever a request goes out.
	/// </summary>
	public void ActiveOnClick () {
		OnClick ();
	}



	/// <summary>
	/// 切換事件提示圖標開關
	/// </summary>
	/// <param name="sw">切換事件提示圖標開關.</param>
	public void EventTipSwitch (bool sw, string spriteName = null)
	{
		// Returns with a warning when no tip sprite is assigned. A null or empty spriteName keeps
		// the current sprite and only toggles visibility.
		if (m_UISprEventTip == null) {
			SWDApplication.UniWarningDebug ("ERROR:切換事件提示圖標開關失敗，未設置事件提示圖標介面參照!");
			return;
		}

		if (!string.IsNullOrEmpty (spriteName)) {
			m_UISprEventTip.spriteName = spriteName;
		}

		m_UISprEventTip.gameObject.SetActive (sw);
	}

    /// <summary>
    /// Counterpart to OnOpenShoppingMallSuccess for store type 2: it clears the instance and, on
    /// success, shows the scene with the special trader UI.
    /// </summary>
    public void OnSpecialTraderSuccess(bool success)
    {
        int type = 2;
        instance = null;
        if (!success)
        {
            return;
        }

        mapObject.SetActive(false);
        sceneObject.SetActive(true);

        SWDApplication.instance.shoppingMallSystem.AddSpecialTraderUI(type, true);
        Leisure_SceneContent scene_Content = sceneObject.GetComponent<Leisure_SceneContent>();
        if (scene_Content != null)
        {
            scene_Content.InitialScene(sceneGUID);
        }
        SWDApplication.UniWarningDebug("Open SpecialTrader Success");
    }

    /// <summary>
    /// Every frame for scene 202, the label shows the time left before the special trader closes.
    /// It uses minutes:seconds under an hour and hours:minutes:seconds otherwise, without zero
    /// padding. For example, 3725 seconds shows 1:2:5 after the sentence prefix. At zero or less
    /// the label is hidden.
    /// </summary>
    public void Update()
    {

        if (sceneGUID == 202)
        {
            System.TimeSpan timeSpan = new System.TimeSpan(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCloseSpecialTraderTime.Ticks - S_Tools.GetServerDateTime().Ticks);
            int timeSecond = (int)timeSpan.TotalSeconds;

            if (timeSecond > 0)
            {

                string systemSentence = SentenceManager.GetSystemSentence(27001);

                if (timeSecond < 3600 && lbTime != null)
                {

                    lbTime.text = systemSentence + System.Convert.ToString(timeSpan.Minutes) + ":" + System.Convert.ToString(timeSpan.Seconds);
                }
                else
                {
                    lbTime.text = systemSentence + System.Convert.ToString(timeSpan.Hours) + ":" + System.Convert.ToString(timeSpan.Minutes) + ":" + System.Convert.ToString(timeSpan.Seconds);
                }


                lbTime.gameObject.SetActive(true);
            }
            else
            {
                lbTime.gameObject.SetActive(false);
            }
        }
    }
}
