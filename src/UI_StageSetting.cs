using UnityEngine;
using System.Collections;

/// <summary>
/// Per-scene entry setup, chosen by stageType: music, avatar, room picture, dialogues, resource
/// update or restart.
/// </summary>
public class UI_StageSetting : MonoBehaviour {
	public enum StageType{
		Main,
		GoingOut,
		Login,
		CloseSystem,
		Empty,
        AndroidFix,
	}
	public StageType stageType;
	public GameObject behaviourObject;

	private bool activeUpdate;
	
	public UITexture RoomBackground;
	
	#region MusicEntry
	private AudioClip soundClip;
	#endregion

	private bool resourceUpdate = true;
	private bool resourceUpdateDone = true;

	/// <summary>
	/// Registered in Awake, so it is the current stage before any Start in the scene runs.
	/// </summary>
	void Awake(){
		#region EntryScene
		if(VELDAVELApplication.instance != null){
			VELDAVELApplication.instance.RemoveUnusedSprite();
			VELDAVELApplication.instance.tempDataSystem.currentStageStting = this;
		}
		#endregion
	}

	/// <summary>
	/// On a load error the texture is cleared rather than keeping a previous one.
	/// </summary>
	private IEnumerator LoadTexture2DFromLocal(string path, UITexture magazine)
    {
		WWW www = new WWW(path);
        
		yield return www;
		
		if (www.error == null)
		{
			magazine.mainTexture = www.texture;
		}else{
			magazine.mainTexture = null;
			
			VELDAVELApplication.UniDebug("www.error  " + www.error);
			VELDAVELApplication.UniDebug("Texture null " + path);
		}
	}

	void Start () {
		if(VELDAVELApplication.instance != null){
			VELDAVELApplication.ReleaseUnusedMemory();
		}
		
		switch(stageType){
		case StageType.Main:
			#region EntryScene
			JsonSlot_Schedule.EntryScene(0);
			
			GameObject prefabMain = ResourceManager.Instance.GetGameObjectPrefab("StardomMain");
			
			// The prefab replaces the scene's behaviourObject. The scene's own object is activated
			// only when the prefab is missing.
			if(prefabMain != null){
				if(behaviourObject != null){
					Destroy(behaviourObject);
				}
				
				GameObject newObjectMain = Instantiate(prefabMain) as GameObject;
				
				newObjectMain.name ="StardomMain";
				
				newObjectMain.transform.localScale = Vector3.one;
				newObjectMain.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else if(behaviourObject != null){
				behaviourObject.SetActive(true);
			}
			
			VELDAVELApplication.instance.avatarSystem.SetAvatarCameraActive(true);
			VELDAVELApplication.instance.avatarSystem.SetAvatarActive(true);
			
			VELDAVELApplication.instance.soundSetting.PlayDefaultBGM();
			
			VELDAVELApplication.instance.avatarSystem.SetAvatarPosition(0, 0.6f);
			
            // A role value of 0 marks the first entry for this role. It is set to 1 whether or not
            // intro dialogue 1100 started, so that check runs once per role.
            if (VELDAVELApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.DialogueNewRole) == 0){
				if(VELDAVELApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100))
                {
                    AutoMessageSystem.isNewGame = true;
                    MastersSystem.GetADRoleData = false;
                    VELDAVELApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_None;
                    VELDAVELApplication.instance.dialogueSystem.StartDialogue(1100);
                }
				VELDAVELApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.DialogueNewRole , 1);
			}
			else{
				AutoMessageSystem.isNewGame = false;
				VELDAVELApplication.instance.dailyLodSystem.CheckCanvassing();
			}
			#endregion
			#region CloseUp
			if(Leisure_BackToLeisureMap.IsOpenCloseUp){
				VELDAVELApplication.instance.closeUpSystem.AddCloseUpUI();
				Leisure_BackToLeisureMap.IsOpenCloseUp = false;
			}
			#endregion
			
			VELDAVELApplication.instance.userGuideSystem.AdjustMainButtons();

            if (!VELDAVELApplication.instance.OfflineMessagetSystem.m_Broadcast.isPlaying)
            {
                VELDAVELApplication.instance.OfflineMessagetSystem.BroadcastPlayMarquee();
            }

			VELDAVELApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

