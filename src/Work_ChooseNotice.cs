/*
 * Drives one notice entry in a work-selection list. SetNoticeGUID loads the notice record from
 * GameDataDB and fills the entry's labels, sprites, difficulty stars and ability-change slots, and
 * it also fills a notice board panel. It sets isBreachNotice when the player's copy of the notice
 * has run out of time, and OnClick uses that flag to choose between the normal selection path and
 * the breach path. OnClick also sets up the direct-complete or quick-finish cost display,
 * depending on a function switch. Update highlights the entry each frame while its GUID is the one
 * stored as selected in tempDataSystem. OnClick does nothing until Start has cached setWorkInfo
 * and a SetNoticeGUID call has loaded a record.
 */
using UnityEngine;
using System.Collections.Generic;

public class Work_ChooseNotice : MonoBehaviour {
    
    /// <summary>
    /// Holds the Work_SetupWorkInfo component that Start fetches; OnClick does nothing while that
    /// lookup has not happened or found nothing.
    /// </summary>
    public GameObject workInfo;

    private Work_SetupWorkInfo setWorkInfo;

    /// <summary>
    /// Starts at 5; OnClick can only lower it, down to the number of ability entries of the clicked
    /// notice.
    /// </summary>
    private int InfoQuantity = 5;
    
    public UILabel noticeName;
    public UILabel needAP ;
    public UISprite noticeIcon = null;
    
    /// <summary>
    /// Template star; SetNoticeGUID clones it once per difficulty point and places the clones in a
    /// row beside it.
    /// </summary>
    public UISprite starSprtie = null;
    public UISprite notStartSprite = null;
    public UISprite pickupSprite = null;
    public UILabel Company;
    public UILabel noticeDate;
    public UILabel progressRate;
    public UILabel progressMax;

    /// <summary>
    /// Slots that SetWordUI fills in order with the ability-change entries from statusList.
    /// </summary>
    [SerializeField]
    private WorkInforItem[] m_InforItems;

    [SerializeField]
    private UILabel m_UILabLimit;

    /// <summary>
    /// Record cached by SetNoticeGUID; it stays null when the GUID is not found in NoticeDB, and
    /// OnClick then does nothing.
    /// </summary>
    private S_Notice_Tmp noticeTmp = null;
    
    private int salary = 0; // 工作薪酬 ( 為了 Set Work Info )

    private bool isBreachNotice = false; // 判斷是否為違約通告
    public Notice_NoticeContent noticeDetail; //通告板視窗

    public Notice_LiftNoticePanel liftNotice; //違約通告板視窗
    /// <summary>
    /// 0 means no notice is assigned, and OnEnable then skips the refresh; Update and OnClick
    /// compare this value with the selected GUID.
    /// </summary>
    public int noticeGUID;

    //UI Object

    [SerializeField]
    private Notice_NoticeContent m_NoticeContent;

    /// <summary>
    /// Shows the sum of the record's five Exp fields, formatted through system sentence 10117.
    /// </summary>
    [SerializeField]
    private UILabel m_UILabExp;

    /// <summary>
    /// Shown only under function switch 32 = 0 when the notice flag is set and the player holds at
    /// least one of item 14.
    /// </summary>
    [SerializeField]
    private GameObject m_DirectCardGO;

    public UILabel enforceDiamondCost; //鑽石扣除
    public UILabel quickItemCost; //道具扣除
    
    private int endMonth; // 結算月份 ( 為了 CheckLabelsChange ) ( 為了 Set Work Info )
    private int endDay; // 結算天數 ( 為了 CheckLabelsChange ) ( 為了 Set Work Info )

    public UISprite breachNoticeIcon; // 違約圖示
    
    /// <summary>
    /// Horizontal spacing in local units between star clones: with Difficulty 3 the stars sit at
    /// template x, x+24 and x+48.
    /// </summary>
    private int starOffset = 24;
    /// <summary>
    /// Entries of the form "word,spriteName", rebuilt by each SetNoticeGUID call and read by
    /// SetWordUI.
    /// </summary>
    private List<string> statusList = new List<string>();
    /// <summary>
    /// Star clones from the last SetNoticeGUID call, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> starList = new List<GameObject>();
    
