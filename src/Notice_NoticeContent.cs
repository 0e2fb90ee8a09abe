using UnityEngine;
using System.Collections;

public class Notice_NoticeContent : MonoBehaviour {
	public UILabel sceneName;
	public GameObject content;
	public GameObject noContent;
	public Notice_AcceptNotice acceptButton;
	public UISprite contacting;
	
	public UISprite titleType;
	public UILabel noticeType;
	public UILabel noticeTitle;
	public UILabel noticeTarget;
	public UILabel noticeDate;
	
	public UILabel[] noticeCondition;
	public UILabel[] playerCondition;
	
	public UILabel noticeLevel;
	public UILabel noticeReward;
	public UILabel noticeExp;
	public UILabel noticeStatusLimit;
	
	public UILabel noticeWorkTime;
	public UILabel noticeWorkDays;
	public UILabel noticeSigning;
	public UILabel noticeSpecialCondition;
	public UILabel noticeContent;
	
	public UILabel noticeProgressRate;
	public UILabel noticeProgressMax;
	public UILabel noticeEndDate;
	public Color passColor;
	public Color rejectColor;
	
	int noticeID;
	int rejectCount = 0;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Left empty; nothing is reset when the panel is re-enabled.
	/// </summary>
	void OnEnable()
	{
		
	}
	
	/// <summary>
	/// Sets the active accept button.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetActiveAcceptButton(bool enable)
	{
		acceptButton.gameObject.SetActive(enable);
		contacting.enabled = enable;
	}
	
	
	/// <summary>
	/// Sets the type of the notice.
	/// </summary>
	/// <param name="sType">S type.</param>
	public void SetNoticeType(string sType)
	{
		if(noticeType != null)
		{
			noticeType.text = sType;
		}
	}
	
	public void SetNoticeTypeIcon(int iType)
	{
		if(titleType != null)
		{
			// The icon is chosen by the hundreds part of the type. For example, type 305 uses
			// "Icon_Notice_3".
			int iIconType = iType/100;
			string sIconType = "Icon_Notice_"+iIconType.ToString();
			titleType.spriteName = sIconType;
		}
	}
	public void SetNoticeTitle(string sTitle)
	{
		if(noticeTitle != null)
		{
			noticeTitle.text = sTitle;
		}
	}
	
	/// <summary>
	/// Sets the notice target.
	/// </summary>
	/// <param name="sTarget">S target.</param>
	public void SetNoticeTarget(string sTarget)
	{
		if(noticeTarget != null)
		{
			noticeTarget.text = sTarget;
		}
	}
	
	/// <summary>
	/// Sets the notice date.
	/// </summary>
	/// <param name="sDate">S date.</param>
	public void SetNoticeDate(string sDate)
	{
		if(noticeDate != null)
		{
			noticeDate.text = sDate;
		}
		SWDApplication.UniWarningDebug("Set Notice Date : " + sDate);
	}
	
	/// <summary>
	/// Sets the notice condition.
	/// </summary>
	/// <param name="condition">Condition.</param>
	public void SetNoticeCondition(int index,string condition)
	{
		// Indexes outside the label array are ignored; negative indexes are not checked.
		if(index >= noticeCondition.Length)
			return;
		
		noticeCondition[index].text = condition;
	}
	
	/// <summary>
	/// Sets the player condition.
	/// </summary>
	/// <param name="condition">Condition.</param>
	public void SetPlayerCondition(int index , string condition,bool pass)
	{
		if(index >= playerCondition.Length)
			return;
		
		playerCondition[index].text = condition;
		if(pass)
		{
			playerCondition[index].color = passColor;
		}
		else
		{
			// Each failed condition adds one to rejectCount until ResetNoticeCondition clears it.
			// Setting the same index twice counts twice.
			rejectCount ++;
			playerCondition[index].color = rejectColor;
		}
	}
	
	/// <summary>
	/// Reset Notice Condition
	/// </summary>
	public void ResetNoticeCondition()
	{
		// Colors are not reset here; the next SetPlayerCondition call sets them again.
		rejectCount = 0;
		for(int i = 0 ; i < noticeCondition.Length;i++)
		{
			noticeCondition[i].text = string.Empty;
		}
		
		for(int i = 0 ; i < playerCondition.Length;i++)
		{
			playerCondition[i].text = string.Empty;
		}
	}
	
	/// <summary>
	/// Is the condition fail.
	/// </summary>
	/// <returns><c>true</c>, if any player condition failed, <c>false</c> otherwise.</returns>
	public bool isConditionFail()
	{
		return rejectCount > 0;
	}
	
	/// <summary>
	/// Sets the notice level.
	/// </summary>
	/// <param name="sLevel">S level.</param>
	public void SetNoticeLevel(string sLevel)
	{
		if(noticeLevel != null)
		{
			noticeLevel.text = sLevel;
		}
	}
	
	/// <summary>
	/// Sets the notice reward.
	/// </summary>
	/// <param name="sReward">S reward.</param>
	public void SetNoticeReward(string sReward)
	{
		if(noticeReward != null)
		{
			noticeReward.text = sReward;
		}
	}
	
	/// <summary>
	/// Sets the notice exp.
	/// </summary>
	/// <param name="sExp">S exp.</param>
	public void SetNoticeExp(string sExp)
	{
		if(noticeExp != null)
		{
			noticeExp.text = sExp;
		}
	}

	/// <summary>
	/// Sets the notice status limit.
	/// </summary>
	/// <param name="limit">Limit.</param>
	public void SetNoticeStatusLimit(string limit)
	{
		if(noticeStatusLimit != null)
		{
			noticeStatusLimit.text = limit;
		}
	}

