/*
 * Drives the daily login-reward activity. It works out from the player's role data which reward
 * package and part are due, keeps a filtered list of all packages, and keeps a three-entry window
 * of list indices (previous, centre, next) that the reward pages read through GetTmpData. The list
 * and the current part are filled in FindTmp, so it has to have run before the window is built.
 * GetAnnoData then calls PostGetInformation, which loads the current package that InitialTmpList,
 * IsOpenNotify and IsActivityOpen all dereference. Next and previous slide the window, IsCanChange
 * and EnableChangePageBtn bound it, and a claim result comes back through OnGerLoginRewardSuccess
 * or OnGetLoginRewardFail.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActivityLoginRewardSys : ActivityBase
{
    /// <summary>
    /// Avatar placement kept from the last InitialAvarta so the avatar can be rebuilt with the same
    /// position, scale and depth when the shown package changes.
    /// </summary>
    private Vector3 m_AvartaScale;
    private Vector3 m_AvartaPosition;
    private float m_AvartaDepth;

    //樣板的List&TmpIndex
    private List<S_ActivityLoginReward_Tmp> m_TmpList;
    /// <summary>
    /// List indices for page slots 0, 1 and 2. Entries may fall outside the list, and GetTmpData
    /// then returns null for that slot.
    /// </summary>
    private int[] m_TmpIndexAry;
    private int m_CurrPage;
    /// <summary>
    /// List index one past the current package. Forward browsing stops once the centre reaches it,
    /// so the player can look at most one package ahead.
    /// </summary>
    private int m_NextIndex;

    //當前版號
    private S_ActivityLoginReward_Tmp m_ActivityTmp;

    //當前區段
    private int m_CurrPartIndex;

    /// <summary>
    /// m_GetInfoCallback is cleared after one call, while m_RoomEntrCallback is kept and runs on
    /// every scene creation.
    /// </summary>
    private event Callback m_GetInfoCallback;
    private event Callback m_RoomEntrCallback;

    public ActivityLoginRewardSys()
    {
        activityType = ENUM_ActivityType.ENUM_ActivityType_4;
        m_TmpIndexAry = new int[3];
        // Each construction replaces the static instance that pages and boxes reach through
        // instance.
        instance = this;
    }

    public static ActivityLoginRewardSys instance
    {
        get;
        private set;
    }
    public ActivityLoginRewardUIManage uiManager
    {
        get;
        private set;
    }

    public int CurrParIndex
    {
        get
        {
            return m_CurrPartIndex;
        }
    }

    public override void CreateActivityScene()
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null);
        }



        // When the UI already exists, only the fade runs; the page buttons and the room-entry
        // callback are not touched.
        if (uiManager != null) return;
        GameObject LoginReward = ResourceManager.Instance.GetGameObjectPrefab("ActivityLoginReward");
        if (LoginReward == null)
        {
            SWDApplication.UniWarningDebug("Error:找不到每日登入送服裝系統場景預製物!");
            return;
        }
        GameObject LoginRewardObj = GameObject.Instantiate(LoginReward) as GameObject;
        ActivityLoginRewardUIManage _activityLoginRewardUIManage = LoginRewardObj.GetComponent<ActivityLoginRewardUIManage>();
        if (_activityLoginRewardUIManage != null)
        {
            _activityLoginRewardUIManage.OpenUI();
        }
        uiManager = _activityLoginRewardUIManage;

        EnableChangePageBtn();
        if (m_RoomEntrCallback != null)
        {
            m_RoomEntrCallback();
        }
    }

    protected override List<I_BaseDBF> FindTmp()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_20) == 0)
        {
            return null;
        }

        DateTime now = S_Tools.GetServerDateTime();

        List<I_BaseDBF> lstTmp = new List<I_BaseDBF>();

        // The player's current package is looked up before GetDBSize, so a missing template leaves
        // the filtered list as it was.
        S_ActivityLoginReward_Tmp tmp = GameDataDB.ActivityLoginRewardDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID);
        if (tmp == null)
        {
            return null;
        }

        m_CurrPartIndex = 0;
        // Refills m_TmpList as a side effect. The count is compared with GUIDs below, so the last
        // package is taken to be the one whose GUID equals this count.
        int record_Len = GetDBSize() ;
        int currGUID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID;
        if (record_Len == 0)
        {
            return null;
        }

        // Not claimed today, so advance to the part due now. Example with 7 rewards: part 3 gives
        // part 4; part 6 moves on to part 0 of GUID plus one, or, if the GUID is already the last,
        // sets the part to 7, past the end.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastActivityLoginRewardDay != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay)
        {
            //下一個
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityLoginRewardGUIDPart >= tmp.m_AllReward.Count - 1)
            {
                //目前包中的最後一個=> 沒內容
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID >= record_Len)
                {
                    m_CurrPartIndex = tmp.m_AllReward.Count;
                    currGUID = record_Len;
                }
                else
                {
                    m_CurrPartIndex = 0;
                    currGUID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID + 1;
                }
            }
            else
            {
                m_CurrPartIndex = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityLoginRewardGUIDPart + 1;
            }
        }
        else
        {
            // Claimed today: the part stays on the one just taken, which the page then shows as
            // Got.
            m_CurrPartIndex = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iActivityLoginRewardGUIDPart;
        }


        // Last package with the part past its end means nothing is left, so no template is
        // returned. This test uses the player's stored GUID and the reward count of the package
        // looked up first.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iNowActivityLoginRewardGUID >= record_Len && m_CurrPartIndex >= tmp.m_AllReward.Count)
        {
            return null;
        }

        tmp = null;

        // currGUID may be one past the stored GUID here; if GetData yields null, an empty list is
        // returned rather than null.
        tmp = GameDataDB.ActivityLoginRewardDB.GetData(currGUID);


        if (tmp != null)
        {
            lstTmp.Add(tmp);
        }
        return lstTmp;

    }

    /// <summary>
    /// 初始化時使用
    /// </summary>
    /// <returns></returns>
    private int GetDBSize()
    {
        // Rebuilds m_TmpList from the table's dictionary in its key order, keeping GUIDs 1 to 1000
        // only; that order is the order pages browse in.
        if (m_TmpList != null)
        {
            m_TmpList.Clear();
        }
        else
        {
            m_TmpList = new List<S_ActivityLoginReward_Tmp>();
        }

        GameDataDB.ActivityLoginRewardDB.ResetByOrder();
        int RecordSize = GameDataDB.ActivityLoginRewardDB.GetDataSize();
        SortedDictionary<string, S_ActivityLoginReward_Tmp> dic = GameDataDB.ActivityLoginRewardDB.GetDataDictionary();
        int _recordLen = 0;
        foreach (KeyValuePair<string, S_ActivityLoginReward_Tmp> pair in dic)
        {
            //過濾0
            if (pair.Value.GUID == 0 || pair.Value.GUID > 1000)
            {
                continue;
            }

            m_TmpList.Add(pair.Value);
            _recordLen++;
        }

        return _recordLen;
    }

    public override List<ActivityAnno> GetAnnoData()
    {
        List<S_ActivityLoginReward_Tmp> _acivityData = this.FindActivityTmp<S_ActivityLoginReward_Tmp>();
        if (_acivityData == null || _acivityData.Count == 0)
        {
            return null;
        }
        // Building the announcements also loads the first package as current through
        // PostGetInformation, and later methods depend on that.
        List<ActivityAnno> _listActivityAnno = new List<ActivityAnno>();
        for (int i = 0; i < _acivityData.Count; i++)
        {
            ActivityAnno data = new ActivityAnno();
            data.activityType = ENUM_ActivityType.ENUM_ActivityType_4;
            data.guid = _acivityData[i].GUID;
            data.uiAt = ResourceManager.Instance.GetUI(_acivityData[i].BulletinAtlas);
            data.sprName = _acivityData[i].BulletinPic;
            data.note = _acivityData[i].Note;
            data.beginData = 0;
            data.endData = 0;
            _listActivityAnno.Add(data);
        }

        //重連照table上的index動作
        PostGetInformation(_listActivityAnno[0].guid);

        return _listActivityAnno;
    }

    protected override DateTime ChangeTime(int date)
    {
        DateTime dt = new DateTime();

        int year = date / 10000;
        int month = (date % 10000) / 100;
        int day = (date % 10000) % 100;

        return dt;
    }


    /// <summary>
    /// 創建場景前與到到Notifyy事件前需判斷gift status。
    /// </summary>

    public override void PostGetInformation(int iGUID, Callback iCallback = null)
    {
        // A null callback keeps any pending one, so a callback from an earlier call can still fire
        // here.
        if (iCallback != null)
        {
            m_GetInfoCallback = iCallback;
        }

        m_ActivityTmp = GameDataDB.ActivityLoginRewardDB.GetData(iGUID);
        // If the GUID has no template, the pending callback still fires once, so the caller is not
        // left waiting.
        if (m_ActivityTmp == null)
        {
            SWDApplication.UniDebug("樣版資料不正確");
            if (m_GetInfoCallback != null)
            {
                m_GetInfoCallback();
                m_GetInfoCallback = null;
            }

            return;
        }

        OnGetInformation(new int[] { m_ActivityTmp.GUID });
    }

    public override void OnGetInformation(int[] iParameters)
    {
        // The parameters are not read: the badge is refreshed from the loaded package, then the
        // pending callback runs and is cleared.
        IsOpenNotify(new int[] { m_ActivityTmp.GUID });

        if (m_GetInfoCallback != null)
        {
            m_GetInfoCallback();
            m_GetInfoCallback = null;
        }

    }

    /// <summary>
    /// The entrance button is refreshed only when the index window could be built.
    /// </summary>
    public override void BeforeOpenUI(int iGUID)
    {
        if (InitialTmpList())
        {
            if (SWDApplication.instance.activitySystem.entranceButton != null)
            {
                SWDApplication.instance.activitySystem.entranceButton.OnGetInformation();
            }
        }
    }

    public override void IsOpenNotify(int[] parameters)
    {
        // The badge is on only if today's reward is unclaimed and the due part lies inside the
        // package; for example, part 7 of a 7-reward package turns it off. parameters must hold at
        // least one GUID.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastActivityLoginRewardDay != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay && m_CurrPartIndex < m_ActivityTmp.m_AllReward.Count)
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(true, activityType, parameters[0]);
        }
        else
        {
            SWDApplication.instance.activitySystem.entranceButton.EnableBoxNotify(false, activityType, parameters[0]);
        }
    }


    public override bool IsActivityOpen(int iGUID)
    {
        //是否開放
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_20) == 0)
        {
            return false;
        }

        // Same test as IsOpenNotify, so the activity counts as open only while a claim is due
        // today.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastActivityLoginRewardDay != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay && m_CurrPartIndex < m_ActivityTmp.m_AllReward.Count)
        {
            return true;
        }

        return false;
    }

    public override void RoomBtnEntrance(int iGUID, Callback iCallback)
    {
        if (iCallback != null)
        {
            // Only a non-null callback replaces the stored one; it runs after the scene is
            // created.
            m_RoomEntrCallback = iCallback;
        }


        //先刷資料
        if (InitialTmpList())
        {
            CreateActivityScene();
        }
    }

    /// <summary>
    /// Stores placement first so UpdateAvatarClothes can repeat it after dressing the avatar.
    /// </summary>
    public void InitialAvarta(Vector3 iPosition, Vector3 iScale, float iDepth, bool iIsEnable = false)
    {
        m_AvartaScale = iScale;
        m_AvartaPosition = iPosition;
        m_AvartaDepth = iDepth;
        ActivityTool.InitialAvarta(iPosition, iScale, iDepth, iIsEnable);
    }

    private void UpdateAvatarClothes(S_ActivityLoginReward_Tmp iActivityTmp, bool iIsEnable = false)
    {
        if (iActivityTmp == null)
        {
            return;
        }
        // Dresses the avatar in the package's clothes, then re-applies the stored placement.
        ActivityTool.SetAvatar(iActivityTmp.ClothesData, false);
        InitialAvarta(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, iIsEnable);
    }

    /// <summary>
    /// Centres the window on the current package. Example: the current package at list index 3
    /// gives window [2, 3, 4], m_NextIndex 4 and m_CurrPage 1. If no list entry has the current
    /// GUID, the window is left as it was and true is still returned.
    /// </summary>
    public bool InitialTmpList()
    {
        if (m_ActivityTmp == null)
        {
            SWDApplication.UniDebug("樣版資料不正確");
            return false;
        }
        else if (m_TmpIndexAry == null)
        {
            return false;
        }
        else if (m_TmpList != null && m_TmpList.Count != 0)
        {
            for (int i = 0; i < m_TmpList.Count; i++)
            {
                if (m_TmpList[i].GUID.Equals(m_ActivityTmp.GUID))
                {
                    int next = i + 1;
                    int previous = i - 1;
                    m_TmpIndexAry[2] = next;
                    m_TmpIndexAry[0] = previous;
                    m_TmpIndexAry[1] = i;
                    m_CurrPage = 1;
                    m_NextIndex = next;
                    UpdateAvatarClothes(GetTmpData(ActivityLoginRewardUIManage.Page_Type.Center));
                }
            }
        }
        else
        {
            SWDApplication.UniDebug("沒有樣板資料");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Slides the window one package forward: [2, 3, 4] becomes [3, 4, 5]. Bounds are checked by
    /// IsCanChange, not here.
    /// </summary>
    public void Next()
    {
        if (m_TmpIndexAry == null)
        {
            return;
        }
        int NextIndex = m_TmpIndexAry[2] + 1;
        m_TmpIndexAry[0] = m_TmpIndexAry[1];
        m_TmpIndexAry[1] = m_TmpIndexAry[2];
        m_TmpIndexAry[2] = NextIndex;
        UpdateAvatarClothes(GetTmpData(ActivityLoginRewardUIManage.Page_Type.Center));
    }

    /// <summary>
    /// Slides back: [2, 3, 4] becomes [1, 2, 3], and the avatar follows the new centre.
    /// </summary>
    public void previous()
    {
        if (m_TmpIndexAry == null)
        {
            return;
        }
        int NextIndex = m_TmpIndexAry[0] - 1;
        m_TmpIndexAry[2] = m_TmpIndexAry[1];
        m_TmpIndexAry[1] = m_TmpIndexAry[0];
        m_TmpIndexAry[0] = NextIndex;
        UpdateAvatarClothes(GetTmpData(ActivityLoginRewardUIManage.Page_Type.Center));
    }

    public S_ActivityLoginReward_Tmp GetTmpData(ActivityLoginRewardUIManage.Page_Type ie_PageType)
    {
        // Returns null for an index below 0 or past the list end, for example slot 0 when the
        // centre is the first package.
        if (m_TmpIndexAry[((int)ie_PageType)] > m_TmpList.Count - 1 || m_TmpIndexAry[((int)ie_PageType)] < 0)
        {
            return null;
        }
        return m_TmpList[m_TmpIndexAry[((int)ie_PageType)]];
    }

    public int GetCurrCenterPage()
    {
        return m_TmpIndexAry[1];
    }

    public void EnableChangePageBtn()
    {
        if (uiManager == null)
        {
            return;
        }
        // The call with true gets the same forward test as IsCanChange(true), and the call with
        // false the backward test. For example, with m_NextIndex 4 the forward button goes off
        // once the centre reaches 4.
        if (m_TmpIndexAry[2] > m_TmpList.Count - 1 || m_TmpIndexAry[1] >= m_NextIndex)
        {
            uiManager.EnableChangeBtn(true, false);
        }
        else
        {
            uiManager.EnableChangeBtn(true, true);
        }

        if (m_TmpIndexAry[1] <= 0)
        {
            uiManager.EnableChangeBtn(false, false);
        }
        else
        {
            uiManager.EnableChangeBtn(false, true);
        }
    }



    /// <summary>
    /// Forward needs a slot-2 entry inside the list and a centre below m_NextIndex; backward needs
    /// slot 0 to be at least 0.
    /// </summary>
    public bool IsCanChange(bool iIsNext)
    {
        if (m_TmpIndexAry == null)
        {
            return false;
        }

        if (iIsNext)
        {
            if (m_TmpIndexAry[2] > m_TmpList.Count - 1)
            {
                return false;
            }

            if (m_TmpIndexAry[1] >= m_NextIndex)
            {
                return false;
            }
        }
        else
        {
            if (m_TmpIndexAry[0] < 0)
            {
                return false;
            }
        }
        return true;
    }

    public S_ActivityLoginReward_Tmp GetNowActivityTmp()
    {
        if (m_ActivityTmp == null)
        {
            return null;
        }
        return m_ActivityTmp;
    }

    /// <summary>
    /// Lets the UI update first, then refreshes the badge from the role data's last claim day and
    /// the current part.
    /// </summary>
    public void OnGerLoginRewardSuccess()
    {
        uiManager.OnGetRewardSuccess();
        //紅點開關

        IsOpenNotify(new int[] { m_ActivityTmp.GUID });
    }

    public void OnGetLoginRewardFail()
    {
        // A failed claim only re-enables input so the player can try again.
        uiManager.IsCanInput(true);
    }
}
