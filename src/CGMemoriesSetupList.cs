/*
 * Builds the CG memories list each time the object is enabled. It first destroys the existing
 * rows. It then clones the listItem template either once per unlocked chapter or once per unlocked
 * session of chapterOrSessionID, and repositions the grid. Both modes read the same CGMemoriesDB
 * table. An entry unlocks only when its EventFlag_Check flag is set and at least one of the
 * player's quests passes a quest threshold; ENUM_FunctionSwitchType_35 chooses between a quest-ID
 * test and a milestone test. itemList records the spawned rows, so ClearItemList must run before a
 * rebuild or the old rows stay.
 */
using UnityEngine;
using System.Collections.Generic;

public class CGMemoriesSetupList : MonoBehaviour {

    public enum CGMemoriesListType
    {
        CGMemories_Chapter,
        CGMemories_Session,
    }

    public CGMemoriesListType listType;
    public GameObject listItem;
    public GameObject gridObject;
    /// <summary>
    /// Only Session mode reads this here, as the chapter whose sessions are listed.
    /// </summary>
    public int chapterOrSessionID;   //ChapterID or SessionID

    [SerializeField]
    CGMemoriesItemInfo[] infoList;

    public UISprite sessionNameSprite;

    /// <summary>
    /// Rows this component instantiated. ClearItemList destroys them, and the session builder
    /// compares their count with the session total.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();

	void Start () 
    {
	
	}

    void OnEnable()
    {
        // Clearing first makes each enable rebuild from the current unlock state instead of adding
        // to the previous rows.
        ClearItemList();

        if (listType == CGMemoriesListType.CGMemories_Chapter)
        {
            SetupCGMemoriesChapterList();
        }
        else if (listType == CGMemoriesListType.CGMemories_Session)
        {
            SetupCGMemoriesSessionList(chapterOrSessionID);
        }
    }

    public void SetupCGMemoriesChapterList()
    {
        if (infoList != null)
        {
            for (int i = 0; i < infoList.Length; i++)
            {
                if (infoList[i] == null)
                    continue;

                infoList[i].SetChapterInfo(i);
            }
        }

        // The infoList pass above still runs without a template. Only row creation, grid
        // activation and repositioning are skipped.
        if (listItem == null)
            return;

        List<int> chapterList = new List<int>();

        // A SortedDictionary with string keys iterates in string order, not numeric order: keys
        // "10" and "9" are met as "10" first. chapterList keeps the first-seen order.
        SortedDictionary<string, S_CGMemories_Tmp> gData = GameDataDB.CGMemoriesDB.GetDataDictionary();

        foreach (KeyValuePair<string, S_CGMemories_Tmp> data in gData)
        {
            if (SWDApplication.instance.roleSystem.GetRole_EventFlag(data.Value.EventFlag_Check))
            {
                bool chkOpenCondition = false;

                //檢查是否有任一任務超過開啟條件
                foreach (KeyValuePair<int, S_QuestData> qData in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
                {
                    // The switch is read again for every quest. When it is 0, the quest's
                    // dictionary key is compared with MainQuestGUID; otherwise the quest's
                    // milestone is compared with QuestMilestone. Both tests are strictly
                    // greater-than, and one passing quest is enough.
                    if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_35) == 0)
                    {
						if (qData.Key > data.Value.MainQuestGUID)
                        {
                            chkOpenCondition = true;
                        }
                    }
                    else
                    {
						if (GameDataDB.GetQuestMilestone(qData.Key) > data.Value.QuestMilestone)
						{
							chkOpenCondition = true;
						}
                    }
                }

                // Several table rows can share a Chapter value; Contains keeps only one entry per
                // chapter.
                if (chkOpenCondition && !chapterList.Contains(data.Value.Chapter))
                {
                    chapterList.Add(data.Value.Chapter);
                }
            }
        }

        for (int i = 0; i < chapterList.Count; i++)
        {
            // Create GameObject instance
            GameObject newvip = UnityEngine.Object.Instantiate(listItem) as GameObject;
            // Chapter rows become siblings of the template, not children of gridObject.
            newvip.transform.parent = listItem.transform.parent;
            newvip.transform.localScale = new Vector3(1f, 1f, 1f);

            // Rows are numbered by their position in chapterList, and SetChapterInfo gets that
            // position, not data.Value.Chapter. For example, unlocked chapters 1 and 3 give
            // Chapter0 with 0 and Chapter1 with 1.
            newvip.name = "Chapter" + i.ToString();

            newvip.SetActive(true);

            CGMemoriesItemInfo info = newvip.GetComponent<CGMemoriesItemInfo>();
            if (info != null)
            {
                info.SetChapterInfo(i);
            }
            itemList.Add(newvip);
        }

