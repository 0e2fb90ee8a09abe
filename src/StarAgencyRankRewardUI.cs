/*
 * Reward page of the rank screen. When it gains focus it rebuilds two stacked lists of reward
 * boxes by cloning hidden templates, then shows its root object and fires the stored open callback
 * once with false. The callback comes from FocuceSwitch and is cleared after use. If either reward
 * list is null, the page fires the callback and asks the manager to focus the this-week page
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarAgencyRankRewardUI : StarAgencyRankPage
{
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
	private float m_PersonalBoxInterval;
	[SerializeField]
	private float m_ComapnyBoxInterval;


	List<StarAgencyRankRewardBox> m_PersonalBoxs = new List<StarAgencyRankRewardBox>();
	List<StarAgencyRankRewardBox> m_CompanyBoxs = new List<StarAgencyRankRewardBox>();
	private bool m_BoxCreated;
	public override void OpenPage ()
	{
        m_UIObj.SetActive(true);
        if (m_OpenCallback != null)
        {
            // False tells the manager's FadeFinish not to destroy the screen; clearing the
            // callback stops a second call.
            m_OpenCallback(false);
            m_OpenCallback = null;
        }
	}

	public override void FocuceSwitch (bool iIsFocuce,Callback<object> iCallback)
	{
		if (iCallback != null) {
						// A null callback keeps any one already stored.
						m_OpenCallback = iCallback;
						}
		if(!iIsFocuce)
		{
            m_UIObj.SetActive(false);
		}
		else
		{
			SetInfo();
		}

		ChangeBtnIcon(iIsFocuce);
	}

	protected override void SetInfo ()
	{
		
		CreateBox();
		if (m_BoxCreated)
		{
			OpenPage();
		}

	}
	 
	protected void CreateBox()
	{
		// Destroys boxes from an earlier focus so repeated focusing does not stack duplicates.
		Clear();
		m_BoxCreated = false;

		// Rewards fetched with false are laid out from the personal template and kept in
		// m_PersonalBoxs; those fetched with true use the company template.
		List<S_StarAgencyReward_Tmp> iCompanyRewards = SWDApplication.instance.starAgencySystem.GetCompetitionReward(false);
		
		if (iCompanyRewards == null) 
		{
			if (m_OpenCallback != null)
			{
				m_OpenCallback(false);
				m_OpenCallback = null;
			}
			// Falls back to the this-week page so the screen is not left without a focused page.
			m_UIManage.SetPageFocus(Page_Type.ThisWeek);
			return;
		}

		for (int i =0;i<iCompanyRewards.Count;i++)
		{
			NewData(m_PersonalBoxSource,i,m_PersonalBoxInterval,iCompanyRewards[i],false);
		}

		//隱藏原本的
		m_PersonalBoxSource.SetActive(false);

		List<S_StarAgencyReward_Tmp> iPersonalRewards = SWDApplication.instance.starAgencySystem.GetCompetitionReward(true);
		
		if (iPersonalRewards == null) 
		{
			if (m_OpenCallback != null)
			{
				m_OpenCallback(false);
				m_OpenCallback = null;
			}
			m_UIManage.SetPageFocus(Page_Type.ThisWeek);
			return;
		}

		for (int i =0;i<iPersonalRewards.Count;i++)
		{
			NewData(m_CompanyBoxSource,i,m_ComapnyBoxInterval,iPersonalRewards[i],true);
		}

		//隱藏原本的
		m_CompanyBoxSource.SetActive(false);
		m_BoxCreated = true;
		
		OpenPage();
	}

	void NewData(GameObject iObj,int iIndex, float Interval,S_StarAgencyReward_Tmp iTmp, bool iIsComany)
	{

		//創造Icon
		GameObject iBoxObj = Instantiate(iObj) as GameObject;
		if(iBoxObj != null)
		{
			// Sharing the template's parent keeps the clone in the same panel.
			iBoxObj.transform.parent = iObj.transform.parent;
			iBoxObj.transform.localScale = iObj.transform.localScale;
			// Boxes go downward: index 2 with an interval of 80 sits 160 units below the template.
			iBoxObj.transform.localPosition = iObj.transform.localPosition + new Vector3(0,iIndex * -(Interval),0);
			StarAgencyRankRewardBox iData = iBoxObj.GetComponent<StarAgencyRankRewardBox>();
			if(iData != null)
			{
				if(iIsComany)
				{
					iData.CompanySetInfo(iTmp,iIndex);
					m_CompanyBoxs.Add(iData);
				}
				else
				{
					iData.PersonalSetInfo(iTmp,iIndex);
					m_PersonalBoxs.Add(iData);
				}
			}

		}
	}


	void Clear()
	{
		if(m_PersonalBoxs != null)
		{
			for(int i=0;i<m_PersonalBoxs.Count;i++)
			{
				// Templates are never added to these lists, so only clones are destroyed.
				Destroy(m_PersonalBoxs[i].gameObject);
			}
			m_PersonalBoxs.Clear();
		}

		if(m_CompanyBoxs != null)
		{
			for(int i=0;i<m_CompanyBoxs.Count;i++)
			{
				Destroy(m_CompanyBoxs[i].gameObject);
			}
			m_CompanyBoxs.Clear();
		}

		
	}

    public override void OnClickBtn()
    {
        if (m_UIManage != null)
        {
            if (m_UIManage.IsButtonLock())
            {
                return;
            }
            // This button switches focus directly instead of asking for refreshed data.
            m_UIManage.SetPageFocus(e_Type);

        }
    }

}
