/*
 * Shows the raising conditions for the player's current star agency and lets the player complete,
 * waive or change them. Each time the panel is enabled, it clears the display, empties the
 * condition lists and requests data from the server. AddOnce then appends one GUID and score pair,
 * and OnGetRaiseListSuccess or OnUpDateRaisingSuccess stores the counters and redraws through
 * DisplayUI. Every request first empties both lists, so each reply rebuilds them from scratch.
 * Three views share the screen (main, change check and completion), and they are swapped by
 * toggling their GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StarAgencyRaise : MonoBehaviour {

	[SerializeField] UILabel m_UILabRaiseTimes;
	[SerializeField] UILabel m_UILabTotalCrystal;
	[SerializeField] UILabel m_UILabTotalViews;
	[SerializeField] UISprite[] m_UISprStars;
	[SerializeField] UILabel[] m_UILabConditions;
	[SerializeField] GameObject[] m_ConditionCompleteGOs;
	[SerializeField] Collider m_CoderComplete;
	[SerializeField] Collider m_CoderWaiver;
	[SerializeField] Collider m_CoderChange;

	/// <summary>
	/// These are parallel lists: index i in each one refers to the same condition. AddOnce keeps
	/// them the same length.
	/// </summary>
	private List<int> m_ConditionGUIDs;
	private List<int> m_ConditionCompleteness;

	[SerializeField] GameObject m_MainGO;
	[SerializeField] GameObject m_ChangeCheckBoxGO;
	[SerializeField] GameObject m_CompleteBoxGO;

	/// <summary>
	/// The number of raises used. The remaining count is define value 1704 minus this number,
	/// floored at 0.
	/// </summary>
	private int m_RaisingCount;

	/// <summary>
	/// The number of list refreshes done, which prices the next refresh through reset rule 11.
	/// </summary>
	private int m_UpdateRaisingCount;

	[SerializeField] UILabel m_UILabChangeCheckContent;

	[SerializeField] UILabel m_UILabCompleteViews;
	[SerializeField] UILabel m_UILabCompleteCrystal;

	private int m_AddVoews;

	[SerializeField] GameObject m_NullMaskGO;
	[SerializeField] GameObject m_UnnullContentGO;

	[SerializeField] UISprite[] m_UISprNPCs;

	[SerializeField] Color m_ColorUnfinish = Color.red;

	[SerializeField] Color m_ColorFinished = Color.green;

	// Use this for initialization
	void Awake () {
		ClearDisaple();
	}

	void OnEnable()
	{
		// Data is requested on every enable, and OnDisable blanks the labels and buttons again.
		PostGetRaiseList();
        SetNPCUI();
	}

	void OnDisable()
	{
		ClearDisaple();
	}

	void ClearDisaple()
	{
		SetRaiseTimes(string.Empty);
		SetTotalViews(0);
		SetTotalCrystal(0);
		ConditionDisplaySwitch(false);
		ButtonCompleteEnable(false);
		ButtonWaiverEnable(false);
		ButtonChangeEnable(false);
	}

	void SetRaiseTimes(string text)
	{
		if( m_UILabRaiseTimes != null)
		{
			m_UILabRaiseTimes.text = text;
		}
	}

	void SetTotalCrystal(int count)
	{
		if( m_UILabTotalCrystal != null )
		{
			m_UILabTotalCrystal.text = count.ToString();
		}
	}

	void SetTotalViews(int count)
	{
		if( m_UILabTotalViews != null )
		{
			m_UILabTotalViews.text = count.ToString();
		}
	}

	void ConditionDisplaySwitch(bool sw)
	{
		if( m_UISprStars != null)
		{
			for( int i=0;i<m_UISprStars.Length;i++)
			{
				m_UISprStars[i].gameObject.SetActive(sw);
			}
		}

		if( m_UILabConditions != null )
		{
			for( int i=0;i<m_UILabConditions.Length;i++)
			{
				m_UILabConditions[i].gameObject.SetActive(sw);
			}
		}

		if( m_ConditionCompleteGOs != null )
		{
			for( int i=0;i<m_ConditionCompleteGOs.Length;i++)
			{
				m_ConditionCompleteGOs[i].SetActive(sw);
			}
		}
	}

	void ButtonCompleteEnable(bool enable)
	{
		if( m_CoderComplete == null )
			return;
		
		m_CoderComplete.enabled = enable;
		// The collider's enabled flag decides whether the button can be clicked. Switching the
		// object off and on then runs its components' OnDisable and OnEnable.
		m_CoderComplete.gameObject.SetActive(false);
		m_CoderComplete.gameObject.SetActive(true);
	}

	void ButtonWaiverEnable(bool enable)
	{
		if( m_CoderWaiver == null )
			return;
		
		m_CoderWaiver.enabled = enable;
		m_CoderWaiver.gameObject.SetActive(false);
		m_CoderWaiver.gameObject.SetActive(true);
	}

	void ButtonChangeEnable(bool enable)
	{
		if( m_CoderChange == null )
			return;
		
		m_CoderChange.enabled = enable;
		m_CoderChange.gameObject.SetActive(false);
		m_CoderChange.gameObject.SetActive(true);
	}

	public void OnUpDateRaisingSuccess(int iRaisingCount, int iUpdateRaisingCount)
	{
		m_RaisingCount = iRaisingCount;
		m_UpdateRaisingCount = iUpdateRaisingCount;
		DisplayUI();
		m_MainGO.SetActive(true);
		// Unlike OnGetRaiseListSuccess, this handler also closes the change check and restores the
		// main view.
		m_ChangeCheckBoxGO.SetActive(false);
	}

	public void OnClickComplete()
	{
		ResetList();
		JsonSlot_StarAgency.CompleteRaising();
	}

	public void OnClickWaiver()
	{
		// With only one raise left, waiving is refused with notice 25046 instead of a confirmation
		// prompt.
		if( this.GetResidualTime() == 1 )
		{
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(25046));
			return;
		}

		SWDApplication.instance.ShowCheckWindow(SentenceManager.GetSystemSentence(25044), OnWaiverDecide);
	}


	void OnWaiverDecide(bool decide)
	{
		// ResetList runs whether or not the player confirms. Only a confirmed choice sends
		// UpDateRaising, with a cost of 0.
		ResetList();

		if(decide)
		{
			JsonSlot_StarAgency.UpDateRaising(0);
		}
	}

	public void OnClickChange()
	{
		if( m_ChangeCheckBoxGO == null )
		{
			return;
		}

		if( m_MainGO == null )
		{
			return;
		}

		S_StarAgency_Tmp agency_tmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());

		if( agency_tmp == null )
		{
			return;
		}

		// Once this progress flag is set, the dialog shows the agency's ChangeList text formatted
		// with the diamond price. Otherwise it shows sentence 25047.
		if( SWDApplication.instance.roleSystem.GetRoleProgressFlag( ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstUpdateRaising ) == true )
		{
			SetChangeCheckContent( 
			                      string.Format(
			              agency_tmp.ChangeList,
			              this.GetUpdateListNeedDiamond()
			              )
			              );
		}
		else
		{
			SetChangeCheckContent( SentenceManager.GetSystemSentence(25047) );
		}

		m_ChangeCheckBoxGO.SetActive(true);
		m_MainGO.SetActive(false);
	}

	void PostGetRaiseList()
	{
		ResetList();
		JsonSlot_StarAgency.GetRaisingData();
	}

	void ResetList()
	{
		if( this.m_ConditionGUIDs == null )
		{
			this.m_ConditionGUIDs = new List<int>();
		}

		if( this.m_ConditionCompleteness == null )
		{
			this.m_ConditionCompleteness = new List<int>();
		}

		this.m_ConditionGUIDs.Clear();
		this.m_ConditionCompleteness.Clear();
	}

	public void AddOnce( int iRaisingID ,int iScore )
	{
		this.m_ConditionGUIDs.Add(iRaisingID);
		this.m_ConditionCompleteness.Add(iScore);
	}

	public void OnGetRaiseListSuccess(int iRaisingCount,int iUpdateRaisingCount)
	{
		m_RaisingCount = iRaisingCount;
		m_UpdateRaisingCount = iUpdateRaisingCount;
		
		DisplayUI();
	}

	public void OnCompleteSuccess(int iRaisingCount ,int iCrystal, int iPopularity )
	{
		// Only the raise count is updated here. OnClickComplete already emptied the lists, and
		// DisplayUI runs when the completion box is dismissed.
		this.m_RaisingCount = iRaisingCount;

		SetCompleteViews(iPopularity.ToString());

		SetCompleteCrystal(iCrystal.ToString());

		m_CompleteBoxGO.SetActive(true);
		m_MainGO.SetActive(false);
	}

	void DisplayUI()
	{
		ClearDisaple();

		// The mask replaces the content when no raises remain, for example with a limit of 5 and 5
		// or more raises used.
		NullMaskSwitch(GetResidualTime() <= 0);

		SetRaiseTimes(
			string.Format(
			SentenceManager.GetSystemSentence(25033),
			GetResidualTime(),
			SentenceManager.GetDefineValueInt(1704)
			)
			);

		int totleCrystal = 0;
		int totleViews = 0;

		bool IsCompleted = true;

		// The loop stops at the shorter of the two lists, so unused label slots stay hidden by
		// ClearDisaple. Conditions missing from the table are skipped and add no reward.
		for( int i=0;i<m_UILabConditions.Length;i++)
		{
			if( i >= m_ConditionGUIDs.Count )
			{
				//沒有項目
				break;
			}

			if( i >= m_ConditionCompleteness.Count )
			{
				break;
			}

			//任務條件

			S_StarAgencyCompete_Tmp condition_tmp = GameDataDB.StarAgencyCompeteDB.GetData(m_ConditionGUIDs[i]);

			if( condition_tmp == null )
			{
				continue;
			}

			if( i < m_UISprStars.Length )
			{
				m_UISprStars[i].gameObject.SetActive(true);
			}

			m_UILabConditions[i].text = SentenceManager.GetSystemSentence(condition_tmp.SentenceID) + "(" + m_ConditionCompleteness[i] + "/" + condition_tmp.Count + ")";

			m_UILabConditions[i].gameObject.SetActive(true);

			totleCrystal += condition_tmp.Contribution;
			totleViews += condition_tmp.StarAgencyViews;

			// A condition counts as met when its score reaches Count, for example 3/3. Any unmet
			// condition sets IsCompleted to false.
			if( m_ConditionCompleteness[i] >= condition_tmp.Count )
			{
				//完成條件
				m_UISprStars[i].color = m_ColorFinished;
				m_UILabConditions[i].color = m_ColorFinished;
				m_ConditionCompleteGOs[i].SetActive(true);
			}
			else
			{
				//沒完成條件
				m_UISprStars[i].color = m_ColorUnfinish;
				m_UILabConditions[i].color = m_ColorUnfinish;
				m_ConditionCompleteGOs[i].SetActive(false);
				IsCompleted = false;
			}
		}

		this.m_AddVoews = totleViews;

		// The crystal label shows the Contribution total divided by 10 with integer division, so
		// 125 shows 12.
		SetTotalCrystal(totleCrystal / 10);
		SetTotalViews(totleViews);

		// Complete is enabled only when the other two buttons are disabled, and the reverse. With
		// no conditions listed, IsCompleted stays true, so Complete is enabled.
		ButtonCompleteEnable( IsCompleted );
		ButtonWaiverEnable( !IsCompleted );
		ButtonChangeEnable( !IsCompleted );
	}

	int GetResidualTime()
	{
		// For example, a limit of 5 with 7 raises gives 0 rather than -2.
		return Mathf.Max(SentenceManager.GetDefineValueInt( 1704 ) - m_RaisingCount,0);
	}

	int GetUpdateListNeedDiamond()
	{
		// A missing reset rule 11 makes the refresh cost 0.
		S_ResetRule_Tmp reset_tmp = GameDataDB.ResetRuleDB.GetData(11);

		if( reset_tmp == null )
		{
			return 0;
		}

		return reset_tmp.GetResetPrice( GetResetTimes() );
	}
	
	int GetResetTimes()
	{
		return m_UpdateRaisingCount;
	}

	void SetChangeCheckContent(string text)
	{
		if( m_UILabChangeCheckContent != null )
		{
			m_UILabChangeCheckContent.text = text;
		}
	}

	public void OnClickChangeCheck_Ok()
	{
		int needDiamond = GetUpdateListNeedDiamond();

		// With too few diamonds, the diamond store opens and no request is sent.
		if( SWDApplication.instance.roleSystem.GetRole_Diamond() < needDiamond )
		{
			SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore);
			return;
		}


		ResetList();
		JsonSlot_StarAgency.UpDateRaising(needDiamond);
	}

	public void OnClickChangeCheck_No()
	{
		m_ChangeCheckBoxGO.SetActive(false);
		m_MainGO.SetActive(true);
	}

	void SetCompleteViews(string text)
	{
		if( m_UILabCompleteViews != null )
		{
			m_UILabCompleteViews.text = text;
		}
	}

	void SetCompleteCrystal(string text)
	{
		if( m_UILabCompleteCrystal != null )
		{
			m_UILabCompleteCrystal.text = text;
		}
	}
	
	public void OnClickCompleteBox_Ok()
	{
		DisplayUI();
		m_CompleteBoxGO.SetActive(false);
		m_MainGO.SetActive(true);
	}

	void NullMaskSwitch(bool sw)
	{
		if( m_NullMaskGO != null )
		{
			m_NullMaskGO.SetActive(sw);
		}

		if( m_UnnullContentGO != null )
		{
			m_UnnullContentGO.SetActive(!sw);
		}
	}

    void SetNPCUI()
    {
        if (m_UISprNPCs == null || m_UISprNPCs.Length == 0)
        {
            return;
        }

        S_StarAgency_Tmp agency_tmp = GameDataDB.StarAgencyDB.GetData(SWDApplication.instance.roleSystem.GetStarAgency());

        if (agency_tmp == null)
        {
            return;
        }

        // The atlas and the sprite both use "Npc_Normal_" plus the agency's NpcDataGUID, so GUID
        // 12 gives Npc_Normal_12 on every NPC sprite.
        UIAtlas _atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_" + agency_tmp.NpcDataGUID);

        for( int i=0;i<m_UISprNPCs.Length;i++)
        {
            m_UISprNPCs[i].atlas = _atlas;
            m_UISprNPCs[i].spriteName = "Npc_Normal_" + agency_tmp.NpcDataGUID;
        }
    }
}