    void Start() {
        // Unity calls Start once, after the first OnEnable, so the first OnEnable refresh runs
        // before this lookup; that is harmless because OnEnable does not use setWorkInfo.
        setWorkInfo = workInfo.GetComponent<Work_SetupWorkInfo>();
    }

    void OnEnable() {
        // Reloading the record each time the entry is shown refreshes its labels and remaining
        // time; the detail panel is refilled only when this entry is the selected notice.
        if (noticeGUID != 0)
        {
            DetectNoticeIsStart();
            SetNoticeGUID(noticeGUID);
            
            if (noticeTmp != null && SWDApplication.instance.tempDataSystem.selectedNoticeGUID == noticeGUID)
            {
                SetNoticeDetailContent();
            }
        }
    }
    
    void Update()
    {
        
        // Checked every frame, so the highlight follows selection changes made elsewhere without
        // any callback.
        if(SWDApplication.instance.tempDataSystem.selectedNoticeGUID == noticeGUID)
        {
            pickupSprite.enabled = true;
        }
        else
        {
            pickupSprite.enabled = false;
        }

    }

    void OnClick() {

        // Both the cached component and a loaded record are needed; if either is missing, the
        // click changes nothing.
        if (setWorkInfo != null && noticeTmp != null) {
            SetNoticeDetailContent();
            //检测是否为合同通告
            if (!isBreachNotice) {
                // Normal path: it hides the breach button, resets the work panel, passes on the
                // salary, records this notice as selected and clears selectedWorkGUID so that no
                // work item stays selected at the same time.
                Work_SetupWorkList.instance.BreachButtonSwitch(false);
                setWorkInfo.ResetWorkInfo();
                setWorkInfo.SetWorkSalary(salary);
                SWDApplication.instance.tempDataSystem.selectedNoticeGUID = noticeGUID;
				SWDApplication.instance.noticeSystem.friendHelpUI.ChangeWorkContent( Work_FriendHelpUI.EMode.Notice, noticeGUID );
                SWDApplication.instance.tempDataSystem.selectedWorkGUID   = 0;
                
                // Caps InfoQuantity at the number of ability entries, for example 5 becomes 3 for
                // a notice that changes three stats.
                if (statusList.Count < InfoQuantity) {
                    InfoQuantity = statusList.Count;
                }
            }
            else
            {
                // Breach path: it shows the breach button, fills the lift-notice panel and
                // registers this entry with noticeSystem; selectedNoticeGUID is not changed here.
                Work_SetupWorkList.instance.BreachButtonSwitch(true);
                liftNotice.SetLiftNoticeContent(noticeGUID);
                SWDApplication.instance.noticeSystem.SetBreachNotice(this);
            }

            // With switch 32 at 0, a set notice flag and at least one of item 14 show the skip
            // button with a cost of "x1"; otherwise the enforce button shows the record's diamond
            // cost.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 0)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.GetFlag(noticeTmp.NoticeFlag) &&
                SWDApplication.instance.roleSystem.GetItemCount(14) > 0)
                {
                    if (m_DirectCardGO != null)
                        m_DirectCardGO.SetActive(true);
                    if (m_SprDirect != null)
                    {
                        m_SprDirect.spriteName = "Button_Skip";
                        m_SprDirect.transform.parent.GetComponent<UIButton>().normalSprite = "Button_Skip";
                    }
                        
                    enforceDiamondCost.text = "x1";

                }
                else
                {
                    if (m_DirectCardGO != null)
                        m_DirectCardGO.SetActive(false);
                    if (m_SprDirect != null)
                    {
                        m_SprDirect.spriteName = "Button_Enforce";
                        m_SprDirect.transform.parent.GetComponent<UIButton>().normalSprite = "Button_Enforce";
                    }
                    enforceDiamondCost.text = "x" + noticeTmp.CostDiamond;
                }
            }
            else
            {
                // Number of item 14 needed for the quick finish, taken from the record's
                // CostCoupon.
                int quickNeedItem = int.MaxValue;
                if (noticeTmp != null)
                    quickNeedItem = noticeTmp.CostCoupon;

                // The quick button is enabled when the notice flag is set and the item count
                // reaches the cost; for example, CostCoupon 3 with 2 items gives 2 < 3, so the
                // button is disabled.
                Work_SetupWorkList.instance.QuickButtonSwitch(
                    SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.GetFlag(noticeTmp.NoticeFlag) &&
                    !(SWDApplication.instance.roleSystem.GetItemCount(14) < quickNeedItem));

                if (enforceDiamondCost != null)
                    enforceDiamondCost.text = "x" + noticeTmp.CostDiamond;
                
                if (quickItemCost != null)
                    quickItemCost.text = "x" + quickNeedItem;
            }
        }
    }

    /// <summary>
    /// 檢測合約是否開始了 ( 尚未開始檢測，需要 GameServer 提供 )
    /// </summary>
    private void DetectNoticeIsStart() {
        // Hides the not-started sprite unconditionally; no start check happens here.
        notStartSprite.enabled = false;
    }

    /// <summary>
    /// 設定此通告的GUID值
    /// </summary>
    /// <param name="guid"></param>
    public void SetNoticeGUID(int guid) {
        // The GUID is stored before the lookup, so Update and OnEnable use it even when no record
        // is found.
        noticeGUID = guid;
        // 檢測 GUID 以判斷 標題、被邀請對象、需要體力 是否需要改變
        noticeTmp = GameDataDB.NoticeDB.GetData(guid);
        // Cleared before the lookup; when the record is missing, SetWordUI is not called and the
        // slots keep their earlier text.
        statusList.Clear();
        if (noticeTmp == null)
        {
            SWDApplication.UniDebug("noticeTmp NULL : " + guid);
        }
        else
        {

            noticeName.text = noticeTmp.Name;
            needAP.text = noticeTmp.CostAP.ToString();
            m_UILabExp.text = string.Format(SentenceManager.GetSystemSentence(10117), noticeTmp.Exp_Acting + noticeTmp.Exp_Dance + noticeTmp.Exp_Host + noticeTmp.Exp_Model + noticeTmp.Exp_Song);

            if (m_UILabLimit != null)
            {
                // A positive Maximum is shown upright; otherwise an "8" rotated 90 degrees is
                // shown, which draws the shape of the infinity sign.
                if (noticeTmp.Maximum > 0)
                {
                    m_UILabLimit.text = noticeTmp.Maximum.ToString();
                    m_UILabLimit.transform.rotation = Quaternion.identity;
                }
                else
                {
                    m_UILabLimit.text = "8";
                    m_UILabLimit.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
            }

            // Clears any breach state left from an earlier assignment; the expired-time branch
            // below is the only place that sets it again.
            if (breachNoticeIcon.enabled)
            {
                breachNoticeIcon.enabled = false;
                isBreachNotice = false;
            }
            if (noticeIcon != null)
            {
                S_NoticeType_Tmp noticeType_Tmp = GameDataDB.NoticeTypeDB.GetData(noticeTmp.Type);
                if (noticeType_Tmp != null)
                {
                    noticeIcon.atlas = ResourceManager.Instance.GetUI("ActionIcon");
                    noticeIcon.spriteName = noticeType_Tmp.NoticeIcon;
                }
            }
            // The company, remaining time, progress and stars are updated only when the player
            // holds data for this notice; otherwise those labels keep their previous values.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeGUID))
            {
                S_NoticeData myNoticeData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeGUID];
                // The company comes from the record named by the player data's iDBFID, not from
                // the record looked up by guid.
                S_Notice_Tmp notice_Tmp_tmp = GameDataDB.NoticeDB.GetData(myNoticeData.iDBFID);
                if (Company != null)
                {
                    int playSceneGUID = SWDApplication.instance.noticeSystem.GetNoticeScene(notice_Tmp_tmp.CompanyGUID);
                    Company.text = GameDataDB.SceneDB.GetData(playSceneGUID).Name;

                }
                
                // Remaining time is the client end time minus the server time; the seconds are
                // truncated to an int.
                System.TimeSpan timeSpan = new System.TimeSpan(myNoticeData.sEndTimeForClient.Ticks - S_Tools.GetServerDateTime().Ticks);
                int sec = (int)timeSpan.TotalSeconds;
           
                // Cases: indefinite shows sentence 1071; 0 or fewer seconds shows 10029 and marks
                // a breach; under 300 seconds shows 10028; under 3600 seconds shows whole minutes,
                // so 900 seconds gives "15"; otherwise it shows hours and minutes, so 5000 seconds
                // gives "1", the hour word, "23" and the minute word.
                if (notice_Tmp_tmp.IsIndefinite())
                {
                    noticeDate.text = SentenceManager.GetSystemSentence(1071);
                }
                else if (sec <= 0)
                {
                    noticeDate.text = SentenceManager.GetSystemSentence(10029);
                    breachNoticeIcon.enabled = true;
                    isBreachNotice = true;
                    
                    SWDApplication.UniWarningDebug("違約圖像設定");
                    
                }
                else if (sec < 300)
                {

                    noticeDate.text = SentenceManager.GetSystemSentence(10028);
                }
                else if (sec < 3600)
                {

                    noticeDate.text = System.Convert.ToString(sec / 60) + SentenceManager.GetSystemSentence(10027);
                }
                else
                {

                    noticeDate.text = System.Convert.ToString(sec / 3600) + SentenceManager.GetSystemSentence(10026) + System.Convert.ToString((sec % 3600) / 60) + SentenceManager.GetSystemSentence(10027);
                }

                progressRate.text = myNoticeData.iTotalCount.ToString();
                progressMax.text = noticeTmp.TotalCount.ToString();

                SWDApplication.UniWarningDebug("noticeData.iTotalCount" + myNoticeData.iTotalCount + " : Notice ID : " + noticeGUID);
                // The stars of an earlier call are removed first, so they do not stack up.
                foreach (GameObject star in starList)
                    Destroy(star);
                starList.Clear();
                // One clone for each difficulty point; with Difficulty 0 or less, no stars are
                // made.
                for (int i = 0; i < noticeTmp.Difficulty; i++)
                {

                    GameObject objTmp = Instantiate(starSprtie.gameObject) as GameObject;
                    if (objTmp != null)
                    {

                        // Setting transform.parent keeps the world transform, so the local scale
                        // is reset to 1 afterwards; the two-argument Vector3 puts the clone at
                        // local z 0.
                        objTmp.transform.parent = starSprtie.gameObject.transform.parent;
                        objTmp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        objTmp.transform.localPosition = new Vector3(starSprtie.transform.localPosition.x + i * starOffset, starSprtie.transform.localPosition.y);
                        // The clones are activated one by one, so the template itself can stay
                        // hidden.
                        objTmp.SetActive(true);
                        starList.Add(objTmp);
                    }
                }

            }

            // 根據通告設定價錢
            if (noticeTmp.Wage > 0) {
                // A wage of zero or less gives a salary of 0.
                salary = noticeTmp.Wage;
            }
            else {
                salary = 0;
            }
            // Each stat that is not zero adds one entry: positive values use the Title_Ability_Up
            // sprite, negative values use Title_Ability_Down, and zero adds nothing.
            List<AbilityData> abilityData = new List<AbilityData>();
            if (noticeTmp.Acting > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Acting, temp));
            }
            else if(noticeTmp.Acting<0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Acting, temp));
            }
            if (noticeTmp.Song > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Song, temp));
            }
            else if (noticeTmp.Song < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Song, temp));
            }
            if (noticeTmp.Manners > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Manners, temp));
            }
            else if (noticeTmp.Manners < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Manners, temp));
            }
            if (noticeTmp.Eloquence > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Eloquence, temp));
            }
            else if (noticeTmp.Eloquence < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Eloquence, temp));
            }
            if (noticeTmp.Dynamic > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Dynamic, temp));
            }
            else if (noticeTmp.Dynamic < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Dynamic, temp));
            }
            if (noticeTmp.Wit > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Wit, temp));
            }
            else if (noticeTmp.Wit < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Wit, temp));
            }
            if (noticeTmp.Confidence > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Confidence, temp));
            }
            else if (noticeTmp.Confidence < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Confidence, temp));
            }
            if (noticeTmp.Physical > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Physical, temp));
            }
            else if (noticeTmp.Physical < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Physical, temp));
            }
            if (noticeTmp.Sexy > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Sexy, temp));
            }
            else if (noticeTmp.Sexy < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Sexy, temp));
            }
            if (noticeTmp.Rebellion > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Rebellion, temp));
            }
            else if (noticeTmp.Rebellion < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Rebellion, temp));
            }
            if (noticeTmp.Affinity > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Affinity, temp));
            }
            else if (noticeTmp.Affinity < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Affinity, temp));
            }
            if (noticeTmp.Fashion > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Fashion, temp));
            }
            else if (noticeTmp.Fashion < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Fashion, temp));
            }
            // Sorts the twelve stats added so far from the largest value down: Acting 2, Song -1
            // and Wit 5 become Wit, Acting, Song. List.Sort may swap entries with equal values.
            // Fame, Views and Pressure are added after the sort, so they come last in that fixed
            // order.
            abilityData.Sort((AbilityData x, AbilityData y)=> { return y.value.CompareTo(x.value); });
            if (noticeTmp.Fame > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Fame, temp));
            }
            else if (noticeTmp.Fame < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Fame, temp));
            }
            if (noticeTmp.Views > 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views) + ",Title_Ability_Up";
                abilityData.Add(new AbilityData(noticeTmp.Views, temp));
            }
            else if (noticeTmp.Views < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Views, temp));
            }
            if (noticeTmp.Pressure > 0)
            {
                // A positive Pressure gets the Title_Ability_Up_N sprite, unlike the other stats.
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure) + ",Title_Ability_Up_N";
                abilityData.Add(new AbilityData(noticeTmp.Pressure, temp));
            }
            else if (noticeTmp.Pressure < 0)
            {
                string temp = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure) + ",Title_Ability_Down";
                abilityData.Add(new AbilityData(noticeTmp.Pressure, temp));
            }
            // Only the strings are kept; the numeric values were needed only for the sort.
            for (int i = 0; i < abilityData.Count; i++)
            {
                statusList.Add(abilityData[i].str);

            }
            // 設置要求通告預期效果圖像
            SetWordUI(statusList);

            // Fills m_NoticeContent with this class's own method; the separate noticeDetail panel
            // is filled through noticeSystem when the entry is clicked.
            SetupNoticeContentByNoticeGUID(noticeGUID, m_NoticeContent);

        }
    }

    #region++++ 評價 ++++

    [SerializeField]
    private GameObject[] m_EvaluationUIGOs;

    private ENUM_GameEvaluation m_Evaluation = ENUM_GameEvaluation.ENUM_GameEvaluation_0;
    #endregion

    #region++++ 直接完成 ++++

    [SerializeField]
    private UISprite m_SprDirect = null;

    #endregion

    /// <summary>
    /// 設置該通告擁有的評價
    /// </summary>
    /// <param name="evaluation"></param>
    public void SetEvaluation(ENUM_GameEvaluation evaluation)
    {
        // The evaluation is stored even when the UI objects are missing.
        m_Evaluation = evaluation;

        // With fewer than three objects assigned, the display is left unchanged.
        if (m_EvaluationUIGOs == null || m_EvaluationUIGOs.Length < 3)
            return;

        // The objects fill up cumulatively: _1 lights the first, _2 the first two, _3 all
        // three.
        m_EvaluationUIGOs[0].SetActive(evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_1);
        m_EvaluationUIGOs[1].SetActive(evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_2);
        m_EvaluationUIGOs[2].SetActive(evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_3);

    }

    /// <summary>
    /// Time of the last drag event that got past the throttle in OnDrag.
    /// </summary>
    private float m_OperaTime = 0.0f;

    #region ++++ Delegate 監控拖曳 ++++

    /// <summary>
    /// 拖曳代理法
    /// </summary>
    /// <param name="isLeft">true 向左拖曳，false 向右拖曳</param>
    public delegate void OnDragHandler(bool isLeft);

    /// <summary>
    /// 拖曳時通知的回呼
    /// </summary>
    public OnDragHandler onDrag
    {
        get;
        set;
    }

    /// <summary>
    /// A drag event that comes within 0.15 s of the last accepted one is dropped. The time is
    /// updated before the callback and delta checks, so even a small or unhandled drag starts a new
    /// 0.15 s window.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (m_OperaTime + 0.15f >= Time.time)
            return;
        m_OperaTime = Time.time;

        if (onDrag == null)
            return;

        // Positive x movement past 15 passes true and negative past -15 passes false; for example,
        // delta.x 10 raises no callback.
        if (delta.x > 15.0f)
            onDrag(true);

        if (delta.x < -15.0f)
            onDrag(false);

    }

    #endregion

