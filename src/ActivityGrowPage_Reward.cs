/*
 * Builds the reward-tier page by cloning the reward template m_RewardListCount times, 122 units
 * apart. Each clone gets the reward template at consecutive GUIDs, starting at the activity's
 * RewardGUID, plus its tier text and the mask colors. Building stops at the first missing template
 * or component. On exit the rows are destroyed and unused memory is released.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityGrowPage_Reward : ActivityGrowPage
{
	[SerializeField]
    private ActivityGrowPage_RewardBox m_RewardPrefab;

	private List<ActivityGrowPage_RewardBox>  m_AllRankBoxs;
	
	/// <summary>
	/// Number of tier rows to build; the default is 6.
	/// </summary>
	[SerializeField]
	private int m_RewardListCount = 6;
	
	/// <summary>
	/// Tier label text, indexed by row position.
	/// </summary>
	[SerializeField]
	private string[] m_RewardNoString;

    /// <summary>
    /// Mask colors that every row receives; RewardBox uses one color per top-three row.
    /// </summary>
    [SerializeField]
    private Color[] m_MaskColors;
	
	public override ActivityGrowUIManager.EPage GetPrevPage ()
	{
		return ActivityGrowUIManager.EPage.Content;
	}
	
	#region ActivityGrowPage interface
	public override string GetTitleString ()
	{
		return SentenceManager.GetSystemSentence(28005);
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

	public override void BeforeEnter ()
	{
		base.BeforeEnter ();
		CreateRankBox();
	}

	public override void AfterExit ()
	{
		base.AfterExit();
		ClearRankBox();
		SWDApplication.ReleaseUnusedMemory();
	}

	private void CreateRankBox()
    {
		// Rows from an earlier entry are removed before rebuilding.
		ClearRankBox();
		
		if(ActivityGrowSystem.ActivityTmp!=null)
		{
			if(m_RewardPrefab == null)
			{
				SWDApplication.UniWarningDebug("名次獎勵預製物未設置參照!");
				return;
			}
			// The GUID grows by one per row; for example, a RewardGUID of 500 with 6 rows reads
			// 500 to 505.
			int l_Guid = ActivityGrowSystem.ActivityTmp.RewardGUID;
			
			m_AllRankBoxs = new List<ActivityGrowPage_RewardBox>();
			
			for(int i=0;i<m_RewardListCount;i++)
			{
				S_Reward_Tmp l_RewardTmp = GameDataDB.RewardDB.GetData(l_Guid);

				if (l_RewardTmp == null) 
				{
					// A missing template ends the loop; rows already built stay on screen.
					return;
				}

				GameObject l_RankBoxGo = UnityEngine.Object.Instantiate(m_RewardPrefab.gameObject) as GameObject;

                l_RankBoxGo.transform.parent = m_RewardPrefab.transform.parent;
                l_RankBoxGo.transform.localScale = Vector3.one;
                l_RankBoxGo.transform.localPosition = m_RewardPrefab.transform.localPosition + new Vector3(0, -122 * i, 0);
				l_RankBoxGo.SetActive(true);
				
				ActivityGrowPage_RewardBox l_BoxSrc = l_RankBoxGo.GetComponent<ActivityGrowPage_RewardBox>();
				if(l_BoxSrc == null)
				{
					return ;
				}

				m_AllRankBoxs.Add(l_BoxSrc);
				
				string l_Str = string.Empty;
				
				// When there is no text for this row, the label stays empty and a warning is
				// logged.
				if(i<=m_RewardNoString.Length-1)
				{
					l_Str = m_RewardNoString[i];
				}
				else
				{
					SWDApplication.UniWarningDebug("獎勵字串列表錯誤");
				}

				l_BoxSrc.Initail(l_RewardTmp, i, l_Str,m_MaskColors);
				
				l_Guid++;
			}
		}
	}
	
	private void ClearRankBox ()
    {
		if(m_AllRankBoxs==null)
		{
			return;
		}
		
		for(int i=0;i<m_AllRankBoxs.Count;i++)
		{
			if(m_AllRankBoxs[i]==null)
			{
				continue;
			}
			GameObject.Destroy(m_AllRankBoxs[i].gameObject);
		}
		// Set to null so that a repeated clear returns at once.
		m_AllRankBoxs = null;
	}
}