        // gridObject must be assigned; it is activated before Reposition runs on its UIGrid.
        gridObject.SetActive(true);
        UIGrid grid = gridObject.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }

        SWDApplication.UniWarningDebug("Setup CGMemoriesChapterList");
    }

    /// <summary>
    /// Lists the sessions of chapter iChapter. It gathers each distinct GUID in that chapter and
    /// sorts them ascending. It makes a row for each unlocked session, then adds one locked
    /// placeholder if any session was skipped.
    /// </summary>
    public void SetupCGMemoriesSessionList(int iChapter)
    {
        // The header sprite name is built from the number, e.g. chapter 2 gives "Memory_Chapter2".
        sessionNameSprite.spriteName = "Memory_Chapter" + iChapter.ToString();

        List<int> sessionList = new List<int>();

        SortedDictionary<string, S_CGMemories_Tmp> gData = GameDataDB.CGMemoriesDB.GetDataDictionary();

        foreach (KeyValuePair<string, S_CGMemories_Tmp> data in gData)
        {
            if (data.Value.Chapter == iChapter && !sessionList.Contains(data.Value.GUID))
            {
                sessionList.Add(data.Value.GUID);
            }
        }

        // In-place selection sort into ascending GUID order: for each slot i, the smallest later
        // value and its index sRef are found and swapped in. For example, [30, 10, 20] becomes
        // [10, 30, 20], then [10, 20, 30]. sRef is used only when a smaller value was found, so
        // its start value 0 never drives a swap.
        for (int i = 0; i < sessionList.Count; i++)
        {
            int small = sessionList[i];
            int sRef = 0;
            for (int j = i + 1; j < sessionList.Count; j++)
            {
                if (sessionList[j] < small)
                {
                    small = sessionList[j];
                    sRef = j;
                }
            }

            if (sessionList[i] != small)
            {
                int temp = sessionList[i];
                sessionList[i] = small;
                sessionList[sRef] = temp;
            }
        }

        for (int i = 0; i < sessionList.Count; i++)
        {
            // Each session is looked up again by GUID. Sessions missing from the table are skipped
            // and count as locked in the placeholder test below.
            S_CGMemories_Tmp data = GameDataDB.CGMemoriesDB.GetData(sessionList[i]);

            if (data == null)
                continue;

            if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(data.EventFlag_Check))
                continue;

            bool chkOpenCondition = false;

            //檢查是否有任一任務超過開啟條件
            foreach (KeyValuePair<int, S_QuestData> qData in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
            {
                // Unlike the chapter test, this compares the quest's iDBFID field rather than the
                // dictionary key.
                if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_35) == 0)
                {
                    if (qData.Value.iDBFID > data.MainQuestGUID)
                    {
                        chkOpenCondition = true;
                    }
                }
                else
                {
                    if (GameDataDB.GetQuestMilestone(qData.Value.iDBFID) > data.QuestMilestone)
                    {
                        chkOpenCondition = true;
                    }
                }
            }

            if (!chkOpenCondition)
                continue;

            // Create GameObject instance
            GameObject newvip = UnityEngine.Object.Instantiate(listItem) as GameObject;
            // Session rows are parented to gridObject itself, unlike chapter rows.
            newvip.transform.parent = gridObject.transform;
            newvip.transform.localScale = new Vector3(1f, 1f, 1f);

            // Rows are named by sorted position, so skipped sessions leave gaps, e.g. Session0
            // then Session2.
            newvip.name = "Session" + i.ToString();

            newvip.SetActive(true);

            CGMemoriesItemInfo info = newvip.GetComponent<CGMemoriesItemInfo>();
            if (info != null)
            {
                info.SetSessonInfo(data);
            }
            itemList.Add(newvip);
        }

        // If at least one session was skipped, exactly one placeholder row with null info is
        // added, however many were skipped. The comparison relies on itemList holding no earlier
        // rows, which OnEnable's clear ensures.
        if (sessionList.Count > itemList.Count)
        {
            // Create GameObject instance
            GameObject newvip = UnityEngine.Object.Instantiate(listItem) as GameObject;
            newvip.transform.parent = gridObject.transform;
            newvip.transform.localScale = new Vector3(1f, 1f, 1f);

            newvip.name = "SessionLock";

            newvip.SetActive(true);

            CGMemoriesItemInfo info = newvip.GetComponent<CGMemoriesItemInfo>();
            if (info != null)
            {
                info.SetSessonInfo(null);
            }
            itemList.Add(newvip);
        }


        gridObject.SetActive(true);
        UIGrid grid = gridObject.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }

        SWDApplication.UniWarningDebug("Setup CGMemoriesSessionList : " + chapterOrSessionID);
    }

    /// <summary>
    /// Each row is destroyed through NGUITools, then the list is emptied so the next build starts
    /// from zero rows.
    /// </summary>
    public void ClearItemList()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            NGUITools.Destroy(itemList[i]);
        }
        itemList.Clear();
    }

}