	/// <summary>
	/// Sets the notice work time.
	/// </summary>
	/// <param name="sTime">S time.</param>
	public void SetNoticeWorkTime(string sTime)
	{
		if(noticeWorkTime != null)
		{
			noticeWorkTime.text = sTime;
		}
	}
	
	/// <summary>
	/// Sets the notice work days.
	/// </summary>
	/// <param name="sDays">S days.</param>
	public void SetNoticeWorkDays(string sDays)
	{
		if(noticeWorkDays != null)
		{
			noticeWorkDays.text = sDays;
		}
	}
	
	/// <summary>
	/// Sets the notice signing.
	/// </summary>
	/// <param name="sSigning">S signing.</param>
	public void SetNoticeSigning(string sSigning)
	{
		if(noticeSigning != null)
		{
			noticeSigning.text = sSigning;
		}
	}
	public void SetNoticeSpecialCondition(string condition)
	{
		if(noticeSpecialCondition != null)
		{
			noticeSpecialCondition.text = condition;
		}
	}
	
	
	
	public void SetNoticeContent(string content)
	{
		if(noticeContent != null)
		{
			noticeContent.text = content;
			BoxCollider boxcollider = noticeContent.gameObject.GetComponent<BoxCollider>();
			if(boxcollider != null)
			{
			// Collider height assumes about 12 characters per 30-unit line. For example, 60
			// characters give a height of 150. It is anchored at the top-left and extends
			// downward.
			int height = (int)(content.Length/12f*30f);
			boxcollider.size =  new Vector3(noticeContent.width ,height ,1);
			boxcollider.center = new Vector3(noticeContent.width/2,-boxcollider.size.y/2,0f);
			}
		}
	}
	
	/// <summary>
	/// Sets the company and notice ID.
	/// </summary>
	/// <param name="iCompanyGUID">I company GUID.</param>
	/// <param name="iNotice">I notice.</param>
	public void SetCompanyAndNoticeID(int iCompanyGUID, int iNotice)
	{
		noticeID = iNotice;
		int sceneGUID = SWDApplication.instance.noticeSystem.GetNoticeScene(iCompanyGUID);
		// Throws if the scene id is not in SceneDB, because the result is used without a null
		// check.
		sceneName.text = GameDataDB.SceneDB.GetData(sceneGUID).Name;
		if(acceptButton != null)
		{
			acceptButton.SetNoticeID(iNotice);
		}
	}

	/// <summary>
	/// Switchs the notice content UI.
	/// </summary>
	/// <param name="hasContent">If set to <c>true</c> has content.</param>
	public void SwitchNoticeContentUI(bool hasContent)
	{
		if(hasContent)
		{
			content.SetActive(true);
			noContent.SetActive(false);
		}
		else
		{
			content.SetActive(false);
			noContent.SetActive(true);
		}
	}

	/// <summary>
	/// Disables the notice UI.
	/// </summary>
	public void DisableNoticeUI()
	{
		SetActiveAcceptButton(false);
		content.SetActive(false);
		noContent.SetActive(true);
	}
	
	
	/// <summary>
	/// The date parameter is not displayed; only progress and max are set.
	/// </summary>
	public void SetNoticeEndDateAndRate(string date ,int rate, int max)
	{
		noticeProgressRate.text = rate.ToString();
		noticeProgressMax.text = max.ToString();
	}

	/// <summary>
	/// Renews the notice.
	/// </summary>
	public void RenewNotice()
	{
		S_ResetRule_Tmp resetRuleInfo = GameDataDB.ResetRuleDB.GetData((int)ItemManager.ResetType.Notice);
		if(resetRuleInfo == null)
		{
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1011));
			return;
		}
		
		S_CompanyData currCompany = SWDApplication.instance.noticeSystem.GetCompanyData();
		if(currCompany == null)
		{
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1011));
			return ;
		}	
		
		// The price depends on how many times the company list has been reset. It is stored so the
		// confirm step can charge the same amount.
		SWDApplication.instance.tempDataSystem.refreshNoticeListCostDiamond =resetRuleInfo.GetResetPrice(currCompany.iResetCount);
		// If the diamond check fails, this returns without showing any window of its own.
		if(!SWDApplication.instance.shoppingMallSystem.CheckCostItem((int)ItemManager.ConsumptionType.Diamond,SWDApplication.instance.tempDataSystem.refreshNoticeListCostDiamond))
			
		{
			return;
		}
		
		SWDApplication.instance.ShowCheckWindow(CheckWindowType.RefreshNoticeList, 0);
	}
	/// <summary>
	/// Gotos the wardrobe.
	/// </summary>
	public void GotoWardrobe()
	{
		// The contacted notice is stored before any scene change, so the Star_Main scene can pick
		// it up after loading.
		SWDApplication.instance.noticeSystem.ConatctingNotice = noticeID;
		if(Application.loadedLevelName.Equals("Star_Main"))
		{
			SWDApplication.instance.OpenLoading();
			StartCoroutine(OpenWardrobe());
		}
		else
		{
			SWDApplication.instance.LoadLevelWithDelay("Star_Main");
		}
        
	}
	
	private IEnumerator OpenWardrobe()
	{
		// Waits 1 s behind the loading screen before switching to the wardrobe flags and closing
		// the company UI.
		yield return new WaitForSeconds(1);
		
		SWDApplication.instance.starAgencySystem.NoticeContacting = true;
		SWDApplication.instance.starAgencySystem.OpenWardrobe = true;
		SWDApplication.instance.starAgencySystem.RemoveCompanyUI();
		SWDApplication.instance.CloseLoading();
	}
}
