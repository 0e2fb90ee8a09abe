/*
 * Controller for the rank screen's pages. Awake gives every page a reference back to this object;
 * each enable opens the initial page by having it request data, setting the agency name and
 * switching focus. m_ButtonLock guards clicks: SetPageFocus locks it, and the focused page's open
 * callback, FadeFinish, unlocks it, reshows the agency name and destroys the screen when passed
 * true. Pages read the ranking lists filled by GetRnakData and register their boxes in the public
 * sprite lists. Page_Type values double as indices into m_AllPage.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarAgencyRankUIManage : MonoBehaviour {

    [SerializeField]
    private StarAgencyRankPage.Page_Type e_InitType = StarAgencyRankPage.Page_Type.ThisWeek;
	[SerializeField]
	private StarAgencyRankPage[] m_AllPage;
	[SerializeField]
	private UILabel m_AgencyName;

	List<S_StarAgencyRankData> m_PersonalList;
	List<S_StarAgencyRankData> m_CompanyList;

    StarAgencyRankPage.Page_Type e_Type = StarAgencyRankPage.Page_Type.ThisWeek;
    /// <summary>
    /// Starts as a value other than Max, so the first SetPageFocus also unfocuses every other page.
    /// </summary>
    StarAgencyRankPage.Page_Type e_CurrType = StarAgencyRankPage.Page_Type.ThisWeek;

    [HideInInspector]
    public List<StarAgencyRankBox> m_PersonalSprites = new List<StarAgencyRankBox>();
    [HideInInspector]
    public List<StarAgencyRankBox> m_CompanySprites = new List<StarAgencyRankBox>();

    //是否要讓按鈕lock住
    bool m_ButtonLock = false;

    S_StarAgency_Tmp m_StarAgencyTmp = null;

    /// <summary>
    /// 個人排行資料
    /// </summary>
    public List<S_StarAgencyRankData> PersonalList
    {
        get
        {
            return m_PersonalList;
        }
    }

    /// <summary>
    /// 公司排行資料
    /// </summary>
    public List<S_StarAgencyRankData> CompanyList
    {
        get
        {
            return m_CompanyList;
        }

    }

    //取得拿到的資料
	public void GetRnakData(ENUM_CompeteRankingDataType ieType)
	{
        // A missing ranking sets the list to null, which the pages treat like an empty list.
        S_StarAgencyRankingList iCompany = SWDApplication.instance.starAgencySystem.GetStarAgencyRankingList(ieType, StarAgencySystem.StarAgencyRank_Type.Company);
        if (iCompany != null)
        {
            m_CompanyList = iCompany.listRankData;
        }
        else
        {
            m_CompanyList = null;
        }

        S_StarAgencyRankingList iPersonal = SWDApplication.instance.starAgencySystem.GetStarAgencyRankingList(ieType, StarAgencySystem.StarAgencyRank_Type.Personal);
        if (iPersonal != null)
        {
            m_PersonalList = iPersonal.listRankData;
        }
        else
        {
            m_PersonalList = null;
        }
	}

    void Awake()
    {
        //初始化每個page的manager
        if (m_AllPage != null)
        {
            for (int i = 0; i < m_AllPage.Length; i++)
            {
                m_AllPage[i].SetUIManaget(this);
            }
        }
    }

    void OnEnable()
    {
        OnOpenPage(e_InitType);
    }

    public void OnOpenPage(StarAgencyRankPage.Page_Type iType)
    {
        GetInformaion(iType);
        SetInformation();
        // Unlocks before SetPageFocus, which locks again until the page's callback runs.
        m_ButtonLock = false;
        SetPageFocus(iType);
    }

    void SetInformation()
    {
        m_StarAgencyTmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());
        if (m_StarAgencyTmp != null && m_AgencyName != null)
        {
            m_AgencyName.text = m_StarAgencyTmp.Name + SentenceManager.GetSystemSentence(25121);
        }
    }

    ////改變頁面Focuce狀態
    public void SetPageFocus(StarAgencyRankPage.Page_Type ieType)
    {

        //保護btn
        if (m_ButtonLock == false)
        {
            m_ButtonLock = true;
        }

        //該頁面沒有這個字眼
        if (m_AgencyName != null)
        {
            // Hidden during the switch and shown again by FadeFinish.
            m_AgencyName.cachedGameObject.SetActive(false);
        }

        // While the current type is Max, the other pages are not told to lose focus.
        if (e_CurrType != StarAgencyRankPage.Page_Type.Max)
        {
            for (int i = 0; i < m_AllPage.Length; i++)
            {
                // Relies on m_AllPage being ordered by Page_Type.
                if (i == (int)ieType)
                {
                    continue;
                }
                m_AllPage[i].FocuceSwitch(false, null);

            }
        }

        e_CurrType = ieType;
        // The focused page stores FadeFinish and calls it once opened.
        m_AllPage[(int)ieType].FocuceSwitch(true, FadeFinish);
    }

    public void RefreshPage(StarAgencyRankPage.Page_Type iType)
    {
        // A refresh is ignored while a switch or an earlier refresh is pending.
        if (m_ButtonLock)
        {
            return;
        }

        m_ButtonLock = true;

        // The lock stays set until OpenButton or FadeFinish runs.
        SWDApplication.instance.starAgencySystem.m_StarAgencyManager.RefreshRankData(iType);
    }
    /// <summary>
    /// 讓Button執行用
    /// </summary>
    public void OpenButton()
    {
        m_ButtonLock = false;
    }

    //UI開起來前Call的 (很重要) 把data給Manager，讓他去找該頁面需要render的Data
    public void GetInformaion(StarAgencyRankPage.Page_Type ieType)
    {
        m_AllPage[(int)ieType].GetInformation();
    }


    //設定監聽UI做完開啟的事情
    public void FadeFinish(object iIsObj = null)
    {
        m_ButtonLock = false;
        //這個頁面打開來的時候回復之前關閉的東西
        if (m_AgencyName != null)
        {
            m_AgencyName.cachedGameObject.SetActive(true);
        }

        if (iIsObj != null)
        {
            // The object must be a boxed bool; the pages shown pass false, which keeps the screen.
            bool iIs = (bool)iIsObj;

            if (iIs)
            {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Button是否Lock住
    /// </summary>
    /// <returns></returns>
    public bool IsButtonLock()
    {
        return m_ButtonLock;
    }


    /// <summary>
    /// 拜訪其他玩家
    /// </summary>
    public void OnVist(int iGUID)
    {
        // Visits are ignored while the lock is set.
        if (m_ButtonLock)
        {
            return;
        }
        SWDApplication.instance.starAgencySystem.Onvisit(iGUID);
    }

}
