/*
 * Switches between the memories screens and the event condition view. Pages in m_Pages are indexed
 * by the ChapterStatusype value. Page changes run as a cross-fade under m_IsLock, so further
 * clicks are ignored until the fade callback clears the lock. The return button walks from the
 * condition or detail view to Section, from Section to Main, and from Main back to the lobby,
 * which destroys this object and releases the memories data. The condition view runs a separate
 * path: OpenconditionPage asks the memories system to review a condition, OnEventDetallPage fills
 * the detail view, and OpenEventDetallPage fades it in or out.
 */
using UnityEngine;

public class NewCGMemoriesManage : MonoBehaviour
{
    [SerializeField]
    private NewCGMemoriesPage[] m_Pages;  // 页面集
    [SerializeField]
    private NewCGMemoriesEventDetall m_EventDetallPage;
    [SerializeField]
    private GameObject m_BackButton;

    private NewCGMemoriesPage.ChapterStatusype e_CurrStatus; // 当前页面
    /// <summary>
    /// Records the page being faded out so OnFadeFinish can reset it after e_CurrStatus has already
    /// moved on.
    /// </summary>
    private NewCGMemoriesPage.ChapterStatusype e_PreStatus;  // 前一个页面
    private bool m_IsLock = false;
    private bool m_IsFinish = false;

    private CGMemoriesSystem.EventConditionData m_ConditionData;
    private bool m_IsEnablePage;

    public void Initial()
    {
        m_IsLock = false;

        if(m_Pages != null)
        {
            for(int i = 0 ; i < m_Pages.Length ; i++)
            {
                m_Pages[i].Initial();
            }
        }

        e_CurrStatus = NewCGMemoriesPage.ChapterStatusype.Main;
    }

    public void OnClickReturn()
    {
        if(e_CurrStatus == NewCGMemoriesPage.ChapterStatusype.Main)
        {
            BackToLobby();
        }
        else if(e_CurrStatus == NewCGMemoriesPage.ChapterStatusype.Section)
        {
            OnChangePage(NewCGMemoriesPage.ChapterStatusype.Main);
        }
        else
        {
            OnChangePage(NewCGMemoriesPage.ChapterStatusype.Section);
        }
    }

    public void OnChangePage(NewCGMemoriesPage.ChapterStatusype ieType)
    {
        // 当前页面和目标页面一样则返回;
        if(ieType == e_CurrStatus)
        {
            return;
        }

        if(m_IsLock)
        {
            return;
        }

        // The back button stays hidden until OnFadeFinish, so no return can start mid-fade.
        m_BackButton.SetActive(false);

        m_IsLock = true;
        e_PreStatus = e_CurrStatus;

        // The target page is initialized before the fade so it shows its data as it appears.
        m_Pages[(int)ieType].Initial();

        UIFade.FadeOutFadeIn(m_Pages[(int)e_CurrStatus].gameObject, m_Pages[(int)ieType].gameObject, OnFadeFinish, null, 0.0f, true);

        e_CurrStatus = ieType;
    }

    private void OnFadeFinish(object iObj)
    {
        if(iObj != null)
        {
            // Only BackToLobby passes true, so this branch runs only when leaving to the lobby;
            // page changes pass null.
            bool Back = (bool)iObj;
            if(Back == true)
            {
                SWDApplication.instance.soundSetting.PlayDefaultBGM();

                if(this != null)
                {
                    Destroy(gameObject);
                }

                SWDApplication.instance.cgmemoriesSystem.ReleaseData();

                SWDApplication.ReleaseUnusedMemory();
            }
        }

        m_Pages[(int)e_PreStatus].ResetData();
        m_BackButton.SetActive(true);
        m_IsLock = false;
    }

    private void BackToLobby()
    {
        if(m_IsLock)
        {
            return;
        }

        m_IsLock = true;

        UIFade.FadeOutFadeIn(m_Pages[(int)NewCGMemoriesPage.ChapterStatusype.Main].gameObject, null, OnFadeFinish, true, 0.0f, true);
    }

    public void OnRefreshSectionList()
    {
        if(e_CurrStatus != NewCGMemoriesPage.ChapterStatusype.Section)
        {
            return;
        }

        NewCGMemoriesSectionPage tmp = m_Pages[(int)e_CurrStatus].GetComponent<NewCGMemoriesSectionPage>();

        if(tmp != null)
        {
            tmp.RefreshList();
        }
    }

