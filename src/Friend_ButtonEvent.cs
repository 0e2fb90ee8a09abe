/*
 * Handles one button in the friend window according to its configured eventType. A click runs
 * ExecuteFriendEvent, which opens or closes the window, or runs a social or sharing action,
 * skipping those while JsonSlot_Social reports a packet in flight. Reject and delete go through
 * the registered Friend_SetupFriendList confirmation dialog when one exists. In DetectFriendCount
 * mode there is no click action; OnEnable and Update instead keep a badge showing the
 * pending-application count. Start must find the chat room objects before a ChatFriend click can
 * open a whisper chat.
 */
using UnityEngine;

public class Friend_ButtonEvent : MonoBehaviour
{
    /// <summary>
    /// Selects which action a button instance performs. None, DetectFriendCount and QQShare reach
    /// no case in the click switch, so clicking them does nothing.
    /// </summary>
    public enum EventType
    {
        None,

        VisitFriend,
        SearchFriend,
        ApplyFriend,
        RejectFriend,
        DeleteFriend,
        OpenFriendUI, //相關系統入口
        
        DetectFriendCount,
        GetViews,//去拜訪我方按鈕事件
        CloseFriendUI,

        WeiboShare,
        WeiXinShare,
        QQShare,
        ChatFriend,
    }
    //-------------------------------------------------------------------------
    public EventType eventType = EventType.None;
    /// <summary>
    /// Target role id used by the visit, apply, reject, delete, reward and chat actions; list rows
    /// fill it in through Friend_SetFriendFace.SetFriendButtons.
    /// </summary>
    public int friendID = 0;
    //狀態提示訊息-----------------------------------------
    public GameObject objSlot;
    //--------------------------------------------------------------------------

    //計算通知數量--------------------------------------------------------------

    private int currentFriendCount = 0;
    /// <summary>
    /// Cached in OnEnable only when the badge is shown with a positive count; Update writes to it
    /// afterwards.
    /// </summary>
    private UILabel countLabel = null;

    //---------------------------------------------------------------------------
    //好友介面按下按鈕時，為了控制介面需要綁定參考
    private GameObject stardomMain;
    /// <summary>
    /// Resolved in Start by path under the StardomMain object; the ChatFriend action relies on
    /// ChatRoom and m_chatMenu being found there.
    /// </summary>
    private Transform ChatRoom;
    private UI_ChatRoom m_chatRoom;
    private Transform ChatMenu;
    private UI_ChatMenu m_chatMenu;

    /// <summary>
    /// Destroyed after a chat is opened, so the friend window closes when switching to the whisper
    /// view.
    /// </summary>
    [SerializeField]
    private GameObject friendUI;

    
    //訊息資料
    UI_ChatRoom.ChatDataMapping m_msgData;

    //---------------------------------------------------------------------------
    private void Start()
    {
        //文字聊天系統
        stardomMain = GameObject.Find("StardomMain");
        // Both paths must exist under StardomMain, since the GetComponent calls below dereference
        // the found transforms.
        ChatRoom = stardomMain.transform.FindChild("MainCamera/MainUIPanel/ChatRoom");
        ChatMenu = stardomMain.transform.FindChild("MainCamera/MainUIPanel/ChatRoom/ChatMenu");

        m_chatRoom = ChatRoom.GetComponent<UI_ChatRoom>();
        m_chatMenu = ChatMenu.GetComponent<UI_ChatMenu>();

    }
    //---------------------------------------------------------------------------
    void OnEnable()
    {
        if (eventType == EventType.DetectFriendCount)
        {
            // The pending-application count is capped at GetRole_ApplyCount, the same cap the
            // apply list uses for its rows; e.g. 8 applications with a cap of 5 show 5.
            int count = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
            if (count > SWDApplication.instance.roleSystem.GetRole_ApplyCount())
                count = SWDApplication.instance.roleSystem.GetRole_ApplyCount();
            //--------
            currentFriendCount = count;
            //--------
            if (currentFriendCount > 0)
            {
                //--------
                objSlot.SetActive(true);
                //--------
                countLabel = objSlot.GetComponent<UILabel>();
                if (countLabel != null)
                {
                    countLabel.text = currentFriendCount.ToString();
                }
            }
            else
            {
                objSlot.SetActive(false);
            }
        }
    }
    //---------------------------------------------------------------------------
    private void Update()
    {
        if (eventType == EventType.DetectFriendCount)
        {
            // Polling runs only while the badge is visible, so a count that rises from zero is
            // only picked up on the next OnEnable.
            if (objSlot.activeSelf)
            {
                int count = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
                if (count > SWDApplication.instance.roleSystem.GetRole_ApplyCount())
                    count = SWDApplication.instance.roleSystem.GetRole_ApplyCount();
               
                // The label is written only when the clamped count changes, and the badge hides
                // once the count reaches zero.
                if (count != currentFriendCount)
                {
                    currentFriendCount = count;
                    countLabel.text = currentFriendCount.ToString();
                    if (currentFriendCount == 0)
                    {
                        objSlot.SetActive(false);
                    }
                }
            }
        }
    }
    //---------------------------------------------------------------------------
    private void OnClick()
    {
        ExecuteFriendEvent();
    }