            #region DialogueSystem FINISH->NEXT
            if (VELDAVELApplication.instance.tempDataSystem.questIDTmp != 0)
            {
                S_Quest_Tmp questData = GameDataDB.QuestDB.GetData(VELDAVELApplication.instance.tempDataSystem.questIDTmp);
                // A quest ID missing from QuestDB returns from Start here, so DB loading, the room
                // picture and the SDK calls below do not run.
                if (questData == null)
                    return;
                if (questData.DialogueID > 0 && VELDAVELApplication.instance.dialogueSystem.isInQuest)
                {
                    VELDAVELApplication.instance.dialogueSystem.StartDialogueWithDelay(questData.DialogueID);
                }
                else if (questData.FinishedDialogueID > 0 && VELDAVELApplication.instance.dialogueSystem.isQuestDialogue && questData.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom && questData.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_None)
                {
                    VELDAVELApplication.instance.dialogueSystem.StartDialogueWithDelay(questData.FinishedDialogueID);
                }
                // Reset so the follow-up dialogue is started only once.
                VELDAVELApplication.instance.tempDataSystem.questIDTmp = 0;
            }
            #endregion
            // Either starts loading the remaining DB data or, if that is already done, closes the
            // loading screen.
            if (!GameDataDB.LoadDialogueDone)
            {
                VELDAVELApplication.instance.StartCoroutine(GameDataDB.LoadOtherDBFData());
            }
            else
            {
                VELDAVELApplication.instance.CloseLoading();
            }

			#region LoadRoomBackground
			
			GameObject _RoomBackground = GameObject.Find("2_Room_Custom");
			if(_RoomBackground != null){
				RoomBackground = _RoomBackground.GetComponent<UITexture>();
			}

			if(RoomBackground != null){
				
                string fileName = VELDAVELApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
                string fullPath = Application.persistentDataPath + "/" + fileName;
				string path3 = "file:///" + fullPath;
				StartCoroutine(LoadTexture2DFromLocal(path3, RoomBackground));
			}else
            {
                Debug.Log("not have background");
            }

