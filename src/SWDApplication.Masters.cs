/*
 * Runs a two-tab history page that shows one week's record at a time: either a winner record or
 * the player's own record, fetched through JsonSlot_Masters, with the recorded outfit put on the
 * shared avatar. Tab and arrow clicks send a history request when a list has not been loaded yet,
 * or when its last, oldest entry is reached. ReceiveGetRoleData pairs each reply with its request
 * through a first-in-first-out queue, appends the record to the matching list and redraws only if
 * that tab still has focus. SetWinnerData and SetOwnData fill the labels, arrows and avatar from
 * one record, and the Close methods show the empty state instead. Masters_ReviewBox switches one
 * box between empty, clothes and other layouts and reports its id when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Page controller for the record history. It keeps two record lists, a cursor into each, and which
/// tab is focused, and it drives the avatar system and two cameras while the page is open.
/// </summary>
public class Masters_RecordManager : MastersPage
{
    /// <summary>
    /// Root object handed to the page system by both GetFadeInGOs and GetFadeOutGOs, so the page
    /// fades in and out as one object.
    /// </summary>
    [SerializeField]
    private GameObject managerGO;

    [SerializeField]
    private GameObject[] winnerButtons;

    [SerializeField]
    private GameObject[] ownButtons;

    [SerializeField]
    private UISprite uiSprActivePicForWinner;

    [SerializeField]
    private UISprite uiSprActivePicForOwn;

    [SerializeField]
    private UILabel uiLabActiveNameForWinner;

    [SerializeField]
    private UILabel uiLabActiveNameForOwn;

    [SerializeField]
    private UILabel uiLabUserName;

    [SerializeField]
    private UILabel uiLabOwnRank;

    [SerializeField]
    private UILabel uiLabVoteForWinner;

    [SerializeField]
    private UILabel uiLabVoteForOwn;

    [SerializeField]
    private UILabel uiLabDateForWinner;

    [SerializeField]
    private UILabel uiLabDateForOwn;

    /// <summary>
    /// Content groups for each tab; the Set and Close methods switch them with GameObjectsActive.
    /// </summary>
    [SerializeField]
    private GameObject[] winnerGO;

    [SerializeField]
    private GameObject[] ownGO;

    [SerializeField]
    private GameObject arrowLGO;

    [SerializeField]
    private GameObject arrowRGO;

    /// <summary>
    /// Overlay shown by SetNullMessage for the empty state and hidden whenever a record is drawn.
    /// </summary>
    [SerializeField]
    private GameObject nullMask;

    [SerializeField]
    private UILabel uiLabNullMessage;

    [SerializeField]
    private UISprite uiSprActiveBG;

    Camera avatarCamera;

    /// <summary>
    /// Null until the first winner reply arrives, so null means "never asked" and an empty list
    /// means "asked, nothing found". Index 0 is the first week fetched, and each later entry is an
    /// older week. ReceiveGetRoleData never adds two entries with the same iWeeklyScheduleDBFID.
    /// </summary>
    private List<S_MastersHistory> winnerRecords;

    [SerializeField]
    private GameObject winnerMarkGO;

    /// <summary>
    /// Cursor into winnerRecords. The left arrow increases it toward older weeks and the right
    /// arrow decreases it toward 0.
    /// </summary>
    private int winnerIndex;

    private List<S_MastersHistory> ownRecords;

    private int ownIndex;

    /// <summary>
    /// Role id of the winner last drawn by SetWinnerData; OnClickVisit sends it as the visit
    /// target.
    /// </summary>
    private int currWatchRoleGuid;

    [SerializeField]
    private Collider visitCollider;

    /// <summary>
    /// Starts true, so the first entry opens the own tab; EnterFinished reopens whichever tab was
    /// focused last.
    /// </summary>
    private bool focusOwn = true;

    /// <summary>
    /// One entry per request that was actually sent, true for own and false for winner, in send
    /// order. Because ReceiveGetRoleData dequeues one entry per reply, replies are routed correctly
    /// only if they arrive in the order the requests were sent.
    /// </summary>
    private Queue<bool> pendingOwnRequests = new Queue<bool>();

    Camera particalCamera;
    /// <summary>
    /// Depth the particle camera had at awake; OnClickReturn restores it after OnEnterPage raises
    /// the depth to 8.
    /// </summary>
    float particalCameraDepth;

    public override void MastersAwake()
    {
        base.MastersAwake();

        //設定avatar位置
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;

        //頭銜特效鏡頭
        if(particalCamera == null)
        {
            // Looked up by name only while the field is still null, so the search runs once per
            // instance until it finds something; GameObject.Find returns null when no such object
            // exists.
            particalCamera = GameObject.Find("ParticleCamera").camera;
        }

        if(particalCamera != null)
        {
            particalCameraDepth = particalCamera.depth;
        }
    }

    /// <summary>
    /// Hides the map status UI and raises the particle camera to depth 8 for the time the page is
    /// open.
    /// </summary>
    public override void OnEnterPage(object obj)
    {
        base.OnEnterPage(obj);

        //地圖不需要
        MapSystem.instance.mapTableSystem.StatusUISwitch(false);

        //頭銜特效鏡頭
        particalCamera.depth = 8;
    }

    public override void EnterFinished(bool isReturn)
    {
        base.EnterFinished(isReturn);

        //預設畫面
        if(focusOwn == true)
        {
            OnClickOwn();
        }
        else
        {
            OnClickWinner();
        }

        //當沒有資料時，隱藏模型
        if(focusOwn == true && (ownRecords == null || ownRecords.Count == 0) || focusOwn == false && (winnerRecords == null || winnerRecords.Count == 0))
        {
            SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        }

        //調整人物位置
        SetAvatarPosition();
    }

    public override void QuitFinished()
    {
        base.QuitFinished();

        // Replies that come after the page is left do not reach it.
        pendingOwnRequests.Clear();

        // Leaving the page shows the avatar again, whatever state the tabs left it in.
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    public override GameObject[] GetFadeInGOs()
    {
        return new GameObject[] { managerGO };
    }

    public override GameObject[] GetFadeOutGOs()
    {
        return new GameObject[] { managerGO };
    }

    public void OnClickReturn()
    {
        //恢復avatar
        particalCamera.depth = particalCameraDepth;

        // Puts the avatar camera back to depth 4, undoing the depth 7 set in SetAvatarPosition.
        if (avatarCamera != null)
        {
            avatarCamera.depth = 4;
        }

        //假衣櫃
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);

        //返回
        SWDApplication.instance.mastersSystem.PrevPage();
    }

    /// <summary>
    /// 設定優勝者記錄功能按鈕
    /// </summary>
    /// <param name="isFocus"></param>
    public void SetWinnerButton(bool isFocus)
    {
        // Needs at least two entries: [0] is shown when the tab is not focused and [1] when it is.
        // A null array, or one that is too short, leaves the buttons untouched.
        if(winnerButtons == null)
        {
            return;
        }

        if(winnerButtons.Length < 2)
        {
            return;
        }

        winnerButtons[0].SetActive(!isFocus);
        winnerButtons[1].SetActive(isFocus);
    }

    /// <summary>
    /// 設定自己的記錄功能按鈕
    /// </summary>
    /// <param name="isFocus"></param>
    public void SetOwnButton(bool isFocus)
    {
        // Same two-state layout as SetWinnerButton, for the own tab.
        if (ownButtons == null)
        {
            return;
        }

        if (ownButtons.Length < 2)
        {
            return;
        }

        ownButtons[0].SetActive(!isFocus);
        ownButtons[1].SetActive(isFocus);
    }

    #region 生放人物資訊的函式

    /// <summary>
    /// 設定活躍人物照片
    /// </summary>
    /// <param name="sprName"></param>
    public void SetActivePicture(string sprName, UIAtlas uiAt = null)
    {
        // Both the winner and own picture sprites receive the same value. A sprite changes only
        // when an atlas is given or the name is non-empty, and the atlas is replaced only when one
        // is given, so a name alone is looked up in the sprite's current atlas.
        if(uiSprActivePicForWinner != null)
        {
            if(uiAt != null || sprName != string.Empty)
            {
                if(uiAt != null)
                {
                    uiSprActivePicForWinner.atlas = uiAt;
                }

                uiSprActivePicForWinner.spriteName = sprName;
            }
        }

        if (uiSprActivePicForOwn != null)
        {
            if (uiAt != null || sprName != string.Empty)
            {
                if (uiAt != null)
                {
                    uiSprActivePicForOwn.atlas = uiAt;
                }

                uiSprActivePicForOwn.spriteName = sprName;
            }
        }
    }

    /// <summary>
    /// 設定活躍人物背景
    /// </summary>
    /// <param name="sprName"></param>
    public void SetActiveBG(string sprName, UIAtlas uiAt = null)
    {
        // Same rule as SetActivePicture, applied to the single background sprite.
        if(uiSprActiveBG != null)
        {
            if(uiAt != null || sprName != string.Empty)
            {
                if(uiAt != null)
                {
                    uiSprActiveBG.atlas = uiAt;
                }

                uiSprActiveBG.spriteName = sprName;
            }
        }
    }

    /// <summary>
    /// 設定活躍人物名稱
    /// </summary>
    /// <param name="aName"></param>
    public void SetActiveName(string aName)
    {
        // Writes the same name to both tab labels, so the hidden tab's label also carries the last
        // value written.
        if(uiLabActiveNameForWinner != null)
        {
            uiLabActiveNameForWinner.text = aName;
        }

        if(uiLabActiveNameForOwn != null)
        {
            uiLabActiveNameForOwn.text = aName;
        }
    }

    /// <summary>
    /// 設定角色名稱
    /// </summary>
    /// <param name="uName"></param>
    public void SetUserName(string uName)
    {
        if(uiLabUserName != null)
        {
            uiLabUserName.text = uName;
        }
    }

    /// <summary>
    /// 設定角色排名
    /// </summary>
    /// <param name="rank"></param>
    public void SetOwnRank(string rank)
    {
        if(uiLabOwnRank != null)
        {
            uiLabOwnRank.text = rank;
        }
    }

    /// <summary>
    /// 設定角色票數
    /// </summary>
    /// <param name="vote"></param>
    public void SetVote(int vote)
    {
        // Both vote labels are set, and skipped individually when unassigned.
        if(uiLabVoteForWinner != null)
        {
            uiLabVoteForWinner.text = vote.ToString();
        }

        if(uiLabVoteForOwn != null)
        {
            uiLabVoteForOwn.text = vote.ToString();
        }
    }

    /// <summary>
    /// 設定日期
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    public void SetDate(int year, int month, int day)
    {
        if(uiLabDateForWinner != null)
        {
            // Writes the three parts joined by commas with no zero padding, so month 3 shows as
            // "3", not "03".
            uiLabDateForWinner.text = year + "," + month + "," + day;
        }

        if(uiLabDateForOwn != null)
        {
            uiLabDateForOwn.text = year + "," + month + "," + day;
        }
    }

    /// <summary>
    /// 開啟顯示內容的ＧＯ
    /// </summary>
    /// <param name="isWinner"></param>
    public void OpenPageGO(bool isWinner)
    {
        // Shows exactly one tab's content: winnerGO follows isWinner and ownGO follows its
        // opposite. Null entries are skipped.
        if(winnerGO != null)
        {
            for(int i = 0; i < winnerGO.Length; i++)
            {
                if(winnerGO[i] != null)
                {
                    winnerGO[i].SetActive(isWinner);
                }
            }
        }

        if(ownGO != null)
        {
            for(int i = 0; i < ownGO.Length; i++)
            {
                if(ownGO[i] != null)
                {
                    ownGO[i].SetActive(!isWinner);
                }
            }
        }
    }

    /// <summary>
    /// 沒有任何紀錄時的狀態
    /// </summary>
    /// <param name="isWinner"></param>
    public void SetNullMessage(bool isWinner)
    {
        // Shows the overlay and picks its text by tab through SentenceManager system sentences. A
        // missing label only logs a warning, and the mask still shows.
        NullMaskSwitch(true);

        if(uiLabNullMessage != null)
        {
            uiLabNullMessage.text = ((isWinner == true) ? SentenceManager.GetSystemSentence(7024) : SentenceManager.GetSystemSentence(7023));
        }
        else
        {
            SWDApplication.UniWarningDebug("無紀錄訊息界面空值。");
        }
    }

    public void NullMaskSwitch(bool sw)
    {
        if(nullMask != null)
        {
            nullMask.SetActive(sw);
        }
    }

    #endregion

    #region 生放人物更換服裝的函式

    private void SetAvatarPosition()
    {
        //avatar鏡頭
        if (avatarCamera != null)
        {
            // Called on page entry and after every outfit change, so the avatar camera depth,
            // position and scale stay fixed while records change.
            avatarCamera.depth = 7;
        }

        //設定avatar位置
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-0.5f, -0.9f, 1));
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(0.9f, 0.9f, 1));
    }

    /// <summary>
    /// 設定優勝者的資料
    /// </summary>
    /// <param name="winnerRecord"></param>
    private void SetWinnerData(S_MastersHistory winnerRecord)
    {
        //視覺化資料：防止回傳送晚
        initWearData = new S_VisitData();
        // Captures the outfit of the winner on screen at this moment. ReceiveGetWinnerRoomData
        // passes this copy to OpenVisitRoom, so a visit uses the record that was shown, not
        // whatever the reply carries.
        initWearData.sWearID = winnerRecord.sWearID;
        initWearData.iHairColor = winnerRecord.iHairColor;
        initWearData.sSalonID = winnerRecord.sSalonID;

        //設定GO的狀態
        GameObjectsActive(winnerGO, true);
        // Only the winner content group is shown; the own group is hidden.
        GameObjectsActive(ownGO, false);

        //設定按鈕
        SetWinnerButton(true);
        SetOwnButton(false);

        //關閉錯誤訊息
        NullMaskSwitch(false);

        //保留優勝者的GUID
        currWatchRoleGuid = winnerRecord.iRoleID;

        //設定狀態
        SetActivePicture(string.Empty);
        // The week name is found through two lookups: iWeeklyScheduleDBFID gives the schedule, and
        // its MastersGUID gives the MastersDB entry. If either lookup misses, the name labels keep
        // their previous text.
        S_WeeklySchedule_Tmp tmpSchedule = GameDataDB.WeeklyScheduleDB.GetData(winnerRecord.iWeeklyScheduleDBFID);

        if (tmpSchedule != null)
        {
            S_Masters_Tmp master = GameDataDB.MastersDB.GetData(tmpSchedule.MastersGUID);

            if (master != null)
            {
                SetActiveName(master.Name);
            }
        }

        // The winner view shows no rank, so the shared rank label is blanked.
        SetOwnRank(string.Empty);
        SetVote(winnerRecord.iVotes);
        SetUserName(winnerRecord.strRoleName);

        tmpSchedule = GameDataDB.WeeklyScheduleDB.GetData(winnerRecord.iWeeklyScheduleDBFID);

        if(tmpSchedule != null)
        {
            // Validity_End packs the date as year*10000 + month*100 + day. Dividing by 10000 keeps
            // the digits above the last four, (value % 10000) / 100 gives the middle two, and
            // value % 100 gives the last two.
            SetDate(tmpSchedule.Validity_End / 10000, (tmpSchedule.Validity_End % 10000) / 100, (tmpSchedule.Validity_End % 100));
        }

        // Index 0 is the newest week fetched, so the right arrow, which steps toward index 0, is
        // hidden there.
        if(winnerIndex > 0)
        {
            ArrowRSwitch(true);
        }
        else
        {
            ArrowRSwitch(false);
        }

        // OnClickArrowL asks for iWeeklyScheduleDBFID - 1 at the end of the list, so the left
        // arrow is hidden once the record's week equals mastersSystem.iMinWeeklyScheduleDBFID.
        if(winnerRecord.iWeeklyScheduleDBFID == SWDApplication.instance.mastersSystem.iMinWeeklyScheduleDBFID)
        {
            ArrowLSwitch(false);
        }
        else
        {
            ArrowLSwitch(true);
        }

        SetAvatarWear(winnerRecord);

        //當是玩家時隱藏參觀按鈕
        if(visitCollider != null)
        {
            // The visit button is hidden when the winner shown is the player's own role.
            if(currWatchRoleGuid == SWDApplication.instance.roleSystem.GetRoleID())
            {
                visitCollider.gameObject.SetActive(false);
            }
            else
            {
                visitCollider.gameObject.SetActive(true);
            }

        }

        // Turns the avatar back on after EnterFinished, a Close method or RecordNull hid it.
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    /// <summary>
    /// 設定玩家自己的看醒來
    /// </summary>
    /// <param name="ownRecord"></param>
    private void SetOwnData(S_MastersHistory ownRecord)
    {
        //設定GO的狀態
        GameObjectsActive(winnerGO, false);
        // Only the own content group is shown; the winner group is hidden.
        GameObjectsActive(ownGO, true);

        //設定按鈕
        SetWinnerButton(false);
        SetOwnButton(true);

        //啟用頭貼
        NullMaskSwitch(false);

        //設定狀態
        SetActivePicture(string.Empty);
        S_WeeklySchedule_Tmp tmpSchedule = GameDataDB.WeeklyScheduleDB.GetData(ownRecord.iWeeklyScheduleDBFID);

        if (tmpSchedule != null)
        {
            S_Masters_Tmp master = GameDataDB.MastersDB.GetData(tmpSchedule.MastersGUID);

            if (master != null)
            {
                SetActiveName(master.Name);
            }
        }

        // The rank label is system sentence 7043 followed by the numeric rank, joined as plain
        // text.
        SetOwnRank(SentenceManager.GetSystemSentence(7043) + ownRecord.iRank);
        SetVote(ownRecord.iVotes);

        tmpSchedule = GameDataDB.WeeklyScheduleDB.GetData(ownRecord.iWeeklyScheduleDBFID);

        if (tmpSchedule != null)
        {
            SetDate(tmpSchedule.Validity_End / 10000, (tmpSchedule.Validity_End % 10000) / 100, (tmpSchedule.Validity_End % 100));
        }

        //箭頭顯示
        if(ownIndex > 0)
        {
            ArrowRSwitch(true);
        }
        else
        {
            ArrowRSwitch(false);
        }

        // iLastTime is the week id OnClickArrowL requests for the next older own record; 0 means
        // there is none, so the left arrow is hidden.
        if(ownRecord.iLastTime == 0)
        {
            ArrowLSwitch(false);
        }
        else
        {
            ArrowLSwitch(true);
        }

        SetAvatarWear(ownRecord);

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
    }

    private void SetAvatarWear(S_MastersHistory ownRecord)
    {
        // A null record leaves the avatar as it is.
        if(ownRecord == null)
        {
            return;
        }

        // Clears every piece first, so nothing from the previously shown record stays on the
        // avatar.
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

        //如果有穿衣服
        if (ownRecord.sWearID != null)
        {
            //先佔位子
            //衣服
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
            // Each of these three positions gets 0 first and is overwritten in the loop below only
            // by an item of that position, so a position with no item in the record stays at 0.
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
            SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0); //裙褲占這三位

            // This first pass only fills the three positions above. Ids missing from ClothesDB are
            // skipped here.
            for (int i = 0; i < ownRecord.sWearID.Length; i++)
            {
                S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(ownRecord.sWearID[i]);

                if (clothes == null)
                {
                    continue;
                }

                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);
                }

                //衣服
                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);
                }

                //裙子或是褲子
                if (clothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
                {
                    SWDApplication.instance.avatarSystem.SetTmpPart(clothes.WearPosition, clothes.GUID);
                }
            }

            //再換衣服
            for (int i = 0; i < ownRecord.sWearID.Length; i++)
            {
                // This second pass applies every id in the list to the avatar, in list order.
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ownRecord.sWearID[i], true);
            }
        }

        // Salon items are applied after clothes. A null salon array skips this step, but the hair
        // color below is always set.
        if (ownRecord.sSalonID != null)
        {
            for (int i = 0; i < ownRecord.sSalonID.Length; i++)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ownRecord.sSalonID[i], true);
            }
        }

        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(ownRecord.iHairColor);
        SetAvatarPosition();
    }

    /// <summary>
    /// 關閉優勝者資料
    /// </summary>
    private void CloseWinnerData()
    {
        //設定GO的狀態
        GameObjectsActive(winnerGO, false);
        // Empty state for the winner tab: both content groups are hidden, the winner button stays
        // focused, and the winner empty message replaces the arrows and avatar.
        GameObjectsActive(ownGO, false);

        //設定按鈕
        SetWinnerButton(true);
        SetOwnButton(false);

        //啟用頭貼
        SetNullMessage(true);

        //箭頭顯示
        ArrowRSwitch(false);
        ArrowLSwitch(false);

        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
    }

    /// <summary>
    /// 關閉玩家自己的資料
    /// </summary>
    private void CloseOwnData()
    {
        //設定GO的狀態
        GameObjectsActive(winnerGO, false);
        // Empty state for the own tab, mirroring CloseWinnerData but with the own button focused
        // and the own empty message.
        GameObjectsActive(ownGO, false);

        //設定按鈕
        SetWinnerButton(false);
        SetOwnButton(true);

        //啟用頭貼
        SetNullMessage(false);

        //箭頭顯示
        ArrowRSwitch(false);
        ArrowLSwitch(false);

        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
    }

    /// <summary>
    /// 沒有紀錄
    /// </summary>
    private void RecordNull()
    {
        //頭先砍了
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);

        //關閉箭頭
        ArrowRSwitch(false);
        // Hides the arrows, blanks the shared name and shows the winner empty message, without
        // changing buttons or content groups.
        ArrowLSwitch(false);

        SetActiveName(string.Empty);
        SetNullMessage(true);
    }

    /// <summary>
    /// A null array is ignored and null entries are skipped, so partly filled inspector arrays are
    /// allowed.
    /// </summary>
    private void GameObjectsActive(GameObject[] gos, bool active)
    {
        if(gos == null)
        {
            return;
        }

        for(int i = 0; i < gos.Length; i++)
        {
            if(gos[i] != null)
            {
                gos[i].SetActive(active);
            }
        }
    }

    #endregion

    #region 按鈕及動畫相關函式

    public void OnClickWinner()
    {
        focusOwn = false;

        //設定按鈕
        SetWinnerButton(true);
        SetOwnButton(false);
        
        //確認上週有沒有優勝者資料
        if(winnerRecords == null)
        {
            // The first open asks for the week before the current schedule week. Player id 0 in
            // PostGetWinnerData means "winner", not a role.
            int prevWeek = SWDApplication.instance.mastersSystem.GetPrevWeeklyScheduleDBFID(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID());
            PostGetWinnerData(prevWeek);
        }
        else
        {
            //已經有過一次了就顯示沒有資料
            if(winnerRecords.Count == 0)
            {
                // The list exists but is empty: an earlier reply found nothing, so the empty state
                // is shown instead of asking again.
                CloseWinnerData();
            }

            if(winnerRecords.Count > 0)
            {
                // The clamp keeps the cursor inside the list. For example, an index of 5 on a list
                // of 3 shows entry 2.
                winnerIndex = Mathf.Clamp(winnerIndex, 0, winnerRecords.Count - 1);
                SetWinnerData(winnerRecords[winnerIndex]);
            }

            //優勝者標誌啟用
            if (winnerMarkGO != null)
            {
                // Set whenever winnerRecords exists, whether or not it is empty.
                winnerMarkGO.layer = 25;
            }
        }
    }

    public void OnClickOwn()
    {
        focusOwn = true;

        //設定按鈕
        SetWinnerButton(false);
        SetOwnButton(true);

        //確認上週有沒有自己的資料
        if (ownRecords == null)
        {
            // Same start week as the winner tab, but the request carries the player's role id.
            int prevWeek = SWDApplication.instance.mastersSystem.GetPrevWeeklyScheduleDBFID(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID());
            PostGetOwnData(prevWeek);
        }
        else
        {
            //已經有過一次了就顯示沒有資料
            if (ownRecords.Count == 0)
            {
                CloseOwnData();
            }

            if(ownRecords.Count > 0)
            {
                ownIndex = Mathf.Clamp(ownIndex, 0, ownRecords.Count - 1);
                SetOwnData(ownRecords[ownIndex]);
            }

        }
    }

    public void OnClickArrowL()
    {
        bool boolWinner = false, boolOwn = true;
        // Runs before every arrow step, whether or not a request follows.
        SWDApplication.ReleaseUnusedMemory();

        if (focusOwn == boolWinner)
        {
            // Trace with a winner list of 3 at index 1: the index becomes 2 and entry 2 is shown.
            // With index 2, the week id of entry 2 minus 1 is requested, and its reply is appended
            // at index 3 and shown.
            winnerIndex = Mathf.Clamp(winnerIndex, 0, winnerRecords.Count - 1);

            if (winnerIndex < winnerRecords.Count - 1)
            {
                ++winnerIndex;
                SetWinnerData(winnerRecords[winnerIndex]);
            }
            else
            {
                //上個禮拜
                PostGetWinnerData(winnerRecords[winnerIndex].iWeeklyScheduleDBFID - 1);
            }
        }
        else if (focusOwn == boolOwn)
        {
            // Older own records are not found by subtracting 1; the week to ask for comes from the
            // current record's iLastTime.
            ownIndex = Mathf.Clamp(ownIndex, 0, ownRecords.Count - 1);

            if (ownIndex < ownRecords.Count - 1)
            {
                ++ownIndex;
                SetOwnData(ownRecords[ownIndex]);
            }
            else
            {
                //從資料裡面拿上個禮拜的GUID
                PostGetOwnData(ownRecords[ownIndex].iLastTime);
            }
        }
    }

    public void OnClickArrowR()
    {
        bool boolown = true, boolWinner = false;
        SWDApplication.ReleaseUnusedMemory();

        if (focusOwn == boolWinner)
        {
            // At index 0 there is nothing newer to show, so the click does nothing. Newer weeks
            // are always already in the list, because the list only grows toward older weeks.
            if (winnerIndex <= 0)
            {
                return;
            }

            --winnerIndex;

            winnerIndex = Mathf.Clamp(winnerIndex, 0, winnerRecords.Count - 1);

            SetWinnerData(winnerRecords[winnerIndex]);
        }
        else if (focusOwn == boolown)
        {
            if(ownIndex <= 0)
            {
                return;
            }

            --ownIndex;

            // Steps toward index 0; records between the ends are already in ownRecords, so no
            // request is sent.
            ownIndex = Mathf.Clamp(ownIndex, 0, ownRecords.Count - 1);

            SetOwnData(ownRecords[ownIndex]);
        }
    }

    private void ArrowRSwitch(bool sw)
    {
        if(arrowRGO != null)
        {
            arrowRGO.SetActive(sw);
        }
    }

    private void ArrowLSwitch(bool sw)
    {
        if(arrowLGO != null)
        {
            arrowLGO.SetActive(sw);
        }
    }

    #endregion

    #region 參觀
    /// <summary>
    /// The reply comes back through ReceiveGetWinnerRoomData.
    /// </summary>
    public void OnClickVisit()
    {
        //取得家園資料
        PostGetUserRoomData(currWatchRoleGuid);
    }

    #endregion

    #region Server Json

    /// <summary>
    /// 取得優勝者歷史資料
    /// </summary>
    /// <param name="prevWeekGuid"></param>
    private void PostGetWinnerData(int prevWeekGuid)
    {
        // A queue entry is added only when the send call returns true, so a request that was not
        // sent never takes a reply slot.
        if (JsonSlot_Masters.GetMastersHistory(prevWeekGuid, ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_History, 0))
        {
            pendingOwnRequests.Enqueue(false);
        }
    }

    /// <summary>
    /// 取得自己歷史資料
    /// </summary>
    /// <param name="prevWeekGuid"></param>
    private void PostGetOwnData(int prevWeekGuid)
    {
        // The same request as for winners, but with the player's role id, and it is queued as an
        // own request.
        if (JsonSlot_Masters.GetMastersHistory(prevWeekGuid, ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_History, SWDApplication.instance.roleSystem.GetRoleID()))
        {
            pendingOwnRequests.Enqueue(true);
        }
    }

    public void ReceiveGetRoleData(S_MastersHistory record)
    {
        bool boolWinner = false, boolOwn = true;

        // The reply is routed by the tab that asked for it, and is only displayed when that tab
        // is still focused.
        bool requestOwn = pendingOwnRequests.Count > 0 ? pendingOwnRequests.Dequeue() : focusOwn;

        if (requestOwn == boolWinner)
        {
            if(winnerRecords == null)
            {
                // Created even when the reply holds no record, so later tab clicks see an empty
                // list and show the empty state instead of asking again.
                winnerRecords = new List<S_MastersHistory>();
            }

            // A null record or week id 0 means no record. If the list is already non-empty, for
            // example at the older end of the list, the current view is kept as it is.
            if(record == null || record.iWeeklyScheduleDBFID == 0)
            {
                if (winnerRecords.Count == 0)
                {
                    if (focusOwn == boolWinner)
                    {
                        CloseWinnerData();
                    }
                    SWDApplication.UniWarningDebug("沒有任何優勝者的資料！");
                    return;
                }
                else
                {
                    return;
                }
            }

            // A week that is already in the list is dropped without moving the cursor or
            // redrawing.
            for(int i = 0; i < winnerRecords.Count; i++)
            {
                if(winnerRecords[i].iWeeklyScheduleDBFID == record.iWeeklyScheduleDBFID)
                {
                    return;
                }
            }

            winnerRecords.Add(record);

            // The cursor moves to the new record even when the other tab has focus, so returning
            // to this tab shows it.
            winnerIndex = winnerRecords.Count - 1;
            if (focusOwn == boolWinner)
            {
                SetWinnerData(record);
            }
        }
        else if (requestOwn == boolOwn)
        {
            if (ownRecords == null)
            {
                ownRecords = new List<S_MastersHistory>();
            }

            // Same handling as the winner branch, except no warning is logged.
            if (record == null || record.iWeeklyScheduleDBFID == 0)
            {
                if (ownRecords.Count == 0)
                {
                    if (focusOwn == boolOwn)
                    {
                        CloseOwnData();
                    }
                    return;
                }
                else
                {
                    return;
                }
            }

            for (int i = 0; i < ownRecords.Count; i++)
            {
                if (ownRecords[i].iWeeklyScheduleDBFID == record.iWeeklyScheduleDBFID)
                {
                    return;
                }
            }

            ownRecords.Add(record);

            // Like the winner branch, the cursor jumps to the appended record.
            ownIndex = ownRecords.Count - 1;
            if (focusOwn == boolOwn)
            {
                SetOwnData(record);
            }
        }
    }

    #endregion

    #region 拜訪優勝者

    /// <summary>
    /// 取得玩家家園的資料
    /// </summary>
    /// <param name="guid"></param>
    void PostGetUserRoomData(int guid)
    {
        // Visit request for the given role; the reply arrives at ReceiveGetWinnerRoomData.
        JsonSlot_Social.Visit(ENUM_VisitType.ENUM_VisitType_HistoryRealTime, guid, 0);
    }

    public void ReceiveGetWinnerRoomData(S_VisitData visitData)
    {
        // A new VisitRoot instance is created from the prefab for each reply. If the prefab or its
        // VisitManager is not found, no room opens.
        GameObject prefab_VisitRoot = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");

        if (prefab_VisitRoot != null)
        {
            GameObject go = GameObject.Instantiate(prefab_VisitRoot) as GameObject;
            VisitManager root = go.GetComponent<VisitManager>();

            if (root != null)
            {
                root.OpenVisitRoom(visitData, initWearData, null, null, false);
            }
        }
    }

    /// <summary>
    /// Null until SetWinnerData first runs; it holds the outfit of the winner last drawn.
    /// </summary>
    S_VisitData initWearData;

    #endregion
}

/// <summary>
/// One selectable box that shows one of three layouts and reports its boxID when clicked.
/// </summary>
public class Masters_ReviewBox : MonoBehaviour
{
    public delegate void OnClickHandler(int id);

    /// <summary>
    /// Chooses which of the three GameObject groups SetActive shows; Not shows the closed group.
    /// </summary>
    public enum EContentType
    {
        Not,
        Clothes,
        Other
    }

    /// <summary>
    /// Value sent to onClick, which identifies this box to whoever set the handler.
    /// </summary>
    [SerializeField]
    private int boxID;

    [SerializeField]
    private GameObject[] forCloseGOs;

    [SerializeField]
    private GameObject[] forClothesGOs;

    [SerializeField]
    private GameObject[] forOtherGOs;

    [SerializeField]
    private UISprite uiSprItemClothes;

    [SerializeField]
    private UISprite uiSprItemOther;

    [SerializeField]
    private UISprite uiSprBoxBG;

    [SerializeField]
    private UILabel uiLabPower;

    [SerializeField]
    private UILabel uiLabCount;

    public OnClickHandler onClick;

    /// <summary>
    /// Switches on only the group that matches type and switches off the other two. Null arrays and
    /// null entries are skipped.
    /// </summary>
    private void SetActive(EContentType type)
    {
        if (forClothesGOs != null)
        {
            for (int i = 0; i < forClothesGOs.Length; i++)
            {
                if (forClothesGOs[i] != null)
                {
                    if (type == EContentType.Clothes)
                    {
                        forClothesGOs[i].SetActive(true);
                    }
                    else
                    {
                        forClothesGOs[i].SetActive(false);
                    }
                }
            }
        }

        if (forOtherGOs != null)
        {
            for (int i = 0; i < forOtherGOs.Length; i++)
            {
                if (forOtherGOs[i] != null)
                {
                    if (type == EContentType.Other)
                    {
                        forOtherGOs[i].SetActive(true);
                    }
                    else
                    {
                        forOtherGOs[i].SetActive(false);
                    }
                }
            }
        }

        if (forCloseGOs != null)
        {
            for (int i = 0; i < forCloseGOs.Length; i++)
            {
                if (forCloseGOs[i] != null)
                {
                    if (type == EContentType.Not)
                    {
                        forCloseGOs[i].SetActive(true);
                    }
                    else
                    {
                        forCloseGOs[i].SetActive(false);
                    }
                }
            }
        }
    }

    public void SetBoxClose()
    {
        SetActive(Masters_ReviewBox.EContentType.Not);
    }

    /// <summary>
    /// Clothes layout: the power value and the item sprite, with the sprite's atlas replaced by
    /// uiAt.
    /// </summary>
    public void SetBoxOpen(bool isChoosed, int power, string sprName, UIAtlas uiAt)
    {
        bool boolIsChoosed = true;

        SetActive(Masters_ReviewBox.EContentType.Clothes);

        if (uiSprBoxBG != null)
        {
            // isChoosed == !true is the same as isChoosed == false. Unselected boxes get the plain
            // background and selected ones the target background.
            if (isChoosed == !boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect";
            }
            else if (isChoosed == boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect_Target";
            }
        }

        if (uiLabPower != null)
        {
            uiLabPower.text = power.ToString();
        }

        if (uiSprItemClothes != null)
        {
            uiSprItemClothes.atlas = uiAt;
            uiSprItemClothes.spriteName = sprName;
        }
    }

    /// <summary>
    /// Other layout with a new atlas and a count label.
    /// </summary>
    public void SetBoxOpen(bool isChoosed, string sprName, UIAtlas uiAt, int count)
    {
        bool boolIsChoosed = true;

        SetActive(Masters_ReviewBox.EContentType.Other);

        if (uiSprBoxBG != null)
        {
            if (isChoosed == !boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect";
            }
            else if (isChoosed == boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect_Target";
            }
        }

        if (uiSprItemOther != null)
        {
            uiSprItemOther.atlas = uiAt;
            uiSprItemOther.spriteName = sprName;
        }

        if (uiLabCount != null)
        {
            uiLabCount.text = count.ToString();
        }
    }

    /// <summary>
    /// Other layout that keeps the item sprite's current atlas and changes only its name and the
    /// count.
    /// </summary>
    public void SetBoxOpen(bool isChoosed, int count, string sprName)
    {
        bool boolIsChoosed = true;

        SetActive(Masters_ReviewBox.EContentType.Other);

        if (uiSprBoxBG != null)
        {
            if (isChoosed == !boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect";
            }
            else if (isChoosed == boolIsChoosed)
            {
                uiSprBoxBG.spriteName = "Button_GiftSelect_Target";
            }
        }

        if (uiLabCount != null)
        {
            uiLabCount.text = count.ToString();
        }

        if (uiSprItemOther != null)
        {
            uiSprItemOther.spriteName = sprName;
        }
    }

    /// <summary>
    /// Reached as a Unity OnClick message from the UI. It passes boxID to onClick, and does nothing
    /// when no handler is set.
    /// </summary>
    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(boxID);
        }
    }
}
