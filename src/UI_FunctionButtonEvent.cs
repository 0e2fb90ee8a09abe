/*
 * Handles clicks on function buttons: OnClick switches on the serialized buttonFunction to show
 * targetObject, instantiate a named prefab, or call systems on the SWDApplication singleton, and
 * many cases hide the avatar first. When a case reaches the end of the switch, every non-null
 * entry in buttons is deactivated. The Fans and Backpack cases return early when their quest check
 * fails, so they skip that step. Start swaps the sprite on StarAgency buttons. Update finishes a
 * screen capture that OnClick starts, by polling the capture tool until it is done.
 */
using UnityEngine;

public class UI_FunctionButtonEvent : MonoBehaviour {
    public enum ButtonFunction
    {
        None = 0,
        ArtsState = 1,
        Wardrobe = 2,
        Work = 3,
        Notice = 4,
        HomeWork = 5,
        GoingOut = 6,
        SysSet = 7,
        Contact = 8,
        CustomRole = 9,
        Salon = 10,
        CaptureScreen = 11,
        Quest = 12,
        Incident = 13,
        Fans = 14,
        Backpack = 15,
        Announcement = 16,
        CGMemories = 17,
        LoveDateSetting = 18,
        VipInfo = 19,
        OpenPrivacyPolicy = 20,
        StarAgency = 21,
        SDKService = 22,
        FreeAP = 23,
        OpenExpansionUI = 24,
        RoomDesign = 25,
        SDKLogout = 26,
        Leaderboard = 27,
		Friend = 28,
        Award = 29,
        Achieve = 30,
		Magazine = 31,
        RoomSet = 32,
        RoomSetClose = 33,
        Roomset_001 = 34,
        NPG = 35,
    }
    /// <summary>
    /// Selects the branch taken by Start, Update and OnClick.
    /// </summary>
    public ButtonFunction buttonFunction;
    /// <summary>
    /// Its role depends on the function: it is shown by several cases, gets the screenshot for
    /// CaptureScreen, is passed to the wardrobe system for Wardrobe and Backpack, is stored as the
    /// room set for RoomSetClose, and only gates prefab creation for RoomDesign.
    /// </summary>
    public GameObject targetObject;
    public GameObject OtherObject;
    /// <summary>
    /// Deactivated at the end of a completed click. Wardrobe also passes buttons[2], so that case
    /// needs at least three entries.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// RoomSet deactivates entries 0 and 1, so it needs at least two.
    /// </summary>
    public GameObject[] ObjectArray;

    /// <summary>
    /// Set by a CaptureScreen click and cleared by Update once the capture tool stops capturing, so
    /// each click applies at most one screenshot.
    /// </summary>
    private bool activeUpdate = false; 

    void Start()
    {
        // Only StarAgency buttons are changed. If the "Lobby2" atlas loads and targetObject has a
        // UISprite, it shows "Button_StarAgency" from that atlas; otherwise the sprite from the
        // scene stays.
        if (buttonFunction == ButtonFunction.StarAgency)
        {
            UIAtlas tempUIAtlas = ResourceManager.Instance.GetUI("Lobby2");
            if (tempUIAtlas != null)
            {
                UISprite mySprite = targetObject.GetComponent<UISprite>();
                if (mySprite != null)
                {
                    mySprite.atlas = tempUIAtlas;
                    mySprite.spriteName = "Button_StarAgency";
                }
            }
        }
    }

    void Update()
    {
        // Waits until the capture requested in OnClick finishes. The flag is cleared even when
        // GetScreenShot returns null, so a failed capture is not retried until the next click.
        if (buttonFunction == ButtonFunction.CaptureScreen && activeUpdate == true && SWDApplication.instance.captureTool.isCapture == false)
        {
            Texture2D t = SWDApplication.instance.captureTool.GetScreenShot();
            if (t != null)
            {
                // The plane is scaled to the capture tool's size before its main texture is
                // replaced and it is shown.
                targetObject.transform.localScale = SWDApplication.instance.captureTool.GetPlaneScale();
                targetObject.renderer.material.SetTexture("_MainTex", t);
                targetObject.SetActive(true);
            }
            activeUpdate = false;
        }
    }
    public void OnClick()
    {
        switch (buttonFunction)
        {
            case ButtonFunction.None:
                break;

            case ButtonFunction.ArtsState:
                // Each click instantiates a new ArtsStatusUI copy from the prefab; a missing
                // prefab only logs.
                GameObject thisObject = ResourceManager.Instance.GetGameObjectPrefab("ArtsStatusUI");
                if (thisObject != null)
                {
                    Instantiate(thisObject);
                }
                else
                {
                    Debug.Log("Close");
                }
                break;

            case ButtonFunction.Wardrobe:
                if (targetObject != null)
                {
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    SWDApplication.instance.wardrobeSystem.AddWardrobeUI(targetObject, buttons[2]);
                }
                break;

            case ButtonFunction.Work:
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                string tempStr = string.Empty;
                // A value of 0 for function switch 30 picks "WorkUI", and any other value picks
                // "WorkUI_Adv". The same string is used as the prefab key and as the scene object
                // name.
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_30) == 0)
                {
                    tempStr = "WorkUI";
                }
                else
                {
                    tempStr = "WorkUI_Adv";
                }
                // An existing object with that name is reused. A new instance is renamed to drop
                // Unity's "(Clone)" suffix, so the next Find call locates it instead of creating
                // another.
                GameObject WorkUIObj = GameObject.Find(tempStr);
                if (WorkUIObj == null)
                {
                    GameObject WorkUIPrefab = ResourceManager.Instance.GetGameObjectPrefab(tempStr);
                    if (WorkUIPrefab != null)
                    {
                        WorkUIObj = Instantiate(WorkUIPrefab) as GameObject;
                    }
                    WorkUIObj.name = tempStr;
                }
                // Passing true includes inactive children. Only the first UI_ConditionEnableObject
                // found is activated.
                UI_ConditionEnableObject[] workObjs = WorkUIObj.GetComponentsInChildren<UI_ConditionEnableObject>(true);
                if (workObjs.Length > 0)
                    workObjs[0].gameObject.SetActive(true);
                break;