#region ++++ To ReWrite ++++

    #region Old

    [SerializeField]
    private UILabel m_UILabBestScoreStr;
    [SerializeField]
    private UILabel m_UILabBestScore;

    /// <summary>
    /// Both setters do nothing when their label is not assigned.
    /// </summary>
    public void SetBestScoreStr(string str)
    {
        if (m_UILabBestScoreStr != null)
            m_UILabBestScoreStr.text = str;
    }

    public void SetBestScore(int score)
    {
        if (m_UILabBestScore != null)
            m_UILabBestScore.text = score.ToString();
    }
    #endregion

    /// <summary>
    /// Lets other code run the same handling as a tap on the entry.
    /// </summary>
    public void ActiveOnClick()
    {
        OnClick();
    }

    /// <summary>
    /// Pairs a signed stat change with its "word,spriteName" string; the value is used only for
    /// sorting.
    /// </summary>
    private class AbilityData
    {
        public int value;
        public string str;
        public AbilityData(int value, string str)
        {
            this.value = value;
            this.str = str;
        }  
    }

    private static System.Comparison<AbilityData> abilityComparison;

    /// <summary>
    /// Fills slots in order and stops at the first slot past the end of words; with 2 words and 5
    /// slots, slots 2 to 4 are left as they were.
    /// </summary>
    private void SetWordUI(List<string> words)
    {

        if (words == null)
            return;

        if (m_InforItems == null)
            return;

        for (int i = 0; i < m_InforItems.Length; i++)
        {
            if (i >= words.Count)
                return;

            if (m_InforItems[i] == null)
                continue;

            // The text before the first comma becomes the label text and the text after it becomes
            // the sprite name; an entry with no comma leaves its slot unchanged.
            string[] strbuff = words[i].Split(',');
            if (strbuff.Length < 2)
                continue;

            if (m_InforItems[i].uiLebWord != null)
                m_InforItems[i].uiLebWord.text = strbuff[0];

            if (m_InforItems[i].uiLebLifter != null)
            {
                m_InforItems[i].uiLebLifter.enabled = true;
                m_InforItems[i].uiLebLifter.spriteName = strbuff[1];
            }

        }
    }


    #region !!!! Script Export !!!!

    private void setNoticeIcon(UIAtlas atlas, object Data)
    {
        // The cast throws InvalidCastException when Data is not a UISprite.
        UISprite buff = (UISprite)Data;
        buff.atlas = atlas;
    }

    /// <summary>
    /// 設置告示板上的通告資訊
    /// </summary>
    /// <param name="noticeGUID">通告GUID</param>
    /// <param name="noticeContent">通告板視窗物件</param>
    private void SetupNoticeContentByNoticeGUID(int noticeGUID, Notice_NoticeContent noticeContent)
    {
        // Looks up the record again into a local variable that hides the field; when it is not
        // found, the panel is disabled and nothing else is set.
        S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(noticeGUID);
        
        if (noticeTmp == null)
        {

            noticeContent.DisableNoticeUI();
            return;
        }
        //類型
        S_NoticeType_Tmp noticeTypeTmp = GameDataDB.NoticeTypeDB.GetData(noticeTmp.Type);
        if (noticeTypeTmp != null)
        {
            noticeContent.SetNoticeType(noticeTypeTmp.TypeName);
        }
        //標題
        noticeContent.SetNoticeTitle(noticeTmp.Name);
        // NoteObject is used as a NoticeTargetDB key; when no target record exists, the raw number
        // is shown instead.
        int noticeZoneGUID = (int)noticeTmp.NoteObject;
        S_NoticeTarget_Tmp noticeTargetTmp = GameDataDB.NoticeTargetDB.GetData((int)noticeTmp.NoteObject);
        if (noticeTargetTmp != null)
        {
            noticeContent.SetNoticeTarget(noticeTargetTmp.TargetName);
        }
        else
        {
            noticeContent.SetNoticeTarget(noticeZoneGUID.ToString());
        }

        // An indefinite notice shows sentence 1071; otherwise Limites is followed by sentence
        // 10026.
        string limitDay = string.Empty;
        if (noticeTmp.IsIndefinite())
        {
            limitDay = SentenceManager.GetSystemSentence(1071);
        }
        else
        {
            limitDay = noticeTmp.Limites + SentenceManager.GetSystemSentence(10026);
        }
        noticeContent.SetNoticeDate(limitDay);
        // Conditions are reset first so that none are left over from an earlier notice; slots 0 to
        // 3 are filled only for an ability type of 0 or more, while slot 4 is always filled with
        // the special condition.
        noticeContent.ResetNoticeCondition();

        if (noticeTmp.AbilityType1 >= 0)
        {
            noticeContent.SetNoticeCondition(0, S_Ability.GetAbilityWord(noticeTmp.AbilityType1) + " > " + noticeTmp.AbilityValue1);
        }

        if (noticeTmp.AbilityType2 >= 0)
        {
            noticeContent.SetNoticeCondition(1, S_Ability.GetAbilityWord(noticeTmp.AbilityType2) + " > " + noticeTmp.AbilityValue2);
        }

        if (noticeTmp.AbilityType3 >= 0)
        {
            noticeContent.SetNoticeCondition(2, S_Ability.GetAbilityWord(noticeTmp.AbilityType3) + " > " + noticeTmp.AbilityValue3);
        }

        if (noticeTmp.AbilityType4 >= 0)
        {
            noticeContent.SetNoticeCondition(3, S_Ability.GetAbilityWord(noticeTmp.AbilityType4) + " > " + noticeTmp.AbilityValue4);
        }

        //特殊條件
        noticeContent.SetNoticeCondition(4, S_Ability.GetAbilitySpecialConditionsWord(noticeTmp.AbilityType5) + " > " + noticeTmp.AbilityValue5);

        // 難易度設定
        string starTemp = string.Empty;
        // Difficulty 1 to 5 shows that many stars; any other value, 0 included, shows one star.
        switch (noticeTmp.Difficulty)
        {
            case 1:
                starTemp = "★";
                break;
            case 2:
                starTemp = "★★";
                break;
            case 3:
                starTemp = "★★★";
                break;
            case 4:
                starTemp = "★★★★";
                break;
            case 5:
                starTemp = "★★★★★";
                break;
            default:
                starTemp = "★";
                break;
        }
        noticeContent.SetNoticeLevel(starTemp);
        noticeContent.SetNoticeReward(noticeTmp.Wage.ToString());
        int signing = 0;
        // Integer math gives two fifths of the wage, rounded down: a wage of 1000 gives 400, and a
        // wage of 7 gives 14 / 5 = 2.
        signing = noticeTmp.Wage * 2 / 5;

        noticeContent.SetNoticeSigning(signing.ToString());
        noticeContent.SetNoticeWorkDays(noticeTmp.GetNoticeTotalCountString());

        // 特殊條件說明
        noticeContent.SetNoticeSpecialCondition(string.Empty);

        // 通告說明文字

        noticeContent.SetNoticeContent(noticeTmp.Note);
    }

    /// <summary>
    /// 設定告示板上的通告詳細資訊
    /// </summary>
    private void SetNoticeDetailContent()
    {
        // Returns early unless the player holds data for this notice.
        S_NoticeData noticeData = null;

        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeGUID))
            noticeData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeGUID];

        if (noticeData == null)
            return;

        // Fills the noticeDetail panel through noticeSystem's method rather than the local one.
        SWDApplication.instance.noticeSystem.SetupNoticeContentByNoticeGUID(noticeGUID, noticeDetail);

        //結算日期
        string temp = string.Empty;
        // Spaces pad the date into fixed columns: a month below 10 gets two leading spaces, and
        // the day is separated by six spaces below 10 and five otherwise, so month 3 and day 15
        // give "  3     15".
        if (endMonth < 10)
        {
            temp = "  " + endMonth.ToString();
        }
        else
        {
            temp = endMonth.ToString();
        }
        if (endDay < 10)
        {
            temp = temp + "      " + endDay.ToString();
        }
        else
        {
            temp = temp + "     " + endDay.ToString();
        }
        // The total count is read from the cached noticeTmp field, so SetNoticeGUID must have
        // loaded a record first.
        noticeDetail.SetNoticeEndDateAndRate(temp, noticeData.iTotalCount, noticeTmp.TotalCount);
        

    }


    #endregion

    #endregion

}

/// <summary>
/// One ability slot: a label and a sprite set in the inspector and exposed through read-only
/// properties.
/// </summary>
[System.Serializable]
public class WorkInforItem
{
    [SerializeField]
    private UILabel m_UILebWord;
    [SerializeField]
    private UISprite m_UILebLifter;

    public UILabel uiLebWord
    {
        get { return m_UILebWord; }
    }

    public UISprite uiLebLifter
    {
        get { return m_UILebLifter; }
    }

}
