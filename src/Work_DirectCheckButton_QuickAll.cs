/*
 * Sizes a quick-all button like the direct-all one, but the third limit is the count of item 14
 * against the notice's CostCoupon. The label uses sentence 10037 and the cost text shows the
 * coupon total. The button hides unless more than one run fits, and the limiting resource is kept
 * for GetShortageString.
 */
using UnityEngine;

/// 全部快速完成
public class Work_DirectCheckButton_QuickAll : Work_DirectCheckButton
{
	private Work_DirectCheck.ShortageType m_ShortageType;
	private int m_ShortageValue;
	public Work_DirectCheckButton_QuickAll()
	{
		buttonType = ButtonType.QuickAll;
	}
	override public void SetData(int noticeGUID, Callback<int> callback)
	{
		onClick = callback;
		
		S_NoticeData nd = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeGUID];
		S_Notice_Tmp nt = GameDataDB.NoticeDB.GetData(noticeGUID);
		
		m_ShortageType = Work_DirectCheck.ShortageType.None;
		
		// Runs left on the notice. Every cap below is clamped to this.
		int nowCount = nt.TotalCount - nd.iTotalCount;
		int curAPTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_AP()/ nt.CostAP, nowCount);
		int curPressureTimes = Mathf.Min((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) / nt.Pressure + 
		                                 ((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) % nt.Pressure > 0 ? 1:0), nowCount);
		int curCardTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetItemCount(14)/ nt.CostCoupon, nowCount);
		
		times = Mathf.Min(new int[]{curAPTimes, curPressureTimes, curCardTimes});
		SetTimes(string.Format(SentenceManager.GetSystemSentence(10037),times));
		SetCostValue("x" + times * nt.CostCoupon);
		
		if(curAPTimes < nowCount)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.AP;
			m_ShortageValue = nowCount * nt.CostAP - SWDApplication.instance.roleSystem.GetRole_AP();
		}
		
		// Overrides the AP shortage only when pressure is strictly tighter than AP, so equal caps
		// keep AP.
		if(curPressureTimes < nowCount && curPressureTimes < curAPTimes)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Pressure;
			m_ShortageValue = curPressureTimes;
		}
		
		// Card wins only when the item cap is below both other caps. Its value is the item count
		// still missing for all nowCount runs.
		if(curCardTimes < nowCount && curCardTimes < curAPTimes && curCardTimes < curPressureTimes)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Card;
			m_ShortageValue = nowCount * nt.CostCoupon - SWDApplication.instance.roleSystem.GetItemCount(14);
		}
		
		// Hidden when at most one run fits.
		gameObject.SetActive(times > 1);
	}
	
	/// 获取不足的字符串
	public override string GetShortageString ()
	{
		string outStr = string.Empty;
		switch(m_ShortageType)
		{
		case Work_DirectCheck.ShortageType.AP:
			outStr = string.Format(SentenceManager.GetSystemSentence(10038), m_ShortageValue);
			break;
		case Work_DirectCheck.ShortageType.Pressure:
			outStr = string.Format(SentenceManager.GetSystemSentence(10039), m_ShortageValue);
			break;
		case Work_DirectCheck.ShortageType.Card:
			outStr = string.Format(SentenceManager.GetSystemSentence(10041), m_ShortageValue);
			break;
		default:
			break;
		}
		return outStr;
	}
}
