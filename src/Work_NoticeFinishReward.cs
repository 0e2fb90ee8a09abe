/*
 * Builds and animates the reward panel shown after a notice finishes. On enable it picks one of
 * two builders. NewUISetting runs if the notice system holds server wage data with a positive
 * reference value; otherwise SetRewardContent derives the figures from the notice template. Both
 * builders destroy earlier digit clones, spell each reward as a row of cloned digit sprites, then
 * start SequenceActive to reveal the rows one at a time. Only after that sequence ends does a
 * click start DeactivateRewardItem, which hides the title, ability and money rows one second
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Work_NoticeFinishReward : MonoBehaviour
{
	
	/// <summary>
	/// Row containers revealed in order by SequenceActive; the agency and devote rows are shown
	/// only for notices whose CompanyGUID equals 9.
	/// </summary>
	public GameObject finishTitle;
	public GameObject abilityAddition;
	public GameObject moneyAddition;
	public GameObject agencyViewsAddition;
	public GameObject devoteAddition;
	
	/// <summary>
	/// Template sprites cloned once per visible character; each clone goes under its template's
	/// parent, offset 24 units to the right per character index.
	/// </summary>
	public GameObject abilityAdditionSprite;
	public GameObject moneyAdditionSprite;
	public GameObject agencyViewsAdditionSprite;
	public GameObject devoteAdditionSprite;
	
	/// <summary>
	/// Every digit clone the builders create, kept so the next build can destroy them; clones stay
	/// alive until then.
	/// </summary>
	List<GameObject> pngStringList = new List<GameObject>();
	
	/// <summary>
	/// Set by SequenceActive when the last row appears and cleared by DeactivateRewardItem; it
	/// gates OnClick so the panel cannot be dismissed while rows are still being revealed.
	/// </summary>
	bool endShow = false;
	
	void Start ()
	{
	
	}
	
	void OnEnable()
	{
        // Server data with a positive reference value takes priority; the early return keeps the
        // template-based builder from adding a second set of clones.
        if (SWDApplication.instance.noticeSystem.NoticeFinishWage != null && SWDApplication.instance.noticeSystem.NoticeFinishWage.iReferenceServerData > 0)
        {
            NewUISetting();
            return;
        }
        
        SetRewardContent();
	}
	
	void OnClick()
	{
		if (endShow == true)
			StartCoroutine(DeactivateRewardItem());
	}

	/// <summary>
	/// Uses the selected notice's template values. If the template lookup returns null, only the
	/// avatar toggle and clone cleanup happen and no reveal starts, so endShow keeps its previous
	/// value.
	/// </summary>
	public void SetRewardContent()
	{
		SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);
        
        // Clones from the previous build must go first, otherwise each re-enable would stack
        // another set of digits on the rows.
        for (int i = 0, total = pngStringList.Count;i < total;++i)
            UnityEngine.Object.DestroyObject(pngStringList[i].gameObject);

        pngStringList.Clear();
		
		int selectedNoticeGUID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
		S_Notice_Tmp currNoticeTmp = GameDataDB.NoticeDB.GetData(selectedNoticeGUID);
		
		if (currNoticeTmp != null)
		{
            List<string> stringList = new List<string>();
			
			// The text is split into single characters; "+30 = 120" gives nine characters but
			// seven sprites, since the two spaces are skipped yet still advance the index, leaving
			// 24-unit gaps around the equals sign.
			string viewsReward = "+" + currNoticeTmp.WageViews.ToString() + " = " + SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views);
			for (int i = 0;i < viewsReward.Length;i++)
				stringList.Add(viewsReward.Substring(i, 1));

			for (int i = 0;i < stringList.Count;i++)
			{
				if(stringList[i] != " ")
				{
					GameObject itemFrame = Instantiate(abilityAdditionSprite) as GameObject;
					itemFrame.transform.parent = abilityAdditionSprite.transform.parent;
					itemFrame.transform.localScale = new Vector3(1, 1, 1);
					itemFrame.transform.localPosition = new Vector3(abilityAdditionSprite.transform.localPosition.x + (i * 24), abilityAdditionSprite.transform.localPosition.y, abilityAdditionSprite.transform.localPosition.z);

					itemFrame.SetActive(true);
					
					UISprite itemSprite = itemFrame.GetComponent<UISprite>();
					if(itemSprite != null)
					{
						// Sprite names are the prefix plus the character, so the atlas needs
						// entries for '+', '=' and each digit; a clone without a UISprite stays
						// active but gets no name.
						itemSprite.spriteName = "Work_Number_G" + stringList[i];
					}
					
					pngStringList.Add(itemFrame);
				}
			}
			
			stringList.Clear();
			
			// Money is the template wage scaled by 0.8 and truncated toward zero; for example, a
			// Wage of 999 gives 799.2, shown as "+799".
			int signMoney = (int)(currNoticeTmp.Wage * 0.8f);
			string gameRewardMoney = "+" + signMoney.ToString();

			for (int i = 0;i < gameRewardMoney.Length;i++)
				stringList.Add(gameRewardMoney.Substring(i, 1));
			
			for (int i = 0;i < stringList.Count;i++)
			{
				if(stringList[i] != " ")
				{
					GameObject itemFrame = Instantiate(moneyAdditionSprite) as GameObject;
					itemFrame.transform.parent = moneyAdditionSprite.transform.parent;
					itemFrame.transform.localScale = new Vector3(1, 1, 1);
					itemFrame.transform.localPosition = new Vector3(moneyAdditionSprite.transform.localPosition.x + (i * 24), moneyAdditionSprite.transform.localPosition.y, moneyAdditionSprite.transform.localPosition.z);
					
					itemFrame.SetActive(true);
					
					UISprite itemSprite = itemFrame.GetComponent<UISprite>();
					if(itemSprite != null)
					{
						// Money digits use the Y sprite prefix, while every other row uses G.
						itemSprite.spriteName = "Work_Number_Y" + stringList[i];
					}
					
					pngStringList.Add(itemFrame);
				}
			}
			
			bool isAgnecyNotice = (currNoticeTmp.CompanyGUID == 9);
			if (isAgnecyNotice == true)
			{
				stringList.Clear();
				
				string viewsReward_Ag = "+" + currNoticeTmp.WageContribution.ToString();
				for (int i = 0;i < viewsReward_Ag.Length;i++)
					stringList.Add(viewsReward_Ag.Substring(i, 1));
				
				for (int i = 0;i < stringList.Count;i++)
				{
					if(stringList[i] != " ")
					{
						GameObject itemFrame = Instantiate(agencyViewsAdditionSprite) as GameObject;
						itemFrame.transform.parent = agencyViewsAdditionSprite.transform.parent;
						itemFrame.transform.localScale = new Vector3(1, 1, 1);
						itemFrame.transform.localPosition = new Vector3(agencyViewsAdditionSprite.transform.localPosition.x + (i * 24), agencyViewsAdditionSprite.transform.localPosition.y, agencyViewsAdditionSprite.transform.localPosition.z);
						
						itemFrame.SetActive(true);
						
						UISprite itemSprite = itemFrame.GetComponent<UISprite>();
						if(itemSprite != null)
						{
							itemSprite.spriteName = "Work_Number_G" + stringList[i];
						}
						
						pngStringList.Add(itemFrame);
					}
				}
				
				stringList.Clear();
				
				string viewsReward_Ag_Devote = "+" + currNoticeTmp.WageContribution.ToString();
				for (int i = 0;i < viewsReward_Ag_Devote.Length;i++)
					stringList.Add(viewsReward_Ag_Devote.Substring(i, 1));
				
				for (int i = 0;i < stringList.Count;i++)
				{
					if(stringList[i] != " ")
					{
						GameObject itemFrame = Instantiate(devoteAdditionSprite) as GameObject;
						itemFrame.transform.parent = devoteAdditionSprite.transform.parent;
						itemFrame.transform.localScale = new Vector3(1, 1, 1);
						itemFrame.transform.localPosition = new Vector3(devoteAdditionSprite.transform.localPosition.x + (i * 24), devoteAdditionSprite.transform.localPosition.y, devoteAdditionSprite.transform.localPosition.z);
						
						itemFrame.SetActive(true);
						
						UISprite itemSprite = itemFrame.GetComponent<UISprite>();
						if(itemSprite != null)
						{
							itemSprite.spriteName = "Work_Number_G" + stringList[i];
						}
						
						pngStringList.Add(itemFrame);
					}
				}
            }
			else
			{
				// Non-agency notices hide these rows here because SequenceActive reveals them only
				// for agency notices and DeactivateRewardItem never hides them, so they could
				// still be active from an earlier showing.
				agencyViewsAddition.SetActive(false);
				devoteAddition.SetActive(false);
			}
			
			StartCoroutine(SequenceActive(isAgnecyNotice));
		}
	}

	/// <summary>
	/// Same layout as SetRewardContent, but views, wage and contribution come from the notice
	/// system's server wage data, and the wage is shown as received without the 0.8 scaling. It
	/// still needs the notice template for CompanyGUID, so it returns after cleanup if that lookup
	/// fails.
	/// </summary>
	public void NewUISetting()
	{
		SWDApplication.instance.avatarSystem.SetWorkAvatarEnable(false);

		for (int i = 0, total = pngStringList.Count; i < total; ++i)
			UnityEngine.Object.DestroyObject(pngStringList[i].gameObject);

		pngStringList.Clear();

		int selectedNoticeGUID = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;
		S_Notice_Tmp currNoticeTmp = GameDataDB.NoticeDB.GetData(selectedNoticeGUID);

		if (currNoticeTmp == null)
		{
			return;
		}

		var wageData = SWDApplication.instance.noticeSystem.NoticeFinishWage;

		List<string> stringList = new List<string>();

		string viewsReward = "+" + wageData.iWageViews.ToString() + " = " + SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Views);
		for (int i = 0; i < viewsReward.Length; i++)
			stringList.Add(viewsReward.Substring(i, 1));

		for (int i = 0; i < stringList.Count; i++)
		{
			if (stringList[i] != " ")
			{
				GameObject itemFrame = Instantiate(abilityAdditionSprite) as GameObject;
				itemFrame.transform.parent = abilityAdditionSprite.transform.parent;
				itemFrame.transform.localScale = new Vector3(1, 1, 1);
				itemFrame.transform.localPosition = new Vector3(abilityAdditionSprite.transform.localPosition.x + (i * 24), abilityAdditionSprite.transform.localPosition.y, abilityAdditionSprite.transform.localPosition.z);
				
				itemFrame.SetActive(true);
				
				UISprite itemSprite = itemFrame.GetComponent<UISprite>();
				if (itemSprite != null)
				{
					itemSprite.spriteName = "Work_Number_G" + stringList[i];
				}
				
				pngStringList.Add(itemFrame);
			}
		}
		
		stringList.Clear();
		
		int signMoney = wageData.iWage;
		string gameRewardMoney = "+" + signMoney.ToString();
        
        for (int i = 0; i < gameRewardMoney.Length; i++)
            stringList.Add(gameRewardMoney.Substring(i, 1));
		
		for (int i = 0;i < stringList.Count;i++)
		{
			if(stringList[i] != " ")
			{
				GameObject itemFrame = Instantiate(moneyAdditionSprite) as GameObject;
				itemFrame.transform.parent = moneyAdditionSprite.transform.parent;
				itemFrame.transform.localScale = new Vector3(1, 1, 1);
				itemFrame.transform.localPosition = new Vector3(moneyAdditionSprite.transform.localPosition.x + (i * 24), moneyAdditionSprite.transform.localPosition.y, moneyAdditionSprite.transform.localPosition.z);
				
				itemFrame.SetActive(true);
				
				UISprite itemSprite = itemFrame.GetComponent<UISprite>();
				if(itemSprite != null)
				{
					itemSprite.spriteName = "Work_Number_Y" + stringList[i];
				}
				
				pngStringList.Add(itemFrame);
			}
		}
		
		bool isAgnecyNotice = (currNoticeTmp.CompanyGUID == 9);
		if (isAgnecyNotice == true)
		{
			stringList.Clear();
			
			string viewsReward_Ag = "+" + wageData.iWageContribution.ToString();
			for (int i = 0;i < viewsReward_Ag.Length;i++)
				stringList.Add(viewsReward_Ag.Substring(i, 1));
			
			for (int i = 0;i < stringList.Count;i++)
			{
				if(stringList[i] != " ")
				{
					GameObject itemFrame = Instantiate(agencyViewsAdditionSprite) as GameObject;
					itemFrame.transform.parent = agencyViewsAdditionSprite.transform.parent;
					itemFrame.transform.localScale = new Vector3(1, 1, 1);
					itemFrame.transform.localPosition = new Vector3(agencyViewsAdditionSprite.transform.localPosition.x + (i * 24), agencyViewsAdditionSprite.transform.localPosition.y, agencyViewsAdditionSprite.transform.localPosition.z);
					
					itemFrame.SetActive(true);
					
					UISprite itemSprite = itemFrame.GetComponent<UISprite>();
					if(itemSprite != null)
					{
						itemSprite.spriteName = "Work_Number_G" + stringList[i];
					}
					
					pngStringList.Add(itemFrame);
				}
			}
			
			stringList.Clear();
			
			string viewsReward_Ag_Devote = "+" + wageData.iWageContribution.ToString();
			for (int i = 0;i < viewsReward_Ag_Devote.Length;i++)
				stringList.Add(viewsReward_Ag_Devote.Substring(i, 1));
			
			for (int i = 0;i < stringList.Count;i++)
			{
				if(stringList[i] != " ")
				{
					GameObject itemFrame = Instantiate(devoteAdditionSprite) as GameObject;
					itemFrame.transform.parent = devoteAdditionSprite.transform.parent;
					itemFrame.transform.localScale = new Vector3(1, 1, 1);
					itemFrame.transform.localPosition = new Vector3(devoteAdditionSprite.transform.localPosition.x + (i * 24), devoteAdditionSprite.transform.localPosition.y, devoteAdditionSprite.transform.localPosition.z);
					
					itemFrame.SetActive(true);
					
					UISprite itemSprite = itemFrame.GetComponent<UISprite>();
					if(itemSprite != null)
					{
						itemSprite.spriteName = "Work_Number_G" + stringList[i];
					}
					
					pngStringList.Add(itemFrame);
				}
			}
		}
		else
		{
			agencyViewsAddition.SetActive(false);
			devoteAddition.SetActive(false);
		}
		
		StartCoroutine(SequenceActive(isAgnecyNotice));
	}
	
	/// <summary>
	/// Reveals rows in 0.4 second steps: agency notices show title, agency, devote, ability and
	/// money at 0.4, 0.8, 1.2, 1.6 and 2.0 seconds; other notices show title, ability and money at
	/// 0.4, 0.8 and 1.2.
	/// </summary>
	IEnumerator SequenceActive(bool isAgnecyNotice)
	{
		yield return new WaitForSeconds(0.4f);
		finishTitle.SetActive(true);
		if (isAgnecyNotice == true)
		{
			yield return new WaitForSeconds(0.4f);
			agencyViewsAddition.SetActive(true);
			yield return new WaitForSeconds(0.4f);
			devoteAddition.SetActive(true);
		}
		yield return new WaitForSeconds(0.4f);
		abilityAddition.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		moneyAddition.SetActive(true);
		// Reaching here is what enables dismissal through OnClick.
		endShow = true;
	}
	
	/// <summary>
	/// Waits one second before hiding; the agency and devote rows are left as they are.
	/// </summary>
	IEnumerator DeactivateRewardItem()
	{
		yield return new WaitForSeconds(1f);
		finishTitle.SetActive(false);
		abilityAddition.SetActive(false);
		moneyAddition.SetActive(false);
		// Clearing endShow blocks further clicks until the next reveal finishes.
		endShow = false;
	}
}