            if (VELDAVELApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
            {
                VELDAVELApplication.instance.YSDKGetBalance(true, null);
            }

            if (VELDAVELApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_iqiyi)
            {
                VELDAVELApplication.instance.tempDataSystem.callGetVipInfo();
            }

			#endregion
			
			break;
		case StageType.GoingOut:
			GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("LeisureMap");

			GameObject newObject = Instantiate(prefab) as GameObject;
			
			newObject.transform.localScale = Vector3.one;
			newObject.transform.localPosition = new Vector3(0f, 0f, 0f);

			VELDAVELApplication.instance.avatarSystem.SetAvatarActive(false);

            VELDAVELApplication.instance.soundSetting.PlayDefaultBGM();

            VELDAVELApplication.instance.battleSystem.InitialArenaCamera(behaviourObject);
            VELDAVELApplication.instance.battleSystem.EnableArenaCameraGroup(false);
			break;
		case StageType.Login:
            VELDAVELApplication.instance.InitialLoadingImage();
            VELDAVELApplication.instance.CloseLoading();
            VELDAVELApplication.instance.soundSetting.SetSoundAndPlay("5_Main", true);
            break;
		case StageType.CloseSystem:
			VELDAVELApplication.ClearUnusedSprite();
			VELDAVELApplication.ReleaseUnusedMemory();
			VELDAVELApplication.instance.DisconnectAllServer();
			
			// Resetting these flags makes the next start run initialisation from scratch.
			C_AssetBundleMgr.InitialResourceDone = false;

            GameDataDB.NewDBFDownloading = false;
            GameDataDB.NetworkError = false;
            GameDataDB.InitialDone = false;
            GameDataDB.LoadDialogueDone = false;
            GameDataDB.LoadServerIPDone = false;
            GameDataDB.LoadVersionUpdateListDone = false;

			GameObject gameRoot = GameObject.Find("GameRoot");
            if(gameRoot != null)
			{
                Debug.LogWarning("Remove GameRoot 重新啟動遊戲");
                Destroy(gameRoot);
            }
            // Star_Logo is loaded 2 seconds later, after the disconnect and the GameRoot removal.
            StartCoroutine(DelayCloseSystem());

            break;
        case StageType.Empty:
			VELDAVELApplication.ClearUnusedSprite();
			VELDAVELApplication.ReleaseUnusedMemory();
			// Update reloads loadedLevelName only after this 2-second wait and once
			// GameDataDB.InitialDone is true.
			StartCoroutine(DelayActiveUpdate());
			break;
        case StageType.AndroidFix:					
			Application.LoadLevel("Star_Logo");
			break;
		}
	}

    private IEnumerator DelayCloseSystem()
    {
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("Star_Logo");
    }

	IEnumerator DelayActiveUpdate(){
		yield return new WaitForSeconds(2f);
		activeUpdate = true;
	}
	
	void Update(){
		if(activeUpdate && stageType == StageType.Empty){
			if(GameDataDB.InitialDone){
				Application.LoadLevel(VELDAVELApplication.instance.loadedLevelName);
				// Cleared so LoadLevel is called once.
				activeUpdate = false;
			}
		}
		
		// Both flags start true. They become false only when OpenAnnounceUI finds the Chinese
		// update download unfinished, and this polling then takes over.
		if(stageType == StageType.Login)
        {
            if (!resourceUpdate && 
                C_AssetBundleMgr.InitialResourceDone && !VELDAVELApplication.instance.patchSystem.isDownloadResourceDone)
            {
                StartUpdateResource();
                // Set so the update is started only once.
                resourceUpdate = true;
            }

            if (!resourceUpdateDone && VELDAVELApplication.instance.language == LanguageType.SimplifiedChinese && VELDAVELApplication.instance.patchSystem.isDownloadResourceDone)
            {
                Debug.Log("OpenAnnounceUI");
                VELDAVELApplication.instance.OpenAnnouncementUI();
                VELDAVELApplication.instance.CloseLoading();
                VELDAVELApplication.instance.tempDataSystem.initialSDK();

                if (VELDAVELApplication.instance.SDKLogin)
                {
                    if (VELDAVELApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
                    {
                        if (YSDKLoginButton.instance != null)
                        {
                            YSDKLoginButton.instance.OpenYSDKLoginButtons();
                        }
                    }
                    else
                    {
                        VELDAVELApplication.instance.tempDataSystem.callFBLogin();
                    }
                    VELDAVELApplication.UniWarningDebug("callFBLogin");
                }
				// Set even when SDKLogin is false, so the announcement block runs once.
				resourceUpdateDone = true;
			}
		}
	}
	
	
	/// <summary>
	/// Does nothing unless bundles come from update and asset bundles are initialised.
	/// </summary>
	void StartUpdateResource(){
		if(VELDAVELApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_UPDATE)
        {
            if (C_AssetBundleMgr.InitialResourceDone)
            {
                behaviourObject.SetActive(true);
                Login_ResourceUpdate ResourceUpdate = behaviourObject.GetComponent<Login_ResourceUpdate>();
                if (ResourceUpdate != null)
                {
                    ResourceUpdate.OpenUpdate();
                }
            }
		}
	}
	
	/// <summary>
	/// English, and Chinese from local bundles, open the announcement at once. Chinese from update
	/// waits for the download. Other languages do nothing here.
	/// </summary>
	public void OpenAnnounceUI()
	{
		if(VELDAVELApplication.instance.language == LanguageType.English)
        {
			VELDAVELApplication.instance.OpenAnnouncementUI();
			VELDAVELApplication.instance.CloseLoading();
			VELDAVELApplication.instance.tempDataSystem.initialSDK();
		}else if(VELDAVELApplication.instance.language == LanguageType.SimplifiedChinese)
        {
			if(VELDAVELApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL){
                VELDAVELApplication.instance.OpenAnnouncementUI();
				VELDAVELApplication.instance.CloseLoading();
				VELDAVELApplication.instance.tempDataSystem.initialSDK();
			}else if(VELDAVELApplication.instance.patchSystem.isDownloadResourceDone){
				if(VELDAVELApplication.instance.language == LanguageType.SimplifiedChinese){
					VELDAVELApplication.instance.OpenAnnouncementUI();
					VELDAVELApplication.instance.CloseLoading();
					VELDAVELApplication.instance.tempDataSystem.initialSDK();
					
					if(VELDAVELApplication.instance.SDKLogin){
                        if (VELDAVELApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
                        {
                            if (YSDKLoginButton.instance != null)
                            {
                                YSDKLoginButton.instance.OpenYSDKLoginButtons();
                            }
                        }else
                        {
                            VELDAVELApplication.instance.tempDataSystem.callFBLogin();
                        }
						
						VELDAVELApplication.UniWarningDebug("callFBLogin");
					}
				}
			}else{
				// Hands the wait over to Update, which starts the resource update and later opens
				// the announcement.
				resourceUpdate = false;
				resourceUpdateDone = false;
			}
		}
	}
	
	/// <summary>
	/// From update, nothing happens until asset bundles are initialised. The update opens only if
	/// the saved consent value is 1; otherwise confirm sentence 1019 is shown.
	/// </summary>
	public void OpenResourceLoader()
	{
		if(VELDAVELApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_UPDATE){
			if(!C_AssetBundleMgr.InitialResourceDone){
				return;
			}
		}
		
        if(VELDAVELApplication.instance.gsScript.LoadUserPrefInt("AcceptStardomMobileAuthorize") == 1){
            behaviourObject.SetActive(true);
            
            Login_ResourceUpdate ResourceUpdate = behaviourObject.GetComponent<Login_ResourceUpdate>();
            if(ResourceUpdate != null)
            {
                ResourceUpdate.OpenUpdate();
            }
        }else{
            VELDAVELApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1019));
		}
    }
	
	void OnDestroy(){
	}
}
