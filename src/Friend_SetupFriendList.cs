/*
 * Builds the scrolling rows for one list, chosen by type. The friend list is sorted newest first
 * and shows login ages and visit reward markers; the application list mixes friend requests and
 * visit notices up to the role's apply cap. Awake registers the friend and apply lists in static
 * properties, so Friend_ButtonEvent can route reject and delete through this class's confirmation
 * dialog. OpenVisitMessage stores the action and id, and OnClickVisit_Yes sends it. Rows are
 * rebuilt in Start, in OnEnable when the relevant count has changed, and in Update when
 * JsonSlot_Social raises its refresh flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Friend_SetupFriendList : MonoBehaviour
{
    /// <summary>
    /// The action held between OpenVisitMessage and OnClickVisit_Yes.
    /// </summary>
    public enum EExecuteMessageType
    {
        VisitFriend,
        RejectFriend,
        DeleteFriend,
    }
    /// <summary>
    /// None and FriendAdd build no rows in SetupList.
    /// </summary>
    public enum ListType
    {
        None,

        Friend,
        FriendApply,
        FriendAdd,
    }
    //清單型態設定
    public ListType type = ListType.None;
    //---------------------------------------------------------------------------
    public static Friend_SetupFriendList instanceApplyFriend { get; private set; }
    public static Friend_SetupFriendList instanceFriendList { get; private set; }
    //---------------------------------------------------------------------------
    void Awake()
    {
        // Each Awake reassigns the property, so it points at the most recently awakened instance
        // of each type. Friend_ButtonEvent checks it with Unity's null rule, which treats a
        // destroyed list as absent.
        if (type == ListType.FriendApply)
            instanceApplyFriend = this;
        //------------------------
        if (type == ListType.Friend)
             instanceFriendList = this;
    }
    //---------------------------------------------------------------------------
    // Use this for initialization
    void Start()
    {
        SetupList();
    }

    void OnEnable()
    {
        // Reopening the list scrolls it back to the top.
        if (scrollBar != null)
        {
            scrollBar.value = 0f;
        }
        //-------------------------
        if (type == ListType.Friend)
        {
            // refreshCount holds the server count at the last rebuild, and the list is rebuilt
            // only when the count differs, e.g. 4 recorded and 5 now. It starts at 0, so an empty
            // list is left to the build in Start.
            if (refreshCount != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFriendCount)
            {
                refreshCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iFriendCount;
                SetupList();
            }
        }
        else if (type == ListType.FriendApply)
        {
            if (refreshCount != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iApplyCount)
            {
                refreshCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iApplyCount;
                SetupList();
            }
        }
    }

    void Update()
    {
        // The flag is global; clearing it after the rebuild means one raise causes one rebuild.
        if( JsonSlot_Social.IsRefreshSocialUI == true )
        {
            SetupList();
            JsonSlot_Social.IsRefreshSocialUI = false;
        }
    }

    /// <summary>
    /// Template row: it is cloned for friend and request rows, and its parent and local position
    /// anchor every clone.
    /// </summary>
    public GameObject listItem;
    [SerializeField]
    private GameObject m_ListItemViewsPrefab;
    /// <summary>
    /// Only y is used, as the step between rows.
    /// </summary>
    public Vector2 itemOffset;

    /// <summary>
    /// Rows built by the last SetupList; they are destroyed at the start of the next call and
    /// walked by ResetRewardSchematic.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();
    public UIScrollBar scrollBar;

    private int refreshCount = 0;
    //---------------------------------------------------------------------------

    private void SetupList()
    {
        //------------- 清除物件---------------
        for (int i = 0; i < itemList.Count; i++)
        {
            // Old rows are destroyed before the list is cleared, so a rebuild never stacks
            // duplicates.
            DestroyObject(itemList[i]);
        }
        //------------- 清除清單---------------
        itemList.Clear();
        //---------------------------------------------------------------------------
        switch (type)
        {
            case ListType.None:
                break;
            //-------------------------------------------------------
            case ListType.Friend:
                Dictionary<int, S_SocialData> friendData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sFriendData;
                int count1 = 0;
                //--------------------------
                List<S_SocialData> sortedFriendData = new List<S_SocialData>();
                // Values are copied into a list so they can be sorted by iTimestamp in descending
                // order, newest first.
                foreach (S_SocialData socialData in friendData.Values)
                {
                    sortedFriendData.Add(socialData);
                }
                //--------------------------
                sortedFriendData.Sort((S_SocialData x, S_SocialData y) => { return y.iTimestamp.CompareTo(x.iTimestamp); });
                //--------------------------                
                int curYearDay = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastLoginYearDay;
                //--------------------------
                foreach (S_SocialData value in sortedFriendData)
                {
                    // Each friend becomes a clone of listItem placed count1 steps from the
                    // template; e.g. template y 100 and itemOffset.y -80 place rows at 100, 20 and
                    // -60.
                    GameObject obj = Instantiate(listItem) as GameObject;

                    if (obj != null)
                    {
                        obj.transform.parent = listItem.transform.parent;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        obj.transform.localPosition = new Vector3(listItem.transform.localPosition.x, count1 * itemOffset.y + listItem.transform.localPosition.y, listItem.transform.localPosition.z);

                        Friend_SetFriendFace faceAndSwitch = obj.GetComponent<Friend_SetFriendFace>();
                        if (faceAndSwitch != null)
                        {
                            // sSalonID order used here: 0 hair, 1 eyes, 2 mouth, 3 blush, 4 head.
                            // The apply list uses the same mapping.
                            faceAndSwitch.SetHairPartTexture(value.sSalonID[0], value.iHairColor);
                            faceAndSwitch.SetHeadPartTexture(value.sSalonID[4]);
                            faceAndSwitch.SetEyesPartTexture(value.sSalonID[1]);
                            faceAndSwitch.SetBlushPartTexture(value.sSalonID[3]);
                            faceAndSwitch.SetMouthPartTexture(value.sSalonID[2]);

                            // Friend rows use iTargetRoleID for both the buttons and iRoleID,
                            // which the reward markers look up later.
                            faceAndSwitch.SetFriendButtons(value.iTargetRoleID);
                            faceAndSwitch.iRoleID = value.iTargetRoleID;

                            string strLoginMsg = string.Empty;
                            // Days since the friend's last login select the text. A value of 0 or
                            // less picks sentence 12006, more than 365 picks 12007, and 1 to 365
                            // formats 12008 with the day count, e.g. 3.
                            int days = SWDApplication.instance.roleSystem.m_PlayerRoleData.CalLastLoginFewDaysAgo(value.iLastLoginYearDay);
                            //------------
                            if (days <= 0)
                            {
                                strLoginMsg = SentenceManager.GetSystemSentence(12006);//顯示時間今天登入過
                            }
                            else if (days > 365)
                            {
                                strLoginMsg = SentenceManager.GetSystemSentence(12007);
                            }
                            else
                            {
                                strLoginMsg = string.Format(SentenceManager.GetSystemSentence(12008), days);
                            }
                           
                            //------------
                            faceAndSwitch.SetFriendInfo(value.strRoleName, value.iLevel,strLoginMsg);
                        }

                        obj.SetActive(true);
                        itemList.Add(obj);
                        count1++;
                    }
                }
                // Markers are refreshed only after all rows exist, since ResetRewardSchematic
                // walks itemList.
                ResetRewardSchematic();
                break;
            //-------------------------------------------------------
            case ListType.FriendApply:
                // Both prefabs are required; without either one, the method returns after the old
                // rows have already been removed.
                if (listItem == null)
                {
                    SWDApplication.UniWarningDebug("ERROR:未設置好友要求預製物參照!");
                    return;
                }
                //--------------------
                if (m_ListItemViewsPrefab == null)
                {
                    SWDApplication.UniWarningDebug("ERROR:未設置領取人氣預製物參照!");
                    return;
                }
                //--------------------
                Dictionary<int, S_SocialData> friendApplyData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData;
                //-------------------------
                List<S_SocialData> sortedApplyData = new List<S_SocialData>();
                foreach (S_SocialData socialData in friendApplyData.Values)
                {
                    sortedApplyData.Add(socialData);
                }
                // Newest applications come first, so the cap below keeps the most recent entries.
                sortedApplyData.Sort((S_SocialData x, S_SocialData y) => { return y.iTimestamp.CompareTo(x.iTimestamp); });
                //-------------------------
                int count2 = 0;
                // count3 counts entries checked against the apply cap, including entries skipped
                // for an unlisted state. count2 counts only placed rows, so row positions stay
                // contiguous.
                int count3 = 0;
                //------------------------
                foreach (S_SocialData value in sortedApplyData)
                {
                    //-------------------------------------------
                    if (count3 >= SWDApplication.instance.roleSystem.GetRole_ApplyCount())
                        break;
                    count3++;
                    //-------------------------------------------
                    GameObject g = null;
                    string message = string.Empty;
                    // Requests use the template row and sentence 12022, and visit notices use the
                    // views prefab and 12021, each formatted with the sender's name. Any other
                    // state moves on to the next entry.
                    switch (value.emSocialState)
                    {
                        case ENUM_SocialState.ENUM_SocialState_Apply:
                            {
                                message = string.Format(SentenceManager.GetSystemSentence(12022), value.strRoleName);
                                g = listItem;
                            }
                            //----------------- 請求命名字號格式在這裡調整
                                break;
                        case ENUM_SocialState.ENUM_SocialState_Visit:
                            {
                                message = string.Format(SentenceManager.GetSystemSentence(12021), value.strRoleName);
                                g = m_ListItemViewsPrefab;
                            }
                            //----------------- 拜訪命名字號格式在這裡調整
                            break;
                        default:
                            continue;
                    }

                    GameObject obj = Instantiate(g) as GameObject;
                    // A prefab without the row component is destroyed and skipped without using a
                    // position slot.
                    Friend_SetFriendFace faceAndSwitch = obj.GetComponent<Friend_SetFriendFace>();
                    //-----------------
                    if (faceAndSwitch == null)
                    {
                        SWDApplication.UniWarningDebug("ERROR:預製物未設置Friend_SetFriendFace實例!");
                        Destroy(obj);
                        continue;
                    }
                    //-----------------
                    obj.transform.parent = listItem.transform.parent;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.localPosition = new Vector3(listItem.transform.localPosition.x, count2 * itemOffset.y + listItem.transform.localPosition.y, listItem.transform.localPosition.z);

                    faceAndSwitch.SetHairPartTexture(value.sSalonID[0], value.iHairColor);
                    faceAndSwitch.SetHeadPartTexture(value.sSalonID[4]);
                    faceAndSwitch.SetEyesPartTexture(value.sSalonID[1]);
                    faceAndSwitch.SetBlushPartTexture(value.sSalonID[3]);
                    faceAndSwitch.SetMouthPartTexture(value.sSalonID[2]);

                    // Application rows pass iID, not iTargetRoleID, to their buttons, and never
                    // set iRoleID.
                    faceAndSwitch.SetFriendButtons(value.iID);
                    // The formatted message replaces the name label, and the login text is left
                    // empty.
                    faceAndSwitch.SetFriendInfo(message, value.iLevel, string.Empty);

                    obj.SetActive(true);
                    itemList.Add(obj);
                    count2++;
                }
                break;
            //-------------------------------------------------------
            case ListType.FriendAdd:
                break;
        }
    }
#region 訪問好友獎勵 -----------------------
    [SerializeField]
    UILabel m_UILabVisitCount;
    ClientRolesDate m_VisitRecord;
    /// <summary>
    /// Only the friend list shows visit reward markers.
    /// </summary>
    public void ResetRewardSchematic()
    {
        if (type != ListType.Friend)
            return;
        if (itemList == null)
            return;
        // A fresh record is loaded from the VisitTopicRecord preference on each call, so the
        // markers reflect the latest saved visits.
        m_VisitRecord = new ClientRolesDate();
        //-------------------------
        m_VisitRecord.GetData(ENUM_RolePrefsString.VisitTopicRecord);
        int maxReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxVisitRewardTimes;
        // Remaining rewards are max minus used, clamped at 0; e.g. max 5 and used 7 give 0, shown
        // as 0 against 5.
        int curReward = maxReward - SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVisitRewardTimes;
        //-------------------------
        curReward = Mathf.Max(curReward, 0);
        if (m_UILabVisitCount != null)
        {
            //語彙 - 12026 : 剩餘次數/總次數
            m_UILabVisitCount.text = string.Format(SentenceManager.GetSystemSentence(12026), curReward, maxReward);
        }
        //-------------------------
        //------------------------------------------ 如果總數沒了就全關掉
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iVisitRewardTimes >= maxReward)
        {
            // When all rewards are used up, every row shows its got marker. Otherwise each row's
            // marker follows whether its role is in the visit record.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] == null)
                    continue;
                //--------------------
                Friend_SetFriendFace faceAndSwitch = itemList[i].GetComponent<Friend_SetFriendFace>();
                if (faceAndSwitch == null)
                    continue;
                //--------------------
                faceAndSwitch.SetSchematic(true);
                //--------------------
            }
        }
        else
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] == null)
                    continue;
                //--------------------
                Friend_SetFriendFace faceAndSwitch = itemList[i].GetComponent<Friend_SetFriendFace>();
                if (faceAndSwitch == null)
                    continue;
                //--------------------
                faceAndSwitch.SetSchematic(m_VisitRecord.CheckRecord(faceAndSwitch.iRoleID));
                //--------------------
            }
        }
        //-------------------------        
        for (int i = 0; i < itemList.Count; i++)
        {
            // The tip mark always follows the visit record, whether or not rewards remain.
            if (itemList[i] == null)
                continue;
            //--------------------
            Friend_SetFriendFace faceAndSwitch = itemList[i].GetComponent<Friend_SetFriendFace>();
            if (faceAndSwitch == null)
                continue;
            //--------------------
            faceAndSwitch.SetTipSwitch(m_VisitRecord.CheckRecord(faceAndSwitch.iRoleID));
            //--------------------
        }
    }
#endregion



    /// <summary>
    /// m_ID and m_MSGType hold the pending action between opening the dialog and confirming it; the
    /// type defaults to VisitFriend.
    /// </summary>
    private int m_ID;
    private EExecuteMessageType m_MSGType = EExecuteMessageType.VisitFriend;
    [SerializeField]
    GameObject m_VisitMessageGO;
    /// <summary>
    /// Does nothing when no dialog object is assigned. VisitFriend needs obj to be a boxed int,
    /// which is unboxed as the {0} value of sentence 12023; the other types ignore obj.
    /// </summary>
    public void OpenVisitMessage(EExecuteMessageType type, int iRoleID, object obj = null)
    {
        if (m_VisitMessageGO == null)
            return;
        //---------------------------
        m_MSGType = type;
        m_ID = iRoleID;
        //---------------------------
        m_VisitMessageGO.SetActive(true);
        // Only the first UILabel found under the dialog gets the text.
        UILabel label = m_VisitMessageGO.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            switch (m_MSGType)
            {
                case EExecuteMessageType.VisitFriend:
                    //語彙：12023 - "確認前往{0}家嗎？"
                    label.text = string.Format(SentenceManager.GetSystemSentence(12023), (int)obj);
                    break;
                case EExecuteMessageType.RejectFriend:
                    //語彙：12024 - 確認婉拒
                    label.text = SentenceManager.GetSystemSentence(12024);
                    break;
                case EExecuteMessageType.DeleteFriend:
                    //語彙：12025 - 確認刪除
                    label.text = SentenceManager.GetSystemSentence(12025);
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the stored action for the stored id, then hides the dialog. Cancelling only hides it,
    /// and the stored values are overwritten on the next open.
    /// </summary>
    public void OnClickVisit_Yes()
    {
        switch (m_MSGType)
        {
            case EExecuteMessageType.VisitFriend:
                //去拜訪我方_玩家(按鈕事件)-------
                JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_Friend, m_ID, 0);
                break;
            case EExecuteMessageType.RejectFriend:
                JsonSlot_Social.ExamineSocial(m_ID, ENUM_ExamineSocialType.ENUM_ExamineSocialType_No);
                break;
            case EExecuteMessageType.DeleteFriend:
                JsonSlot_Social.DeleteSocial(m_ID);
                break;
        }
        if (m_VisitMessageGO != null)
        {
            m_VisitMessageGO.SetActive(false);
        }
    }
    public void OnClickVisit_No()
    {
        if (m_VisitMessageGO != null)
        {
            m_VisitMessageGO.SetActive(false);
        }
    }



    //判斷新訊息
    public bool CheckNewMessage()
    {
        // Only the application list reports new messages, and it counts all stored applications,
        // not the capped number of rows.
        if (type == ListType.FriendApply)
        {
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count > 0)
                return true;
        }
        return false;
    }
}
