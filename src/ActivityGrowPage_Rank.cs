/*
 * Builds the ranking page of the grow activity as a list of rows cloned from a template row. Each
 * time the page is entered, the previous rows are destroyed and the player header is reset from
 * the role system. Then up to 50 rows are created from the grow system's rank list, 85 units
 * apart. The header is overwritten by any entry whose role ID matches the current role. Selection
 * needs two calls in order: OnBoxSelect stores the row index in m_CrrSelectBox and asks the server
 * for that role's avatar data, and OnBoxFocuce then reads that index to move the highlight and the
 * visit button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityGrowPage_Rank : ActivityGrowPage
{
    /// <summary>
    /// Upper bound on how many rows are built, applied through CheckSize.
    /// </summary>
    const int RANK_SIZE = 50;
    /// <summary>
    /// With fewer rows than this, the scroll view is reset and disabled instead of enabled.
    /// </summary>
    const int LEAST_RANK_SIZE = 4;
    [SerializeField]
    private GameObject[] m_LastWeekButtonGOs;
    [SerializeField]
    private GameObject[] m_ThisWeekButtonGOs;

    [SerializeField]
    private ActivityGrowPage_RankBox m_RankPrefab;
    [SerializeField]
    private UIScrollView m_UISV;

	/// <summary>
	/// Rows built for the current list; set to null by ClearRank.
	/// </summary>
	List<ActivityGrowPage_RankBox> m_AllRanks;


	[SerializeField]
	List<UILabel> m_PlayerInfoLabel;
	[SerializeField]
	UISprite m_NoInRank;
	[SerializeField]
	GameObject m_VisitBtn;	

    /// <summary>
    /// Row that is highlighted now, used to un-highlight it when another row gets focus.
    /// </summary>
    private ActivityGrowPage_RankBox m_RankSelectBox;
	/// <summary>
	/// List position written by OnBoxSelect and read by OnBoxFocuce.
	/// </summary>
	int m_CrrSelectBox;
    public override ActivityGrowUIManager.EPage GetPrevPage ()
	{
		return ActivityGrowUIManager.EPage.Content;
	}
	
	#region ActivityGrowPage interface
	public override string GetTitleString ()
	{
		return SentenceManager.GetSystemSentence(28004);
	}
	
	public override List<GameObject> GetGOsOnEnterPageFadeIn ()
	{
		return new List<GameObject>(){ base.gameObject,};
	}
	
	public override List<GameObject> GetGOsOnExitPageFadeOut ()
	{
		return new List<GameObject>(){ base.gameObject,};
    }
    #endregion	

	public void OnClickLastWeek()
	{
	}

	public override void BeforeEnter ()
	{
		base.BeforeEnter ();
		// The rows are rebuilt from the grow system's data on every entry.
		CreateThisWeekRank(ENUM_LeaderboardType.ENUM_LeaderboardType_0);
	}

	public override void BeforeExit ()
	{
		ActivityTool.EnableAvarta(false);
	}
		
	
	public override void AfterEnter ()
	{
		// Selects the first row through the UI manager only when at least one row was created.
		if (m_AllRanks.Count!=0)
		{
			ActivityGrowSystem.instance.uiManager.RankBoxOnClick(0);
		}
	}

	void CreateThisWeekRank(ENUM_LeaderboardType ie_Type)
	{
		// Old rows must be destroyed first, because new clones are added under the same parent as
		// the template.
		ClearRank();
		
		// Default header values; SetPlayerData replaces them when the current role appears in the
		// list.
		InitPlayerData();
		if(m_RankPrefab == null)
		{
			SWDApplication.UniWarningDebug("ERROR:未設置名次預製物參照!");
			return;
		}
		
		m_AllRanks = new List<ActivityGrowPage_RankBox>();

        S_GrowRankingList l_Src = ActivityGrowSystem.instance.GetRankList();

        if (l_Src == null)    
        {
            // The template stays hidden, and a confirm window is shown when no rank list is
            // available.
            m_RankPrefab.gameObject.SetActive(false);
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1704));
            return;
        }

		// For example, 73 entries build 50 rows, and 12 entries build 12 rows.
		int l_Size = CheckSize(l_Src.listGrowRankData.Count);

		for(int i=0;i<l_Size;i++)
		{
			// A null entry is skipped but i still grows, so its 85-unit slot stays empty and later
			// rows keep their source index.
			if(l_Src.listGrowRankData[i] == null)
			{
				continue;
			}
			
            ActivityGrowPage_RankBox l_Box = UnityEngine.Object.Instantiate(m_RankPrefab) as ActivityGrowPage_RankBox;

            l_Box.transform.parent = m_RankPrefab.transform.parent;
            l_Box.transform.localScale = Vector3.one;
            // Rows stack downward from the template; for example, i = 3 sits 255 units below it.
            l_Box.transform.localPosition = m_RankPrefab.transform.localPosition + new Vector3(0, -85 * i, 0);
            l_Box.gameObject.SetActive(true);
			l_Box.Initial(l_Src.listGrowRankData[i],i);

			SetPlayerData(l_Src.listGrowRankData[i]);
            
            m_AllRanks.Add(l_Box);
		}

        // The template is hidden after cloning so that only the real rows show.
        m_RankPrefab.gameObject.SetActive(false);


        // For example, with 3 rows the view is reset to its start and then locked, so it cannot be
        // scrolled.
        if (m_AllRanks.Count < LEAST_RANK_SIZE) 
        {
            if (m_UISV != null) 
            {
                m_UISV.ResetPosition();
                m_UISV.enabled = false;
            }
        }

        else 
        {
            if (m_UISV != null) 
            {
                m_UISV.enabled = true;
                m_UISV.ResetPosition();
            }
        }
	}

	void InitPlayerData()
	{
		// Label slots: 0 is the level, 1 the name, 2 the rank (hidden until found) and 3 the
		// score; the not-in-rank marker shows by default.
		m_PlayerInfoLabel[0].text = SentenceManager.GetSystemSentence (152) + SWDApplication.instance.roleSystem.GetRole_Level().ToString();
		m_PlayerInfoLabel[1].text = SWDApplication.instance.roleSystem.GetRoleName().ToString();
		m_PlayerInfoLabel[3].text = string.Empty;
		m_PlayerInfoLabel[2].cachedGameObject.SetActive(false);
		m_NoInRank.cachedGameObject.SetActive(true);

		S_GrowData l_Data = SWDApplication.instance.growSystem.GetGrowData(ActivityGrowSystem.ActivityTmp.GUID);
		
		// The score label is filled only for a positive total score; otherwise it stays empty.
		if(l_Data!=null && l_Data.iTotalScore>0)
		{
			m_PlayerInfoLabel[3].text = l_Data.iTotalScore.ToString();
		}
	}
	
	void ClearRank()
    {
		if(m_AllRanks == null)
		{
			return;
		}
		
		for(int i=0;i<m_AllRanks.Count;i++)
		{
			if(m_AllRanks[i]!=null)
			{
				GameObject.Destroy(m_AllRanks[i].gameObject);
			}
		}
		
		// Setting these to null makes a second ClearRank return at once and drops the old
		// highlight.
		m_AllRanks = null;
		m_RankSelectBox = null;
	}
	
	public void OnGetRankDataSuccess()
    {
		
	}
	
	public override void AfterExit ()
	{
		base.AfterExit();
		ActivityTool.EnableAvarta(false);
    }

	private void FocusButton(bool thisWeek)
    {
		// Each array needs at least two objects; element 0 and element 1 always get opposite
		// states.
		if(m_LastWeekButtonGOs!=null && m_LastWeekButtonGOs.Length>=2)
		{
			m_LastWeekButtonGOs[0].SetActive(!thisWeek);
			m_LastWeekButtonGOs[1].SetActive(thisWeek);
		}
		
		if(m_ThisWeekButtonGOs!=null && m_ThisWeekButtonGOs.Length>=2)
		{
			m_ThisWeekButtonGOs[0].SetActive(thisWeek);
			m_ThisWeekButtonGOs[1].SetActive(!thisWeek);
		}
	}
	
	int CheckSize(int iSize)
	{
		if(iSize>RANK_SIZE)
		{
			return RANK_SIZE;
		}
		
		return iSize;
	}
	
	void SetPlayerData(S_GrowRankData iData)
	{
		// Only the entry whose role ID equals the current role changes the header.
		if(iData.iRoleID.Equals(SWDApplication.instance.roleSystem.GetRoleID()))
		{
			m_PlayerInfoLabel[0].text = SentenceManager.GetSystemSentence (152) + iData.iLevel.ToString();
			m_PlayerInfoLabel[1].text = iData.strRoleName.ToString();
			// A zero score keeps whatever score InitPlayerData already wrote.
			if(iData.iScore>0)
			{
				m_PlayerInfoLabel[3].text = iData.iScore.ToString();
			}
			
			// A positive rank shows the rank label and hides the not-in-rank marker.
			if(iData.iRank>0)
			{	
				m_PlayerInfoLabel[2].text = SentenceManager.GetSystemSentence(7043) + iData.iRank.ToString();
				m_PlayerInfoLabel[2].cachedGameObject.SetActive(true);
				m_NoInRank.cachedGameObject.SetActive(false);
			}
		}
	}

	public void OnBoxSelect(int iIndex)
    {
		// An index past the last row only logs a message and returns.
		if(iIndex>m_AllRanks.Count-1)
		{
			Debug.Log("沒有排行資料");
			return;
		}
		
		m_CrrSelectBox = iIndex;
		if(m_RankSelectBox!=null)
		{
			// No new server request is made when the highlighted row already has this row's
			// m_Index.
			if(m_RankSelectBox.m_Index==m_AllRanks[m_CrrSelectBox].m_Index)
			{
				return;
			}
		}
		
		SWDApplication.instance.growSystem.ServerGetTargetAvatarData(m_AllRanks[m_CrrSelectBox].m_Data.iRoleID);
	}
	
	public void OnBoxFocuce()
	{
		if(m_CrrSelectBox>m_AllRanks.Count-1)
		{
			Debug.Log("沒有排行資料");
			return;
		}
		
		if(m_RankSelectBox!=null)
		{		
			// Compares the highlighted row's m_Index with the stored list position; if they are
			// equal, nothing changes.
			if(m_RankSelectBox.m_Index.Equals(m_CrrSelectBox))
			{
				return;
			}
			
			m_RankSelectBox.OnFocuce(false);
		}
		
		m_RankSelectBox = m_AllRanks[m_CrrSelectBox];
		m_RankSelectBox.OnFocuce(true);
		
		
		// The visit button is hidden on the player's own row and shown on others; it is left as it
		// is when the row has no data.
		if(m_RankSelectBox.m_Data!=null)
		{
			if(m_RankSelectBox.m_Data.iRoleID.Equals(SWDApplication.instance.roleSystem.GetRoleID()))
			{
				m_VisitBtn.SetActive(false);
			}
			else
			{
				m_VisitBtn.SetActive(true);
			}
		}
	}

	public void OnVisit()
	{
		// Input is ignored while the UI manager does not accept input for the rank page.
		if(!ActivityGrowSystem.instance.uiManager.IsCanInput(ActivityGrowUIManager.EPage.Rank, false))
		{
			return;
		}
		
		ActivityGrowSystem.instance.Onvisit();
	}
}
