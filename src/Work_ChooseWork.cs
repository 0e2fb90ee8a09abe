/*
 * Builds one selectable work entry in the work list. It also fills the shared work-detail panel
 * when that entry is clicked. SetWorkGUID loads the work's template and fills the entry's own
 * labels: name, AP cost, limit, upgrade conditions, price, icon, finish count and ability changes.
 * It keeps those ability changes in statusList for later use. OnClick pushes the stored salary,
 * statuses, quick-run costs, stars and best score into the Work_SetupWorkInfo panel and records
 * the selection in tempDataSystem. Up to eight level slots, filled by AddItem, let the player
 * switch tiers, and each switch reloads and re-clicks the entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Work_ChooseWork : MonoBehaviour
{
    public GameObject workInfo;
    public UILabel workName;
    public UILabel needAP;
    public UISprite starSprtie;

    //Pickup Info
    public UISprite pickupSprite;
    public UISprite workIcon;
    public UILabel finishCount;
    public UILabel enforceDiamondCost;
    public UILabel quickItemCost;

    //卡牌GUIDId
    public int workGUID;
    /// <summary>
    /// Number of level slots in m_WorkGUIDs. It is also the upper bound for AddItem indexes and the
    /// default cap on status lines sent to the detail panel.
    /// </summary>
    private const int ITEM_MAX_COUNT = 8;

    //Status Info
    private Work_SetupWorkInfo setWorkInfo;
    private S_WageEarners_Tmp wageEarnersTmp;
    private List<string> statusList = new List<string>();
    /// <summary>
    /// At most this many status strings reach setWorkInfo in OnClick. With 10 statuses and a cap of
    /// 8, only the first 8 are shown.
    /// </summary>
    int InfoQuantity = ITEM_MAX_COUNT;

    //Condition
    [SerializeField]
    private WorkInforItem[] m_InforItems;
    [SerializeField]
    private UILabel m_UILabSpend;
    [SerializeField]
    private UISprite m_UISprSpend;
    [SerializeField]
    private UILabel m_UILabLimit;
    [SerializeField]
    private UILabel m_UILabConditionPrefab;
    [SerializeField]
    private int m_UILabConditionHeight = 30;

    //Word
    private int[] m_WorkGUIDs;
    private int m_WordIndex;
    [SerializeField]
    private GameObject[] m_WorkImageGOs;
    [SerializeField]
    private UILabel[] m_WorkImageLabs;

    //直接打工
    [SerializeField]
    private GameObject m_DirectCardGO;

    //快捷
    private int salary;
    /// <summary>
    /// Finish count last shown in finishCount. Update compares against it so the label is rebuilt
    /// only when the player's count changes.
    /// </summary>
    private int iFinishCount;

    //Condition
    private List<UILabel> m_AllCondients;

    //Score
    private int m_ReferGUID = int.MaxValue;
    public int referGUID { get { return m_ReferGUID; } } //最低級的Work GUID
    private ENUM_GameEvaluation m_Evaluation;
    [SerializeField]
    private GameObject[] m_EvaluationUIGOs;
    [SerializeField]
    private UILabel m_UILabBestScoreStr;
    [SerializeField]
    private UILabel m_UILabBestScore;

    void Start()
    {
        setWorkInfo = workInfo.GetComponent<Work_SetupWorkInfo>();
    }
    void OnEnable()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Polls every frame. RefreshFinishCount stores the new count before anything else, so
        // after one refresh the comparison matches again and the polling stops until the count
        // changes.
        if (iFinishCount != SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(workGUID)) { RefreshFinishCount(); }
    }

    void OnClick()
    {
        // Does nothing until Start or ActiveOnClick has found the panel and SetWorkGUID has found
        // a template.
        if (setWorkInfo != null && wageEarnersTmp != null)
        {
            //工作資訊
            setWorkInfo.ResetWorkInfo();
            // The salary must be pushed after ResetWorkInfo, or the reset would clear it.
            setWorkInfo.SetWorkSalary(salary);
            //記錄被選擇的工作
            SWDApplication.instance.tempDataSystem.selectedWorkGUID = workGUID;
            if (SWDApplication.instance.noticeSystem.friendHelpUI != null)
            {
                SWDApplication.instance.noticeSystem.friendHelpUI.ChangeWorkContent(Work_FriendHelpUI.EMode.Work, workGUID);
            }
            //告知不選擇Notice
            SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 0;

            //狀態變化
            int quantity = InfoQuantity;
            // Sends min(InfoQuantity, statusList.Count) entries, so a short list never indexes
            // past its end.
            if (statusList.Count < quantity)
            {
                quantity = statusList.Count;
            }
            for (int i = 0; i < quantity; i++)
            {
                setWorkInfo.SetChangedStatus(i, statusList[i]);
            }

            //直接打工卡片
            if (m_DirectCardGO != null)
            {
                m_DirectCardGO.SetActive(false);
            }

            //快捷pick up 資訊
            enforceDiamondCost.text = "x" + wageEarnersTmp.CostDiamond.ToString();
            // The quick-run cost and button are updated only while this function switch equals 1.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_32) == 1)
            {
                int need = int.MaxValue; //需持有幾個道具
                if (wageEarnersTmp != null) { need = wageEarnersTmp.CostCoupon; }

                //未滿足無法選擇，小按鈕
                if (Work_SetupWorkList.instance != null)
                {
                    bool isFullStar = IsFullStar();
                    // Enough means the held count of item 22 is at least the work's CostCoupon.
                    // For example, holding 3 with a cost of 3 passes.
                    bool isItemEnough = (SWDApplication.instance.roleSystem.GetItemCount(22) < need) ? false : true;
                    // The quick button is enabled only for a fully starred work whose item
                    // requirement is met.
                    Work_SetupWorkList.instance.QuickButtonSwitch(isFullStar && isItemEnough);
                }
                if (quickItemCost != null) { quickItemCost.text = "x" + need; }
            }

            // The stored star count is cast straight to the evaluation enum, which SetEvaluation
            // compares against its star thresholds.
            SetEvaluation((ENUM_GameEvaluation)SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkStarCount(workGUID));
            SetBestScoreStr(SentenceManager.GetSystemSentence(10177));
            SetBestScore(SWDApplication.instance.roleSystem.GetWorkPersonalBest(workGUID));
        }
    }

    private bool IsFullStar()
    {
        int starCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkStarCount(workGUID);
        // Full means the star count equals the ENUM_GameEvaluation_3 value.
        return (starCount == (int)ENUM_GameEvaluation.ENUM_GameEvaluation_3);
    }

    /// <summary>
    /// Loads the template for guid and rebuilds every label on this entry. It also rebuilds
    /// statusList, which OnClick later copies into the detail panel.
    /// </summary>
    public void SetWorkGUID(int guid)
    {
        //紀錄最低級的Work GUID
        if (guid < m_ReferGUID)
        {
            m_ReferGUID = guid;
        }

        //UI相關
        workGUID = guid;

        wageEarnersTmp = GameDataDB.WageEarnersDB.GetData(guid);
        // The list is cleared before the null check, so a missing template leaves no stale
        // statuses behind for OnClick.
        statusList.Clear();

        if (wageEarnersTmp == null)
        {
            SWDApplication.UniDebug("wageEarnersTmp NULL");
            return;
        }

        //名稱
        workName.text = wageEarnersTmp.JobsName;
        //需要Cost AP
        needAP.text = wageEarnersTmp.CostAP.ToString();

        //上限
        m_UILabLimit.text = string.Format(SentenceManager.GetSystemSentence(10114), wageEarnersTmp.Maximum);

        //升級條件
        S_WageEarners_Tmp nextWageTmp = GameDataDB.WageEarnersDB.GetData(wageEarnersTmp.NextGUID);
        // The conditions describe the next tier (NextGUID). When there is no next tier, a single
        // fixed sentence is shown instead; otherwise each present requirement adds one line.
        List<string> condition = new List<string>();
        if (nextWageTmp == null)
        {
            //无升级条件
            condition.Add(SentenceManager.GetSystemSentence(10118));
        }
        else
        {
            /*
             * 能力条件
             * 例如：
             * 能力条件：
             *  魅力能力   7
             *  指揮能力  20
             */
            if (nextWageTmp.CheckAbility != ENUM_AbilityType.ENUM_AbilityType_Empty && nextWageTmp.CheckAbilityValue > 0)
            {
                condition.Add(string.Format(
                    SentenceManager.GetSystemSentence(10145),
                    S_Ability.GetAbilityWord(nextWageTmp.CheckAbility),
                    nextWageTmp.CheckAbilityValue));
            }

            /*
             * 继续修行
             * 例如：
             * 继续修行：
             *  魅力邮递员x3
             */
            S_WageEarners_Tmp nextWorkTmp = GameDataDB.WageEarnersDB.GetData(nextWageTmp.WageGUID);
            // WageGUID on the next tier names the work that must be finished WageFinishCount
            // times. The line is added only when that work exists and the count is positive.
            if (nextWorkTmp != null && nextWageTmp.WageFinishCount > 0)
            {
                condition.Add(string.Format(
                    SentenceManager.GetSystemSentence(10146),
                    nextWorkTmp.JobsName,
                    nextWageTmp.WageFinishCount));
            }

            /*
             * 事件条件
             * 例如：
             * 陸続きあれこれ
             */
            S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData(nextWageTmp.QuestGUID);
            if (questTmp != null)
            {
                condition.Add(string.Format(
                    SentenceManager.GetSystemSentence(10147),
                    questTmp.QuestName));
            }

            /*
             * 称号
             * 例如：
             * アイドル道大学中退
             */
            S_ArtistTitleGroup_Tmp titleGroupTmp = GameDataDB.ArtistTitleGroupDB.GetData((int)nextWageTmp.TitleGroup);
            if (titleGroupTmp != null)
            {
                S_ArtistTitleData_Tmp titleTmp = titleGroupTmp.GetTitleTmp(nextWageTmp.TitleLevel);
                if (titleTmp != null && titleTmp.GUID != 139) // 139 沒有稱號資訊
                {
                    condition.Add(string.Format(
                        SentenceManager.GetSystemSentence(10148),
                        titleTmp.TitleName));
                }
            }
        }
        //條件
        SetCondition(condition.ToArray());

        //薪水
        if (wageEarnersTmp.Wage > 0)
        {
            // A positive Wage is earned. Otherwise the money cost is stored negated. For example,
            // Wage 0 with CostMoney 500 gives -500, which SetPrice displays as 500.
            salary = wageEarnersTmp.Wage;
        }
        else
        {
            salary = -wageEarnersTmp.CostMoney;
        }
        //薪水與需要的金錢
        SetPrice(salary);

        //工作小圖
        if (workIcon != null)
        {
            // The icon sprite is only changed when the atlas loads; otherwise the previous sprite
            // stays.
            UIAtlas atlas = ResourceManager.Instance.GetUI("ActionIcon");
            if (atlas != null)
            {
                workIcon.atlas = atlas;
                workIcon.spriteName = wageEarnersTmp.JobsIcon;
                Debug.LogWarning("Atlas : " + wageEarnersTmp.JobsIcon);
            }
            else
            {
                Debug.LogWarning("Atlas Null : " + wageEarnersTmp.JobsIcon);
            }
        }

        //打工次數
        RefreshFinishCount();

        //狀態
        List<AbilityData> statusDataList = new List<AbilityData>();

        //	能力上升類型	= 0(不檢查), 1(演技), 2(歌唱), 3(禮儀), 4(表現), 5(知性),
        //              6(反骨), 7(外見), 8(萌度), 9(感度), 10(体力), 11(色香),
        //              12(DJ), 13(知識), 18(魅力)
        if (wageEarnersTmp.Acting > 0) //上升
        {
            // Each status string is "word,spriteName". SetWordUI splits on the comma, putting the
            // word into the label and the second part into the arrow sprite name.
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Acting, str));
        }
        else if(wageEarnersTmp.Acting < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Acting) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Acting, str));
        }

        if (wageEarnersTmp.Song > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Song, str));
        }
        else if (wageEarnersTmp.Song < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Song) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Song, str));
        }

        if (wageEarnersTmp.Manners > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Manners, str));
        }
        else if (wageEarnersTmp.Manners < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Manners) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Manners, str));
        }

        if (wageEarnersTmp.Eloquence > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Eloquence, str));
        }
        else if (wageEarnersTmp.Eloquence < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Eloquence) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Eloquence, str));
        }

        if (wageEarnersTmp.Dynamic > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Dynamic, str));
        }
        else if (wageEarnersTmp.Dynamic < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Dynamic) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Dynamic, str));
        }

        if (wageEarnersTmp.Wit > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Wit, str));
        }
        else if (wageEarnersTmp.Wit < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Wit) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Wit, str));
        }

        if (wageEarnersTmp.Confidence > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Confidence, str));
        }
        else if (wageEarnersTmp.Confidence < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Confidence) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Confidence, str));
        }

        if (wageEarnersTmp.Physical > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Physical, str));
        }
        else if (wageEarnersTmp.Physical < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Physical) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Physical, str));
        }

        if (wageEarnersTmp.Sexy > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Sexy, str));
        }
        else if (wageEarnersTmp.Sexy < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Sexy) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Sexy, str));
        }

        if (wageEarnersTmp.Rebellion > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Rebellion, str));
        }
        else if (wageEarnersTmp.Rebellion < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Rebellion) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Rebellion, str));
        }

        if (wageEarnersTmp.Affinity > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Affinity, str));
        }
        else if (wageEarnersTmp.Affinity < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Affinity) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Affinity, str));
        }

        if (wageEarnersTmp.Fashion > 0) //上升
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Fashion, str));
        }
        else if (wageEarnersTmp.Fashion < 0) //下降
        {
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fashion) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Fashion, str));
        }

        //上升的屬性排序由大至小
        //	能力上升類型	= 0(不檢查), 1(演技), 2(歌唱), 3(禮儀), 4(表現), 5(知性),
        //              6(反骨), 7(外見), 8(萌度), 9(感度), 10(体力), 11(色香),
        //              12(DJ), 13(知識), 18(魅力)
        Comparison<AbilityData> com = delegate(AbilityData x, AbilityData y)
        {
            // Reversed arguments give a descending sort by value. For example, Acting 3, Song -2
            // and Wit 5 become Wit 5, Acting 3, Song -2.
            return y.value.CompareTo(x.value);
        };
        // Only the ability entries are sorted. Fame, Views and Pressure are appended afterwards,
        // so they always trail in that order.
        statusDataList.Sort(com);

        //人氣
        if (wageEarnersTmp.Fame > 0)
        {
            //加分
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Fame, str));
        }
        else if (wageEarnersTmp.Fame < 0)
        {
            //扣分
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Fame) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Fame, str));
        }

        //彈幕
        if (wageEarnersTmp.Views > 0)
        {
            //加分
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views) + ",Title_Ability_Up";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Views, str));
        }
        else if (wageEarnersTmp.Views < 0)
        {
            //扣分
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Views, str));
        }

        //壓力
        if (wageEarnersTmp.Pressure > 0)
        {
            //加壓
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure) + ",Title_Ability_Up_N";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Pressure, str));
        }
        else if (wageEarnersTmp.Pressure < 0)
        {
            //減壓
            string str = S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Pressure) + ",Title_Ability_Down";
            statusDataList.Add(new AbilityData(wageEarnersTmp.Pressure, str));
        }

        //轉化字串
        for (int i = 0; i < statusDataList.Count; i++)
        {
            statusList.Add(statusDataList[i].str);
        }

        //UI設定
        SetWordUI(statusList);
    }

    /// <summary>
    /// Shows "done/needed for next level", or just the done count at the top level; shows
    /// nothing while wageEarnersTmp is unset.
    /// </summary>
    private void RefreshFinishCount()
    {
        // The count is cached even when the template is missing, which keeps Update from calling
        // this again every frame.
        iFinishCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(workGUID);
        if (wageEarnersTmp == null) { return; }
        S_WageEarners_Tmp nextWageData = GameDataDB.WageEarnersDB.GetData(wageEarnersTmp.NextGUID);
        // With a next tier requiring 10 runs and 4 done, the label reads "4/10"; at the top tier
        // it reads just "4".
        if (nextWageData != null)
        {
            //顯示有下一個等級的次數
            finishCount.text = iFinishCount.ToString() + "/" + nextWageData.WageFinishCount.ToString();
        }
        else
        {
            //顯示沒有下一個等級的次數
            finishCount.text = iFinishCount.ToString();
        }
    }

    /// <summary>
    /// Can run before Start, so it resolves the panel and loads the template itself before
    /// delegating to OnClick.
    /// </summary>
    public void ActiveOnClick()
    {
        if (setWorkInfo == null)
        {            
            setWorkInfo = workInfo.GetComponent<Work_SetupWorkInfo>();
        }
        if (wageEarnersTmp == null)
        {
            SetWorkGUID(workGUID);
        }
        OnClick();
    }

    /// <summary>
    /// Fills one info item per word in order. Items past the word count are blanked and their arrow
    /// hidden, so fewer statuses than items leaves no stale text.
    /// </summary>
    private void SetWordUI(List<string> words)
    {
        if (words == null) { return; }
        if (m_InforItems == null) { return; }

        for (int i = 0; i < m_InforItems.Length; i++)
        {
            if (m_InforItems[i] == null) { continue; }
            if (i >= words.Count)
            {
                if (m_InforItems[i].uiLebWord != null) { 
                    m_InforItems[i].uiLebWord.text = string.Empty; }
                if (m_InforItems[i].uiLebLifter != null) { 
                    m_InforItems[i].uiLebLifter.enabled = false; }
                continue;
            }

            string[] str = words[i].Split(',');
            // A string without a comma leaves that item as it was.
            if (str.Length < 2) { continue; }

            if (m_InforItems[i].uiLebWord != null)
            {
                m_InforItems[i].uiLebWord.text = str[0];
            }
            if (m_InforItems[i].uiLebLifter != null)
            {
                m_InforItems[i].uiLebLifter.enabled = true;
                m_InforItems[i].uiLebLifter.spriteName = str[1];
            }
        }
    }

    /// <summary>
    /// Zero hides both the amount and its icon. Any other value shows its absolute value, so a cost
    /// of -500 and a wage of 500 both display as 500.
    /// </summary>
    private void SetPrice(int price)
    {
        if (price == 0)
        {
            if (m_UILabSpend != null) { m_UILabSpend.enabled = false; }
            if (m_UISprSpend != null) { m_UISprSpend.enabled = false; }
        }
        else
        {
            if (m_UILabSpend != null) { m_UILabSpend.enabled = true; }
            if (m_UILabSpend != null) {  m_UILabSpend.text = Mathf.Abs(price).ToString(); }
            if (m_UISprSpend != null) { m_UISprSpend.enabled = true; }
        }
    }

    /// <summary>
    /// Replaces the previous condition labels with clones of the prefab, placed under the prefab's
    /// parent. The prefab itself stays as the layout anchor.
    /// </summary>
    private void SetCondition(string[] texts)
    {
        if (m_UILabConditionPrefab == null) { return; }
        ClearCondient();
        m_AllCondients = new List<UILabel>();
        for (int i = 0; i < texts.Length; i++)
        {
            // An empty entry is skipped, but i still advances, so it leaves a blank row of
            // m_UILabConditionHeight.
            if (string.IsNullOrEmpty(texts[i])) { continue; }
            UILabel tempLab = Instantiate(m_UILabConditionPrefab) as UILabel;
            tempLab.transform.parent = m_UILabConditionPrefab.transform.parent;
            tempLab.transform.localScale = Vector3.one;
            // Clone i sits i * m_UILabConditionHeight below the prefab. With the default height of
            // 30, the third entry (i = 2) is 60 units lower.
            tempLab.transform.localPosition = m_UILabConditionPrefab.transform.localPosition +
                new Vector3(0f, -m_UILabConditionHeight * i, 0f);
            tempLab.text = texts[i];
            m_AllCondients.Add(tempLab);
        }
    }

    private void ClearCondient()
    {
        if (m_AllCondients == null) { return; }
        for (int i = 0; i < m_AllCondients.Count; i++)
        {
            if (m_AllCondients[i] == null) { continue; }
            Destroy(m_AllCondients[i].gameObject);
        }
        // Resetting to null makes a repeated call a no-op; SetCondition then allocates a fresh
        // list.
        m_AllCondients = null;
    }

    /// <summary>
    /// Level buttons 1 to 8 map to slot indexes 0 to 7 of m_WorkGUIDs.
    /// </summary>
    public void OnClickLevel_1()
    {
        OnChangeLevel(0);
    }
    public void OnClickLevel_2()
    {
        OnChangeLevel(1);
    }
    public void OnClickLevel_3()
    {
        OnChangeLevel(2);
    }
    public void OnClickLevel_4()
    {
        OnChangeLevel(3);
    }
    public void OnClickLevel_5()
    {
        OnChangeLevel(4);
    }
    public void OnClickLevel_6()
    {
        OnChangeLevel(5);
    }
    public void OnClickLevel_7()
    {
        OnChangeLevel(6);
    }
    public void OnClickLevel_8()
    {
        OnChangeLevel(7);
    }

    /// <summary>
    /// Switching level reloads this entry with that slot's work and immediately re-applies it to
    /// the detail panel.
    /// </summary>
    private void OnChangeLevel(int index)
    {
        m_WordIndex = index;
        SetWorkGUID(m_WorkGUIDs[index]);
        OnClick();
    }

    /// <summary>
    /// Indexes outside 0 to ITEM_MAX_COUNT - 1 are ignored. Every accepted add refreshes the slot
    /// images and then focuses the highest filled slot, which also fires OnClick.
    /// </summary>
    public void AddItem(int guid, int index)
    {
        if (index < 0 || index > (ITEM_MAX_COUNT - 1)) { return; }
        if (m_WorkGUIDs == null)
        {
            m_WorkGUIDs = new int[ITEM_MAX_COUNT];
        }
        m_WorkGUIDs[index] = guid;
        AddReset();
    }

    private void AddReset()
    {
        for (int i = 0; i < m_WorkGUIDs.Length; i++)
        {
            // Stops at the shorter of the GUID array and the image array.
            if (i >= m_WorkImageGOs.Length) { break; }
            if (m_WorkGUIDs[i] == 0)
            {
                m_WorkImageGOs[i].SetActive(false);
            }
            else
            {
                m_WorkImageGOs[i].SetActive(true);
                S_WageEarners_Tmp tempData = GameDataDB.WageEarnersDB.GetData(m_WorkGUIDs[i]);
                if (tempData != null)
                {
                    m_WorkImageLabs[i].text = tempData.ShortName;
                }
            }
        }
        FocusLastItem();
    }

    public bool IsNewWorkItem(int guid)
    {
        return true;
    }

    /// <summary>
    /// If the GUID occupies several slots, the last one wins; if it is absent, nothing happens.
    /// </summary>
    public void FocusItem(int guid)
    {
        if (m_WorkGUIDs == null) { return; }
        int index = -1;
        for (int i = 0; i < m_WorkGUIDs.Length; i++)
        {
            if (m_WorkGUIDs[i] == guid)
            {
                index = i;
            }
        }
        if (index == -1) { return; }
        OnChangeLevel(index);
    }

    public void FocusLastItem()
    {
        if (m_WorkGUIDs == null) { return; }
        int index = -1;
        // Scans from the top slot down, so the highest non-empty slot is chosen.
        for (int i = (m_WorkGUIDs.Length - 1); i >= 0; i--)
        {
            if (m_WorkGUIDs[i] != 0)
            {
                index = i;
                break;
            }
        }
        if (index == -1) { return; }
        OnChangeLevel(index);
    }

    public void SetFocus()
    {
        FocusLastItem();
    }

    public bool IsContainGUID(int GUID)
    {
        if (m_WorkGUIDs == null) { return false; }
        for (int i = 0; i < m_WorkGUIDs.Length; i++)
        {
            // Empty slots are skipped, so asking for GUID 0 returns false.
            if (m_WorkGUIDs[i] == 0) { continue; }
            if (m_WorkGUIDs[i] == GUID) { return true; }
        }
        return false;
    }

    #region Evaluate
    private void SetEvaluation(ENUM_GameEvaluation evaluation)
    {
        m_Evaluation = evaluation;

        // Needs at least three star objects. Each object k (0 to 2) is shown when the evaluation
        // is at least level k + 1.
        if (m_EvaluationUIGOs == null || m_EvaluationUIGOs.Length < 3) { return; }

        m_EvaluationUIGOs[0].SetActive((evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_1));
        m_EvaluationUIGOs[1].SetActive((evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_2));
        m_EvaluationUIGOs[2].SetActive((evaluation >= ENUM_GameEvaluation.ENUM_GameEvaluation_3));
    }

    private void SetBestScoreStr(string str)
    {
        if (m_UILabBestScoreStr != null)
        {
            m_UILabBestScoreStr.text = str;
        }
    }
    private void SetBestScore(int score)
    {
        if (m_UILabBestScore != null)
        {
            m_UILabBestScore.text = score.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Pairs a signed change amount, used only for sorting, with its "word,sprite" display string.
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
}
