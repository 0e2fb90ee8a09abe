/*
 * Sizes a direct-all button to as many of a notice's remaining runs as the player's AP, pressure
 * headroom and diamonds allow, and shows the diamond total. It hides itself unless more than one
 * run fits. It also records which resource limits the count, for GetShortageString.
 */
using UnityEngine;

/// 全部托管按钮
public class Work_DirectCheckButton_DirectAll : Work_DirectCheckButton
{
	private Work_DirectCheck.ShortageType m_ShortageType;
	private int m_ShortageValue;
	public Work_DirectCheckButton_DirectAll()
	{
		buttonType = ButtonType.DirectAll;
	}
	override public void SetData(int noticeGUID, Callback<int> callback)
	{
		onClick = callback;
		
		S_NoticeData nd = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeGUID];
		S_Notice_Tmp nt = GameDataDB.NoticeDB.GetData(noticeGUID);
		
		m_ShortageType = Work_DirectCheck.ShortageType.None;
		
		// Runs still left: the template's TotalCount minus the count stored in the player's notice
		// data.
		int nowCount = nt.TotalCount - nd.iTotalCount;
		int curAPTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_AP()/ nt.CostAP, nowCount);
		// Rounded-up runs the pressure headroom (100 minus current pressure) allows, capped at
		// nowCount.
		int curPressureTimes = Mathf.Min((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) / nt.Pressure + 
		                                 ((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) % nt.Pressure > 0 ? 1:0), nowCount);
		int curdiamondTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_Diamond()/ nt.CostDiamond, nowCount);
		
		times = Mathf.Min(new int[]{curAPTimes, curPressureTimes, curdiamondTimes});
		SetTimes(string.Format(SentenceManager.GetSystemSentence(10035),times));
		SetCostValue("x" + times * nt.CostDiamond);
		
		// Each later check overrides only if it is strictly below the earlier caps, so the
		// tightest resource wins and ties keep the earlier one. Example: nowCount 5 with caps AP
		// 3, pressure 3 and diamond 2 gives Diamond, since pressure 3 is not below AP 3.
		if(curAPTimes < nowCount)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.AP;
			m_ShortageValue = nowCount * nt.CostAP - SWDApplication.instance.roleSystem.GetRole_AP();
		}
		
		if(curPressureTimes < nowCount && curPressureTimes < curAPTimes)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Pressure;
			m_ShortageValue = curPressureTimes;
		}
		
		if(curdiamondTimes < nowCount && curdiamondTimes < curAPTimes && curdiamondTimes < curPressureTimes)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Diamond;
			m_ShortageValue = nowCount * nt.CostDiamond - SWDApplication.instance.roleSystem.GetRole_Diamond();
		}
		
		// Hidden when times is 0 or 1.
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
		case Work_DirectCheck.ShortageType.Diamond:
			outStr = string.Format(SentenceManager.GetSystemSentence(10040), m_ShortageValue);
			break;
		default:
			break;
		}
		return outStr;
	}
}
