/*
 * Drives a Masters ranking page: a scrollable leaderboard of rank boxes, a reward list, the
 * player's own face and name, and dialogs for asking one's own rank and for watching or visiting
 * another contestant. The lifecycle overrides run as MastersAwake, MastersStart, OnEnterPage, then
 * EnterFinished. EnterFinished either requests fresh ranking data, whose reply
 * ReceiveGetAllRankData builds the first boxes, or builds them from the rankDatas already held by
 * mastersSystem. More boxes are added in batches whenever the list is dragged to its end, and
 * m_CurrUpdateIndex records the last data index drawn. Post methods send requests through JsonSlot
 * helpers, and the Receive methods of matching names finish each flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shares rankBoxs, m_CurrUpdateIndex, currWatchRoleGuid and m_VisitInitData between the click
/// handlers and the Receive callbacks, so a Receive call depends on state left by the handler that
/// started the request.
/// </summary>
public class Masters_RankManager : MastersPage
{
    /// <summary>
    /// 一開始產出幾個排名方塊
    /// </summary>
    private const int PREPARE_COUNT = 20;

    /// <summary>
    /// 每個方塊的高度
    /// </summary>
    private const int EACH_BOX_HEIGHT = 125;

    #region UnityEditor
    /// <summary>
    /// Panels used by the fade lists below; checkBoxGO, roleWindowGO and maskGO are also faded in
    /// and out by the ask-rank and watch dialogs, and maskGO is hidden again by OnWindoeFadeOut.
    /// </summary>
    [SerializeField] private GameObject checkBoxGO;
    [SerializeField] private GameObject managerBGO;
    [SerializeField] private GameObject managerFGO;
    [SerializeField] private GameObject managerLGO;
    [SerializeField] private GameObject managerRGO;
    [SerializeField] private GameObject roleWindowGO;
    [SerializeField] private GameObject maskGO;
    #endregion

    private float m_LastResetTime;


    /// <summary>
    /// 角色的使用者名稱
    /// </summary>
    [SerializeField] private UILabel uiLabActiveName;

    /// <summary>
    /// 角色的圖示
    /// </summary>
    [SerializeField] private Incident_Face face;

    #region 主要操作按鈕
    /// <summary>
    /// 加入按鈕
    /// </summary>
    [SerializeField] private GameObject joinButtonGO;

    /// <summary>
    /// 詢問按鈕
    /// </summary>
    [SerializeField] private GameObject checkButtonGO;

    /// <summary>
    /// 查詢排名按鈕
    /// </summary>
    [SerializeField] private GameObject myRankButtonGO;
    #endregion

    #region 拉票按鈕
    /// <summary>
    /// 拉票按鈕群[0]正常[1]鎖定
    /// </summary>
    [SerializeField] private GameObject[] canvassingButtonGOs;
    #endregion
    #region 更換按鈕
    /// <summary>
    /// 更換按鈕群[0]正常[1]鎖定
    /// </summary>
    [SerializeField] private GameObject[] changeButtonGOs;
    #endregion

    /// <summary>
    /// 排名按鈕群[0]沒焦點[1]有焦點
    /// </summary>
    [SerializeField] private GameObject[] rankButtonGOs;
    /// <summary>
    /// 獎勵按鈕群[0]沒焦點[1]有焦點
    /// </summary>
    [SerializeField] private GameObject[] giftButtonGOs;

    /// <summary>
    /// 排名小格子容器
    /// </summary>
    private List<Masters_RankNumberBox> rankBoxs;

    #region 排名相關
    /// <summary>
    /// 排名第一個小格子預製物
    /// </summary>
    [SerializeField] private GameObject firstBoxPrefab;
    /// <summary>
    /// 排名第二個小格子預製物
    /// </summary>
    [SerializeField] private GameObject rankBoxPrefab;
    #endregion

    #region 獎勵相關
    /// <summary>
    /// 獎勵大格子容器
    /// </summary>
    [SerializeField] private List<Masters_RankGiftBox> giftBoxs;

    /// <summary>
    /// 獎勵大格子預製物
    /// </summary>
    [SerializeField] private GameObject giftBoxPrefab;
    #endregion

    /// <summary>
    /// 排名的文字
    /// </summary>
    [SerializeField] private UILabel uiLabRank;

    /// <summary>
    /// 票數的文字
    /// </summary>
    [SerializeField] private UILabel uiLabVote;

    /// <summary>
    /// 角度的攝影機
    /// </summary>
    private Camera avatarCamera;

    /// <summary>
    /// 是否已經參賽了
    /// </summary>
    private bool isJoined;

    #region 中間區塊
    /// <summary>
    /// 排名列表的容器
    /// </summary>
    [SerializeField] private GameObject rankListGO;
    /// <summary>
    /// 獎勵列表的容器
    /// </summary>
    [SerializeField] private GameObject giftListGO;
    /// <summary>
    /// 空氣榜的容器
    /// </summary>
    [SerializeField] private GameObject nobodyGO;
    #endregion

    /// <summary>
    /// 現在觀察對像的GUID
    /// </summary>
    private int currWatchRoleGuid;

    /// <summary>
    /// 詢問排名的花費標籤
    /// </summary>
    [SerializeField] private UILabel uiLabSpendCount;
    
    /// <summary>
    /// 例子攝影機
    /// </summary>
    private Camera particalCamera;
    /// <summary>
    /// 例子攝影機的深度
    /// </summary>
    private float particalCameraDepth;

    /// <summary>
    /// Scroll view on rankListGO, fetched in MastersAwake; its vertical scrollbar value decides
    /// when more rank boxes are added.
    /// </summary>
    private UIScrollView m_UIScrViRank; 
    /// <summary>
    /// 更新到那個格子了
    /// </summary>
    private int m_CurrUpdateIndex; 
    /// <summary>
    /// Parent of every rank box; SortBasedOnScrollMovement is called on it after each batch so new
    /// boxes are laid out.
    /// </summary>
    [SerializeField]
    private UIBetterGrid m_BetterGrid;

    //顯示自己排名的小方塊
    [SerializeField]
    private GameObject ShowRankBoxGO;
    /// <summary>
    /// Labels inside ShowRankBoxGO, filled by ReceiveCheckRank with the rank and vote count
    /// returned for the player.
    /// </summary>
    [SerializeField]
    private UILabel currRank;
    [SerializeField]
    private UILabel currVote;


    #region Init
    /// <summary>
    /// Caches the avatar and particle cameras and hooks the drag callback; it must run before
    /// OnEnterPage, which sets particalCamera.depth without a null check.
    /// </summary>
    public override void MastersAwake()
    {
        base.MastersAwake();

        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;

        // The particle camera is looked up by the scene object name "ParticleCamera", and its
        // starting depth is kept so OnClickReturn can restore it after OnEnterPage raises it to 8.
        if (particalCamera == null)
        {
            particalCamera = GameObject.Find("ParticleCamera").camera;
        }

        if (particalCamera != null)
        {
            particalCameraDepth = particalCamera.depth;
        }

        m_UIScrViRank = rankListGO.GetComponent<UIScrollView>();

        // Registering here means every drag on the rank list ends in OnDragFinished, which pages
        // in more boxes.
        m_UIScrViRank.onDragFinished = OnDragFinished;
    }

    /// <summary>
    /// 每次拖曳結束時
    /// </summary>
    private void OnDragFinished()
    {
        // A value of 1 means the list has been dragged to its end; only then is the next batch
        // created, so an ordinary drag adds nothing.
        if (m_UIScrViRank.verticalScrollBar.value >= 1.0f)//新拖曳事件
        {
            CreateRankBoxOnDrag();
        }
    }

    /// <summary>
    /// Runs once: fills the name label from MastersTmp when present, draws the player's face, and
    /// builds the reward list, which does not change between page visits.
    /// </summary>
    public override void MastersStart()
    {
        base.MastersStart();
        if (SWDApplication.instance.mastersSystem.MastersTmp != null)
        {
            SetActiveName(SWDApplication.instance.mastersSystem.MastersTmp.Name);
        }
        SetHead();
        CreateGiftBox();
    }
    public override void OnEnterPage(object obj)
    {
        base.OnEnterPage(obj);
        // Status UI is switched off on entry to this page.
        MapSystem.instance.mapTableSystem.StatusUISwitch(false);
        // Any registration state other than NoRegistration counts as joined; this flag gates
        // canvassing and clothes changes and picks the main button.
        isJoined = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState == ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_NoRegistration ? false : true;

        // When server time is past getRankTime the drawn boxes are stale, so they are removed now;
        // EnterFinished then clears the cached data and requests new rankings.
        if (S_Tools.GetServerDateTime() > SWDApplication.instance.mastersSystem.getRankTime)
        {
            ClearRankBox();
        }

        if (isJoined)
        {
            // With b set to false the joined case shows the Uncheck button rather than ShowRank;
            // the same pattern is repeated in OnMastersStateChange.
            bool b = false;

            if (b)
            {
                SetMainButton(Status.ShowRank);
            }
            else
            {
                SetMainButton(Status.Uncheck);
            }
        }
        else
        {
            SetMainButton(Status.Unjoin);
        }
        // isJoined is passed as isLock, so a joined player gets element 1 of each pair active and
        // element 0 hidden.
        SetCanvassingButton(isJoined);
        SetChangeButton(isJoined);

        // Entry always opens on the rank tab; if no boxes exist yet nobodyGO is shown until
        // CreateRankBoxInit hides it.
        OnClickRank();

        // Depth 8 is restored to the value saved in MastersAwake only by OnClickReturn, so leaving
        // the page another way keeps the raised depth.
        particalCamera.depth = 8.0f;
    }

    public override void EnterFinished(bool isReturn)
    {
        base.EnterFinished(isReturn);
        // Resets the avatar's worn clothes with false, so a watched contestant's outfit from an
        // earlier visit is not left in place.
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);

        // Stale data path: cached rankings are cleared and a request sent; boxes are built later
        // in ReceiveGetAllRankData. Fresh data path: boxes are built at once only when none exist,
        // so returning to the page reuses the existing list.
        if (S_Tools.GetServerDateTime() > SWDApplication.instance.mastersSystem.getRankTime)
        {
            SWDApplication.instance.mastersSystem.ClearRankData();
            PostGetAllRankData();
        }
        else if (rankBoxs == null || rankBoxs.Count == 0)
        {
            CreateRankBoxInit();
        }
    }

    /// <summary>
    /// Background plus front, left and right panels fade in on entry; dialogs are left out so they
    /// stay hidden until opened.
    /// </summary>
    public override GameObject[] GetFadeInGOs()
    {
        return new GameObject[] { managerBGO, managerFGO, managerLGO, managerRGO };
    }
    /// <summary>
    /// Fade-out also lists the dialog, mask and check box so any open dialog closes together with
    /// the page.
    /// </summary>
    public override GameObject[] GetFadeOutGOs()
    {
        return new GameObject[] { roleWindowGO, maskGO, checkBoxGO, managerBGO, managerFGO, managerLGO, managerRGO };
    }
    #endregion

    #region 機能按鍵

    #region 控制
    /// <summary>
    /// 按下返回按鈕
    /// </summary>
    public void OnClickReturn()
    {
        // Restores the particle camera depth saved in MastersAwake before leaving the page.
        particalCamera.depth = particalCameraDepth;
        SWDApplication.instance.mastersSystem.PrevPage();

    }
    #endregion
    #region 主要操作按鈕
    /// <summary>
    /// 按下加入按鈕
    /// </summary>
    public void OnClickJoin()
    {
        // CheckLevelAccord returns true, so the FittingRoom page always opens and the warning
        // branch is not reached.
        if (CheckLevelAccord())
        {
            SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.FittingRoom);
        }
        else
        {
            SWDApplication.UniWarningDebug("等級不足");
        }
    }

    #endregion


    #region 拉票按鈕
    /// <summary>
    /// Sends a canvassing message for the current weekly schedule, then moves to the Bribery page;
    /// unjoined players are ignored.
    /// </summary>
    public void OnClickCanvassing()
    {
        if (isJoined == false)
        {
            return;
        }

        JsonSlot_Masters.MastersCanvassing(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), 0);
        SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.Bribery);
    }
    #endregion
    #region 更換服飾按鈕
    /// <summary>
    /// Only joined players may reach the FittingRoom from here; for others the click does nothing.
    /// </summary>
    public void OnClickClothes()
    {
        if (isJoined == false)
        {
            return;
        }
        SWDApplication.instance.mastersSystem.NextPage(MastersSystem.EPage.FittingRoom);
    }
    #endregion



    #region 詢問排名按鈕
    /// <summary>
    /// 設定詢問排名需要花費的數量
    /// </summary>
    /// <param name="count">數量</param>
    private void SetAskRankSpendCount(int count)
    {
        // Shows the cost as "x" plus the number, e.g. 5 becomes "x5".
        if (uiLabSpendCount != null)
        {
            uiLabSpendCount.text = "x" + count;
        }
    }
    #endregion

    #region 控制屬性

    /// <summary>
    /// 設定角色頭像(若有錯誤則設空頭像)
    /// </summary>
    public void SetHead()
    {
        // Builds the player's portrait from five salon slots (hair with hair color, head, eyes,
        // blush, mouth) indexed by EmSalonType; nothing is drawn when face is unset.
        if (face == null)
        {
            return;
        }
        face.SetHairPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)EmSalonType.HairStyle], SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        face.SetHeadPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)EmSalonType.Head]);
        face.SetEyesPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)EmSalonType.Eyes]);
        face.SetBlushPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)EmSalonType.Blush]);
        face.SetMouthPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)EmSalonType.Mouth]);
    }

    /// <summary>
    /// 設定角色名稱
    /// </summary>
    /// <param name="aName">名稱</param>
    public void SetActiveName(string aName)
    {
        if (uiLabActiveName != null)
        {
            uiLabActiveName.text = aName;
        }
    }
    /// <summary>
    /// 設定主要操作按鈕(顯示哪個按鈕)
    /// </summary>
    /// <param name="status">按鈕狀態</param>
    public void SetMainButton(Status status)
    {
        // Activates exactly the button matching status and hides the other two, each guarded
        // against an unassigned reference.
        if (joinButtonGO != null)
        {
            joinButtonGO.SetActive(status == Status.Unjoin ? true : false);
        }
        if (checkButtonGO != null)
        {
            checkButtonGO.SetActive(status == Status.Uncheck ? true : false);
        }
        if (myRankButtonGO != null)
        {
            myRankButtonGO.SetActive(status == Status.ShowRank ? true : false);
        }
    }
    /// <summary>
    /// 設定左邊拉票按鈕狀態
    /// </summary>
    /// <param name="isLock">是否鎖定</param>
    public void SetCanvassingButton(bool isLock)
    {
        // Both guards are needed because elements 0 and 1 are read below; element 0 is shown when
        // unlocked, element 1 when locked.
        if (canvassingButtonGOs == null) { return; }
        if (canvassingButtonGOs.Length < 2) { return; }

        if (canvassingButtonGOs[0] != null)
        {
            canvassingButtonGOs[0].SetActive(!isLock);
        }
        if (canvassingButtonGOs[1] != null)
        {
            canvassingButtonGOs[1].SetActive(isLock);
        }
    }
    /// <summary>
    /// 設定右邊更換按鈕狀態
    /// </summary>
    /// <param name="isLock">是否鎖定</param>
    public void SetChangeButton(bool isLock)
    {
        // Same two-element rule as the canvassing buttons: element 0 active when unlocked, element
        // 1 when locked.
        if (changeButtonGOs == null) { return; }
        if (changeButtonGOs.Length < 2) { return; }

        if (changeButtonGOs[0] != null)
        {
            changeButtonGOs[0].SetActive(!isLock);
        }
        if (changeButtonGOs[1] != null)
        {
            changeButtonGOs[1].SetActive(isLock);
        }
    }
    /// <summary>
    /// 設定排名按鈕
    /// </summary>
    /// <param name="isFocus">是否有焦點</param>
    public void SetRankButton(bool isFocus)
    {
        // Element 0 is the unfocused look and element 1 the focused look; unlike the lock helpers,
        // the elements themselves are not null-checked.
        if (rankButtonGOs == null) { return; }
        if (rankButtonGOs.Length < 2) { return; }
        rankButtonGOs[0].SetActive(!isFocus);
        rankButtonGOs[1].SetActive(isFocus);
    }
    /// <summary>
    /// 設定獎勵按鈕
    /// </summary>
    /// <param name="isFocus">是否有焦點</param>
    public void SetGiftButton(bool isFocus)
    {
        if (giftButtonGOs == null) { return; }
        if (giftButtonGOs.Length < 2) { return; }
        giftButtonGOs[0].SetActive(!isFocus);
        giftButtonGOs[1].SetActive(isFocus);
    }
    /// <summary>
    /// 設定排名與得票數量
    /// </summary>
    /// <param name="rank">排名</param>
    /// <param name="vote">票數</param>
    public void SetRankShow(int rank, int vote)
    {
        // Labels show the raw integers with no formatting.
        if (uiLabRank != null)
        {
            uiLabRank.text = rank.ToString();
        }
        if (uiLabVote != null)
        {
            uiLabVote.text = vote.ToString();
        }
    }
    /// <summary>
    /// 創造排名格子方塊
    /// </summary>
    private void CreateRankBoxInit()
    {
        // Rebuild starts from nothing: existing boxes are destroyed and rankBoxs is recreated even
        // when no data follows, so later Count checks see an empty list, not null.
        ClearRankBox();

        if (rankBoxPrefab == null) { return; }
        rankBoxs = new List<Masters_RankNumberBox>();
        List<S_MastersRanking> allRankingData = SWDApplication.instance.mastersSystem.rankDatas;

        // Null rankDatas shows the empty-list panel and builds nothing; an empty but non-null list
        // hides that panel and also builds nothing.
        if (allRankingData == null)
        {
            if (nobodyGO != null)
            {
                nobodyGO.SetActive(true);
            }

            return;
        }

        if (nobodyGO != null)
        {
            nobodyGO.SetActive(false);
        }

        // Draws at most PREPARE_COUNT (20) entries; with 7 entries the break stops after index 6,
        // and null entries are skipped without a box but still advance i.
        for (int i = 0; i < PREPARE_COUNT; i++)
        {
            if (i > allRankingData.Count - 1)
            {
                break;
            }
            if (allRankingData[i] == null)
            {
                continue;
            }

            GameObject prefab = null;
            // Rank 1 uses its own prefab; every other rank uses rankBoxPrefab.
            switch (allRankingData[i].iRank)
            {
                case 1: prefab = firstBoxPrefab; break;
                default: prefab = rankBoxPrefab; break;
            }

            GameObject gob = Instantiate(prefab) as GameObject;
            gob.transform.parent = m_BetterGrid.transform;
            // Boxes stack downward from the prefab's position, EACH_BOX_HEIGHT (125) apart: index
            // 0 at offset 0, index 3 at -375.
            gob.transform.localPosition = rankBoxPrefab.transform.localPosition + new Vector3(0.0f, EACH_BOX_HEIGHT * -i, 0.0f);
            gob.transform.localScale = Vector3.one;
            gob.SetActive(true);
            Masters_RankNumberBox rankNumberBox = gob.GetComponent<Masters_RankNumberBox>();
            if (rankNumberBox != null)
            {
                rankNumberBox.SetRank(allRankingData[i].iRank);
                // An entry with role ID 0 gets only its rank number; name, votes, face and the
                // watch click are set only for a real role.
                if (allRankingData[i].iRoleID != 0)
                {
                    rankNumberBox.userID = allRankingData[i].iRoleID;
                    rankNumberBox.SetUserName(allRankingData[i].strRoleName);
                    rankNumberBox.SetVote(allRankingData[i].iVotes);
                    rankNumberBox.SetFace(allRankingData[i].sSalonID, allRankingData[i].iHairColor);
                    rankNumberBox.onClick = OnClickWatch;
                    // The watch button is disabled on the player's own entry, so OnClickWatch is
                    // only reached for other contestants.
                    rankNumberBox.SetButtonStatus(allRankingData[i].iRoleID == SWDApplication.instance.roleSystem.GetRoleID() ? false : true);//不能觀看自己
                }

                rankBoxs.Add(rankNumberBox);
            }

            // Records the last data index drawn so CreateRankBoxOnDrag continues after it; a
            // trailing null entry is not recorded.
            m_CurrUpdateIndex = i;
        }

        // Grid sort and scroll reset run after the batch so the new boxes are laid out and the
        // view returns to its start.
        m_BetterGrid.SortBasedOnScrollMovement();
        m_UIScrViRank.ResetPosition();
        
    }

    /// <summary>
    /// 下拉時繼續建立格子
    /// </summary>
    private void CreateRankBoxOnDrag()
    {
        // Adds the next batch after the last drawn index, using the same box setup as
        // CreateRankBoxInit.
        List<S_MastersRanking> allRankingData = SWDApplication.instance.mastersSystem.rankDatas;

        //如果排行榜格子數已經同於總資料數就不再繼續
        if (rankBoxs.Count >= allRankingData.Count)
            return;

        int updateIndex = m_CurrUpdateIndex;
        // The range runs from one past the last index up to PREPARE_COUNT + updateIndex - 1, so
        // each drag adds up to 19 boxes: after the first batch ends at 19, a drag draws indexes 20
        // to 38.
        for (int i = updateIndex + 1; i < PREPARE_COUNT + updateIndex; i++)
        {
            if (i > allRankingData.Count - 1)
            {
                break;
            }
            if (allRankingData[i] == null)
            {
                continue;
            }

            GameObject prefab = null;

            switch (allRankingData[i].iRank)
            {
                case 1: prefab = firstBoxPrefab; break;
                default: prefab = rankBoxPrefab; break;
            }

            GameObject gob = Instantiate(prefab) as GameObject;
            gob.transform.parent = m_BetterGrid.transform;
            // Here the offset uses i + 1, so index 20 sits 21 × 125 = 2625 below the prefab's
            // position.
            gob.transform.localPosition = rankBoxPrefab.transform.localPosition + new Vector3(0.0f, EACH_BOX_HEIGHT * -(i + 1), 0.0f);
            gob.transform.localScale = Vector3.one;
            gob.SetActive(true);
            
            Masters_RankNumberBox rankNumberBox = gob.GetComponent<Masters_RankNumberBox>();
            if (rankNumberBox != null)
            {
                rankNumberBox.SetRank(allRankingData[i].iRank);
                if (allRankingData[i].iRoleID != 0)
                {
                    rankNumberBox.userID = allRankingData[i].iRoleID;
                    rankNumberBox.SetUserName(allRankingData[i].strRoleName);
                    rankNumberBox.SetVote(allRankingData[i].iVotes);
                    rankNumberBox.SetFace(allRankingData[i].sSalonID, allRankingData[i].iHairColor);
                    rankNumberBox.onClick = OnClickWatch;
                    rankNumberBox.SetButtonStatus(allRankingData[i].iRoleID == SWDApplication.instance.roleSystem.GetRoleID() ? false : true);//不能觀看自己
                }

                rankBoxs.Add(rankNumberBox);
            }

            m_CurrUpdateIndex = i;
        }


        // The grid is re-sorted and the scroll view reset after each added batch, as in the first
        // build.
        m_BetterGrid.SortBasedOnScrollMovement();
        m_UIScrViRank.ResetPosition();
    }


    /// <summary>
    /// 清除格子方塊
    /// </summary>
    private void ClearRankBox()
    {
        // Each box object is destroyed, skipping entries already gone, then the list is dropped
        // and unused assets are unloaded to free what the boxes held.
        if (rankBoxs != null)
        {
            for (int i = 0; i < rankBoxs.Count; i++)
            {
                if (rankBoxs[i] == null)
                {
                    continue;
                }
                Destroy(rankBoxs[i].gameObject);
            }

        }
        rankBoxs = null;
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 創造獎勵格子方塊
    /// </summary>
    public void CreateGiftBox()
    {
        //比賽系統
        S_Masters_Tmp competitionTemp = SWDApplication.instance.mastersSystem.MastersTmp;
        // Reward templates are read by consecutive GUIDs starting at RewardGUID, one per reward
        // row, and each feeds one gift box; nothing is built when MastersTmp is null.
        if (competitionTemp != null)
        {
            int index = competitionTemp.RewardGUID;
            //只會有一種獎勵顯示 而且沒有使用卡
            for (int i = 0; i < 15; i++)//強制只用15格去Load
            {
                // The first missing template ends the whole build, so rows after a gap in GUIDs
                // are never shown.
                S_Reward_Tmp rewardTemp = GameDataDB.RewardDB.GetData(index);
                if (rewardTemp == null)
                {
                    SWDApplication.UniWarningDebug("沒有獎勵樣版了:" + index);
                    return;
                }
                index++;

                Masters_RankGiftBox giftBox = null;

                // Boxes assigned in the inspector are reused first; more are created from
                // giftBoxPrefab only when i passes the existing count.
                if (i < giftBoxs.Count)
                {
                    giftBox = giftBoxs[i];
                    giftBox.gameObject.SetActive(true);
                }
                else
                {
                    if (giftBoxPrefab == null)
                    {
                        SWDApplication.UniWarningDebug("沒有預製物！");
                        break;
                    }
                    GameObject gob = Instantiate(giftBoxPrefab) as GameObject;
                    gob.transform.parent = giftBoxPrefab.transform.parent;
                    // New boxes are placed 112 units apart starting from the prefab's position,
                    // with index 3 at offset 0; for example, index 5 sits 224 below the prefab.
                    gob.transform.localPosition = giftBoxPrefab.transform.localPosition + new Vector3(0.0f, -112 * (i - 3), 0.0f);
                    gob.transform.localScale = Vector3.one;
                    gob.SetActive(true);

                    giftBox = gob.GetComponent<Masters_RankGiftBox>();
                    // A copy without the gift box script is destroyed and the build ends, so later
                    // rows are not created.
                    if (giftBox == null)
                    {
                        Destroy(gob);
                        SWDApplication.UniWarningDebug("沒有腳本實例！");
                        break;
                    }
                    giftBoxs.Add(giftBox);
                }

                //icon贊助部分
                int iconCount0 = 0;
                int iconCount1 = 0;
                int iconCount2 = 0;
                string iconSprite0 = string.Empty;
                string iconSprite2 = string.Empty;
                UIAtlas iconUI0 = null;
                UIAtlas iconUI1 = null;
                UIAtlas iconUI2 = null;
                string icon = string.Empty;
                int z2 = 0;

                // Clothes fill the separate first slot: the explain entry uses the clothes GUID,
                // and the icon is the first sprite in the clothes atlas whose name contains
                // IconPath, left empty when none matches.
                if (rewardTemp.ClothesGUID > 0)
                {
                    S_Clothes_Tmp clothesTemp = GameDataDB.ClothesDB.GetData(rewardTemp.ClothesGUID);
                    if (clothesTemp != null)
                    {
                        giftBox.AddExplain_0(rewardTemp.ClothesGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);

                        iconUI0 = ResourceManager.Instance.GetUI(clothesTemp.IconAtlas);
                        if (iconUI0 != null)
                        {
                            BetterList<string> sprites = iconUI0.GetListOfSprites();

                            for (int z = 0; z < sprites.size; z++)
                            {
                                if (sprites[z].Contains(clothesTemp.IconPath))
                                {
                                    icon = sprites[z];
                                    break;
                                }
                            }
                         }
                    }
                }
                // Diamond, AP, Exp, Money and the item share two slots in that order; z2 counts
                // slots used, the first reward fills slot 1 and the second slot 2, and a third is
                // counted but matches no case, so it is not shown.
                if (rewardTemp.Diamond > 0)
                { 
                    switch (z2)
                    {
                        // Negative IDs (-1 here, -3 for AP, -2 for money) are passed as the
                        // explain ID for these non-item rewards, each with the Item award type.
                        case 0: giftBox.AddExplain_1(-1, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);  
                            iconCount1 = rewardTemp.Diamond;
                            iconSprite0 = "Icon_Gem";
                            break;
                        case 1: giftBox.AddExplain_2(-1, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                            iconCount2 = rewardTemp.Diamond;
                            iconSprite2 = "Icon_Gem";
                            break;
                    }
                    z2++;
                }
                if (rewardTemp.AP > 0)
                {
                    switch (z2)
                    {
                        case 0: giftBox.AddExplain_1(-3, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                            iconCount1 = rewardTemp.AP; 
                            iconSprite0 = "Icon_Energy";
                            break;
                        case 1: giftBox.AddExplain_2(-3, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                            iconCount2 = rewardTemp.AP; 
                            iconSprite2 = "Icon_Energy";
                            break;
                    }
                    z2++;
                }
                // Exp sets only the count and sprite; unlike the other rewards, it adds no explain
                // entry.
                if (rewardTemp.Exp > 0)
                {
                    switch (z2)
                    {
                        case 0: 
                            iconCount1 = rewardTemp.Exp; 
                            iconSprite0 = "Icon_Exp";
                            break;
                        case 1: 
                            iconCount2 = rewardTemp.Exp; 
                            iconSprite2 = "Icon_Exp";
                            break;
                    }
                    z2++;
                }
                if (rewardTemp.Money > 0)
                {
                    switch (z2)
                    {
                        case 0: giftBox.AddExplain_1(-2, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                            iconCount1 = rewardTemp.Money; 
                            iconSprite0 = "Icon_Money";
                            break;
                        case 1: giftBox.AddExplain_2(-2, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                            iconCount2 = rewardTemp.Money; 
                            iconSprite2 = "Icon_Money";
                            break;
                    }
                    z2++;
                }

                // The item needs both a GUID and a count above zero, and a missing template leaves
                // z2 unchanged so the slot stays free.
                if (rewardTemp.ItemGUID > 0 && rewardTemp.ItemCount > 0)
                {
                    S_Item_Tmp itemTemp = GameDataDB.ItemDB.GetData(rewardTemp.ItemGUID);
                    if (itemTemp != null)
                    {
                        // Only the item reward supplies an atlas for slots 1 and 2; the built-in
                        // sprites such as "Icon_Gem" pass a null atlas.
                        UIAtlas tempUIAtlas = ResourceManager.Instance.GetUI(itemTemp.IconAtlas);
                        switch (z2)
                        {
                            case 0:
                                giftBox.AddExplain_1(rewardTemp.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                                iconCount1 = rewardTemp.ItemCount;
                                iconSprite0 = itemTemp.IconSprite;
                                iconUI1 = tempUIAtlas;
                                break;
                            case 1:
                                giftBox.AddExplain_2(rewardTemp.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
                                iconCount2 = rewardTemp.ItemCount;
                                iconSprite2 = itemTemp.IconSprite;
                                iconUI2 = tempUIAtlas;
                                break;
                        }
                        z2++;
                    }
                }

                //最後呼叫設置
                giftBox.SetItem(iconCount1, iconCount2, iconSprite0, iconSprite2, iconUI1, iconUI2, iconCount0, icon, iconUI0);

                //最後呼叫設置： 第幾名獎勵,幾名
                giftBox.SetRank(rankForNumber[i, 0], rankForNumber[i, 1]);
            }
        }
    }
    #endregion

    /// <summary>
    /// Fifteen rows, one per gift box index: each row is a first and last rank, with 0 as the last
    /// rank for the single-rank rows 1 to 3; row 4 covers ranks 11 to 20.
    /// </summary>
    int[,] rankForNumber = new int[,] { { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 10 }, { 11, 20 }, { 21, 30 }, { 31, 50 }, { 51, 80 }, { 81, 130 }, { 131, 200 }, { 201, 300 }, { 301, 500 }, { 501, 1000 }, { 1001, 2000 }, { 2001, 5000 } };

    #endregion

    #region 拉票委託按鈕
    /// <summary>
    /// 當按下詢問排名時
    /// </summary>
    public void OnClickCheck()
    {
        // A timed-out event shows the timeout window and stops before the dialog opens.
        if (SWDApplication.instance.mastersSystem.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
            return;
        }

        // The cost label is filled from define 806 each time the dialog opens, so it follows
        // current definitions.
        SetAskRankSpendCount(SentenceManager.GetDefineValueInt(806));
        UIFade.FadeInFadeOut(new GameObject[] { checkBoxGO, maskGO }, null, null, null, true);
    }
    /// <summary>
    /// 當按下詢問排名確定時
    /// </summary>
    public void OnClickCheckOK()
    {
        // The request is sent only when CheckCostItem passes with define 808; PostCheckRank then
        // checks define 806 before sending. The dialog closes either way.
        if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, SentenceManager.GetDefineValueInt(808)) == true)
        {
            PostCheckRank();
        }

        // OnWindoeFadeOut hides the mask after the dialog fades out.
        UIFade.FadeOutFadeIn(checkBoxGO, null, OnWindoeFadeOut, null, 0f, true);
    }
    /// <summary>
    /// 當按下詢問排名取消時
    /// </summary>
    public void OnClickCheckReturn()
    {
        UIFade.FadeOutFadeIn(checkBoxGO, null, OnWindoeFadeOut, null, 0f, true);
    }

    #endregion

    #region 排名與獎勵按鈕
    /// <summary>
    /// 點擊排名按鈕
    /// </summary>
    public void OnClickRank()
    {
        // Shows the rank list and hides the gift list, moves focus to the rank tab, and shows
        // nobodyGO when no boxes exist.
        if (rankListGO != null)
        {
            rankListGO.SetActive(true);
        }
        if (rankListGO != null)
        {
            giftListGO.SetActive(false);
        }
        SetRankButton(true);
        SetGiftButton(false);
        if (rankBoxs == null || rankBoxs.Count == 0)
        {
            if (nobodyGO != null)
            {
                nobodyGO.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 點擊獎勵按鈕
    /// </summary>
    public void OnClickGift()
    {
        // Switches to the reward list; nobodyGO is always hidden because the reward list does not
        // depend on ranking data.
        if (rankListGO != null)
        {
            rankListGO.SetActive(false);
        }
        if (rankListGO != null)
        {
            giftListGO.SetActive(true);
        }
        SetGiftButton(true);
        SetRankButton(false);

        if (nobodyGO != null)
        {
            nobodyGO.SetActive(false);
        }
    }
    #endregion

    #region 觀察他人角色
    /// <summary>
    /// 當點擊觀察時
    /// </summary>
    public void OnClickWatch(int roleID) {
        // Starts watching: after the timeout check, unused memory is released and the role ID is
        // kept for a later visit before requesting that role's current Masters data.
        if (SWDApplication.instance.mastersSystem.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
            return;
        }

        SWDApplication.ReleaseUnusedMemory();

        currWatchRoleGuid = roleID;
        PostGetUserRoleData(roleID);
    }
    /// <summary>
    /// Visits the room of the role last chosen in OnClickWatch; currWatchRoleGuid keeps its last
    /// value until another role is watched.
    /// </summary>
    public void OnClickWatchVisit()
    {
        if (SWDApplication.instance.mastersSystem.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
            return;
        }
        PostGetUserRoomData(currWatchRoleGuid);
    }
    /// <summary>
    /// Undoes the watch view: the avatar camera goes back to depth 4, the outfit is reset, the
    /// avatar returns to its default position, and the window fades out.
    /// </summary>
    public void OnClickWatchReturn()
    {
        if (avatarCamera != null) { avatarCamera.depth = 4.0f; }
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();

        UIFade.FadeOutFadeIn(roleWindowGO, null, OnWindoeFadeOut, null, 0f, true);
    }
    /// <summary>
    /// Shared fade-out callback for the ask-rank and watch dialogs; it hides the mask they both
    /// use.
    /// </summary>
    private void OnWindoeFadeOut(object obj)
    {
        if (maskGO != null)
        {
            maskGO.SetActive(false);
        }
    }
    #endregion
    #region 实现自己排名的按钮
    /// <summary>
    /// Closes the own-rank box opened by ReceiveCheckRank.
    /// </summary>
    public void OnClickShowRankBoxOK()      
    {
        UIFade.FadeOutFadeIn(ShowRankBoxGO, null, null, null, 0f, true);
    }
    #endregion

    /// <summary>
    /// Always returns true, so there is no level gate on joining.
    /// </summary>
    private bool CheckLevelAccord()
    {
        return true;
    }

    #region Post
    /// <summary>
    /// 傳送詢問我的排名
    /// </summary>
    private void PostCheckRank()
    {
        // The cost is rechecked against define 806 just before the request is sent, and nothing is
        // sent if it fails.
        int spendGold = SentenceManager.GetDefineValueInt(806);
        if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, spendGold) == false)
        {
            return;
        }
        JsonSlot_Masters.AskRank(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID());
    }

    /// <summary>
    /// 獲取詢問的我的排名
    /// </summary>
    public void ReceiveCheckRank(int rank, int vote)
    {
        // Rank 0 means not entered, so a warning is logged and no box is shown.
        if (rank == 0)
        {
            SWDApplication.UniWarningDebug("未參賽！理論上不可詢問！");
            return;
        }
        if (currRank != null) { currRank.text = rank.ToString(); }
        if (currVote != null) { currVote.text = vote.ToString(); }
        UIFade.FadeInFadeOut(ShowRankBoxGO, null, null, null, true);
    }

    /// <summary>
    /// 傳送獲取玩家角色資料
    /// </summary>
    /// <param name="guid">玩家角色ID</param>
    private void PostGetUserRoleData(int guid)
    {
        // Requests the chosen role's current-period Masters history for this weekly schedule; the
        // reply arrives in ReceiveGetUserRoleData.
        JsonSlot_Masters.GetMastersHistory(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Now, guid);
    }

    public void ReceiveGetUserRoleData(S_MastersHistory userData)
    {
        // The wear, hair color and salon data are kept for OnClickWatchVisit's room view; with
        // null data the value from an earlier watch is kept.
        if (userData != null) {                    
            m_VisitInitData = new S_VisitData();
            m_VisitInitData.sWearID = userData.sWearID;
            m_VisitInitData.iHairColor = userData.iHairColor;
            m_VisitInitData.sSalonID = userData.sSalonID;
        }
        // Dresses the shared avatar in the watched role's outfit, then opens the role window and
        // mask; the avatar is moved only once the fade-in ends.
        SWDApplication.instance.mastersSystem.SetAvatarClothes(userData, true);

        UIFade.FadeInFadeOut(new GameObject[] { roleWindowGO, maskGO }, null, OnRoleWindowFadeIn, null, true);
    }
    private void OnRoleWindowFadeIn(object obj)
    {
        SetAvatarPosition();
    }
    private void SetAvatarPosition()
    {
        // Depth 7 brings the avatar camera in front while the role window is open, and
        // OnClickWatchReturn sets it back to 4 afterwards.
        if (avatarCamera != null)
        {
            avatarCamera.depth = 7.0f;
        }
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(0.0f, -0.68f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.8f, 0.8f, 1.0f));
    }

    /// <summary>
    /// 傳送獲取玩家房間資料
    /// </summary>
    /// <param name="guid">玩家角色ID</param>
    private void PostGetUserRoomData(int guid)
    {
        // Asks for a real-time competition visit to the role; the reply goes to
        // ReceiveGetUserRoomData.
        JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_CompetitionRealTime, guid, 0);
    }

    /// <summary>
    /// Appearance saved by ReceiveGetUserRoleData and passed as the initial look when the visit
    /// room opens.
    /// </summary>
    private S_VisitData m_VisitInitData;

    public void ReceiveGetUserRoomData(S_VisitData visitData)
    {
        // Each visit creates a new copy of the "VisitRoot" prefab and opens the room with the
        // server data and the saved look; without the prefab only a warning is logged.
        GameObject tempVisitGameObject = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");

        if (tempVisitGameObject != null)
        {
            GameObject obj_ = (GameObject)GameObject.Instantiate(tempVisitGameObject);
            VisitManager visitManager = obj_.GetComponent<VisitManager>();
            if (visitManager != null)
            {
                visitManager.OpenVisitRoom(visitData, m_VisitInitData, null, null, true);
            }
        }
        else
        {
            SWDApplication.UniWarningDebug("ERROR:未設置拜訪介面。");
        }
    }

    /// <summary>
    /// 傳送獲取所有排行榜資料
    /// </summary>
    private void PostGetAllRankData()
    {
        // Requests rankings for the current weekly schedule; the reply handler rebuilds the boxes.
        JsonSlot_Masters.GetMastersRanking(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), 0);
    }

    /// <summary>
    /// 設定排行榜訊息
    /// </summary>
    public void ReceiveGetAllRankData()
    {

        // Runs after new ranking data arrives, so the boxes are rebuilt from the updated
        // rankDatas.
        CreateRankBoxInit();
    }
    #endregion

    #region Mine
    /// <summary>
    /// Recomputes join state after a registration change and refreshes the main, canvassing and
    /// change buttons using the same rules as OnEnterPage.
    /// </summary>
    public void OnMastersStateChange()
    {
        isJoined = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emMastersState == ENUM_MastersRegistrationState.ENUM_MastersRegistrationState_NoRegistration ? false : true;
        if (isJoined)
        {
            bool b = false;

            if (b)
            {
                SetMainButton(Status.ShowRank);
            }
            else
            {
                SetMainButton(Status.Uncheck);
            }
        }
        else
        {
            SetMainButton(Status.Unjoin);
        }
        SetCanvassingButton(isJoined);
        SetChangeButton(isJoined);
    }
    #endregion
    #region ENUM

    /// <summary>
    /// Main-button states: Unjoin shows the join button, Uncheck shows the ask-rank button, and
    /// ShowRank shows the my-rank button.
    /// </summary>
    public enum Status : int
    {
        /// <summary>
        /// 尚未加入
        /// </summary>
        Unjoin = 0,
        /// <summary>
        /// 加入了還未詢問
        /// </summary>
        Uncheck = 1,
        /// <summary>
        /// 加入可以看到排名
        /// </summary>
        ShowRank = 2,
    }
    #endregion
}
