/*
 * Builds and drives one page of a horizontally browsed list, either of notices or of part-time
 * work entries, chosen by the workType set on the component. OnEnable rebuilds the rows through
 * SetupWorkList, picks the row to focus from the player's quest state, publishes itself through
 * the static instance and currPage, and schedules Restart, which ends in FocusCurrIndex. Notice
 * rows come from the player's notice dictionary; work rows come from WorkItemCondition, which
 * filters the wage-earner table and hands sorted GUIDs to CreateWorkList. CreateWorkList groups
 * GUIDs that share a low-level GUID into one row. Arrow clicks, drags and row drag callbacks all
 * move m_LastFocusIndex, click that row and center it, and OnDisable destroys every row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Work_SetupWorkList: MonoBehaviour 
{
	/// <summary>
	/// Page kinds. Home and Leisurely both list Leisurely wage entries, and only Notice builds
	/// notice rows instead of work rows.
	/// </summary>
	public enum WorkType
	{
		Notice = 0,
		WageEarners = 1,
		Home = 2,
		Trainning = 3,
		Leisurely = 4,
	}
    /// <summary>
    /// Set to this component's workType each time it is enabled, so it holds the page opened most
    /// recently.
    /// </summary>
    public static Work_SetupWorkList.WorkType currPage = WorkType.Notice;
	
	public WorkType workType;
	/// <summary>
	/// Template row: every row is an instance of it placed under the same parent. The template
	/// itself is never added to workItemList.
	/// </summary>
	public GameObject listItem;
	/// <summary>
	/// Step between rows: row n sits at the template's local position plus n times this offset.
	/// With (300, 0) the third row (n = 2) is 600 units right of the template.
	/// </summary>
	public Vector2 offset;
	
	public Work_SetupWorkInfo workInfo;
	public UIScrollBar scrollBar;
	
	public GameObject detailButton;
	
	/// <summary>
	/// Eligible wage-earner GUIDs for the current work page. WorkItemCondition refills it and keeps
	/// entries unique, and it is sorted before rows are built.
	/// </summary>
	private List<int> workGUIDList = new List<int>();
	/// <summary>
	/// Row objects in display order; m_LastFocusIndex indexes into this list.
	/// </summary>
	private List<GameObject> workItemList = new List<GameObject>();
	/// <summary>
	/// Notice count at the last rebuild. Update compares the live count with it to detect added or
	/// removed notices.
	/// </summary>
	private int itemCount;
	/// <summary>
	/// Set when the notice list is rebuilt and cleared once Update shows the detail button, so that
	/// happens at most once per rebuild.
	/// </summary>
	private bool firstOpen;

    /// <summary>
    /// Page enabled most recently. It is assigned at the end of OnEnable and is not cleared on
    /// disable.
    /// </summary>
    private static Work_SetupWorkList m_Instance;
    public static Work_SetupWorkList instance
    {
        get { return Work_SetupWorkList.m_Instance; }
        set { Work_SetupWorkList.m_Instance = value; }
    }

    [SerializeField]
    private UICenterOnChild m_UICenter;
    /// <summary>
    /// Index into workItemList of the focused row. It is kept across enables and clamped before
    /// use, so in between it can hold -1 or a value past the end of a shrunken list.
    /// </summary>
    private int m_LastFocusIndex;

    [SerializeField]
    private GameObject m_ArrowGO_L;
    [SerializeField]
    private GameObject m_ArrowGO_R;

    [SerializeField]
    private GameObject m_NoticeMainButtons;
    [SerializeField]
    private GameObject m_NoticeAidButtons;

    /// <summary>
    /// 公告詳細頁面
    /// </summary>
    [SerializeField]
    public GameObject m_LiftNoticePanel;

    [SerializeField]
    private GameObject m_NPGGO;

    /// <summary>
    /// Objects whose active state Restart cycles off and then on.
    /// </summary>
    [SerializeField]
    private GameObject[] m_RestartGOs;


    /// <summary>
    /// Turns each listed object off and then each one on, so each receives its disable and enable
    /// callbacks again, and then focuses the current row. It runs 0.1 seconds after OnEnable, when
    /// the rows already exist. A null array also skips the focus step.
    /// </summary>
    private void Restart()
    {
        if (m_RestartGOs == null) {
            return;
        }

        for (int i = 0; i < m_RestartGOs.Length; i++) {
            if (m_RestartGOs[i] != null) {
                m_RestartGOs[i].SetActive(false);
            }
        }

        for (int i = 0; i < m_RestartGOs.Length; i++) {
            if (m_RestartGOs[i] != null) {
                m_RestartGOs[i].SetActive(true);
            }
        }

        FocusCurrIndex();
    }

	void Start () 
    {
	}

    /// <summary>
    /// Scrolls back to the start and rebuilds first, so the rows exist before GetItemIndex searches
    /// them and before Restart focuses one.
    /// </summary>
    void OnEnable()
    {
        if (scrollBar != null)
        {
            scrollBar.value = 0;
        }
		
        SetupWorkList();
        currPage = workType;

        // 主線任務Id < 104 時為新手劇情期間
        bool isPlotPeriod = false;
        // The first main quest met while enumerating the dictionary decides the tutorial period: a
        // template GUID below 104 turns it on. When there are several main quests, enumeration
        // order decides which one counts.
        var questData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        foreach (var data in questData.Values)
        {
            S_Quest_Tmp tmpData = GameDataDB.QuestDB.GetData(data.iDBFID);
            if (tmpData == null) continue;
            if (tmpData.Type != ENUM_QuestType.ENUM_QuestType_Main) continue;

            isPlotPeriod = tmpData.GUID < 104;
            break;
        }

        // Outside that period, an in-progress main quest completed by wage-earning work moves the
        // focus to the row holding its starting work GUID. If several quests match, the last one
        // visited wins, and a GUID with no row leaves the index unchanged.
        if (isPlotPeriod == false && questData != null)
        {
            foreach (var data in questData.Values)
            {
                if (data == null) continue;
                if (data.emState != ENUM_QuestState.ENUM_QuestState_InProgress) continue;

                S_Quest_Tmp tmpData = GameDataDB.QuestDB.GetData(data.iDBFID);
                if (tmpData == null) continue;
                if (tmpData.Type != ENUM_QuestType.ENUM_QuestType_Main) continue;
                if (tmpData.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_WageEarners) continue;

                // 取得打工ID
                this.m_LastFocusIndex = this.GetItemIndex(tmpData.WageEarnersGUID_Begin);
            }
        }

        // Publishes this page through the static accessor before Restart runs.
        instance = this;
        // Invoke finds Restart by its name as a string, so renaming that method requires changing
        // this string too.
        base.Invoke("Restart", 0.1f);
    }
    /// <summary>
    /// 取出GUId所在的item索引
    /// </summary>
    private int GetItemIndex(int GUID)
    {
        // Reduces the GUID to its low-level GUID and returns the first row whose Work_ChooseWork
        // reports containing it. Rows without that component, such as notice rows, are skipped.
        // With no match the current focus index is returned, so the caller keeps its focus.
        // Example: 1502 reduces to 1102 and finds the row built for the 1102 group.
        if (this.workItemList == null) {
            return this.m_LastFocusIndex;
        }

        int lowlevelId = this.GetLowLevelGUID(GUID);
        for (int i = 0; i < this.workItemList.Count; i++) {
            if (this.workItemList[i] == null) {
                continue;
            }

            Work_ChooseWork chooseWork = this.workItemList[i].GetComponent<Work_ChooseWork>();
            if (chooseWork == null) {
                continue;
            }

            if (chooseWork.IsContainGUID(lowlevelId)) {
                return i;
            }
        }

        return this.m_LastFocusIndex;
    }

    void OnDisable() 
    {
        // Rows are destroyed on every disable and rebuilt on the next enable, so no row survives
        // between openings. Unused assets are released afterwards.
        if (workItemList != null)
        {
            for (int i = 0; i < workItemList.Count; i++)
            {
                Object.DestroyObject(workItemList[i]);
            }
            workItemList.Clear();
            SWDApplication.ReleaseUnusedMemory();
        }
    }
	
	void Update () 
    {
		// Only the notice page polls each frame. A change in the notice count triggers a full
		// rebuild.
		if (workType == WorkType.Notice)
        {
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count != itemCount)
            {
                SetupWorkList();
            }
            
            // After a rebuild, shows the detail button once, when notices exist and one is already
            // selected. Clearing firstOpen stops this from firing again until the next rebuild.
            if (detailButton.activeSelf == false && firstOpen == true)
            {
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count > 0)
                {
                    if (SWDApplication.instance.tempDataSystem.selectedNoticeGUID > 0)
                    {
                        firstOpen = false;
                        detailButton.SetActive(true);
                    }
                }
            }
        }
	}
    /// <summary>
    /// 重新設定工作列表(公告與一般打工)
    /// </summary>
    private void SetupWorkList()
    {
        // Dispatches on workType. The notice branch rebuilds from scratch every time, while the
        // work branches may keep existing rows.
        switch (workType)
        {
            case WorkType.Notice:   // 設置公告列表明細
                {
                    // 清除列表
                    for (int i = 0; i < workItemList.Count; i++)
                    {
                        // Removes the old notice rows before new ones are created, so positions
                        // restart at the template.
                        Object.DestroyObject(workItemList[i]);
                    }
                    workItemList.Clear();
					
                    // 設置星數
                    ClientEvaluation evaluation = new ClientEvaluation();
                    /// 隨伺服器版本數值檢查
                    evaluation.GetSavaData(ENUM_RolePrefsString.NoticeEvaluation);
                    // Loads the stored star ratings and checks them against the player's current
                    // notice GUIDs before any rating is changed.
                    List<int> noticeGUIDs = SWDApplication.instance.roleSystem.GetNoticeGUIDs();
                    evaluation.CheckData(noticeGUIDs);
                    for (int i = 0; i < noticeGUIDs.Count; i++)
                    {
                        S_Notice_Tmp tmpData = GameDataDB.NoticeDB.GetData(noticeGUIDs[i]);
                        if (tmpData == null)
                        {
                            continue;
                        }
						
                        // A notice whose flag is set gets the third rating level. Other notices
                        // keep their stored rating, and notices missing from the notice table are
                        // skipped.
                        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeFlag.GetFlag(tmpData.NoticeFlag))
                        {
                            evaluation.SetEvaluation(noticeGUIDs[i], ENUM_GameEvaluation.ENUM_GameEvaluation_3);
                        }
                    }
					
                    Dictionary<int, S_NoticeData> noticeData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData;
         
                    int count = 0;
                    // Recorded before building so Update sees no change until the dictionary size
                    // changes again.
                    itemCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.Count;
                    // Creates one row per notice in dictionary enumeration order; count positions
                    // each row along offset.
                    foreach (KeyValuePair<int, S_NoticeData> item in noticeData)
                    {
                        // 新增項目
                        GameObject list = Instantiate(listItem) as GameObject;
                        list.transform.parent = listItem.transform.parent;
                        list.transform.localPosition = new Vector3(listItem.transform.localPosition.x + (count * offset.x), 
						                             					listItem.transform.localPosition.y + (count * offset.y), 
						                             					listItem.transform.localPosition.z);
                        list.transform.localScale = new Vector3(1, 1, 1);
                        Work_ChooseNotice chooseNotice = list.GetComponent<Work_ChooseNotice>();
                        if (chooseNotice != null)
                        {
                            chooseNotice.SetNoticeGUID(item.Value.iDBFID);
                            chooseNotice.SetEvaluation(evaluation.GetEvaluation(item.Value.iDBFID));

                            S_Notice_Tmp tempData = GameDataDB.NoticeDB.GetData(item.Value.iDBFID);
                            string lifeTimer = string.Empty;
                            int topData = 0;
                            // Fills the record caption and personal best. Both stay empty and 0
                            // when no rule in GetNoticInfomation applies.
                            GetNoticInfomation(tempData, ref lifeTimer, ref topData);

                            chooseNotice.SetBestScoreStr(lifeTimer);
                            chooseNotice.SetBestScore(topData);
                            // The row's drag callback moves the focus the same way the arrow
                            // buttons do.
                            chooseNotice.onDrag = OnDragHandler;
                        }
                        list.SetActive(true);
                        workItemList.Add(list);
                        count++;
                    }

                    // Shows the placeholder object only when no notice row was built.
                    if (this.m_NPGGO != null) {
                        this.m_NPGGO.SetActive(workItemList.Count == 0);
                    }

                    // 資訊顯示
                    firstOpen = true;
                    detailButton.SetActive(false);
                    // Runs on the application object, so disabling this component does not stop
                    // the coroutine. The coroutine waits one frame before selecting.
                    SWDApplication.instance.StartCoroutine(SelectFirstNotice());
                }
                break;
            case WorkType.WageEarners:      // 打工
                WorkItemCondition(ENUM_WageEarnersType.ENUM_WageEarnersType_Wage);
                break;
            case WorkType.Trainning:        // 訓練
                WorkItemCondition(ENUM_WageEarnersType.ENUM_WageEarnersType_Train);
                break;
            case WorkType.Home:             // 家務
            // Home and Leisurely share the Leisurely wage type, so both pages list the same
            // entries.
            case WorkType.Leisurely:        // 玩樂
                WorkItemCondition(ENUM_WageEarnersType.ENUM_WageEarnersType_Leisurely);
                break;
        }
    }
    /// <summary>
    /// 获取对应的公告信息
    /// </summary>
    public void GetNoticInfomation(S_Notice_Tmp iNoticeTmp, ref string iString, ref int iScore)
    {       
        // With a null template, both outputs keep the values the caller passed in.
        if (iNoticeTmp == null)
        {
            return;
        }

        // With function switch 38 at 1, stage IDs 32, 33 and 34 each map to a dedicated
        // personal-best kind. Any other stage, or the switch off, falls through to the level
        // prefab named after StageID; for example, StageID 7 loads "Notice_Level_7".
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_38) == 1 && iNoticeTmp.OldStageID > 31 && iNoticeTmp.OldStageID < 35)
        {
            switch (iNoticeTmp.OldStageID)
            {
                case 32:
                    iString = string.Format(SentenceManager.GetSystemSentence(10190));
                    iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Musical);
                    break;
                case 33:
                    iString = string.Format(SentenceManager.GetSystemSentence(10191));
                    iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Pose);
                    break;
                case 34:
                    iString = string.Format(SentenceManager.GetSystemSentence(10192));
                    iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Crossword);
                    break;
            }
        }
        else
        {
            // A prefab or LevelButton that cannot be found leaves both outputs untouched.
            GameObject tLevelGO = ResourceManager.Instance.GetGameObjectPrefab("Notice_Level_" + iNoticeTmp.StageID);
            if (tLevelGO != null)
            {
                LevelButton tLevelButton = tLevelGO.GetComponent<LevelButton>();
                if (tLevelButton != null)
                {
                    // The prefab's field target picks the caption sentence and which personal best
                    // to read. A target not listed here leaves both outputs untouched.
                    switch (tLevelButton.profile.target)
                    {
                        case FieldTarget.Block: // 方塊(兩條)
                            {
                                iString = string.Format(SentenceManager.GetSystemSentence(10187));
                                iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Brick);
                            }
                            break;
                        case FieldTarget.Color: // 色彩(顏色)
                            {
                                iString = string.Format(SentenceManager.GetSystemSentence(10188));
                                iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Color);
                            }
                            break;
                        case FieldTarget.Jelly: // 果凍
                            {
                                iString = string.Format(SentenceManager.GetSystemSentence(10186));
                                iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Jelly);
                            }
                            break;
                        case FieldTarget.Score: // 分數
                            {
                                iString = string.Format(SentenceManager.GetSystemSentence(10185));
                                iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Score);
                            }
                            break;
                        case FieldTarget.SugarDrop: // 掉落
                            {
                                iString = string.Format(SentenceManager.GetSystemSentence(10189));
                                iScore = SWDApplication.instance.roleSystem.GetNoticePersonalBest(ENUM_NoticePersonalBestType.ENUM_NoticePersonalBestType_Drop);
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 工作項目設定條件 (一般打工)
    /// </summary>
    /// <param name="wageType">Wage type.</param>
    private void WorkItemCondition(ENUM_WageEarnersType wageType)
    {
        // Starts empty on each call, so the list reflects only the current page and the current
        // player state.
        workGUIDList.Clear();
        SortedDictionary<string, S_WageEarners_Tmp> dict = GameDataDB.WageEarnersDB.GetDataDictionary();
        // Walks the wage-earner table in key order. An entry is listed only if it has the
        // requested type and passes every check below.
        foreach (KeyValuePair<string, S_WageEarners_Tmp>item in dict)
        {
            // Checks in order: entries 90000 to 91000 are dropped while function switch 0 is off.
            // An entry is also dropped when the player's total of its ability is below its value,
            // or when its prerequisite work was finished fewer times than required. Further checks
            // cover the quest gate, a missing event flag, and a title level the player lacks. A
            // zero or empty requirement disables the matching check.
            if (item.Value.Type == wageType)
            {
                //家務寵物
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_0) == 0 &&
                    item.Value.GUID >= 90000 && item.Value.GUID <= 91000)
                {
                    continue;
                }

                //能力
                if (item.Value.CheckAbility > ENUM_AbilityType.ENUM_AbilityType_Empty &&
                    item.Value.CheckAbilityValue > 0 &&
                    SWDApplication.instance.roleSystem.GetTotalAbility(item.Value.CheckAbility) < item.Value.CheckAbilityValue)
                {
                    continue;
                }

                //GUID
                if (item.Value.WageGUID > 0 && item.Value.WageFinishCount > 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.GetWorkFinishCount(item.Value.WageGUID) < item.Value.WageFinishCount)
                {
                    continue;
                }

                //任務
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_35) == 0)
                {
                    //舊
                    if (item.Value.QuestGUID > 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMainQuest < item.Value.QuestGUID)
                    {
                        continue;
                    }
                }
                else
                {
                    // With switch 35 on, the quest-milestone gate replaces the main-quest GUID
                    // gate.
                    if (item.Value.QuestMilestone > 0 && SWDApplication.instance.roleSystem.m_PlayerRoleData.GetQuestMilestone() < item.Value.QuestMilestone)
                    {
                        continue;
                    }
                }

                //EventFlag
                if (item.Value.EventFlag > ENUM_EventFlag.ENUM_EventFlag_NULL && !SWDApplication.instance.roleSystem.m_PlayerRoleData.sEventFlag.GetFlag(item.Value.EventFlag))
                {
                    continue;
                }

                // 頭銜
                if (item.Value.TitleLevel > 0 && !SWDApplication.instance.roleSystem.CheckTitleLevelByGroup(item.Value.TitleGroup, item.Value.TitleLevel))
                {
                    continue;
                }
				
                // GetGUID values are kept unique; a duplicate entry is ignored.
                if (workGUIDList.Contains(item.Value.GetGUID()) == false)
                {
                    workGUIDList.Add(item.Value.GetGUID());
                }
            }
        }
		
        // Rows are rebuilt when the number of eligible GUIDs differs from the number of rows, or
        // when no rows exist yet. Otherwise the existing rows are kept as they are.
        if (workGUIDList.Count != workItemList.Count)
        {
            workGUIDList.Sort();
            for (int i = 0; i < workItemList.Count; i++)
            {
                Object.DestroyObject(workItemList[i]);
            }
            workItemList.Clear();

            CreateWorkList();
        }
        else
        {
            if (workItemList.Count == 0)
            {
                CreateWorkList();
            }
        }

        // 通常打工
        SelectFirstOption(wageType);
    }
    /// <summary>
    /// 工作項目設定清單
    /// </summary>
    private void CreateWorkList()
    {
        // count advances only when a new row is created, so a GUID merged into an existing row
        // takes no position.
        int count = 0;
        if (workType == WorkType.Trainning || workType == WorkType.WageEarners)
        {
            workGUIDList.Sort();
        }
        
        // Because the GUIDs are sorted ascending, each group's level-0 GUID (such as 1102) comes
        // before its higher levels (1202 to 1802). The level-0 row is therefore built first when
        // it survives the filters.
        for (int i = 0; i < workGUIDList.Count; i++)
        {
            int lowLevelGUID = GetLowLevelGUID(workGUIDList[i]);
            int levelIndex = GetLevelIndex(workGUIDList[i]);
            // With function switch 30 at 0, level indices 4 and up (hundreds digit 5 to 8, such as
            // 1502) are skipped entirely.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_30) == 0 && levelIndex >= 4)
            {
                continue;
            }

            // GUIDs absent from the mapping tables get low-level 0 and level index -1, and always
            // go straight to row creation.
            if (lowLevelGUID != 0)
            {
                // A GUID whose group row already exists is added to it as another level instead of
                // getting a row of its own.
                Work_ChooseWork cw = GetWork(lowLevelGUID);
                if (cw != null)
                {
                    cw.AddItem(workGUIDList[i], levelIndex);
                    continue;
                }
            }

            // A GUID missing from the wage-earner table creates no row.
            S_WageEarners_Tmp WEmm = GameDataDB.WageEarnersDB.GetData(workGUIDList[i]);
            if (WEmm != null)
            {
                // 新增項目
                GameObject list = Instantiate(listItem) as GameObject;
                list.transform.parent = listItem.transform.parent;
                list.transform.localPosition = new Vector3(listItem.transform.localPosition.x + (count * offset.x), 
						                             		listItem.transform.localPosition.y + (count * offset.y), 
						                             		listItem.transform.localPosition.z);
                list.transform.localScale = new Vector3(1, 1, 1);
                Work_ChooseWork chooseWork = list.GetComponent<Work_ChooseWork>();
                if (chooseWork != null)
                {
                    chooseWork.SetWorkGUID(workGUIDList[i]);
                    chooseWork.AddItem(workGUIDList[i], levelIndex);
                }
                list.SetActive(true);
                workItemList.Add(list);

                count++;
            }
        }

        // On work and training pages, the previously selected work is focused inside its row
        // unless that row reports it as a new item.
        if (workType == WorkType.Trainning || workType == WorkType.WageEarners)
        {
            if (this.IsNewWorkItem(SWDApplication.instance.tempDataSystem.selectedWorkGUID) == false)
            {
                FocusLast(SWDApplication.instance.tempDataSystem.selectedWorkGUID);
            }
        }
    }

    /// <summary>
    /// Finds the row of the GUID's group and defers to it; with no such row the answer is false.
    /// </summary>
    private bool IsNewWorkItem(int guid)
    {
        int lowGuid = GetLowLevelGUID(guid);
        Work_ChooseWork work = GetWork(lowGuid);
        if(work != null){
            return work.IsNewWorkItem(guid);
        }

        return false;
    }


    private void FocusLast(int guid)
    {
        // Focuses the GUID inside its group row. Nothing happens when no row matches.
        int lowGuid = GetLowLevelGUID(guid);
        Work_ChooseWork work = GetWork (lowGuid);
        if (work != null) {
            work.FocusItem(guid);
        }
    }
	
    private Work_ChooseWork GetWork(int guid)
    {
        // Searches the rows linearly for a Work_ChooseWork whose referGUID equals the given value.
        // The first match wins, and rows without that component are skipped.
        if (workItemList == null)
        {
            return null;
        }
		
        for (int i = 0; i < workItemList.Count; i++)
        {
            Work_ChooseWork chooseWork = workItemList[i].GetComponent<Work_ChooseWork>();
            if (chooseWork == null)
            {
                continue;
            }
			
            if (chooseWork.referGUID == guid)
            {
                return chooseWork;
            }
        }
		
        return null;
    }

    public static int GetWorkLevel(int workGUID)
    {
        // Gives the hundreds digit minus one, because integer division drops the tens and units.
        // Example: 1502 % 1000 = 502, 502 / 100 = 5, minus 1 = 4, which matches GetLevelIndex. A
        // hundreds digit of 0 gives -1.
        return workGUID % 1000 / 100 - 1;
    }

    /// <summary>
    /// 打工時, 預先選擇的工作項目
    /// </summary>
    private void SelectFirstOption(ENUM_WageEarnersType wageType)
    {
        // 尚未選擇時，選擇第一個項目
        int workGUID = SWDApplication.instance.tempDataSystem.selectedWorkGUID;
        // With nothing selected and at least one eligible GUID, the first row's work GUID becomes
        // the selection and that row is clicked.
        if (workGUID == 0 && workGUIDList.Count > 0)
        {
            Work_ChooseWork chooseWork = workItemList[0].GetComponent<Work_ChooseWork>();
            SWDApplication.instance.tempDataSystem.selectedWorkGUID = chooseWork.workGUID;
            chooseWork.ActiveOnClick();
        }
        else
        {
            // 已有選擇模式 ... 確認是否與現有打工同類型
            S_WageEarners_Tmp tmp = GameDataDB.WageEarnersDB.GetData(workGUID);
            // A selection missing from the table is left as it is, and nothing is clicked.
            if (tmp == null)
            {
                return;
            }
			
            // A selection of another wage type, for example one made on a different page, is
            // replaced by the lowest eligible GUID, and the first row is clicked.
            if (workGUIDList.Count != 0 && tmp.Type != wageType)
            {
                SWDApplication.instance.tempDataSystem.selectedWorkGUID = workGUIDList[0];
                workItemList[0].GetComponent<Work_ChooseWork>().ActiveOnClick();
            }
        }
    }
    /// <summary>
    /// 預先選擇公告內容
    /// </summary>
    private IEnumerator SelectFirstNotice()
    {
        // Waits one frame so the rows created this frame are in place before one is clicked.
        yield return null;

        // With no remembered notice, the focus simply returns to the current index.
        if (SWDApplication.instance.tempDataSystem.selectedNoticeGUID != 0)
        {
            if (workItemList.Count != 0)
            {
                for (int i = 0; i < workItemList.Count; i++)
                {
                    // When the row matching the remembered notice is found, it is clicked and the
                    // detail button is shown. The coroutine then ends early, skipping the hide at
                    // the end.
                    if (workItemList[i].GetComponent<Work_ChooseNotice>().noticeGUID == SWDApplication.instance.tempDataSystem.selectedNoticeGUID)
                    {
                        workItemList[i].GetComponent<Work_ChooseNotice>().ActiveOnClick();
                        detailButton.SetActive(true);
                        
                        yield break;
                    }
                }
              
                // No row matched, so the first row's diamond cost text is reset to "x0". The
                // remembered notice is then cleared and the current index is focused.
                workItemList[0].GetComponent<Work_ChooseNotice>().enforceDiamondCost.text = "x0";
                SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 0;
                FocusCurrIndex();
            }
        }else{
          FocusCurrIndex();
        }
            
        // Reached in every case except a match, so the detail button ends up hidden.
        detailButton.SetActive(false);
    }

    public void OnClickArror_L()
    {
        // Moves the focus one row toward lower indices, clamped at 0. With three rows at index 0,
        // the index stays 0, the first row is clicked again and the left arrow is hidden.
        if (workItemList == null || workItemList.Count == 0) return;

        if (m_UICenter == null) {
            SWDApplication.UniWarningDebug("Warning:切換項目失敗，未設置聚焦工具!");
            return;
        }
        
        m_LastFocusIndex--;
        m_LastFocusIndex = Mathf.Clamp(m_LastFocusIndex, 0, workItemList.Count - 1);
        if (this.workType == WorkType.Notice) {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseNotice>().ActiveOnClick();
        } else {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseWork>().ActiveOnClick();
        }
        // Each arrow shows only when a row exists further in its direction.
        m_ArrowGO_L.SetActive(this.m_LastFocusIndex != 0);
        m_ArrowGO_R.SetActive(this.m_LastFocusIndex != workItemList.Count - 1);
        m_UICenter.CenterOn(this.workItemList[this.m_LastFocusIndex].transform);
        
        
        // Work rows also receive focus state. Notice rows lack this component and skip the step.
        Work_ChooseWork chooseWork = workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseWork>();
        if (chooseWork != null)
        {
            chooseWork.SetFocus();
        }
    }

    public void OnClickArror_R()
    {
        // Mirrors the left arrow toward higher indices, clamped at Count - 1. At the last row, a
        // press re-clicks it and hides the right arrow.
        if (workItemList == null || workItemList.Count == 0) return;

        if (m_UICenter == null) {
            SWDApplication.UniWarningDebug("Warning:切換項目失敗，未設置聚焦工具!");
            return;
        }

        m_LastFocusIndex++;
        m_LastFocusIndex = Mathf.Clamp(m_LastFocusIndex, 0, workItemList.Count - 1);
        if (this.workType == WorkType.Notice) {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseNotice>().ActiveOnClick();
        } else {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseWork>().ActiveOnClick();
        }
        m_ArrowGO_L.SetActive(this.m_LastFocusIndex != 0);
        m_ArrowGO_R.SetActive(this.m_LastFocusIndex != workItemList.Count - 1);
        m_UICenter.CenterOn(this.workItemList[this.m_LastFocusIndex].transform);


        Work_ChooseWork chooseWork = workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseWork>();
        if (chooseWork != null) {
            chooseWork.SetFocus();
        }
    }

    public void FocusCurrIndex()
    {
        // With no rows, both arrows are hidden and nothing is clicked.
        if (workItemList == null || workItemList.Count == 0) {
            m_ArrowGO_L.SetActive(false);
            m_ArrowGO_R.SetActive(false);
            return;
        }

        if (m_UICenter == null) {
            SWDApplication.UniWarningDebug("Warning:切換項目失敗，未設置聚焦工具!");
            return;
        }

        // Clamps a stale index before clicking and centering that row. For example, -1 left by
        // IndexLessForNotice becomes 0, and 5 in a three-row list becomes 2.
        this.m_LastFocusIndex = Mathf.Clamp(m_LastFocusIndex, 0, workItemList.Count - 1);
        if (this.workType == WorkType.Notice) {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseNotice>().ActiveOnClick();
        } else {
            this.workItemList[this.m_LastFocusIndex].GetComponent<Work_ChooseWork>().ActiveOnClick();
        }
        m_ArrowGO_L.SetActive(this.m_LastFocusIndex != 0);
        m_ArrowGO_R.SetActive(this.m_LastFocusIndex != workItemList.Count - 1);
        m_UICenter.CenterOn(this.workItemList[this.m_LastFocusIndex].transform);
    }

    [SerializeField]
    private GameObject m_QuickButtonGO;
    private float m_OperaTime;
    private void OnDrag(Vector2 delat)
    {
        // Ignores drag events within 0.15 seconds of the last handled one, so a swipe moves at
        // most one row per 0.15 seconds.
        if (this.m_OperaTime + 0.15f >= Time.time) {
            return;
        }
        this.m_OperaTime = Time.time;
       

        // A drag of more than 5 units right goes to the previous row and more than 5 units left to
        // the next one. Smaller movement still restarts the 0.15-second wait.
        if (delat.x > 5f)
        {
            this.OnClickArror_L();
        }
        if (delat.x < -5f)
        {
            this.OnClickArror_R();
        }
    }

    /// <summary>
    /// Callback from a row: true moves left and false moves right. It does not go through the time
    /// check in OnDrag.
    /// </summary>
    private void OnDragHandler(bool isLeft)
    {
        if (isLeft)
        {
            this.OnClickArror_L();
            return;
        }

        this.OnClickArror_R();
    }

    /// <summary>
    ///  打開公告
    /// </summary>
    public void OnClickAgreement()
    {
        // Only activates the detail panel; nothing in this component hides it again.
        m_LiftNoticePanel.SetActive(true);
    }

    /// <summary>
    /// true shows the aid buttons and hides the main ones, false does the reverse; any reference
    /// that is null is skipped.
    /// </summary>
    public void BreachButtonSwitch(bool sw)
    {
        if (this.m_NoticeMainButtons != null) {
            this.m_NoticeMainButtons.SetActive(!sw);
        }

        if (this.m_NoticeAidButtons != null) {
            this.m_NoticeAidButtons.SetActive(sw);
        }
    }

    /// <summary>
    /// 切換一鍵開始按鈕
    /// </summary>
    public void QuickButtonSwitch(bool sw)
    {
        // Shows or hides the one-tap start button when it is assigned.
        if (this.m_QuickButtonGO != null) {
            this.m_QuickButtonGO.SetActive(sw);
        }
    }

    public void IndexLessForNotice()
    {
        // Steps the focus back one row and forgets the selected notice. The next FocusCurrIndex
        // clamps the index, so -1 becomes 0.
        this.m_LastFocusIndex = this.m_LastFocusIndex - 1;
        SWDApplication.instance.tempDataSystem.selectedNoticeGUID = 0;
    }
    #region help function
    /// <summary>
    /// Maps a work GUID to the level-0 GUID of its group by setting the hundreds digit to 1: 1502
    /// gives 1102 and 2807 gives 2107. Only thousands digit 1 with endings 00 to 12 and thousands
    /// digit 2 with endings 00 to 07, each with hundreds digit 1 to 8, are listed. Any other GUID
    /// gives 0, which CreateWorkList treats as having no group.
    /// </summary>
    private int GetLowLevelGUID(int guid)
    {
        switch (guid)
        {
            case 1100: return 1100;
            case 1200: return 1100;
            case 1300: return 1100;
            case 1400: return 1100;
            case 1500: return 1100;
            case 1600: return 1100;
            case 1700: return 1100;
            case 1800: return 1100;
            case 1101: return 1101;
            case 1201: return 1101;
            case 1301: return 1101;
            case 1401: return 1101;
            case 1501: return 1101;
            case 1601: return 1101;
            case 1701: return 1101;
            case 1801: return 1101;
            case 1102: return 1102;
            case 1202: return 1102;
            case 1302: return 1102;
            case 1402: return 1102;
            case 1502: return 1102;
            case 1602: return 1102;
            case 1702: return 1102;
            case 1802: return 1102;
            case 1103: return 1103;
            case 1203: return 1103;
            case 1303: return 1103;
            case 1403: return 1103;
            case 1503: return 1103;
            case 1603: return 1103;
            case 1703: return 1103;
            case 1803: return 1103;
            case 1104: return 1104;
            case 1204: return 1104;
            case 1304: return 1104;
            case 1404: return 1104;
            case 1504: return 1104;
            case 1604: return 1104;
            case 1704: return 1104;
            case 1804: return 1104;
            case 1105: return 1105;
            case 1205: return 1105;
            case 1305: return 1105;
            case 1405: return 1105;
            case 1505: return 1105;
            case 1605: return 1105;
            case 1705: return 1105;
            case 1805: return 1105;
            case 1106: return 1106;
            case 1206: return 1106;
            case 1306: return 1106;
            case 1406: return 1106;
            case 1506: return 1106;
            case 1606: return 1106;
            case 1706: return 1106;
            case 1806: return 1106;
            case 1107: return 1107;
            case 1207: return 1107;
            case 1307: return 1107;
            case 1407: return 1107;
            case 1507: return 1107;
            case 1607: return 1107;
            case 1707: return 1107;
            case 1807: return 1107;
            case 1108: return 1108;
            case 1208: return 1108;
            case 1308: return 1108;
            case 1408: return 1108;
            case 1508: return 1108;
            case 1608: return 1108;
            case 1708: return 1108;
            case 1808: return 1108;
            case 1109: return 1109;
            case 1209: return 1109;
            case 1309: return 1109;
            case 1409: return 1109;
            case 1509: return 1109;
            case 1609: return 1109;
            case 1709: return 1109;
            case 1809: return 1109;
            case 1110: return 1110;
            case 1210: return 1110;
            case 1310: return 1110;
            case 1410: return 1110;
            case 1510: return 1110;
            case 1610: return 1110;
            case 1710: return 1110;
            case 1810: return 1110;
            case 1111: return 1111;
            case 1211: return 1111;
            case 1311: return 1111;
            case 1411: return 1111;
            case 1511: return 1111;
            case 1611: return 1111;
            case 1711: return 1111;
            case 1811: return 1111;
            case 1112: return 1112;
            case 1212: return 1112;
            case 1312: return 1112;
            case 1412: return 1112;
            case 1512: return 1112;
            case 1612: return 1112;
            case 1712: return 1112;
            case 1812: return 1112;
            case 2100: return 2100;
            case 2200: return 2100;
            case 2300: return 2100;
            case 2400: return 2100;
            case 2500: return 2100;
            case 2600: return 2100;
            case 2700: return 2100;
            case 2800: return 2100;
            case 2101: return 2101;
            case 2201: return 2101;
            case 2301: return 2101;
            case 2401: return 2101;
            case 2501: return 2101;
            case 2601: return 2101;
            case 2701: return 2101;
            case 2801: return 2101;
            case 2102: return 2102;
            case 2202: return 2102;
            case 2302: return 2102;
            case 2402: return 2102;
            case 2502: return 2102;
            case 2602: return 2102;
            case 2702: return 2102;
            case 2802: return 2102;
            case 2103: return 2103;
            case 2203: return 2103;
            case 2303: return 2103;
            case 2403: return 2103;
            case 2503: return 2103;
            case 2603: return 2103;
            case 2703: return 2103;
            case 2803: return 2103;
            case 2104: return 2104;
            case 2204: return 2104;
            case 2304: return 2104;
            case 2404: return 2104;
            case 2504: return 2104;
            case 2604: return 2104;
            case 2704: return 2104;
            case 2804: return 2104;
            case 2105: return 2105;
            case 2205: return 2105;
            case 2305: return 2105;
            case 2405: return 2105;
            case 2505: return 2105;
            case 2605: return 2105;
            case 2705: return 2105;
            case 2805: return 2105;
            case 2106: return 2106;
            case 2206: return 2106;
            case 2306: return 2106;
            case 2406: return 2106;
            case 2506: return 2106;
            case 2606: return 2106;
            case 2706: return 2106;
            case 2806: return 2106;
            case 2107: return 2107;
            case 2207: return 2107;
            case 2307: return 2107;
            case 2407: return 2107;
            case 2507: return 2107;
            case 2607: return 2107;
            case 2707: return 2107;
            case 2807: return 2107;
        }
        return 0;
    }

    /// <summary>
    /// Returns the hundreds digit minus one for the same GUID set: 1100 gives 0, 1502 gives 4 and
    /// 2807 gives 7. Unlisted GUIDs give -1. On every listed GUID the result agrees with
    /// GetWorkLevel.
    /// </summary>
    private int GetLevelIndex(int guid)
    {
        switch (guid)
        {
            case 1100: return 0;
            case 1200: return 1;
            case 1300: return 2;
            case 1400: return 3;
            case 1500: return 4;
            case 1600: return 5;
            case 1700: return 6;
            case 1800: return 7;
            case 1101: return 0;
            case 1201: return 1;
            case 1301: return 2;
            case 1401: return 3;
            case 1501: return 4;
            case 1601: return 5;
            case 1701: return 6;
            case 1801: return 7;
            case 1102: return 0;
            case 1202: return 1;
            case 1302: return 2;
            case 1402: return 3;
            case 1502: return 4;
            case 1602: return 5;
            case 1702: return 6;
            case 1802: return 7;
            case 1103: return 0;
            case 1203: return 1;
            case 1303: return 2;
            case 1403: return 3;
            case 1503: return 4;
            case 1603: return 5;
            case 1703: return 6;
            case 1803: return 7;
            case 1104: return 0;
            case 1204: return 1;
            case 1304: return 2;
            case 1404: return 3;
            case 1504: return 4;
            case 1604: return 5;
            case 1704: return 6;
            case 1804: return 7;
            case 1105: return 0;
            case 1205: return 1;
            case 1305: return 2;
            case 1405: return 3;
            case 1505: return 4;
            case 1605: return 5;
            case 1705: return 6;
            case 1805: return 7;
            case 1106: return 0;
            case 1206: return 1;
            case 1306: return 2;
            case 1406: return 3;
            case 1506: return 4;
            case 1606: return 5;
            case 1706: return 6;
            case 1806: return 7;
            case 1107: return 0;
            case 1207: return 1;
            case 1307: return 2;
            case 1407: return 3;
            case 1507: return 4;
            case 1607: return 5;
            case 1707: return 6;
            case 1807: return 7;
            case 1108: return 0;
            case 1208: return 1;
            case 1308: return 2;
            case 1408: return 3;
            case 1508: return 4;
            case 1608: return 5;
            case 1708: return 6;
            case 1808: return 7;
            case 1109: return 0;
            case 1209: return 1;
            case 1309: return 2;
            case 1409: return 3;
            case 1509: return 4;
            case 1609: return 5;
            case 1709: return 6;
            case 1809: return 7;
            case 1110: return 0;
            case 1210: return 1;
            case 1310: return 2;
            case 1410: return 3;
            case 1510: return 4;
            case 1610: return 5;
            case 1710: return 6;
            case 1810: return 7;
            case 1111: return 0;
            case 1211: return 1;
            case 1311: return 2;
            case 1411: return 3;
            case 1511: return 4;
            case 1611: return 5;
            case 1711: return 6;
            case 1811: return 7;
            case 1112: return 0;
            case 1212: return 1;
            case 1312: return 2;
            case 1412: return 3;
            case 1512: return 4;
            case 1612: return 5;
            case 1712: return 6;
            case 1812: return 7;
            case 2100: return 0;
            case 2200: return 1;
            case 2300: return 2;
            case 2400: return 3;
            case 2500: return 4;
            case 2600: return 5;
            case 2700: return 6;
            case 2800: return 7;
            case 2101: return 0;
            case 2201: return 1;
            case 2301: return 2;
            case 2401: return 3;
            case 2501: return 4;
            case 2601: return 5;
            case 2701: return 6;
            case 2801: return 7;
            case 2102: return 0;
            case 2202: return 1;
            case 2302: return 2;
            case 2402: return 3;
            case 2502: return 4;
            case 2602: return 5;
            case 2702: return 6;
            case 2802: return 7;
            case 2103: return 0;
            case 2203: return 1;
            case 2303: return 2;
            case 2403: return 3;
            case 2503: return 4;
            case 2603: return 5;
            case 2703: return 6;
            case 2803: return 7;
            case 2104: return 0;
            case 2204: return 1;
            case 2304: return 2;
            case 2404: return 3;
            case 2504: return 4;
            case 2604: return 5;
            case 2704: return 6;
            case 2804: return 7;
            case 2105: return 0;
            case 2205: return 1;
            case 2305: return 2;
            case 2405: return 3;
            case 2505: return 4;
            case 2605: return 5;
            case 2705: return 6;
            case 2805: return 7;
            case 2106: return 0;
            case 2206: return 1;
            case 2306: return 2;
            case 2406: return 3;
            case 2506: return 4;
            case 2606: return 5;
            case 2706: return 6;
            case 2806: return 7;
            case 2107: return 0;
            case 2207: return 1;
            case 2307: return 2;
            case 2407: return 3;
            case 2507: return 4;
            case 2607: return 5;
            case 2707: return 6;
            case 2807: return 7;
        }
        return -1;
    }
    #endregion
}
