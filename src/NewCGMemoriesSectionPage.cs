/*
 * Shows CG memory catalogs as a row of tabs and, for the chosen tab, a vertical list of section
 * rows. Initial loads the catalog data and rebuilds the tabs: the first tab reuses the template
 * and later tabs are clones. It then clicks the first tab in code. Each tab's callback,
 * OnClickCreateList, fetches that catalog's sections and rebuilds the rows. Rows call back into
 * the page for the detail view, story review, condition pages and row shifting. m_IsLockBtn blocks
 * a second detail or review action until OnFadeFinish clears it, and m_CurrCatalogIndex tracks the
 * focused tab so RefreshList can rebuild it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewCGMemoriesSectionPage : NewCGMemoriesPage
{

    #region
    /// <summary>
    /// catalog的列表，存放資料
    /// </summary>
    private List<S_CGMemories_Tmp> m_DictCatalog;
    #endregion

    #region 劇情列表的參數

    [SerializeField]
    private UI_FavorabilityBar m_FavorabilityBar;

    [SerializeField]
    private GameObject m_ListObj;                               //劇情的列表，真正上下移動的物件

    [SerializeField]
    private Transform m_ListObjTransform;                       //劇情的列表的Transform

    /// <summary>
    /// Applied together with m_ListScale while the NPC image is visible. Otherwise the list goes
    /// back to the origin at unit scale.
    /// </summary>
    [SerializeField]
    private Vector3 m_ListPos;                                  //劇情的列表擺放的位置

    [SerializeField]
    private Vector3 m_ListScale;                                //劇情的列表的Scale

    [SerializeField]
    private GameObject m_ListItemSource;                        //創建ListItem的物件

    [SerializeField]
    private Vector3 m_ListItemStartPos;                         //第一個ListItem的位置

    [SerializeField]
    private float m_ListInterval_Y = 146;                       //listItem之間的間隔

    /// <summary>
    /// Holds only rows whose Initial returned true.
    /// </summary>
    private List<NewCGMemoriesSectionListItem> m_SectionItemList = new List<NewCGMemoriesSectionListItem>();  //創建出來的ListItem的列表

    /// <summary>
    /// Counts kept rows, so the row positions have no gaps.
    /// </summary>
    private int m_Index;                                        //創建ListItem時的索引
    #endregion

    #region Catalog的參數

    [SerializeField]
    private GameObject m_CatalogObj;

    [SerializeField]
    private GameObject m_CatalogSource;

    [SerializeField]
    private GameObject m_BGObj;

    [SerializeField]
    private UISprite m_NPCImg;

    [SerializeField]
    private float m_CatalogInterval_X = 110;                    //CatalogItem的左右間隔

    /// <summary>
    /// The next tab slot. Slot 0 reuses the template itself.
    /// </summary>
    private int m_CatalogIndex;

    private List<NewCGMemoriesSectionCatalogItem> m_CatalogList = new List<NewCGMemoriesSectionCatalogItem>();  //創建出來的CatalogItem列表

    private bool m_IsLockBtn;

    private int m_PreCatalogIndex = -1;

    /// <summary>
    /// -1 means no tab is focused. Initial resets it so the click it makes on tab 0 isn't ignored
    /// as a repeat click.
    /// </summary>
    private int m_CurrCatalogIndex = -1;
    #endregion

    #region Tween
    /// <summary>
    /// An extra gap added to every row shift.
    /// </summary>
    [SerializeField]
    private float m_MoveInterval_Y = 10;                        //ListItem移動的Y的間隔值

    [SerializeField]
    private float m_Speed = 200;
    #endregion

    /// <summary>
    /// The templates are switched on before SetCatalog, because the first tab is the template
    /// itself and the rows are cloned from m_ListItemSource.
    /// </summary>
    public override void Initial()
    {
        m_DictCatalog = SWDApplication.instance.cgmemoriesSystem.GetCGMemoriesCatalogData();

        m_CurrCatalogIndex = -1;
        ClearSectionItemList();
        ClearCatalogList();
        EnableObjs(true);

        m_IsLockBtn = false;

        SetCatalog();

        InitialClickCatalog();

        m_ListObj.SetActive(true);
        m_CatalogObj.SetActive(true);
        m_BGObj.SetActive(true);
    }

    /// <summary>
    /// 頁面創建完成後會自動點擊第一個Catalog按鈕
    /// </summary>
    private void InitialClickCatalog()
    {
        if (m_CatalogList != null && m_CatalogList.Count != 0)
        {
            // Selects the first tab with the same call that RefreshList uses to rebuild the
            // current one.
            m_CatalogList[0].OnItemClick(true);
        }
    }

    /// <summary>
    /// 開關物件
    /// </summary>
    /// <param name="iEnable"></param>
    private void EnableObjs(bool iEnable)
    {
        m_CatalogSource.SetActive(iEnable);
        m_ListItemSource.SetActive(iEnable);
        m_BGObj.SetActive(iEnable);
    }

    #region 劇情列表

    /// <summary>
    /// 創建劇情列表
    /// </summary>
    private void CreatItemList(List<S_CGMemories_Tmp> iTmp)
    {
        // Null or empty data leaves the list empty and does not hide the template.
        ClearSectionItemList();

        m_Index = 0;

        if (iTmp == null || iTmp.Count == 0)
        {
            return;
        }

        for (int i = 0; i < iTmp.Count; i++)
        {
            // Passes m_Index, the count of kept rows, not i, so a dropped row frees its slot.
            CreateItem(iTmp[i], m_Index);
        }
        m_ListItemSource.SetActive(false);
    }

    /// <summary>
    /// 創建劇情Item
    /// </summary>
    private void CreateItem(S_CGMemories_Tmp iTmp, int iIndex)
    {
        if (iTmp == null)
        {
            return;
        }

        NewCGMemoriesSectionListItem item = null;

        GameObject itemObj = Instantiate(m_ListItemSource.gameObject) as GameObject;
        itemObj.transform.parent = m_ListItemSource.transform.parent;
        itemObj.transform.localScale = Vector3.one;
        // With a start y of 0 and interval 146, the third kept row sits at y -292.
        itemObj.transform.localPosition = m_ListItemStartPos + new Vector3(0, -(m_Index * m_ListInterval_Y), 0);
        item = itemObj.GetComponent<NewCGMemoriesSectionListItem>();
        item.gameObject.name = iIndex.ToString();

        if (item != null)
        {
            // A row with no visible events is destroyed, and m_Index does not advance.
            if(item.Initial(iTmp, iIndex))
            {
                item.SetDeleget(new NewCGMemoriesSectionListItem.OnClickDetallPicture(OnDetallClick),
                                new NewCGMemoriesSectionListItem.OnClickReviewStory(OnStoryReview),
                                new NewCGMemoriesSectionListItem.OnClickOpenConitionPage(OpenConitionPage), new NewCGMemoriesSectionListItem.OnTween(OnTween));
                m_SectionItemList.Add(item);
                m_Index++;
            }
            else
            {
                item = null;
                Destroy(itemObj);
            }


        }
    }
    #endregion

    #region 劇情的移動

    /// <summary>
    /// 劇情移動
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="iIntervalPos"></param>
    /// <param name="iDirection"></param>
    private void OnTween(int iIndex, float iIntervalPos, int iDirection)
    {
        // Moves every row after iIndex by iIntervalPos plus m_MoveInterval_Y in iDirection. The
        // clicked row and rows above it stay put. An event height of 180 plus a gap of 10 shifts
        // the rows below by 190.
        int firstIndex = 0;
        float intervalPos = 0;

        intervalPos = iIntervalPos + m_MoveInterval_Y;

        // The last row has no rows below it, so nothing moves.
        if (iIndex + 1 > m_SectionItemList.Count - 1)
        {
            return;
        }

        for (int i = iIndex + 1; i < m_SectionItemList.Count; i++)
        {
            if (firstIndex == 0)
            {
                firstIndex = i;
                m_SectionItemList[i].MoveToPos(intervalPos, iDirection, m_Speed);
            }
            else
            {
                m_SectionItemList[i].MoveToPos(intervalPos, iDirection, m_Speed);
            }
        }
    }

    /// <summary>
    /// 清除ItemLIst
    /// </summary>
    private void ClearSectionItemList()
    {
        // Destroys the rows and resets the scroll panel's position and clip offset, so a new list
        // starts at the top.
        if (m_SectionItemList != null)
        {
            for (int i = 0; i < m_SectionItemList.Count; i++)
            {
                Destroy(m_SectionItemList[i].gameObject);
            }
            m_SectionItemList.Clear();
        }
        UIPanel panel = m_ListObj.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }
    }
    #endregion

    #region Catalog

    /// <summary>
    /// 創建Catalog
    /// </summary>
    private void SetCatalog()
    {
        // Only Type 0 records become tabs. A positive NPC also needs a favorability above 0, while
        // an NPC of 0 or less is always shown.
        m_CatalogIndex = 0;
        ClearCatalogList();
        if (m_DictCatalog == null)
        {
            return;
        }

        for (int i = 0; i < m_DictCatalog.Count; i++)
        {
            if (m_DictCatalog[i].Type == 0)
            {
                if(m_DictCatalog[i].NPC > 0)
                {
                    if(SWDApplication.instance.roleSystem.GetFavorabilityValue(m_DictCatalog[i].NPC) <= 0)
                    {
                        continue;
                    }
                }
                CreateCatalogList(m_DictCatalog[i]);
            }
        }

        // With no tabs, the NPC image and both templates are hidden.
        if(m_CatalogList == null || m_CatalogList.Count == 0)
        {
            m_NPCImg.gameObject.SetActive(false);
            m_CatalogSource.SetActive(false);
            m_ListItemSource.SetActive(false);
        }
    }

    /// <summary>
    /// 創建Catalog的實物件
    /// </summary>
    private void CreateCatalogList(S_CGMemories_Tmp iTmp)
    {
        // The first tab reuses the template at the origin. Later tabs are clones offset by
        // m_CatalogInterval_X × index, so with interval 110, tab 3 sits at x 330.
        NewCGMemoriesSectionCatalogItem item = null;
        if (m_CatalogIndex == 0)
        {
            item = m_CatalogSource.GetComponent<NewCGMemoriesSectionCatalogItem>();
            m_CatalogSource.transform.localPosition = Vector3.zero;
        }
        else
        {
            GameObject obj = Instantiate(m_CatalogSource.gameObject) as GameObject;
            obj.transform.parent = m_CatalogSource.transform.parent;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = m_CatalogSource.transform.localPosition + new Vector3(m_CatalogInterval_X * m_CatalogIndex, 0, 0);
            item = obj.GetComponent<NewCGMemoriesSectionCatalogItem>();
        }

        if (item != null)
        {
            item.Initial(iTmp, m_CatalogIndex);
            item.SetDeleget(new NewCGMemoriesSectionCatalogItem.OnClickItem(OnClickCreateList));
            m_CatalogList.Add(item);
            m_CatalogIndex++;
        }
    }

    /// <summary>
    /// 清除CatalogList
    /// </summary>
    private void ClearCatalogList()
    {
        if (m_CatalogList != null)
        {
            for (int i = 0; i < m_CatalogList.Count; i++)
            {
                // Entry 0 is the template itself, so it is only switched off and never destroyed.
                if(i == 0)
                {
                    m_CatalogList[i].gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_CatalogList[i].gameObject);
                }
            }
            m_CatalogList.Clear();
        }
        // Resets the tab panel's scroll the same way ClearSectionItemList resets the rows.
        UIPanel panel = m_CatalogObj.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }

    }
    #endregion

    #region Catalog的委派


    /// <summary>
    /// 點擊Catalog時會觸發
    /// </summary>
    /// <param name="iSectionKey">所代表是哪一個Catalog</param>
    private void OnClickCreateList(int iSectionKey, int iIndex, bool iIsSameCatalog = false)
    {
        // Clicking the tab that is already focused does nothing unless iIsSameCatalog forces a
        // rebuild.
        if (!iIsSameCatalog && m_CurrCatalogIndex == iIndex)
        {
            return;
        }

        if (m_CatalogList == null || m_CatalogList.Count == 0)
        {
            return;
        }

        List<S_CGMemories_Tmp> tmp = SWDApplication.instance.cgmemoriesSystem.GetSectionDataBySectionType(iSectionKey);
        CreatItemList(tmp);

        // The old tab loses focus before the new one gains it. A value of -1 has none to clear.
        if(m_CurrCatalogIndex >= 0)
        {
            m_CatalogList[m_CurrCatalogIndex].SwitchFocus(false);
        }

        m_CatalogList[iIndex].SwitchFocus(true);
		// The tab sets the NPC image and the favorability bar. Whether the image ends up visible
		// then decides the list layout below.
		m_CatalogList[iIndex].SetBigNpcImg(m_NPCImg, m_FavorabilityBar);

        if(m_NPCImg.gameObject.activeSelf)
        {
            m_ListObjTransform.localPosition = m_ListPos;
            m_ListObjTransform.localScale = m_ListScale;
        }
        else
        {
            m_ListObjTransform.localPosition = Vector3.zero;
            m_ListObjTransform.localScale = Vector3.one;
        }
        
        m_CurrCatalogIndex = iIndex;
    }
    #endregion

    /// <summary>
    /// 重整List
    /// </summary>
    public void RefreshList()
    {
        // Does nothing if no tab is focused. Otherwise it clicks the focused tab again, which
        // rebuilds its rows.
        if (m_CurrCatalogIndex == -1)
        {
            return;
        }
        m_CatalogList[m_CurrCatalogIndex].OnItemClick(true);
    }
    #region 按鈕的委派
    /// <summary>
    /// 詳細圖片按鈕
    /// </summary>
    private void OnDetallClick()
    {
        if (m_IsLockBtn)
        {
            return;
        }
        // Stays locked until OnFadeFinish.
        m_IsLockBtn = true;

        OnClickToChangePage(ChapterStatusype.Detall);
    }

    /// <summary>
    /// 劇情回顧按鈕
    /// </summary>
    /// <param name="iGUID">section的GUID</param>
    private void OnStoryReview(int iGUID)
    {
        if (m_IsLockBtn)
        {
            return;
        }
        m_IsLockBtn = true;

        // The session is set before the record lookup. If GameDataDB has no record, no dialogue
        // starts.
        SWDApplication.instance.cgmemoriesSystem.SetCurrentSesson(iGUID);

        S_CGMemories_Tmp cgMomoriesTmp = GameDataDB.CGMemoriesDB.GetData(iGUID);
        if (cgMomoriesTmp != null)
        {
            // Marks the dialogue as a CG memory replay, closes the CG panel and hides the main UI
            // before starting DialogueID_1.
            SWDApplication.instance.dialogueSystem.isInCGMemories = true;
            SWDApplication.instance.cgmemoriesSystem.OpenOrCloseCGPanel(false);
            SWDApplication.instance.dialogueSystem.m_SwitchEnableObject.OpenOrCloseMainSceneFunctionUI(Dialogue_SwitchEnableObject.UIType.UI_ArtsState, false);
            SWDApplication.instance.dialogueSystem.StartDialogue(cgMomoriesTmp.DialogueID_1);
        }
    }

    /// <summary>
    /// 開啟條件一介頁面
    /// </summary>
    private void OpenConitionPage(int iGUID, string iTitle, bool iIsFinish)
    {
        // Comes from an event item through its row's OnOpenConitionPage.
        m_UIManage.OpenconditionPage(iGUID, iTitle, iIsFinish);
    }

    /// <summary>
    /// 按鈕Fade完後
    /// </summary>
    public void OnFadeFinish()
    {
        // The only place that releases m_IsLockBtn.
        m_IsLockBtn = false;
    }
    #endregion

    public override void ResetData()
    {
        // Switches the templates on first. ClearCatalogList then switches the tab template off
        // again if any tabs existed.
        EnableObjs(true);
        ClearCatalogList();
        ClearSectionItemList();
    }
}
