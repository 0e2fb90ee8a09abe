/*
 * Builds and serves the catalog, chapter and event data behind a memory gallery, and drives
 * whichever of two gallery UIs a function switch selects. CGMemoriesDataInitial groups
 * CGMemoriesDB rows by chapter name: Type 0 rows go to a catalog list, and all other rows go to a
 * per-section list. CGMemoriesEventInitial groups EventDB rows by the memory GUID they point to.
 * The getters rebuild these tables lazily whenever they are null. The event-hint screens work as a
 * stack: ReviewEventCondition pushes a page of unlock conditions built from the player's role
 * data, and ReturnEventCondition pops it. e_CurrChapterType, set by MainToSection, is the chapter
 * the parameterless getters read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds the gallery state between UI calls, so one instance must serve open, refresh and close for
/// the same UI object.
/// </summary>
public class CGMemoriesSystem
{
    /// <summary>
    /// Root object of whichever gallery prefab is open; CloseCGMemoriesUI destroys it and
    /// OpenOrCloseCGPanel reads components from it.
    /// </summary>
    private GameObject m_UI;
    /// <summary>
    /// Set only on the path where function switch 34 is 0; the refresh and panel methods on that
    /// path dereference it without a null check.
    /// </summary>
    private CGMemoriesManager m_ListManager;
    /// <summary>
    /// Row key into CGMemoriesDB, set by SetCurrentSesson and read by RefreshCGMmeoriesList and
    /// GetNextDialogue.
    /// </summary>
    private int CurrentSession;
    /// <summary>
    /// Set only on the path where function switch 34 is not 0; the event page methods call into it
    /// to show or hide condition pages.
    /// </summary>
    private NewCGMemoriesManage m_NewUIManage;

    //儲存所有年齡層資料
    Dictionary<string, Dictionary<int, List<S_CGMemories_Tmp>>> m_CGMemoriesTmpDict;
    //儲存首頁年齡層資料
    Dictionary<string, List<S_CGMemories_Tmp>> m_CGMemoriesCatalogTmpDict;
    /// <summary>
    /// The integer value of each member matches the Chapter column of a CGMemoriesDB row, and its
    /// ToString() name is the key of both chapter dictionaries.
    /// </summary>
    public enum ChapterType
    {
        PerformingArts, /*聲演成就*/
        Relationship, /*人脈關係*/
        Highlights, /*光輝歷程*/

        /// <summary>
        /// Acts as the count of real chapters: rows whose Chapter is Max (3) or higher are dropped
        /// while grouping.
        /// </summary>
        Max,
    }
    /// <summary>
    /// Chapter used by GetSectionDataBySectionType, GetChapterData and GetCGMemoriesCatalogData; it
    /// stays at PerformingArts until MainToSection changes it.
    /// </summary>
    public ChapterType e_CurrChapterType;

    //儲存事件觸發資料
    Dictionary<int, List<S_Event_Tmp>> m_EventTmpDict;
    //儲存事件提示資料
    public class EventCondition //每個條件
    {
        /// <summary>
        /// Holds the event GUID that the condition refers to; it is filled only for the two
        /// prior-event conditions built in GetEventStatusByGUID.
        /// </summary>
        public int m_EventFlag_Check;//等於-1為資料為空
        public string m_Name;//要顯示的名稱
        public bool m_IsFinish;
    }
    /// <summary>
    /// Stack of condition pages, one per ReviewEventCondition call; m_EventPageIndex points at the
    /// page on top.
    /// </summary>
    List<EventConditionData> m_EventConditionPages;//每個事件畫面需顯示的資料
    List<EventCondition> m_EventCondition;//每個條件
    /// <summary>
    /// One hint page: the event name as its title plus the conditions that unlock it, in the order
    /// GetEventStatusByGUID checks them.
    /// </summary>
    public class EventConditionData
    {
        public string m_Title;//標題
        public List<EventCondition> m_ConditionList;
        public EventConditionData()
        {
            m_ConditionList = new List<EventCondition>();
        }
    }
    //事件系統
    int m_EventPageIndex = -1;
    /// <summary>
    /// Titles pushed in step with m_EventConditionPages; m_EventPageIndex, starting at -1 for an
    /// empty stack, indexes both lists.
    /// </summary>
    List<string> m_TitleString = new List<string>();

	//暫存點到的項目資料
	private S_CGMemories_Tmp m_CurrenTmp;

	/// <summary>
	/// Nothing is loaded here; every table is built on the first open, refresh or getter call.
	/// </summary>
	public CGMemoriesSystem()
	{
		
	}

	/// <summary>
	/// 開啟聲演關係圖鑑
	/// </summary>
	public void OpenCGMemoriesUI()
	{
        // Switch value 0 opens the older list UI; any other value opens the new UI, which needs
        // the memory and event tables built first.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_34) == 0)
        {
            // The old UI needs no table build here; its list manager reads the data itself through
            // RefreshCGMmeoriesList and the getters.
            GameObject CGMemoriesUI = (GameObject)GameObject.Instantiate(ResourceManager.Instance.GetGameObjectPrefab("CGMemoriesUI"));
           
            if (CGMemoriesUI != null)
            {
                m_UI = CGMemoriesUI;
                m_ListManager = CGMemoriesUI.GetComponent<CGMemoriesManager>();

                if (m_ListManager == null)
                {
                    SWDApplication.UniDebug("CGMemoriesSetupList Null");
                }
                SWDApplication.UniDebug("Add CGMemoriesUI Success");
                SWDApplication.instance.soundSetting.SetSoundAndPlay("25_CGMemoryBGM", true);
            }
        }
        else //方便策展人，新版CG功能
        {

            // Instantiating the prefab does not depend on the tables, but they are rebuilt before
            // Initial runs so that the new UI reads fresh data.
            GameObject CGMemoriesNewUI = (GameObject)GameObject.Instantiate(ResourceManager.Instance.GetGameObjectPrefab("CGMemoriesNewUI"));     

            if (CGMemoriesNewUI != null)
            {
                // Rebuilding both tables on every open picks up rows or event flags that changed
                // since the last visit.
                CGMemoriesDataInitial();
                CGMemoriesEventInitial(null);
                m_UI = CGMemoriesNewUI;
                m_NewUIManage = CGMemoriesNewUI.GetComponent<NewCGMemoriesManage>();
                if (m_NewUIManage == null)
                {
                    SWDApplication.UniDebug("NewCGMemoriesSetupList Null");
                }
                m_NewUIManage.Initial();
                SWDApplication.UniDebug("Add CGMemoriesUI Success");
                SWDApplication.instance.soundSetting.SetSoundAndPlay("25_CGMemoryBGM", true);
            }
        }

    }
    /// <summary>
    /// 關閉聲演關係圖鑑
    /// </summary>
    public void CloseCGMemoriesUI()
    {
        // Clears all three references so that later calls see a closed UI; the default BGM is
        // restored even when no UI was open.
        if(m_UI != null)
        {
            GameObject.DestroyObject(m_UI);
            m_UI = null;
            m_ListManager = null;
            m_NewUIManage = null;
        }
        SWDApplication.instance.soundSetting.PlayDefaultBGM();
    }
    /// <summary>
    /// 再次讀取聲演關係圖鑑
    /// </summary>
    public void RefreshCGMmeoriesList()
    {
        // Only a missing row for CurrentSession stops the refresh; on the old path the list is
        // rebuilt for that row's chapter.
        S_CGMemories_Tmp tmp = GameDataDB.CGMemoriesDB.GetData(CurrentSession);
        // On the new path both tables are rebuilt, and the UI's OnRefreshSectionList runs as the
        // callback once the event table is in place.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_34) == 0)
        {
            if (tmp != null)
            {
                m_ListManager.sessionList.ClearItemList();
                m_ListManager.sessionList.SetupCGMemoriesSessionList(tmp.Chapter);
            }
        }
        else
        {
            if (tmp != null)
            {
                if (m_NewUIManage != null)
                {
                    CGMemoriesDataInitial();
                    CGMemoriesEventInitial(m_NewUIManage.OnRefreshSectionList);
                }
            }
        }
    }
    /// <summary>
    /// 設定當前選中
    /// </summary>
    /// <param name="sessinoID"></param>
    public void SetCurrentSesson(int sessinoID)
    {
        CurrentSession = sessinoID;
    }
    /// <summary>
    /// 開或關CG列表
    /// </summary>
    public void OpenOrCloseCGPanel(bool openOrClose)
    {
        // true opens the default CG panel and false closes them all; on the new path the same flag
        // toggles the page and then SectionFinish runs.
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_34) == 0)
        {
            if (openOrClose)
            {
                m_ListManager.OpenDefaultCGPanel();
            }
            else
            {
                m_ListManager.CloseAllCGPanel();
            }
        }
        else
        {
            // Looks the component up again on m_UI instead of using m_NewUIManage, so this works
            // even when the cached field was not set.
            NewCGMemoriesManage m_UIManage = m_UI.GetComponent<NewCGMemoriesManage>();
            if (m_UIManage != null)
            {
                m_UIManage.EnableCGMemoriesPage(openOrClose);
                m_UIManage.SectionFinish();
            }
        }
    }
    /// <summary>
    /// Cursor into the dialogue array of the current row; it starts at 1 and goes back to 1
    /// whenever the sequence ends.
    /// </summary>
    int nextDialogueCount = 1;
    /// <summary>
    /// Returns the next dialogue ID for the current row on each call, and 0 once the sequence ends
    /// or no row exists. The cursor starts at index 1, so the first call returns DialogueID_2, then
    /// DialogueID_3, then DialogueID_4. For IDs {10, 20, 30, 0} the calls return 20, 30, 0 and then
    /// 20 again.
    /// </summary>
    public int GetNextDialogue()
    {
        S_CGMemories_Tmp tmp = GameDataDB.CGMemoriesDB.GetData(CurrentSession);
        if (tmp == null)
        {
            return 0;
        }
        //讀取劇情用
        int[] temp = new int[]
        {
            tmp.DialogueID_1,
            tmp.DialogueID_2,
            tmp.DialogueID_3,
            tmp.DialogueID_4
        };

        // Index 4 lies past DialogueID_4, so the cursor resets and 0 marks the end of the
        // sequence.
        if(nextDialogueCount >= temp.Length)
        {
            nextDialogueCount = 1;
            return 0;
        }
        // The cursor moves forward before the zero check, and a zero ID resets it, so a 0 in the
        // middle ends the sequence early.
        int tmpValue = temp[nextDialogueCount];
        nextDialogueCount++;
        if(tmpValue == 0)
        {
            nextDialogueCount = 1;
        }
        return tmpValue;
    }
    /// <summary>
    /// 儲存CGMemories所有Data
    /// </summary>
    public void CGMemoriesDataInitial()
    {
        // Both dictionaries are replaced with new objects rather than cleared in place, so lists
        // handed out earlier keep their old contents.
        if(m_CGMemoriesTmpDict != null)
        {
            m_CGMemoriesTmpDict.Clear();
            m_CGMemoriesTmpDict = null;
        }
        if(m_CGMemoriesCatalogTmpDict != null)
        {
            m_CGMemoriesCatalogTmpDict.Clear();
            m_CGMemoriesCatalogTmpDict = null;
        }
        m_CGMemoriesCatalogTmpDict = new Dictionary<string, List<S_CGMemories_Tmp>>();
        m_CGMemoriesTmpDict = new Dictionary<string, Dictionary<int, List<S_CGMemories_Tmp>>>();
        // The source is a SortedDictionary keyed by string, so rows are added to each list in
        // string-key order; GetCGMemoriesTypeData sorts by GUID later.
        GameDataDB.CGMemoriesDB.ResetByOrder();
        SortedDictionary<string, S_CGMemories_Tmp> source = GameDataDB.CGMemoriesDB.GetDataDictionary();

        string sectionName = string.Empty;
        int CheckSection = 0;

        //將所有資料加到不同的dictionary
        foreach (KeyValuePair<string, S_CGMemories_Tmp> tmp in source)
        {
            // Skips chapters outside the enum so that the enum cast below always yields a named
            // member.
            if (tmp.Value.Chapter >= (int)ChapterType.Max)
            {
                continue;
            }

            /*
             * 1.取得各月章節名
             * 2.判斷Type
             */
            ChapterType ie_Type = (ChapterType)tmp.Value.Chapter;
            // The key is the enum name, for example Chapter 1 becomes "Relationship"; the getters
            // build their key the same way.
            sectionName = ie_Type.ToString();

            //讀取Type 0資料儲存
            if(tmp.Value.Section == 0)
            {
                // Rows with Section 0 are left out of both the catalog and the section tables,
                // which is why GetCGMemoriesTypeData treats key 0 as empty.
                continue;
            }
            // Type 0 rows become catalog (front page) entries per chapter; any other Type goes
            // under its section number.
            CheckSection = tmp.Value.Section;
            if (tmp.Value.Type == 0)
            {
                /*
                 * 將資料加到catalog data
                 */
                if (m_CGMemoriesCatalogTmpDict.ContainsKey(sectionName))
                {
                    m_CGMemoriesCatalogTmpDict[sectionName].Add(tmp.Value);
                }
                else
                {
                    m_CGMemoriesCatalogTmpDict[sectionName] = new List<S_CGMemories_Tmp>();
                    m_CGMemoriesCatalogTmpDict[sectionName].Add(tmp.Value);
                }
            }
            else
            {
                /*
                 * 存入資料
                 */
                if (m_CGMemoriesTmpDict.ContainsKey(sectionName))
                {
                    // Example: Chapter 1, Section 2, Type 1 ends up in
                    // m_CGMemoriesTmpDict["Relationship"][2], and the inner dictionary or list is
                    // created the first time either one is seen.
                    if (m_CGMemoriesTmpDict[sectionName].ContainsKey(CheckSection))
                    {
                        m_CGMemoriesTmpDict[sectionName][CheckSection].Add(tmp.Value);
                    }
                    else
                    {
                        List<S_CGMemories_Tmp> sectionList = new List<S_CGMemories_Tmp>();
                        sectionList.Add(tmp.Value);
                        m_CGMemoriesTmpDict[sectionName].Add(CheckSection, sectionList);
                    }
                }
                else
                {
                    Dictionary<int, List<S_CGMemories_Tmp>> Type1Dict = new Dictionary<int, List<S_CGMemories_Tmp>>();
                    List<S_CGMemories_Tmp> dataList = new List<S_CGMemories_Tmp>();
                    dataList.Add(tmp.Value);
                    Type1Dict.Add(CheckSection, dataList);
                    m_CGMemoriesTmpDict.Add(sectionName, Type1Dict);
                }
            }
        }
    }
    /// <summary>
    /// 讀取特定年代聲演關係圖鑑資料(章節顯示用)
    /// </summary>
    /// <param name="ie_Type"></param>
    /// <returns></returns>
    public Dictionary<int, List<S_CGMemories_Tmp>> GetCGMemoriesDataByType(ChapterType ie_ChapterType)
    {
        // The lazy build also rebuilds the catalog dictionary; a chapter with no Type 1+ rows
        // returns null rather than an empty dictionary.
        if (m_CGMemoriesTmpDict == null)
        {
            CGMemoriesDataInitial();
        }
        string sectionName = ie_ChapterType.ToString();

        if (!m_CGMemoriesTmpDict.ContainsKey(sectionName))
        {
            return null;
        }
        return m_CGMemoriesTmpDict[sectionName];
    }
    /// <summary>
    /// 讀取特定年代聲演關係圖鑑資料(細部資料讀取用)
    /// </summary>
    /// <param name="ie_Type"></param>
    /// <returns></returns>
    public List<S_CGMemories_Tmp> GetCGMemoriesTypeData(ChapterType ie_ChapterType, int iSectionKey)
    {
        if (m_CGMemoriesTmpDict == null)
        {
            CGMemoriesDataInitial();
        }
        // Section 0 never has an entry (those rows are skipped while grouping), so the method
        // returns null at once.
        if(iSectionKey == 0)
        {
            return null;
        }
        string sectionName = ie_ChapterType.ToString();
        int Key = iSectionKey;

        if (!m_CGMemoriesTmpDict.ContainsKey(sectionName) || !m_CGMemoriesTmpDict[sectionName].ContainsKey(Key))
        {
            return null;
        }
        if (m_CGMemoriesTmpDict[sectionName][iSectionKey] == null || m_CGMemoriesTmpDict[sectionName][iSectionKey].Count == 0)
        {
            return null;
        }
        // Sorts the stored list in place by GUID and returns that same list, so the caller and the
        // cache share one sorted instance.
        m_CGMemoriesTmpDict[sectionName][iSectionKey].Sort(delegate (S_CGMemories_Tmp x, S_CGMemories_Tmp y)
        {
            return x.GUID.CompareTo(y.GUID);
        });
        return m_CGMemoriesTmpDict[sectionName][iSectionKey];
    }
    /// <summary>
    /// 讀取所有CGMemories資訊
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, Dictionary<int, List<S_CGMemories_Tmp>>> GetAllMemoriesData()
    {
        if (m_CGMemoriesTmpDict == null)
        {
            CGMemoriesDataInitial();
        }
        return m_CGMemoriesTmpDict;
    }
    /// <summary>
    /// 首頁到章節
    /// </summary>
    /// <param name="ie_Type"></param>
    public void MainToSection(ChapterType ie_Type)
    {
        e_CurrChapterType = ie_Type;
    }
    /// <summary>
    /// Same as GetCGMemoriesTypeData for the chapter last chosen by MainToSection.
    /// </summary>
    public List<S_CGMemories_Tmp> GetSectionDataBySectionType(int iSectionKey)
    {
        return GetCGMemoriesTypeData(e_CurrChapterType, iSectionKey);
    }
    /// <summary>
    /// Same as GetCGMemoriesDataByType for the chapter last chosen by MainToSection.
    /// </summary>
    public Dictionary<int, List<S_CGMemories_Tmp>> GetChapterData()
    {
        return GetCGMemoriesDataByType(e_CurrChapterType);
    }
    /// <summary>
    /// 讀取章節CGMemories Catalog資料
    /// </summary>
    /// <param name="ie_ChapterType"></param>
    /// <returns></returns>
    public List<S_CGMemories_Tmp> GetCGMemoriesCatalogDataByType(ChapterType ie_ChapterType)
    {
        // Returns the stored catalog list itself, or null when the chapter has no Type 0 rows.
        if (m_CGMemoriesCatalogTmpDict == null)
        {
            CGMemoriesDataInitial();
        }
        string sectionName = ie_ChapterType.ToString();
        if (!m_CGMemoriesCatalogTmpDict.ContainsKey(sectionName))
        {
            return null;
        }
        return m_CGMemoriesCatalogTmpDict[sectionName];
    }
    /// <summary>
    /// 取得首頁相關資料
    /// </summary>
    /// <returns></returns>
    public List<S_CGMemories_Tmp> GetCGMemoriesCatalogData()
    {
        return GetCGMemoriesCatalogDataByType(e_CurrChapterType);
    }

    /// <summary>
    /// 儲存CGMemories所有Event Data
    /// </summary>
    public void CGMemoriesEventInitial(Callback iCallback = null)
    {
        // Replaces the event table each call and runs iCallback only after the new table is
        // complete, so the callback always sees current data.
        if(m_EventTmpDict != null)
        {
            m_EventTmpDict.Clear();
            m_EventTmpDict = null;
        }
        m_EventTmpDict = new Dictionary<int, List<S_Event_Tmp>>();
        // ResetByOrder is called before GetDataDictionary here, matching the order used in
        // CGMemoriesDataInitial.
        GameDataDB.EventDB.ResetByOrder();
        SortedDictionary<string, S_Event_Tmp> source = GameDataDB.EventDB.GetDataDictionary();
        //將所有資料加到不同的dictionary
        foreach (KeyValuePair<string, S_Event_Tmp> tmp in source)
        {
            // Only events with a positive CGMemoriesGUID are linked to a memory entry; all other
            // rows are left out.
            if (tmp.Value.CGMemoriesGUID > 0)
            {
                if (m_EventTmpDict.ContainsKey(tmp.Value.CGMemoriesGUID))
                {
                    m_EventTmpDict[tmp.Value.CGMemoriesGUID].Add(tmp.Value);
                }
                else
                {
                    List<S_Event_Tmp> itemList = new List<S_Event_Tmp>();
                    itemList.Add(tmp.Value);
                    m_EventTmpDict.Add(tmp.Value.CGMemoriesGUID, itemList);
                }
            }
        }
        if (iCallback != null)
        {
            iCallback();
        }
    }
    /// <summary>
    /// Returns the events tied to one memory GUID, sorted in place by their Sorting field, or null
    /// if none point to it.
    /// </summary>
    public List<S_Event_Tmp> GetCGMemoriesEventData(int iGUID)
    {
        if(m_EventTmpDict == null)
        {
            CGMemoriesEventInitial(null);
        }
        if (!m_EventTmpDict.ContainsKey(iGUID))
        {
            return null;
        }
        m_EventTmpDict[iGUID].Sort(delegate (S_Event_Tmp x, S_Event_Tmp y)
        {
            return x.Sorting.CompareTo(y.Sorting);
        });
        return m_EventTmpDict[iGUID];
    }
    /// <summary>
    /// 事件系統------開啟事件提示畫面
    /// </summary>
    /// <param name="iConditionList"></param>
    /// <param name="iTitleString"></param>
    public void ReviewEventCondition(int iGUID, string iTitleString)
    {
        // GUID 0 means there is no event, so no page is pushed and the stack stays as it is.
        if (iGUID == 0)
        {
            return;
        }
        // Pushes a page unless the event row or the role system is missing; in that case the index
        // still moves forward and GetEventConditionData returns null for it.
        GetEventStatusByGUID(iGUID);
        m_EventPageIndex++;
        m_TitleString.Add(iTitleString);

        // The second argument true asks the UI to show the detail page for the new top of the
        // stack.
        m_NewUIManage.OnEventDetallPage(GetEventConditionData(), true);
    }
    /// <summary>
    /// 上一個條件頁面
    /// </summary>
    public void ReturnEventCondition()
    {
        // Drops the current page and every page above it, together with their titles, so the lists
        // again end at the page below.
        if (m_EventPageIndex >= 0 && m_EventConditionPages != null && m_EventConditionPages.Count > m_EventPageIndex)
        {
            m_EventConditionPages.RemoveRange(m_EventPageIndex, m_EventConditionPages.Count - m_EventPageIndex);
        }
        if (m_EventPageIndex >= 0 && m_TitleString.Count > m_EventPageIndex)
        {
            m_TitleString.RemoveRange(m_EventPageIndex, m_TitleString.Count - m_EventPageIndex);
        }
        // Example: with pages [A, B] and the index at 1, B is removed, the index becomes 0 and A
        // is shown; one more return makes it -1, which hides the page and empties both lists.
        m_EventPageIndex--;
        if (m_EventPageIndex >= 0)
        {
            m_NewUIManage.OnEventDetallPage(GetEventConditionData(), true);
        }
        else
        {
            m_NewUIManage.OnEventDetallPage(null, false);
            m_EventConditionPages.Clear();
            m_TitleString.Clear();
        }

    }
    /// <summary>
    /// 取得目前界面轉換資料
    /// </summary>
    /// <returns></returns>
    public EventConditionData GetEventConditionData()
    {
        // Guards both an empty stack (-1) and an index that ran past the pages when a push added
        // nothing.
        if (m_EventPageIndex < 0 || m_EventPageIndex > m_EventConditionPages.Count - 1)
        {
            return null;
        }
        return m_EventConditionPages[m_EventPageIndex];
    }
    /// <summary>
    /// 取得標題
    /// </summary>
    /// <returns></returns>
    public string GetTitleString()
    {
        // Returns null when the index is past the last title; the index is not checked for -1
        // here.
        if (m_TitleString == null || m_EventPageIndex > m_TitleString.Count - 1)
        {
            return null;
        }
        return m_TitleString[m_EventPageIndex];
    }

    /// <summary>
    /// 呼叫各事件ＧＵＩＤ同時取得此次事件達成的條件
    /// </summary>
    /// <param name="iCGGUID"></param>
    public void GetEventStatusByGUID(int iGUID)
    {
        // Builds one page for the event and appends it to the stack. Each kind of condition is
        // added only when its field in the event row is set, and the condition text comes from
        // system sentences with the related row's name filled in.
        if (m_EventConditionPages == null)
        {
            m_EventConditionPages = new List<CGMemoriesSystem.EventConditionData>();
        }
        // Looks the event up directly by its own GUID in EventDB, not through the grouped event
        // table.
        S_Event_Tmp tmp = GameDataDB.EventDB.GetData(iGUID);
        if(tmp == null)
        {
            return;
        }

        CGMemoriesSystem.EventConditionData newEvent = new CGMemoriesSystem.EventConditionData();
        newEvent.m_Title = tmp.Name;

        // 检查回合与事件
        RoleSystem roleSystem = SWDApplication.instance.roleSystem;
        // Without the role system no completion state can be read, so no page is added.
        if (roleSystem == null)
            return;

        // Each of the two prior-event slots adds a condition only if the referenced event exists;
        // it counts as finished when the role has that event flag set.
        if (tmp.EventFlag_Check > 0)
        {
            S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(tmp.EventFlag_Check);
            if(eventTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_EventFlag_Check = tmp.EventFlag_Check;
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33001), eventTmp.Name);
                newCondition.m_IsFinish = roleSystem.GetRole_EventFlag(tmp.EventFlag_Check);

                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        if (tmp.EventFlag_Check2 > 0)
        {
            S_Event_Tmp eventTmp = GameDataDB.EventDB.GetData(tmp.EventFlag_Check2);
            if (eventTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_EventFlag_Check = tmp.EventFlag_Check2;
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33001), eventTmp.Name);
                newCondition.m_IsFinish = roleSystem.GetRole_EventFlag(tmp.EventFlag_Check2);

                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        //檢查角色等級
        if (tmp.Level > 0 && tmp.Level < 999)
        {
            // Applies only to levels 1 to 998. The condition is finished above the required level,
            // or at that level once the section exp percentage reaches ExpPercentage.
            CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
            newCondition.m_IsFinish = false;
            if (roleSystem.GetRole_Level() > tmp.Level)
            {
                newCondition.m_IsFinish = true;
            }
            else if (roleSystem.GetRole_Level() == tmp.Level)
            {
                if (roleSystem.GetSectionsExpPercentage() >= tmp.ExpPercentage)
                {
                    newCondition.m_IsFinish = true;
                }
            }
            newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33002), tmp.Level.ToString());

            // Example: Level 10 and ExpPercentage 50 while the role is level 10 at 40 percent
            // gives an unfinished condition whose name ends in "(50%)".
            if (!newCondition.m_IsFinish && tmp.ExpPercentage != 0)
            {
                newCondition.m_Name += "(" + tmp.ExpPercentage.ToString() + "%)";
            }
            newEvent.m_ConditionList.Add(newCondition);
        }

        //檢查角色才能
        if (tmp.AbilityValue > 0 && tmp != null)
        {
            // Unfinished conditions show "(current/required)" after the ability word; finished
            // ones show only the required value.
            CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();

            newCondition.m_Name = S_Ability.GetAbilityWord(tmp.AbilityType);

            if (roleSystem.GetTotalAbility(tmp.AbilityType) < tmp.AbilityValue)
            {
                newCondition.m_IsFinish = false;
                newCondition.m_Name += "(" + roleSystem.GetTotalAbility(tmp.AbilityType).ToString() + "/" + tmp.AbilityValue.ToString() + ")";
            }
            else
            {
                newCondition.m_IsFinish = true;
                newCondition.m_Name += tmp.AbilityValue.ToString();
            }
            newEvent.m_ConditionList.Add(newCondition);
        }

        //主線任務檢查
        if (tmp.MainQuestGUID > 0)
        {
            // The main quest condition counts as finished only when the role's iMainQuest is
            // strictly greater than the quest GUID the event needs.
            S_Quest_Tmp mainTmp = GameDataDB.QuestDB.GetData(tmp.MainQuestGUID);
            if (mainTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33003), mainTmp.QuestName);
                if (roleSystem.m_PlayerRoleData.sRoleBaseData.iMainQuest <= tmp.MainQuestGUID)
                {
                    newCondition.m_IsFinish = false;
                }
                else
                {
                    newCondition.m_IsFinish = true;
                }
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        //指定任務檢查
        if (tmp.QuestGUID > 0)
        {
            S_Quest_Tmp questTmp = GameDataDB.QuestDB.GetData(tmp.QuestGUID);
            if (questTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33004), questTmp.QuestName);
                // A specified quest counts as finished when its GUID is present in the role's
                // quest data at all.
                newCondition.m_IsFinish = roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(tmp.QuestGUID);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        // 新增前置公告
        if (tmp.CheckNoticeGUID > 0)
        {
            S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(tmp.CheckNoticeGUID);
            if (noticeTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33013), noticeTmp.Name);
                // Notice and quest prerequisites are both judged by the event flag that opens
                // them, not by the notice or quest record itself.
                newCondition.m_IsFinish = roleSystem.GetRole_EventFlag(noticeTmp.OpenEventFlag);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        // 新增前置任务
        if (tmp.CheckQuestGUID > 0)
        {
            S_Quest_Tmp qeustTmp = GameDataDB.QuestDB.GetData(tmp.CheckQuestGUID);
            if (qeustTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33014), qeustTmp.QuestName);
                newCondition.m_IsFinish = roleSystem.GetRole_EventFlag(qeustTmp.OpenEventFlag);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        // 是否對NPC好感度達到XX才可解開
        if (tmp.NpcGUID > 0 && tmp.Favorability > 0)
        {
            // Both NpcGUID and Favorability must be positive. Below the threshold the text shows
            // "(value/required)"; at or above it the text shows only the threshold.
            S_NpcData_Tmp npcTmp = GameDataDB.NpcDataDB.GetData(tmp.NpcGUID);
            if (npcTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                int value = roleSystem.GetFavorabilityValue(tmp.NpcGUID);
                if (value < tmp.Favorability)
                {
                    newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33005), npcTmp.ArtsName, "(" + value.ToString() + "/" + tmp.Favorability.ToString() + ")");
                    newCondition.m_IsFinish = false;
                }
                else
                {
                    newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33005), npcTmp.ArtsName, tmp.Favorability.ToString());
                    newCondition.m_IsFinish = true;
                }
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        //道具持有確認
        if (tmp.ItemGUID > 0)
        {
            S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(tmp.ItemGUID);
            if (itemTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33006), itemTmp.Name);
                // A condition about holding an item is finished when the role holds any nonzero
                // count of that item.
                if (roleSystem.GetItemCount(tmp.ItemGUID) == 0)
                {
                    newCondition.m_IsFinish = false;
                }
                else
                {
                    newCondition.m_IsFinish = true;
                }
                newEvent.m_ConditionList.Add(newCondition);
            }
        }

        //服飾獲得確認
        if (tmp.ClothesGUID > 0)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(tmp.ClothesGUID);
            if (clothesTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33007), clothesTmp.Name);
                // Owning the clothes is enough here; the separate ClothesWearGUID check that
                // follows asks the event system whether the clothes are worn.
                if (!roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(tmp.ClothesGUID))
                {
                    newCondition.m_IsFinish = false;
                }
                else
                {
                    newCondition.m_IsFinish = true;
                }
                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        // 服飾穿著確認
        if (tmp.ClothesWearGUID > 0)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(tmp.ClothesWearGUID);
            if (clothesTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33015), clothesTmp.Name);
                newCondition.m_IsFinish = SWDApplication.instance.eventSystem.IsWearClothes(tmp.ClothesWearGUID);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        // 完整衣飾穿著確認
        if (tmp.SuitGUID > 0)
        {
            S_Suit_Tmp suitTmp = GameDataDB.SuitDB.GetData(tmp.SuitGUID);
            if (suitTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33016), suitTmp.Name);
                // A suit counts only when every one of its ten clothes slots passes IsWearClothes.
                newCondition.m_IsFinish = IsWearAllSuit(suitTmp);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        // 完整家具裝飾確認
        if (tmp.FurnitureSuitGUID > 0)
        {
            S_FurnitureSuit_Tmp furnitureSuitTmp = GameDataDB.FurnitureSuitDB.GetData(tmp.FurnitureSuitGUID);
            S_FurnitureType_Tmp FurnitureTypeTmp = GameDataDB.FurnitureTypeDB.GetData(0);
            if (furnitureSuitTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33017), furnitureSuitTmp.Name);
                // A furniture suit counts only when every one of its nine slots passes
                // IsFurnitureUse.
                newCondition.m_IsFinish = IsFurnitureSuitAllUse(furnitureSuitTmp);
                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        // 到達場景確認
        if (tmp.SceneGUID > 0)
        {
            S_Scene_Tmp sceneTmp = GameDataDB.SceneDB.GetData(tmp.SceneGUID);
            if (sceneTmp != null)
            {
                CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33008), sceneTmp.Name);
                // The scene condition is added as finished whenever the scene row exists; the
                // player's current location is not checked.
                newCondition.m_IsFinish = true;
                newEvent.m_ConditionList.Add(newCondition);
            }
        }
        // 檢查日期
        if (tmp.StartDate != 0)
        {
            CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
            newCondition.m_IsFinish = true;
            // The date condition is always marked finished. Equal start and end dates use the
            // single-date sentence; otherwise the two dates are joined with "-" and a line break.
            if (tmp.StartDate.Equals(tmp.EndDate))
            {
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33010),S_Tools.DateToString(tmp.StartDate));
            }
            else
            {
                newCondition.m_Name = string.Format(SentenceManager.GetSystemSentence(33009), S_Tools.DateToString(tmp.StartDate) + "-\n" + S_Tools.DateToString(tmp.EndDate));
            }
            newEvent.m_ConditionList.Add(newCondition);
        }

        // CGMemories备注提示详述一下建议解开的条件
        if (!string.IsNullOrEmpty(tmp.CGMemoriesNote))
        {
            // A non-empty note is added as its own line, marked finished so it is shown as a hint
            // and not as a requirement.
            CGMemoriesSystem.EventCondition newCondition = new CGMemoriesSystem.EventCondition();
            newCondition.m_IsFinish = true;
            newCondition.m_Name = tmp.CGMemoriesNote;
            newEvent.m_ConditionList.Add(newCondition);
        }

        // The page is appended only after every check has run, so a page never holds a partial set
        // of conditions.
        m_EventConditionPages.Add(newEvent);
    }
    /// <summary>
    /// 取得目前滑鼠點到的項目資料存在實體位置中
    /// </summary>
    /// <param name="item"></param>
    public void SetCGMemoriesTmp(S_CGMemories_Tmp iTmp)
    {
        // Stores the clicked entry for later reads through GetCGMemoriesTmp until
        // ResetCGMemoriesTmp clears it.
        m_CurrenTmp = iTmp;
    }
    /// <summary>
    /// 取得目前的item資料
    /// </summary>
    /// <returns></returns>
    public S_CGMemories_Tmp GetCGMemoriesTmp()
    {
        return m_CurrenTmp;
    }
    /// <summary>
    /// 重設目前儲存之item
    /// </summary>
    public void ResetCGMemoriesTmp()
    {
        m_CurrenTmp = null;
    }
    /// <summary>
    /// 當切換角色時，更換記錄檔
    /// </summary>
    public void ReleaseData()
    {
        // Setting both tables to null makes the next getter rebuild them for the new role; the
        // catalog dictionary is replaced whenever that rebuild runs.
        if(m_CGMemoriesTmpDict != null)
        {
            m_CGMemoriesTmpDict.Clear();
            m_CGMemoriesTmpDict = null;
        }
        if(m_EventTmpDict != null)
        {
            m_EventTmpDict.Clear();
            m_EventTmpDict = null;
        }
    }


    /// <summary>
    /// Checks ClothesGUID_0 through ClothesGUID_9 in order and returns false at the first one
    /// IsWearClothes rejects.
    /// </summary>
    private bool IsWearAllSuit(S_Suit_Tmp iSuitTmp)
    {
        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_0) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_1) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_2) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_3) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_4) == false)
            return false;
        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_5) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_6) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_7) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_8) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsWearClothes(iSuitTmp.ClothesGUID_9) == false)
            return false;

        return true;
    }

    /// <summary>
    /// Checks floor, wall, mural, carpet, bedside table, wardrobe, bed, dresser and chair in that
    /// order, and returns false at the first one not in use.
    /// </summary>
    private bool IsFurnitureSuitAllUse(S_FurnitureSuit_Tmp iFurnitureSuitTmp)
    {
        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.FloorGUID) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.WallGUID) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.MuralGUID) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.CarpetGUID) == false)
            return false;


        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.BesideTableGUID) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.WardrobeGUID) == false)
            return false;
        
        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.BedGUID) == false)
            return false;

        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.DresserGUID) == false)
            return false;


        if (SWDApplication.instance.eventSystem.IsFurnitureUse(iFurnitureSuitTmp.ChairGUID) == false)
            return false;
        return true;
    }
}