    public void EnableCGMemoriesPage(bool iIsEnable)
    {
        gameObject.SetActive(iIsEnable);
    }

    #region 事件查看
    // 打开条件查看界面
    public void OpenconditionPage(int iGUID, string iTitle, bool iIsFinish)
    {
        if(m_IsLock)
        {
            return;
        }

        m_IsLock = true;

        // Stored so the detail page later opened for this review gets the same finished state.
        m_IsFinish = iIsFinish;

        SWDApplication.instance.cgmemoriesSystem.ReviewEventCondition(iGUID, iTitle);
    }

    public void OnEventDetallPage(CGMemoriesSystem.EventConditionData iConditionData, bool iIsEnablePage)
    {
        m_ConditionData = iConditionData;
        m_IsEnablePage = iIsEnablePage;

        // When the condition view is already showing, it is first faded out and then refilled in
        // EventChangePageFinish. Otherwise its parent is activated and it is filled at once.
        // Either way the detail page then calls OpenEventDetallPage with the enable flag.
        if(e_CurrStatus == NewCGMemoriesPage.ChapterStatusype.EventCondition && iIsEnablePage)
        {
            UIFade.FadeOutFadeIn(m_EventDetallPage.gameObject, null, EventChangePageFinish, null, 0.0f, true);
        }
        else
        {
            m_EventDetallPage.transform.parent.gameObject.SetActive(true);
            m_EventDetallPage.Initial(iConditionData, OpenEventDetallPage, iIsEnablePage, m_IsFinish);
        }
    }

    public void ReturnEventCondiction()
    {
        if(m_IsLock)
        {
            return;
        }

        m_IsLock = true;

        SWDApplication.instance.cgmemoriesSystem.ReturnEventCondition();
    }

    public void OpenEventDetallPage(bool iIsEnable)
    {
        if(iIsEnable)
        {
            // The first branch sets the status to EventCondition; only one fade starts per call.
            if(e_CurrStatus == NewCGMemoriesPage.ChapterStatusype.Section)
            {
                e_CurrStatus = NewCGMemoriesPage.ChapterStatusype.EventCondition;
                UIFade.FadeOutFadeIn(null, m_EventDetallPage.gameObject, OnEventFadeFinish, iIsEnable, 0.0f, true);
            }
            else if(e_CurrStatus == NewCGMemoriesPage.ChapterStatusype.EventCondition)
            {
                UIFade.FadeOutFadeIn(null, m_EventDetallPage.gameObject, OnEventFadeFinish, iIsEnable, 0.0f, true);
            }
        }
        else
        {
            // A false result fades the view out; OnEventFadeFinish then returns the status to
            // Section and hides and clears the view.
            UIFade.FadeOutFadeIn(m_EventDetallPage.gameObject, null, OnEventFadeFinish, iIsEnable, 0.0f, true);
        }
    }

    private void EventChangePageFinish(object iObj)
    {
        m_EventDetallPage.Initial(m_ConditionData, OpenEventDetallPage, m_IsEnablePage, m_IsFinish);
    }

    /// <summary>
    /// Runs after every condition-view fade: it hands the finish to the section page and clears the
    /// lock. Only a false argument also closes the view.
    /// </summary>
    private void OnEventFadeFinish(object iObj)
    {
        SectionFinish();

        m_IsLock = false;

        if(iObj != null)
        {
            bool Back = (bool)iObj;
            if(Back == false)
            {
                e_CurrStatus = NewCGMemoriesPage.ChapterStatusype.Section;
                m_EventDetallPage.gameObject.SetActive(Back);
                m_EventDetallPage.transform.parent.gameObject.SetActive(Back);
                m_EventDetallPage.ResetData();
            }
        }
    }

    // 场景片段页刷新touch锁
    public void SectionFinish()
    {
        NewCGMemoriesSectionPage sectionPage = m_Pages[(int)NewCGMemoriesPage.ChapterStatusype.Section].GetComponent<NewCGMemoriesSectionPage>();
        if(sectionPage != null)
        {
            sectionPage.OnFadeFinish();
        }
    }
    #endregion
}