    private void ExecuteFriendEvent()		//執行事件---------------------------
    {
        // Opening and closing the window are handled before the in-flight packet check, so they
        // still work while a social request is pending.
        if(eventType == EventType.OpenFriendUI)
        {
            AddFriendUI();
            return;
        }
        if (eventType == EventType.CloseFriendUI)
        {
            CloseFriendUI();
            return;
        }
        //好友系統通訊中時不處理
        if (JsonSlot_Social.IsActiveSocialPacket)
            return;

        switch (eventType)
        {
            case EventType.None:
                break;
            case EventType.VisitFriend:

                //去拜訪我方_玩家(按鈕事件)-------
                JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Friend, friendID, 0);
                break;
            case EventType.SearchFriend:
                // For search, objSlot must carry the UIInput that holds the typed id.
                UIInput inputbox = objSlot.GetComponent<UIInput>();
                int id = 0;
                // Only the digits of the input are parsed. Ids above int.MaxValue fall back to id
                // 0 instead of wrapping. Nothing is sent when no digits remain.
                long parseid;
                if (!long.TryParse(SWDApplication.GetDecimalString(inputbox.value), out parseid))
                    break;
                if (parseid <= int.MaxValue)
                {
                    id = (int)parseid;
                }
                // The identity index is looked up from the parsed id and sent along with it in the
                // search request.
                int idindex = SWDApplication.instance.roleSystem.GetGameDbIdentity(id);
                //新增索引檢查
                JsonSlot_Social.SearchRoleID(id, idindex);
                break;
            case EventType.ApplyFriend:
                JsonSlot_Social.ExamineSocial(friendID, ENUM_ExamineSocialType.ENUM_ExamineSocialType_Yes);
                break;
            case EventType.RejectFriend:
                // With an apply list registered through its Awake, the rejection goes through that
                // list's confirmation dialog; otherwise it is sent at once.
                if (Friend_SetupFriendList.instanceApplyFriend != null)
                {
                    Friend_SetupFriendList.instanceApplyFriend.OpenVisitMessage(Friend_SetupFriendList.EExecuteMessageType.RejectFriend, friendID);
                }
                else
                {
                    JsonSlot_Social.ExamineSocial(friendID, ENUM_ExamineSocialType.ENUM_ExamineSocialType_No);
                }
                break;
            case EventType.DeleteFriend:
                // Same pattern for delete, using the friend-list instance; Unity's bool conversion
                // also treats a destroyed list as absent.
                if (Friend_SetupFriendList.instanceFriendList)
                {
                    Friend_SetupFriendList.instanceFriendList.OpenVisitMessage(Friend_SetupFriendList.EExecuteMessageType.DeleteFriend, friendID);
                }
                else
                {
                    JsonSlot_Social.DeleteSocial(friendID);
                }
                break;
            //訪問好友獎勵系統
            case EventType.GetViews:
                JsonSlot_Social.ComeToVisitReward(friendID);
                break;
            case EventType.WeiboShare:
                SWDApplication.instance.tempDataSystem.WeiboShare();
                break;
            case EventType.WeiXinShare:
                // Passes system sentence 34021 as the share text.
                SWDApplication.instance.tempDataSystem.CallWeiXinShare(SentenceManager.GetSystemSentence(34021));
                break;
            case EventType.ChatFriend:
                //更新好友訊息
                S_SocialData socialData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData[friendID];
                // When the friend's data is present, the chat room is shown and the chat menu gets
                // this friend's id and name before SetWhisperTarget runs. The friend window is
                // then destroyed.
                if (socialData != null)
                {
                    //開啟聊天室
                    ChatRoom.gameObject.SetActive(true);
                    m_chatMenu.targetId = friendID;
                    m_chatMenu.targetName = socialData.strRoleName;
                    //切換至私人訊息
                    m_chatMenu.SetWhisperTarget();

                    Destroy(friendUI);
                }
                break;
            default:
                break;
        }
    }
    //---------------------------------------------------------------------------
    public void AddFriendUI()
    {
        string strFriendUI = "FriendUI";
        // Function switch 25 selects the alternate prefab name. The instance is renamed to that
        // same name below, so this Find check stops a second copy from opening.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_25) != 0)
            strFriendUI = "FriendUI_S";
        //------------------
        if (GameObject.Find(strFriendUI) != null)
            return;
        //------------------
        GameObject pressa = ResourceManager.Instance.GetGameObjectPrefab(strFriendUI);
        if (pressa == null)
        {
            return;
        }
        //------------------       
        GameObject obj = Instantiate(pressa) as GameObject;
        obj.name = strFriendUI;
        // The window is placed under the same parent as objSlot.
        obj.transform.parent = objSlot.transform.parent;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
		//------------------
		{
			// When the window opens, the application count is clamped with the same cap as the
			// badge and stored under AchieveSystem.friendPrefKey.
			int curFriendCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
			if( curFriendCount > SWDApplication.instance.roleSystem.GetRole_ApplyCount() )
				curFriendCount = SWDApplication.instance.roleSystem.GetRole_ApplyCount();
			SWDApplication.instance.gsScript.SaveUserPrefInt(AchieveSystem.friendPrefKey, curFriendCount);
		}
		//------------------
        SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
        SWDApplication.UniWarningDebug("Add FriendUI success");

    }
    //---------------------------------------------------------------------------

    public void CloseFriendUI()
    {
        if (objSlot != null)
        {
            // Here objSlot is the object removed on close; the main buttons are then restored
            // through Switch_1(true).
            DestroyObject(objSlot);
        }
        UI_MainButtonControl.instance.Switch_1(true);
    }
    /// <summary>
    /// Sends a mask click through the same OnClick dispatch, so it performs whatever eventType this
    /// component is set to.
    /// </summary>
    public void OnClickMaskReturn()
    {
        OnClick();
    }
}
