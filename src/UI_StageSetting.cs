/*
 * Per-scene bootstrap component. Awake registers it with the application's temp data and frees
 * unused sprites, and Start then runs the setup chosen by stageType. Main builds the main menu,
 * avatar, BGM, first-login and pending quest dialogues, and the room background. GoingOut builds
 * the leisure map. Login starts loading and music. CloseSystem resets global load flags and
 * returns to Star_Logo after 2 s, and Empty reloads the previous level once data is initialised.
 * For Login, OpenAnnounceUI clears two flags when resources still need downloading, and Update
 * then starts the resource update and later opens the announcement and SDK login.
 */
using UnityEngine;
using System.Collections;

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

	/// <summary>
	/// Set after a 2 s delay by DelayActiveUpdate and read by Update, only for the Empty stage.
	/// </summary>
	private bool activeUpdate;
	
	public UITexture RoomBackground;
	
	#region MusicEntry
	private AudioClip soundClip;
	#endregion

	/// <summary>
	/// Both start true, so the Login branch of Update does nothing until OpenAnnounceUI sets them
	/// to false.
	/// </summary>
	private bool resourceUpdate = true;
	private bool resourceUpdateDone = true;

	void Awake(){
		#region EntryScene
		if(SWDApplication.instance != null){
			SWDApplication.instance.RemoveUnusedSprite();
			// Registers this component as the current stage setting on the application's temp data
			// system.
			SWDApplication.instance.tempDataSystem.currentStageStting = this;
		}
		#endregion
	}

	private IEnumerator LoadTexture2DFromLocal(string path, UITexture magazine)
    {
		WWW www = new WWW(path);
        
		// Suspends the coroutine until the request has finished.
		yield return www;
		
		if (www.error == null)
		{
			magazine.mainTexture = www.texture;
		}else{
			// The texture is cleared on failure so no earlier image stays visible.
			magazine.mainTexture = null;
			
			SWDApplication.UniDebug("www.error  " + www.error);
			SWDApplication.UniDebug("Texture null " + path);
		}
	}

	void Start () {
		if(SWDApplication.instance != null){
			SWDApplication.ReleaseUnusedMemory();
		}
		
		switch(stageType){
		case StageType.Main:
			#region EntryScene
			JsonSlot_Schedule.EntryScene(0);
			
			GameObject prefabMain = ResourceManager.Instance.GetGameObjectPrefab("StardomMain");
			
			// When the prefab loads, it replaces the scene's behaviourObject. Otherwise the
			// existing behaviourObject is simply enabled.
			if(prefabMain != null){
				if(behaviourObject != null){
					Destroy(behaviourObject);
				}
				
				GameObject newObjectMain = Instantiate(prefabMain) as GameObject;
				
				// The name is set explicitly because Instantiate appends "(Clone)".
				newObjectMain.name ="StardomMain";
				
				newObjectMain.transform.localScale = Vector3.one;
				newObjectMain.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else if(behaviourObject != null){
				behaviourObject.SetActive(true);
			}
			
			SWDApplication.instance.avatarSystem.SetAvatarCameraActive(true);
			SWDApplication.instance.avatarSystem.SetAvatarActive(true);
			
			SWDApplication.instance.soundSetting.PlayDefaultBGM();
			
			SWDApplication.instance.avatarSystem.SetAvatarPosition(0, 0.6f);
			
            // A DialogueNewRole value of 0 marks the first visit for this role. The flag is set to
            // 1 afterwards, so the intro check runs once; dialogue 1100 starts only if quest 100
            // is in the player's quest data.
            if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.DialogueNewRole) == 0){
				if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(100))
                {
                    AutoMessageSystem.isNewGame = true;
                    MastersSystem.GetADRoleData = false;
                    SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_None;
                    SWDApplication.instance.dialogueSystem.StartDialogue(1100);
                }
				SWDApplication.instance.gsScript.RoleSetInt(ENUM_RolePrefsInt.DialogueNewRole , 1);
			}
			else{
				AutoMessageSystem.isNewGame = false;
				SWDApplication.instance.dailyLodSystem.CheckCanvassing();
			}
			#endregion
			#region CloseUp
			if(Leisure_BackToLeisureMap.IsOpenCloseUp){
				SWDApplication.instance.closeUpSystem.AddCloseUpUI();
				Leisure_BackToLeisureMap.IsOpenCloseUp = false;
			}
			#endregion
			
			SWDApplication.instance.userGuideSystem.AdjustMainButtons();

            if (!SWDApplication.instance.OfflineMessagetSystem.m_Broadcast.isPlaying)
            {
                SWDApplication.instance.OfflineMessagetSystem.BroadcastPlayMarquee();
            }

			SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

            #region DialogueSystem FINISH->NEXT
            // A non-zero questIDTmp is a quest left pending. DialogueID is used while in the
            // quest; otherwise FinishedDialogueID is used, except for Custom or Scene completion
            // types. The id is reset to 0 so it runs once.
            if (SWDApplication.instance.tempDataSystem.questIDTmp != 0)
            {
                S_Quest_Tmp questData = GameDataDB.QuestDB.GetData(SWDApplication.instance.tempDataSystem.questIDTmp);
                // A missing quest row ends Start here, skipping the Main steps below and leaving
                // questIDTmp unchanged.
                if (questData == null)
                    return;
                if (questData.DialogueID > 0 && SWDApplication.instance.dialogueSystem.isInQuest)
                {
                    SWDApplication.instance.dialogueSystem.StartDialogueWithDelay(questData.DialogueID);
                }
                else if (questData.FinishedDialogueID > 0 && SWDApplication.instance.dialogueSystem.isQuestDialogue && questData.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom && questData.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_Scene)
                {
                    SWDApplication.instance.dialogueSystem.StartDialogueWithDelay(questData.FinishedDialogueID);
                }
                SWDApplication.instance.tempDataSystem.questIDTmp = 0;
            }
            #endregion
            // The remaining database load runs as a coroutine on the application object instead of
            // this component; when it is already loaded, the loading screen is closed here.
            if (!GameDataDB.LoadDialogueDone)
            {
                SWDApplication.instance.StartCoroutine(GameDataDB.LoadOtherDBFData());
            }
            else
            {
                SWDApplication.instance.CloseLoading();
            }

			#region LoadRoomBackground
			
			// A scene object named 2_Room_Custom, if found, supplies the background texture in
			// place of the inspector value.
			GameObject _RoomBackground = GameObject.Find("2_Room_Custom");
			if(_RoomBackground != null){
				RoomBackground = _RoomBackground.GetComponent<UITexture>();
			}

			if(RoomBackground != null){
				
                string fileName = SWDApplication.instance.gsScript.GetRoleIDCombinationKey("_Furniture.png");
                string fullPath = Application.persistentDataPath + "/" + fileName;
				string path3 = "file:///" + fullPath;
				StartCoroutine(LoadTexture2DFromLocal(path3, RoomBackground));
			}else
            {
                Debug.Log("not have background");
            }

            // SDK-specific calls: YSDK requests the balance, and iQiyi requests VIP info.
            if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
            {
                SWDApplication.instance.YSDKGetBalance(true, null);
            }

            if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_iqiyi)
            {
                SWDApplication.instance.tempDataSystem.callGetVipInfo();
            }

			#endregion
			
			break;
		case StageType.GoingOut:
			GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab("LeisureMap");

			GameObject newObject = Instantiate(prefab) as GameObject;
			
			newObject.transform.localScale = Vector3.one;
			newObject.transform.localPosition = new Vector3(0f, 0f, 0f);

			SWDApplication.instance.avatarSystem.SetAvatarActive(false);

            SWDApplication.instance.soundSetting.PlayDefaultBGM();

            // The arena camera is initialised with behaviourObject and then left disabled.
            SWDApplication.instance.battleSystem.InitialArenaCamera(behaviourObject);
            SWDApplication.instance.battleSystem.EnableArenaCameraGroup(false);
			break;
		case StageType.Login:
            SWDApplication.instance.InitialLoadingImage();
            SWDApplication.instance.CloseLoading();
            SWDApplication.instance.soundSetting.SetSoundAndPlay("5_Main", true);
            break;
		// CloseSystem tears down connections and resets every load flag, so the next start runs
		// the full initialisation again.
		case StageType.CloseSystem:
			SWDApplication.ClearUnusedSprite();
			SWDApplication.ReleaseUnusedMemory();
			SWDApplication.instance.DisconnectAllServer();
			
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
            // Star_Logo is loaded after a 2 s wait.
            StartCoroutine(DelayCloseSystem());

            break;
        case StageType.Empty:
			SWDApplication.ClearUnusedSprite();
			SWDApplication.ReleaseUnusedMemory();
			// The Empty stage waits 2 s before Update begins polling GameDataDB.InitialDone.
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
		// Once data initialisation is done, the level named in loadedLevelName is reloaded;
		// clearing activeUpdate makes this happen only once.
		if(activeUpdate && stageType == StageType.Empty){
			if(GameDataDB.InitialDone){
				Application.LoadLevel(SWDApplication.instance.loadedLevelName);
				activeUpdate = false;
			}
		}
		
		if(stageType == StageType.Login)
        {
            // Starts the resource update once asset bundles are initialised and the download is
            // not done; setting resourceUpdate makes it a one-off.
            if (!resourceUpdate && 
                C_AssetBundleMgr.InitialResourceDone && !SWDApplication.instance.patchSystem.isDownloadResourceDone)
            {
                StartUpdateResource();
                resourceUpdate = true;
            }

            // Only for Simplified Chinese, after the download finishes: opens the announcement,
            // starts SDK login and then marks the step done so it is not repeated.
            if (!resourceUpdateDone && SWDApplication.instance.language == LanguageType.SimplifiedChinese && SWDApplication.instance.patchSystem.isDownloadResourceDone)
            {
                Debug.Log("OpenAnnounceUI");
                SWDApplication.instance.OpenAnnouncementUI();
                SWDApplication.instance.CloseLoading();
                SWDApplication.instance.tempDataSystem.initialSDK();

                if (SWDApplication.instance.SDKLogin)
                {
                    if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
                    {
                        if (YSDKLoginButton.instance != null)
                        {
                            YSDKLoginButton.instance.OpenYSDKLoginButtons();
                        }
                    }
                    else
                    {
                        SWDApplication.instance.tempDataSystem.callFBLogin();
                    }
                    SWDApplication.UniWarningDebug("callFBLogin");
                }
				resourceUpdateDone = true;
			}
		}
	}
	
	
	void StartUpdateResource(){
		// Resource update applies only when asset bundles are read from the network.
		if(SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_NET)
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
	/// English opens the announcement directly. Simplified Chinese opens it directly for local
	/// bundles, opens it with SDK login when the network download is done, and otherwise hands over
	/// to Update. Other languages do nothing.
	/// </summary>
	public void OpenAnnounceUI()
	{
		if(SWDApplication.instance.language == LanguageType.English)
        {
			SWDApplication.instance.OpenAnnouncementUI();
			SWDApplication.instance.CloseLoading();
			SWDApplication.instance.tempDataSystem.initialSDK();
		}else if(SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
			if(SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_LOCAL){
                SWDApplication.instance.OpenAnnouncementUI();
				SWDApplication.instance.CloseLoading();
				SWDApplication.instance.tempDataSystem.initialSDK();
			}else if(SWDApplication.instance.patchSystem.isDownloadResourceDone){
				if(SWDApplication.instance.language == LanguageType.SimplifiedChinese){
					SWDApplication.instance.OpenAnnouncementUI();
					SWDApplication.instance.CloseLoading();
					SWDApplication.instance.tempDataSystem.initialSDK();
					
					if(SWDApplication.instance.SDKLogin){
                        if (SWDApplication.instance.sdkType == ENUM_SDKType.ENUM_SDKType_ysdk)
                        {
                            if (YSDKLoginButton.instance != null)
                            {
                                YSDKLoginButton.instance.OpenYSDKLoginButtons();
                            }
                        }else
                        {
                            SWDApplication.instance.tempDataSystem.callFBLogin();
                        }
						
						SWDApplication.UniWarningDebug("callFBLogin");
					}
				}
			}else{
				// Clearing both flags lets Update start the download and open the announcement
				// later.
				resourceUpdate = false;
				resourceUpdateDone = false;
			}
		}
	}
	
	public void OpenResourceLoader()
	{
		// For network bundles, nothing happens until the asset bundle manager has initialised.
		if(SWDApplication.instance.readAssetBundleType == ENUM_LOAD_ASSETBUNDLE.ENUM_FROM_NET){
			if(!C_AssetBundleMgr.InitialResourceDone){
				return;
			}
		}
		
        // The update UI opens only after the user pref AcceptStardomMobileAuthorize equals 1;
        // otherwise a confirm window shows system sentence 1019.
        if(SWDApplication.instance.gsScript.LoadUserPrefInt("AcceptStardomMobileAuthorize") == 1){
            behaviourObject.SetActive(true);
            
            Login_ResourceUpdate ResourceUpdate = behaviourObject.GetComponent<Login_ResourceUpdate>();
            if(ResourceUpdate != null)
            {
                ResourceUpdate.OpenUpdate();
            }
        }else{
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1019));
		}
    }
	
	void OnDestroy(){
	}
}
