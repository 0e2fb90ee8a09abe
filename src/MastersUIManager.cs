/*
 * Drives the navigation of a masters-contest UI. It builds the UI from a prefab when needed, moves
 * between pages with a cross-fade, and passes incoming results to the page component that handles
 * them. Pages are MastersPage children found by their page value, and currPage and prevPage hold
 * the navigation state. NextPage and PrevPage call OnEnterPage before the fade; the fade callbacks
 * then call EnterFinished on the new page and QuitFinished on the old one, update both page fields
 * and clear the busy flag. Backing out of Home reaches Null, which destroys the UI root and
 * restores the main scene state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MastersUIManager : MonoBehaviour
{
    /// <summary>
    /// Faded out together with subButtonsGO and playerStatusGO when the UI opens with no current
    /// page, and faded back in when backing out of Home.
    /// </summary>
    [SerializeField]
    GameObject
        mainButtonsGO;
    [SerializeField]
    GameObject
        subButtonsGO;
    [SerializeField]
    GameObject
        playerStatusGO;
    /// <summary>
    /// Instantiated root of the masters UI: built in OnClickMastersButton, faded in on every
    /// forward page change, hidden when leaving Home and destroyed once currPage becomes Null.
    /// </summary>
    [SerializeField]
    GameObject
        rootGO;
    /// <summary>
    /// Transform parent that the instantiated root is attached to.
    /// </summary>
    [SerializeField]
    GameObject
        parentGO;
    /// <summary>
    /// Replaced by the page components found under a newly built rootGO; GetPage searches it in
    /// order.
    /// </summary>
    [SerializeField]
    MastersPage[]
        pages;
    /// <summary>
    /// Target of PrevPage. After a back step it is reset from a fixed table in OnPrevFade rather
    /// than a stack, so only one step back is ever known.
    /// </summary>
    MastersSystem.EPage
        prevPage = MastersSystem.EPage.Null;
    /// <summary>
    /// Changed only in the fade callbacks, so while a fade runs it still names the page being left.
    /// </summary>
    MastersSystem.EPage
        currPage = MastersSystem.EPage.Null;
    public GameObject roomBGGO;
    /// <summary>
    /// Set when a page change starts and cleared in the fade callbacks or on a time-out, so clicks
    /// during a fade are dropped.
    /// </summary>
    bool
        m_DisableOpera = false;

    /// <summary>
    /// Unity calls this, and OnClickMastersButton calls it again after building the prefab, so the
    /// newly found pages also get MastersAwake; each call registers this manager again and restarts
    /// the BGM.
    /// </summary>
    void Awake()
    {
        SWDApplication.instance.soundSetting.SetSoundAndPlay("21_MastersBGM",true);
        SWDApplication.instance.mastersSystem.uiManager = this;
        if (pages != null)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i] != null)
                {
                    pages[i].MastersAwake();
                }

            }
        }
    }

    /// <summary>
    /// Runs MastersStart on every non-null page; when called after a prefab build, this happens
    /// after all their MastersAwake calls.
    /// </summary>
    void Start()
    {
        if (pages != null)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i] != null)
                {
                    pages[i].MastersStart();
                }

            }
        }
    }

    /// <summary>
    /// 換頁
    /// </summary>
    /// <param name="page"></param>
    public void NextPage( MastersSystem.EPage page)
    {
        // A request is dropped while a change is in progress; the flag stays set until OnNextFade
        // runs.
        if (m_DisableOpera)
            return;

        // Set before the time-out check; a time-out return clears it again.
        m_DisableOpera = true;
        //換頁判斷本屆名人賽時間是否超時
        if (page != MastersSystem.EPage.Home && page != MastersSystem.EPage.Record)
        {
            // Home and Record stay reachable after the time-out; any other target shows the
            // time-out window and unlocks navigation again.
            if (SWDApplication.instance.mastersSystem.CheckTimeOut())
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
                m_DisableOpera = false;
                return;
            }
        }

        bool IsChangeAvatar = true;
        // Delay passed to UIFade: 0.35 for Review, 0 for every other page.
        float IsTime = 0.0f;

        switch (page)
        {
            // Review and Reception get OnEnterPage twice: here with a newly created friend avatar,
            // then again with null below.
            case MastersSystem.EPage.Review:
                {
                    IsTime = 0.35f;
                    GameObject ob = SWDApplication.instance.avatarSystem.PartSelector.CreateFriendAvatar();
                    MastersPage mp = GetPage(page);
                    if (mp != null)
                    {
                        mp.OnEnterPage(ob);
                    }
                }
                break;
            case MastersSystem.EPage.Reception:
                {
                    GameObject ob = SWDApplication.instance.avatarSystem.PartSelector.CreateFriendAvatar();
                    MastersPage mp = GetPage(page);
                    if (mp != null)
                    {
                        mp.OnEnterPage(ob);
                    }
                }
                break;
        }
        // Called for every target page, including Review and Reception after their avatar call.
        MastersPage pGetPage = GetPage(page);
        if (pGetPage != null)
        {
            pGetPage.OnEnterPage(null);
        }
        //Fade
        List<GameObject> fadeoutGos = new List<GameObject>();
        // The old page's objects fade out; when there is no current page (the first open), the
        // main buttons and status fade instead.
        MastersPage page1 = GetPage(currPage);

        if (IsChangeAvatar == true)
        {
            if (page1 != null)
            {
                if (page == MastersSystem.EPage.Record)
                {//前往頻道，APP在首頁Home的狀態，FadeOut多餘的物件
                    // Going to Record fades out only the Home parts returned by
                    // GetFadeGOsForRecord; if the current page is not a Masters_HomeManager,
                    // nothing fades out.
                    Masters_HomeManager home = page1 as Masters_HomeManager;
                    if (home != null)
                        fadeoutGos.AddRange(new List<GameObject>(home.GetFadeGOsForRecord()));
                }
                else
                {
                    fadeoutGos.AddRange(new List<GameObject>(page1.GetFadeOutGOs()));
                }
            }
            else
            {
                fadeoutGos.AddRange(new List<GameObject>() { this.mainButtonsGO, this.subButtonsGO, this.playerStatusGO });
            }
        }
        
        // Reception also fades out Home's curtain object, whatever the current page is.
        if (page == MastersSystem.EPage.Reception)
        {
            Masters_HomeManager home = GetPage(MastersSystem.EPage.Home) as Masters_HomeManager;
            if (home != null)
            {
                fadeoutGos.Add(home.GetCurtainGO());    //最前招待函
            }
        }
        
        List<GameObject> fadeinGos = new List<GameObject>();
        MastersPage page2 = GetPage(page);

        // rootGO is faded in on every forward change, so the first open brings up the whole UI.
        if (rootGO != null)
            fadeinGos.Add(rootGO);

        if (page2 != null)
        {
            fadeinGos.AddRange(new List<GameObject>(page2.GetFadeInGOs()));
        }

        // page is passed as the callback argument and comes back boxed in OnNextFade.
        UIFade.FadeOutFadeIn(fadeoutGos.ToArray(), fadeinGos.ToArray(), OnNextFade, page, IsTime, true);
    }

    /// <summary>
    /// Runs after the cross-fade; obj is the boxed EPage from NextPage, cast back through int.
    /// </summary>
    void OnNextFade(object obj)
    {
        // Entering Home turns the player avatar on; PrevPage turns it off when the UI is left from
        // Home.
        if ((int)obj == (int)MastersSystem.EPage.Home)
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        }

        MastersSystem.EPage nextPage = (MastersSystem.EPage)(int)obj;

        //开启下一页逻辑
        MastersPage page = GetPage(nextPage);
        if (page != null)
        {
            // false marks a forward arrival; OnPrevFade passes true.
            page.EnterFinished(false);
        }

        //离开当前页逻辑
        page = GetPage(currPage);
        if (page != null)
        {
            page.QuitFinished();
        }

        // A forward move records the old page, e.g. going from Home to Rank gives prevPage Home
        // and currPage Rank.
        prevPage = currPage;
        currPage = nextPage;

        m_DisableOpera = false;
    }

    /// <summary>
    /// 返回上一頁
    /// </summary>
    public void PrevPage()
    {
        // Uses the single prevPage value rather than a history, with the same locking as NextPage.
        if (m_DisableOpera)
            return;

        m_DisableOpera = true;

        //开启上页时的逻辑信息
        MastersPage page = GetPage(prevPage);
        if (page != null)
        {
            page.OnEnterPage(null);
        }

        //close current
        List<GameObject> fadeoutGos = new List<GameObject>();
        MastersPage page1 = GetPage(currPage);
        if (page1 != null)
        {
            // Home's own objects are not faded out when backing out of it; OnPrevFade hides the
            // root instead.
            if (currPage != MastersSystem.EPage.Home)
                fadeoutGos.AddRange(new List<GameObject>(page1.GetFadeOutGOs()));
        }

        //open prev
        List<GameObject> fadeinGos = new List<GameObject>();
        MastersPage page2 = GetPage(prevPage);
        if (page2 != null)
        {
            // Returning from Record fades back in only the Home parts that NextPage faded out for
            // Record.
            if (currPage == MastersSystem.EPage.Record)
            {
                Masters_HomeManager home = page2 as Masters_HomeManager;
                if (home != null)
                    fadeinGos.AddRange(new List<GameObject>(home.GetFadeGOsForRecord()));
                else
                    SWDApplication.UniWarningDebug("沒找到首頁");
            }
            else
                fadeinGos.AddRange(new List<GameObject>(page2.GetFadeInGOs()));
        }
        else
        {
            // No previous page while on Home means leaving the UI, so the main buttons and status
            // come back and the avatar is hidden.
            if (currPage == MastersSystem.EPage.Home)
            {
                fadeinGos.AddRange(new List<GameObject>() { mainButtonsGO, subButtonsGO, playerStatusGO });
                //隱藏玩家部件
                SWDApplication.instance.avatarSystem.SetAvatarActive(false);
            }
        }

        // When the step back lands on Record, Home's curtain object is faded in as well.
        if (prevPage == MastersSystem.EPage.Record)
        {
            Masters_HomeManager home = GetPage(MastersSystem.EPage.Home) as Masters_HomeManager;
            if (home != null)
            {
                fadeinGos.Add(home.GetCurtainGO());    //最前招待函
            }
        }


        // No delay and no callback argument; OnPrevFade reads the page fields instead.
        UIFade.FadeOutFadeIn(fadeoutGos.ToArray(), fadeinGos.ToArray(), OnPrevFade, null, 0f, true);
    }

    /// <summary>
    /// Completes a back step by hiding the UI when leaving Home, calling EnterFinished(true) on the
    /// page returned to and QuitFinished on the one left, then moving currPage back.
    /// </summary>
    void OnPrevFade(object obj)
    {
        if (currPage == MastersSystem.EPage.Home)
        {   // 關閉名人賽UI
            if (rootGO != null)
                rootGO.SetActive(false);

            SWDApplication.instance.mastersSystem.BGSwitch(false);
        }

        //进入上页面逻辑
        MastersPage page = GetPage(prevPage);
        if (page != null)
        {
            page.EnterFinished(true);
        }
        //离开当前页面逻辑
        page = GetPage(currPage);
        if (page != null)
        {
            page.QuitFinished();
        }

        // prevPage is then taken from a fixed table. For example, going back from Bribery with
        // prevPage Rank gives currPage Rank, and the Rank case sets prevPage to Home. Pages
        // missing from the table leave prevPage unchanged.
        currPage = prevPage;
        switch (prevPage)
        {
            case MastersSystem.EPage.Home:
                // With prevPage Null, the next PrevPage from Home closes the UI.
                prevPage = MastersSystem.EPage.Null;
                break;
            case MastersSystem.EPage.Review:    //投票
                prevPage = MastersSystem.EPage.Home;
                break;
            case MastersSystem.EPage.Rank:
                prevPage = MastersSystem.EPage.Home;
                break;
            case MastersSystem.EPage.Bribery:
                prevPage = MastersSystem.EPage.Rank;
                break;
            case MastersSystem.EPage.Record:
                prevPage = MastersSystem.EPage.Home;
                break;
            case MastersSystem.EPage.FittingRoom:
                prevPage = MastersSystem.EPage.Home;
                break;
        }

        // Unlocked before the teardown below, which may destroy rootGO.
        m_DisableOpera = false;

        if (currPage == MastersSystem.EPage.Null)
        {   // 回到遊戲主場景
            JsonSlot_Clothes.wearClothesSuccess = ENUM_WearClothesResult.ENUM_WearClothesResult_None;
            SWDApplication.instance.soundSetting.PlayDefaultBGM();
            SWDApplication.instance.mastersSystem.isTimeOut = false;            
            // After this, rootGO compares equal to null under Unity's object equality, so the next
            // OnClickMastersButton builds a new UI.
            UnityEngine.Object.Destroy(rootGO);

            SWDApplication.instance.mastersSystem.newsManager.ChangeWear();
            if (SWDApplication.instance.mastersSystem.MapQuestButton != null)
                SWDApplication.instance.mastersSystem.MapQuestButton.SetActive(true);
            
            if (Leisure_SceneContent.instance != null)
                Leisure_SceneContent.instance.gameObject.SetActive(false);

            SWDApplication.ReleaseUnusedMemory();
        }
    }

    /// <summary>
    /// Searches pages in order and returns the first one whose page field equals the argument.
    /// Returns null when the array is null or nothing matches.
    /// </summary>
    MastersPage GetPage(MastersSystem.EPage page)
    {
        if (pages == null)
            return null;

        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].page == page)
                return pages[i];
        }
        return null;
    }

    /// <summary>
    /// 開啟名人賽UI
    /// </summary>
    void OnClick()
    {
        OnClickMastersButton();
    }

    /// <summary>
    /// start 使用
    /// 下载Masters inof
    /// </summary>
    public void OnClickMastersButton()
    {
        // While this field is still -1, GetMastersInfo is called before the UI opens.
        if (SWDApplication.instance.mastersSystem.iMinWeeklyScheduleDBFID == -1)
            JsonSlot_Masters.GetMastersInfo();

        // Built only when no root exists, including after OnPrevFade has destroyed the previous
        // one.
        if (rootGO == null)
        {
            //建立名人賽UI
            GameObject p = ResourceManager.Instance.GetGameObjectPrefab("MastersUIPrefab");
            if (p != null)
            {
                rootGO = UnityEngine.Object.Instantiate(p) as GameObject;
            }
            // Parented under parentGO at unit scale so it sits in that UI hierarchy.
            rootGO.transform.parent = parentGO.transform;
            rootGO.transform.localScale  = Vector3.one;

            // Replaces the serialized pages with those in the new instance, then reruns Awake and
            // Start so each one gets MastersAwake and MastersStart.
            pages = rootGO.GetComponentsInChildren<MastersPage>();
            Awake();
            Start();
        }

        // Navigation goes through mastersSystem.NextPage rather than calling this class's NextPage
        // directly.
        SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.Home);
    }



    /// <summary>
    /// 名人賽階段改變時呼叫update
    /// </summary>
    public void OnMastersStateChange()
    {
        // Rank is notified only when Home exists and is a Masters_HomeManager, because each failed
        // lookup returns early.
        MastersPage page = GetPage(MastersSystem.EPage.Home);
        if (page == null)
            return;

        Masters_HomeManager home = page as Masters_HomeManager;
        if (home == null)
            return;

        home.OnMastersStateChange();

        page = GetPage(MastersSystem.EPage.Rank);
        if (page == null)
            return;

        Masters_RankManager rank = page as Masters_RankManager;
        if (rank == null)
            return;

        rank.OnMastersStateChange();
    }

    public void ReviewOperaSwitch(bool sw)
    {
        MastersPage page = GetPage(MastersSystem.EPage.Home);
        if (page == null)
            return;

        Masters_HomeManager home = page as Masters_HomeManager;
        if (home == null)
            return;

        home.ReviewOperaSwitch(sw);
    }

    /// <summary>
    /// Reports a time-out (true) when there is no Home manager to ask.
    /// </summary>
    public bool CheckTimeOut()
    {
        MastersPage page = GetPage(MastersSystem.EPage.Home);
        if (page == null)
            return true;

        Masters_HomeManager home = page as Masters_HomeManager;
        if (home == null)
            return true;

        return home.CheckTimeOut();
    }

    /// <summary>
    /// Vote decisions are dropped unless Review is the current page.
    /// </summary>
    public void ReceiveVoteDecide(bool isGift)
    {
        if (currPage != MastersSystem.EPage.Review)
            return;

        MastersPage page = GetPage(MastersSystem.EPage.Review);
        if (page == null)
            return;

        Masters_ReviewManager review = page as Masters_ReviewManager;
        if (review == null)
            return;

        review.ReceiveVoteDecide(isGift);
    }

    /// <summary>
    /// Like the other Receive methods, this finds its fixed page by value and forwards only when
    /// the component has the expected type; otherwise the message is dropped.
    /// </summary>
    public void ReceiveGetEntrants(S_MastersBallot ballot)
    {
        MastersPage page = GetPage(MastersSystem.EPage.Review);
        if (page == null)
            return;

        Masters_ReviewManager review = page as Masters_ReviewManager;
        if (review == null)
            return;

        review.ReceiveGetEntrants(ballot);
    }

    public void ReceiveGiftDecide(int choosed,int[] sRewardGUIDs)
    {
        MastersPage page = GetPage(MastersSystem.EPage.Review);
        if (page == null)
            return;

        Masters_ReviewManager review = page as Masters_ReviewManager;
        if (review == null)
            return;

        review.ReceiveGiftDecide(choosed,sRewardGUIDs);
    }

    public void ReceiveCheckRank(int iRank, int iVote)
    {
        MastersPage page = GetPage(MastersSystem.EPage.Rank);
        if (page == null)
            return;

        Masters_RankManager rank = page as Masters_RankManager;
        if (rank == null)
            return;

        rank.ReceiveCheckRank(iRank, iVote);
    }

    /// <summary>
    /// Data for the player's own role goes to Bribery and any other role to Rank; null data or role
    /// ID 0 is ignored.
    /// </summary>
    public void ReceiveGetUserRoleData(S_MastersHistory userData)
    {
        if (userData == null || userData.iRoleID == 0)
            return;

        if (userData.iRoleID == SWDApplication.instance.roleSystem.GetRoleID())
        {//玩家本人
            MastersPage page = GetPage(MastersSystem.EPage.Bribery);
            if (page == null)
                return;

            Masters_BriberyManager home = page as Masters_BriberyManager;
            if (home == null)
                return;

            home.ReceiveGetEntriesMolding(userData);
        }
        else
        {
            MastersPage page = GetPage(MastersSystem.EPage.Rank);
            if (page == null)
                return;

            Masters_RankManager rank = page as Masters_RankManager;
            if (rank == null)
                return;

            rank.ReceiveGetUserRoleData(userData);
        }
    }

    public void ReceiveGetUserRoomData(S_VisitData visitData)
    {
        MastersPage page = GetPage(MastersSystem.EPage.Rank);
        if (page == null)
            return;

        Masters_RankManager rank = page as Masters_RankManager;
        if (rank == null)
            return;

        rank.ReceiveGetUserRoomData(visitData);
    }

    public void ReceiveGetAllRankData()
    {
        MastersPage page = GetPage(MastersSystem.EPage.Rank);
        if (page == null)
            return;

        Masters_RankManager rank = page as Masters_RankManager;
        if (rank == null)
            return;

        rank.ReceiveGetAllRankData();
    }

    public void ReceiveBuyVote()
    {
        MastersPage page = GetPage(MastersSystem.EPage.Bribery);
        if (page == null)
            return;

        Masters_BriberyManager home = page as Masters_BriberyManager;
        if (home == null)
            return;

        home.ReceiveBuyVote();
    }

    public void PostGetEntriesMolding()
    {
        MastersPage page = GetPage(MastersSystem.EPage.Bribery);
        if (page == null)
            return;

        Masters_BriberyManager home = page as Masters_BriberyManager;
        if (home == null)
            return;

        home.PostGetEntriesMolding();
    }

    /// <summary>
    /// Sent to whichever page is current; both type checks run, so Record or Home handles it when
    /// it is the current page.
    /// </summary>
    public void ReceiveGetRoleData(S_MastersHistory recordData)
    {
        MastersPage page = GetPage(currPage);
        if (page == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到名人賽頁面實例! " + currPage);
            return;
        }

        Masters_RecordManager record = page as Masters_RecordManager;
        if (record != null)
        {
            record.ReceiveGetRoleData(recordData);
        }

        Masters_HomeManager home = page as Masters_HomeManager;
        if (home != null)
        {
            home.ReceiveGetRoleData(recordData);
        }
    }

    /// <summary>
    /// Handled only while Record is the current page.
    /// </summary>
    public void ReceiveGetWinnerRoomData(S_VisitData visitData)
    {
        MastersPage page = GetPage(currPage);
        if (page == null)
            return;

        Masters_RecordManager record = page as Masters_RecordManager;
        if (record != null)
        {
            record.ReceiveGetWinnerRoomData(visitData);
        }
    }


    /// <summary>
    /// Wardrobe and wear results are ignored once the UI has returned to Null.
    /// </summary>
    public void ReceiveOpenWardrobe(ENUM_ClothesGroup group)
    {
        if (currPage == MastersSystem.EPage.Null)
            return;

        MastersPage page = GetPage(MastersSystem.EPage.FittingRoom);
        if (page == null)
            return;

        Masters_FittingRoom fittingRoom = page as Masters_FittingRoom;
        if (fittingRoom == null)
            return;

        fittingRoom.ReceiveOpenWardrobe(group);
    }

    public void ReceiveWear()
    {
        if (currPage == MastersSystem.EPage.Null)
            return;

        MastersPage page = GetPage(MastersSystem.EPage.FittingRoom);
        if (page == null)
            return;

        Masters_FittingRoom fittingRoom = page as Masters_FittingRoom;
        if (fittingRoom == null)
            return;

        fittingRoom.ReceiveWear();
    }

    public void ReceiveJoinMasters()
    {
        MastersPage page = GetPage(MastersSystem.EPage.FittingRoom);
        if (page == null)
            return;

        Masters_FittingRoom fittingRoom = page as Masters_FittingRoom;
        if (fittingRoom == null)
            return;

        fittingRoom.ReceiveJoinMasters();
    }

    public void OnWearFailure()
    {
        MastersPage page = GetPage(MastersSystem.EPage.FittingRoom);
        if (page == null)
            return;

        Masters_FittingRoom fittingRoom = page as Masters_FittingRoom;
        if (fittingRoom == null)
            return;

        fittingRoom.OnWearFailure();
    }

    public void OnBuySuccess()
    {
        MastersPage page = GetPage(MastersSystem.EPage.FittingRoom);
        if (page == null)
            return;

        Masters_FittingRoom fittingRoom = page as Masters_FittingRoom;
        if (fittingRoom == null)
            return;

        fittingRoom.OnBuySuccess();
    }
}
