/*
 * Rank page for this week or last week. GetInformation picks the contribution sentence and ranking
 * type and asks the agency system for the list; when the page gains focus, SetInfo reads the
 * manager's personal and company lists and CreateBox rebuilds them. Personal rows use a small pool
 * of boxes recycled by UI_ScrollBarLoop, which calls ChangeData to refill a box for a data index;
 * company rows get one box per entry. Boxes are kept in the manager's m_PersonalSprites and
 * m_CompanySprites, and the first box in each is the template itself, hidden rather than destroyed
 * by Clear.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StarAgencyRankUI : StarAgencyRankPage
{
    /// <summary>
    /// Lists with at most this many entries get one box per entry; longer lists get m_PoolSize
    /// boxes.
    /// </summary>
    private const int LEAST_RANK_SIZE = 5;

    [SerializeField]
    private UIPanel m_PersonalPanel;
    [SerializeField]
    private GameObject m_UIObj;
    [SerializeField]
    private GameObject m_PersonalBoxSource;
    [SerializeField]
    private GameObject m_CompanyBoxSource;
    [SerializeField]
    private UIScrollView m_ScorllView;

    [SerializeField]
    private StarAgencyRankPlayerInfo m_Informaiont;

    /// <summary>
    /// Index into m_UIManage.m_PersonalSprites of the highlighted box; Clear resets it to 0.
    /// </summary>
    private int m_CurrBoxFocuce;

    ENUM_CompeteRankingDataType e_RankingDataType;
   
	[SerializeField]
	private GameObject m_RankPersonal;
	[SerializeField]
	private GameObject m_RankCompany;

	[SerializeField]
	private float m_PersonalBoxInterval;
	[SerializeField]
	private float m_ComapnyBoxInterval;

	string m_ContributionString;
    /// <summary>
    /// Template position saved before CreateBox moves the template to the origin; cloned personal
    /// boxes start here.
    /// </summary>
    Vector3 m_PersonalStartPos;

    [SerializeField]
    private UI_ScrollBarLoop m_ScrollBarLoop;
    [SerializeField]
    private int m_PoolSize = 10;
    /// <summary>
    /// Personal entries kept from the manager's list in order; the scroll loop's data count and
    /// ChangeData's index refer to it.
    /// </summary>
    List<S_StarAgencyRankData> m_PersonalList = new List<S_StarAgencyRankData>();
    
    void Awake()
    {
        if (m_PersonalBoxSource != null)
        {
            m_PersonalStartPos = m_PersonalBoxSource.transform.localPosition;
        }
    }

	public override void OnClickBtn ()
	{
		if(m_UIManage != null)
		{
            if (m_UIManage.IsButtonLock())
            {
                return;
            }
			// Asks for fresh data instead of switching focus; the manager's lock stays set until
			// OpenButton or FadeFinish clears it.
			m_UIManage.RefreshPage(e_Type);
            
		}
	}

    public override void GetInformation()
    {
		if(e_Type == Page_Type.LastWeek)
		{
            m_ContributionString = SentenceManager.GetSystemSentence(25168);
            e_RankingDataType =ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_LastAll;
		}
		else if(e_Type == Page_Type.ThisWeek)
		{
            m_ContributionString = SentenceManager.GetSystemSentence(25125);
            e_RankingDataType =ENUM_CompeteRankingDataType.ENUM_CompeteRankingDataType_NowAll;
		}
		// Any other page type keeps the previous sentence and ranking type.
		SWDApplication.instance.starAgencySystem.GetRankingList(e_RankingDataType);
		
	}


	public override void OpenPage ()
	{
        m_UIObj.SetActive(true);
        if (m_OpenCallback != null)
        {
            // False keeps the manager's FadeFinish from destroying the screen; clearing stops a
            // second call.
            m_OpenCallback(false);
            m_OpenCallback = null;
        }
	}
    void ChangeData(GameObject iObj, int iIndex)
    {
        // Indices past the data leave the box with its old content.
        if (iIndex > m_PersonalList.Count - 1)
        {
            return;
        }
        StarAgencyRankBox iData = iObj.GetComponent<StarAgencyRankBox>();

        if (iData != null)
        {
            // The data index is passed as the row index, so a recycled box shows the entry it now
            // holds.
            iData.PersonalSetInfo(m_PersonalList[iIndex], iIndex, this,m_ContributionString);
        }

    }
	public override void FocuceSwitch (bool iIsFocuce, Callback<object> iCallback)
	{
		if (iCallback != null) {
						m_OpenCallback = iCallback;
						}

		if(iIsFocuce)
		{
            m_UIObj.SetActive(true);
			SetInfo();
		}
		else
		{
            m_UIObj.SetActive(false);
		}
		ChangeBtnIcon(iIsFocuce);
	}

    protected override void SetInfo ()
	{
		if(e_Type == Page_Type.LastWeek)
		{
            m_ContributionString  = SentenceManager.GetSystemSentence(25168);
		}
		else if(e_Type == Page_Type.ThisWeek)
		{
            m_ContributionString = SentenceManager.GetSystemSentence(25125);
		}

        // Each section's root is hidden when its list is null or empty.
        if (m_UIManage.CompanyList == null || m_UIManage.CompanyList.Count == 0)
        {
            m_RankCompany.SetActive(false);
        }
        else
        {
            m_RankCompany.SetActive(true);
        }

        if (m_UIManage.PersonalList == null || m_UIManage.PersonalList.Count == 0)
        {
            m_RankPersonal.SetActive(false);
        }
        else
        {
            m_RankPersonal.SetActive(true);
        }

		CreateBox();

	}
	//創造格子
    void NewBoxData(S_StarAgencyRankData iData,GameObject iSource, int iIndex,bool iIsPersonal, Vector3 iPos)
	{
        // Index 0 reuses the template as the first box, which Clear later hides instead of
        // destroying.
        if (iIndex == 0)
        {
            StarAgencyRankBox iInfo = iSource.GetComponent<StarAgencyRankBox>();
            if (iInfo != null)
            {
                iInfo.CompanySetInfo(iData, iIndex, this,m_ContributionString);
                m_UIManage.m_CompanySprites.Add(iInfo);
            }

           
        }
        else
        {
            //創造Icon
            GameObject iBoxObj = Instantiate(iSource) as GameObject;
            if (iBoxObj != null)
            {
                iBoxObj.transform.parent = iSource.transform.parent;
                // Clones get unit scale rather than the template's scale.
                iBoxObj.transform.localScale = Vector3.one;
                iBoxObj.transform.localPosition = iPos;

                StarAgencyRankBox iInfo = iBoxObj.GetComponent<StarAgencyRankBox>();

                if (iInfo != null)
                {
                    iInfo.CompanySetInfo(iData, iIndex, this,m_ContributionString);
                    m_UIManage.m_CompanySprites.Add(iInfo);
                }
            }

        }
	}
	public void Clear()
	{
        if (m_UIManage.m_CompanySprites != null)
        {

            for (int i = 0; i < m_UIManage.m_CompanySprites.Count; i++)
            {
                // The first entry is the template; destroying it would leave nothing to clone on
                // the next rebuild.
                if (i == 0)
                {
                    m_UIManage.m_CompanySprites[0].gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_UIManage.m_CompanySprites[i].gameObject);
                }

            }
            // Clearing after destroying keeps the list from holding destroyed boxes.
            m_UIManage.m_CompanySprites.Clear();
        }

        
        if (m_UIManage.m_PersonalSprites != null)
        {
            for (int i = 0; i < m_UIManage.m_PersonalSprites.Count; i++)
            {
                if (i == 0)
                {
                    m_UIManage.m_PersonalSprites[0].gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_UIManage.m_PersonalSprites[i].gameObject);
                }
            }
            m_UIManage.m_PersonalSprites.Clear();
        }

        if (m_PersonalList != null)
        {
            m_PersonalList.Clear();
        }
        m_CurrBoxFocuce = 0;
        

	}

	void ComapanyCreate()
	{
        if (m_UIManage.CompanyList != null)
        {
            S_StarAgencyRankData iData = null;
            for (int i = 0; i < m_UIManage.CompanyList.Count; i++)
            {
                // Rows step down by the interval: with an interval of 60, entry 3 sits 180 units
                // below the template.
                Vector3 iPos = m_CompanyBoxSource.transform.localPosition + new Vector3(0, i * -(m_ComapnyBoxInterval), 0);
                iData = m_UIManage.CompanyList[i];
                NewBoxData(iData, m_CompanyBoxSource, i, false, iPos);
            }
        }


	}


	protected void CreateBox()
	{
        Clear();
		S_StarAgencyRankData iData = null;
		bool IsNoPersonalList = false;
        int iSize = 0;

        //隱藏原本的
        m_PersonalBoxSource.SetActive(false);
        // With a null personal list no personal boxes are made, but the player panel and company
        // rows are still set.
        if (m_UIManage.PersonalList != null)
        {

            //尺寸
            if (m_UIManage.PersonalList.Count <= LEAST_RANK_SIZE)
            {
                // Example: 4 entries make up to 4 boxes; 30 entries make up to m_PoolSize boxes,
                // 10 by default.
                iSize = m_UIManage.PersonalList.Count;
            }
            else 
            {
                iSize = m_PoolSize;
            }
            
            int iCurrIndex = 0;
            for(int i = 0; i < m_UIManage.PersonalList.Count ; i++)
            {

                if (m_UIManage.PersonalList[i] == null)
                {
                    continue;
                }

                // The player's own entry is kept for the info panel; only the first match counts,
                // and later matches are skipped with no box and no list slot.
                if (m_UIManage.PersonalList[i].iRoleID.Equals(SWDApplication.instance.roleSystem.GetRoleID()))
                {
                    if (IsNoPersonalList)
                    {
                        continue;
                    }
                    IsNoPersonalList = true;
                    iData = m_UIManage.PersonalList[i];
                    // A player ranked beyond 200 still fills the info panel but gets no row and no
                    // slot in m_PersonalList.
                    if (m_UIManage.PersonalList[i].iRank > 200)
                    {   
                        continue;
                    }
                }

                // Boxes are made only for the first iSize list positions; skipped entries still
                // use up a position, so fewer boxes may result.
                if (i < iSize)
                {
                    StarAgencyRankBox iInfo = null;
                    if (i == 0)
                    {
                        // The template is moved to the origin when it serves as the first row.
                        m_PersonalBoxSource.transform.localPosition = Vector3.zero;
                        iInfo = m_PersonalBoxSource.GetComponent<StarAgencyRankBox>();
                    }
                    else
                    {
                        GameObject iBoxObj = Instantiate(m_PersonalBoxSource) as GameObject;
                        if (iBoxObj != null)
                        {
                            iBoxObj.transform.parent = m_PersonalBoxSource.transform.parent;
                            iBoxObj.transform.localScale = Vector3.one;
                            iBoxObj.transform.localPosition = m_PersonalStartPos;
                            iInfo = iBoxObj.GetComponent<StarAgencyRankBox>();
                        }
                    }

                    if (iInfo != null)
                    {
                        // iCurrIndex counts boxes actually made, so a box's pool index can differ
                        // from its data index i.
                        iInfo.SetPersonalIndex(iCurrIndex);
                        iInfo.PersonalSetInfo(m_UIManage.PersonalList[i], i, this, m_ContributionString);

                        m_UIManage.m_PersonalSprites.Add(iInfo);
                        iCurrIndex++;
                    }

                }
                
                // Entries past iSize get no box but still go into m_PersonalList, where ChangeData
                // can reach them.
                m_PersonalList.Add(m_UIManage.PersonalList[i]);
                    
            }

            //一次生成5個可改 因為目前看一個畫面有5個
            if (m_UIManage.m_PersonalSprites != null)
            {
                // Scrolling is on only when more than five boxes exist.
                if (m_UIManage.m_PersonalSprites.Count > LEAST_RANK_SIZE)
                {
                    if (m_ScorllView != null)
                    {
                        m_ScorllView.enabled = true;
                    }
                }
                else
                {
                    if (m_ScorllView != null)
                    {
                        m_ScorllView.enabled = false;
                    }
                }

                if (m_ScrollBarLoop != null)
                {
                    // The loop receives the boxes' widgets, the data count, ChangeData to refill a
                    // box, PersonalRankFocuce as its second callback, and whether scrolling is on.
                    m_ScrollBarLoop.Initial(GetItemList<UIWidget>(), true, m_PersonalList.Count, ChangeData, PersonalRankFocuce, m_ScorllView.enabled);
                }

                if (m_UIManage.m_PersonalSprites.Count != 0)
                {
                    // Highlights the first box when at least one exists.
                    PersonalRankFocuce(m_UIManage.m_PersonalSprites[0].gameObject, 0);
                }
				
            }
        }
		if(IsNoPersonalList == false)
		{
			if(m_Informaiont != null)
			{
                // Null is passed when the player is not found in the personal list.
                m_Informaiont.SetPlayerData(null, this, m_ContributionString);
			}
		}
		else
		{
			if(m_Informaiont != null)
			{
				m_Informaiont.SetPlayerData(iData, this, m_ContributionString);
			}
		}

		ComapanyCreate();
		// Shows the page and fires the manager's callback, which unlocks its buttons.
		OpenPage();

	}

    public void PersonalRankFocuce(GameObject iObj,int iIndex)
	{
        if (m_UIManage.IsButtonLock())
        {
            return;
        }
		// Indices past the existing boxes are ignored.
		if(iIndex > m_UIManage.m_PersonalSprites.Count-1)
		{
			return;
		}

        // The old highlight comes from the stored index, so it must still name a valid box; Clear
        // resets it to 0.
        StarAgencyRankBox iCurrBox = m_UIManage.m_PersonalSprites[m_CurrBoxFocuce].GetComponent<StarAgencyRankBox>();
		if(iCurrBox != null)
		{
			iCurrBox.OnFocuce(false);
		}
		
		StarAgencyRankBox iBox = iObj.GetComponent<StarAgencyRankBox>();
		if(iBox != null)
		{
			iBox.OnFocuce(true);
		}
		
		m_CurrBoxFocuce = iIndex;
	}

    public void OnClickVist(int iDataIndex, int iItemIndex)
    {
        if (m_UIManage.IsButtonLock())
        {
            return;
        }
        // iDataIndex is checked against the full personal list, while iItemIndex picks the box.
        if (iDataIndex > m_UIManage.PersonalList.Count - 1)
        {
            return;
        }

        StarAgencyRankBox iCurrBox = m_UIManage.m_PersonalSprites[m_CurrBoxFocuce].GetComponent<StarAgencyRankBox>();
        if (iCurrBox != null)
        {
            iCurrBox.OnFocuce(false);
        }

        StarAgencyRankBox iBox = m_UIManage.m_PersonalSprites[iItemIndex].GetComponent<StarAgencyRankBox>();
        if (iBox != null && iBox.m_Data != null)
        {
            // The visit uses the data the box holds now, which ChangeData may have replaced.
            m_UIManage.OnVist(iBox.m_Data.iRoleID);
            iBox.OnFocuce(true);
        }

        m_CurrBoxFocuce = iItemIndex;
    }

    public void SetRankNum(int iRankNum, UISprite iTopThreeSprite, UISprite iCrown, UILabel iNumLabel, string iNumString)
    {

        if (iTopThreeSprite == null)
        {
            return;
        }
        if (iNumLabel == null)
        {
            return;
        }


        // Both rank visuals are hidden first so a reused box keeps nothing from its previous rank.
        iTopThreeSprite.cachedGameObject.SetActive(false);
        iCrown.cachedGameObject.SetActive(false);

        //前三名 數字
        if (iRankNum > 0 && iRankNum <= 3)
        {
            // Without a sprite prefix a top-three rank shows neither sprite, and the number label
            // stays as it was.
            if (string.IsNullOrEmpty(iNumString))
            {
                return;
            }

            if (iRankNum == 1)
            {
                iCrown.cachedGameObject.SetActive(true);
            }
            else
            {
                iCrown.cachedGameObject.SetActive(false);
            }
            
            iTopThreeSprite.cachedGameObject.SetActive(true);
            // Example: prefix "rank_" and rank 2 give sprite name "rank_2".
            iTopThreeSprite.spriteName = iNumString + iRankNum.ToString();
            iNumLabel.cachedGameObject.SetActive(false);

        }
        else if (iRankNum > 3)
        {
            iNumLabel.cachedGameObject.SetActive(true);
            iNumLabel.text = iRankNum.ToString();
        }
    }
    /// <summary>
    /// Collects component T from each personal box in order, skipping boxes without it; used to
    /// hand the scroll loop its widgets.
    /// </summary>
    public List<T> GetItemList<T>() where T : UnityEngine.Component
    {
        List<T> iInfos = new List<T>();

        for (int i = 0; i < m_UIManage.m_PersonalSprites.Count; i++)
        {
            T iTmp = m_UIManage.m_PersonalSprites[i].GetComponent<T>();

            if (iTmp != null)
            {
                iInfos.Add(iTmp);
            }
        }
        return iInfos;
    }

}