            case ButtonFunction.Notice:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;

            case ButtonFunction.HomeWork:
                break;

            case ButtonFunction.GoingOut:
                // The leisure map loads if wear slot 13 is non-zero, or if slot 10 is non-zero
                // together with slot 11 or slot 12. For example, slots 10 and 12 set with 11 and
                // 13 at zero still loads it. Otherwise system sentence 1024 is shown in a confirm
                // window.
                if (SWDApplication.instance.avatarSystem.defaultWearData[13] != 0)
                {
                    SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
                }
                else if (SWDApplication.instance.avatarSystem.defaultWearData[10] != 0
                    && SWDApplication.instance.avatarSystem.defaultWearData[11] != 0)
                {
                    SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
                }
                else if (SWDApplication.instance.avatarSystem.defaultWearData[10] != 0
                    && SWDApplication.instance.avatarSystem.defaultWearData[12] != 0)
                {
                    SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
                }
                else
                {
                    SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1024));
                }
                break;

            case ButtonFunction.SysSet:
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                {
                    if (targetObject != null)
                    {
                        targetObject.SetActive(true);
                    }
                }
                break;
            case ButtonFunction.Contact:
                break;

            case ButtonFunction.CustomRole:
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                // The main server connection is dropped and then reopened before the pending role
                // name is cleared, so the creation form starts with an empty name.
                SWDApplication.instance.DisconnectMainServer();
                SWDApplication.instance.ConnectMainServer();
                SWDApplication.instance.tempDataSystem.createRole_Name = string.Empty;
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;

            case ButtonFunction.Salon:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;

            case ButtonFunction.CaptureScreen:
                // Requests a full-screen capture; Update applies the result once the capture tool
                // reports it is done.
                SWDApplication.instance.captureTool.CaptureScreenShot(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
                activeUpdate = true;
                break;

            case ButtonFunction.Quest:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                break;

            case ButtonFunction.Incident:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;

            case ButtonFunction.Fans:
                // If quest check 6 fails, the method returns before the button-hiding loop, so the
                // buttons stay visible.
                if (SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_6, 0) == false)
                {
                    return;
                }
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;
            case ButtonFunction.Backpack:
                if (targetObject != null)
                {
                    // The quest 9 gate is checked only when targetObject is set. With a null
                    // target the case does nothing and falls through to hiding the buttons.
                    if (SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_9, 0) == false)
                    {
                        return;
                    }
                    SWDApplication.instance.wardrobeSystem.AddBackpackUI(targetObject);
                }
                break;
            case ButtonFunction.Announcement:
                break;

            case ButtonFunction.CGMemories:
                SWDApplication.instance.cgmemoriesSystem.OpenCGMemoriesUI();
                break;

            case ButtonFunction.LoveDateSetting:
                JsonSlot_Date.Enter(0);
                break;

            case ButtonFunction.VipInfo:
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                SWDApplication.instance.roleInforSystem.OpenSystem();
                break;
            case ButtonFunction.OpenPrivacyPolicy:

                // The system settings UI closes before the privacy policy opens through the
                // ConnectingDisplay on connectDisplay.
                SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
                SWDApplication.instance.connectDisplay.GetComponent<ConnectingDisplay>().OpenPrivacyPolicy();

                break;

            case ButtonFunction.StarAgency:
                SWDApplication.instance.starAgencySystem.AddCompanyUI();
                break;

            case ButtonFunction.SDKService:
                SWDApplication.instance.tempDataSystem.callService();
                break;

            case ButtonFunction.FreeAP:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                break;

            case ButtonFunction.OpenExpansionUI:
                if (targetObject != null)
                {
                    targetObject.SetActive(true);
                }
                break;

            case ButtonFunction.RoomDesign:
                // A new design instance is built only when targetObject is set. It is reset to the
                // origin and unit scale, kept inactive, and registered as the only entry of its
                // own RoomManager's design list. That manager then becomes the room system's
                // current one. Furniture data is requested in every case.
                if (targetObject != null)
                {
                    GameObject RoomDesignPrefab = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");
                    if (RoomDesignPrefab != null)
                    {
                        GameObject newRoomDesign = Instantiate(RoomDesignPrefab) as GameObject;
                        RoomManager roomManager = newRoomDesign.GetComponent<RoomManager>();
                        newRoomDesign.transform.localPosition = new Vector3(0f, 0f, 0f);
                        newRoomDesign.transform.localScale = Vector3.one;
                        newRoomDesign.SetActive(false);

                        roomManager.mainRoomDesignClone.Clear();
                        roomManager.mainRoomDesignClone.Add(newRoomDesign);
                        SWDApplication.instance.roomSystem.m_RoomManager = roomManager;
                        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    }
                    else { Debug.Log("Close"); }
                }
                JsonSlot_Furniture.GetFurnitureData();
                break;

            case ButtonFunction.RoomSet:
                // A MainRoomSet instance replaces the design view. The design object is found by
                // the name Unity gives an instance of the MainRoomDesign prefab, and the
                // RoomDesign case does not rename it.
                GameObject RoomSetPrefab = ResourceManager.Instance.GetGameObjectPrefab("MainRoomSet");
                GameObject newRoomSet = Instantiate(RoomSetPrefab) as GameObject;
                GameObject RoomDesign = GameObject.Find("MainRoomDesign(Clone)");
                newRoomSet.transform.localPosition = new Vector3(0f, 0f, 0f);
                newRoomSet.transform.localScale = Vector3.one;
                RoomManager setManager = newRoomSet.GetComponent<RoomManager>();
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                ObjectArray[0].gameObject.SetActive(false);
                ObjectArray[1].gameObject.SetActive(false);
                // A delay of 0 destroys the design object at the end of this frame.
                Destroy(RoomDesign, 0);
                Debug.Log("RoomSet");
                break;

            case ButtonFunction.RoomSetClose:
                // Builds a fresh inactive design instance and records targetObject as the room
                // set. It then becomes the current manager and sends the temporary furniture list
                // to ChangeFurniture, but only when the prefab loads. GetFurnitureData runs in
                // every case.
                GameObject RoomDsignPrefab = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");
                if (RoomDsignPrefab != null)
                {
                    GameObject newRoomDesign = Instantiate(RoomDsignPrefab) as GameObject;
                    RoomManager roomManager = newRoomDesign.GetComponent<RoomManager>();
                    newRoomDesign.transform.localPosition = new Vector3(0f, 0f, 0f);
                    newRoomDesign.transform.localScale = Vector3.one;
                    newRoomDesign.SetActive(false);

                    roomManager.mainRoomSetClone.Clear();
                    roomManager.mainRoomDesignClone.Clear();
                    roomManager.mainRoomSetClone.Add(targetObject);
                    roomManager.mainRoomDesignClone.Add(newRoomDesign);
                    SWDApplication.instance.roomSystem.m_RoomManager = roomManager;
                    SWDApplication.instance.avatarSystem.SetAvatarActive(false);
                    JsonSlot_Furniture.ChangeFurniture(SWDApplication.instance.roomSystem.m_TmpFurnitureDataList.ToArray());
                }
                JsonSlot_Furniture.GetFurnitureData();
                break;

            case ButtonFunction.SDKLogout:
                // ZALRANEX and unknown SDK types log out and leave for the close scene; iqiyi and meizu
                // only log out; quicksdk uses its own logout; None does nothing.
                switch (SWDApplication.instance.sdkType)
                {
                    case ENUM_SDKType.ENUM_SDKType_None:
                        break;
                    case ENUM_SDKType.ENUM_SDKType_ZALRANEX:
                        SWDApplication.instance.tempDataSystem.callDoLogout();
                        Application.LoadLevel("Star_CloseSystem");
                        break;
                    case ENUM_SDKType.ENUM_SDKType_iqiyi:
                    case ENUM_SDKType.ENUM_SDKType_meizu:
                        SWDApplication.instance.tempDataSystem.callDoLogout();
                        break;
                    case ENUM_SDKType.ENUM_SDKType_quicksdk:
                        quicksdk.QuickSDK.getInstance().logout();
                        break;
                    default:
                        SWDApplication.instance.tempDataSystem.callDoLogout();
                        Application.LoadLevel("Star_CloseSystem");
                        break;
                }
                break;
			case ButtonFunction.NPG:
				if (targetObject != null)
				{
                    targetObject.SetActive(true);
				}
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
				break;
        }

        // Every completed case hides the listed buttons, and null entries are skipped.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i] != null)
            {
                buttons[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs the full OnClick dispatch, including hiding the buttons, for callers outside the click
    /// event.
    /// </summary>
    public void ActiveOnClick()
    {
        OnClick();
    }
}
