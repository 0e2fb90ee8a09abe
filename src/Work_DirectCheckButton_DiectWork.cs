/*
 * Checks whether the player can afford a fixed number of runs of one wage-earner job. On click it
 * either reports the first missing resource, asks for confirmation when pressure would end above
 * 50, or runs the stored callback. SetData must run first, because it sets times, onClick,
 * m_WageTmp and the shortage fields that GetShortageString and OnClickButton read. The else-if
 * chain records at most one shortage, checked in the order AP, pressure, diamonds, then money for
 * training jobs.
 */
using UnityEngine;

public class Work_DirectCheckButton_DiectWork : Work_DirectCheckButton
{
	private Work_DirectCheck.ShortageType m_ShortageType;
	[SerializeField]
	private int m_Times;
	/// <summary>
	/// Missing amount for AP, diamonds and money. For pressure it holds the number of runs the
	/// pressure headroom allows instead.
	/// </summary>
	private int m_ShortageValue;
	private S_WageEarners_Tmp m_WageTmp;
	
	override public void SetData(int iGUID, Callback<int> callback)
	{
		m_WageTmp = GameDataDB.WageEarnersDB.GetData(iGUID);
		if(m_WageTmp == null)
		{
			return;
		}
		
		times = m_Times;
		onClick = callback;
		
		m_ShortageType = Work_DirectCheck.ShortageType.None;
		int curAPTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_AP()/ m_WageTmp.CostAP, times);
		// Rounded-up runs the pressure headroom allows: pressure 30 and Pressure 20 give 70/20 =
		// 3, plus 1 for the remainder 10, so 4 runs, then capped at times.
		int curPressureTimes = Mathf.Min((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) / m_WageTmp.Pressure + ((100 - SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure)) % m_WageTmp.Pressure > 0 ? 1:0) , times);
		int curdiamondTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_Diamond()/ m_WageTmp.CostDiamond, times);
		
		SetTimes(string.Format(SentenceManager.GetSystemSentence(10035),times));
		SetCostValue("x" + times * m_WageTmp.CostDiamond);
		
		// Example: AP 25, CostAP 10 and times 3 give curAPTimes 2, so the shortage is AP with
		// value 3*10-25 = 5.
		if(curAPTimes < times)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.AP;
			m_ShortageValue = times * m_WageTmp.CostAP - SWDApplication.instance.roleSystem.GetRole_AP();
		}
		else if(curPressureTimes < times)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Pressure;
			m_ShortageValue = curPressureTimes;
		}
		else if(curdiamondTimes < times)
		{
			m_ShortageType = Work_DirectCheck.ShortageType.Diamond;
			m_ShortageValue = times * m_WageTmp.CostDiamond - SWDApplication.instance.roleSystem.GetRole_Diamond();
		}
		else if(m_WageTmp.Type == ENUM_WageEarnersType.ENUM_WageEarnersType_Train)
		{
			int curMoneyTimes = Mathf.Min(SWDApplication.instance.roleSystem.GetRole_Money()/ m_WageTmp.CostMoney, times);
			if(curMoneyTimes < times)
			{
				m_ShortageType = Work_DirectCheck.ShortageType.Money;
				m_ShortageValue = times * m_WageTmp.CostMoney - SWDApplication.instance.roleSystem.GetRole_Money();
			}
		}
	}
	
	/// 获取不足的字符串
	public override string GetShortageString ()
	{
		string outStr = string.Empty;
		switch(m_ShortageType)
		{
		case Work_DirectCheck.ShortageType.AP:
			outStr = string.Format(SentenceManager.GetSystemSentence(10053), m_ShortageValue);
			break;
		case Work_DirectCheck.ShortageType.Pressure:
			outStr = string.Format(SentenceManager.GetSystemSentence(10054), m_ShortageValue);
			break;
		case Work_DirectCheck.ShortageType.Diamond:
			outStr = string.Format(SentenceManager.GetSystemSentence(10055), m_ShortageValue);
			break;
		case Work_DirectCheck.ShortageType.Money:
			outStr = string.Format(SentenceManager.GetSystemSentence(10056), m_ShortageValue);
			break;
		default:
			break;
		}
		return outStr;
	}
	
	public void OnClickButton()
	{
		if(m_ShortageType != Work_DirectCheck.ShortageType.None)
		{
			// 做出相应的钻石等 窗口提示
			SWDApplication.instance.ShowConfirmWindow(GetShortageString());
		}
		else
		{
			// 获取当前 压力值 + 兼职的基础压力值 如果当前 大于50 就要开窗口提示
			int pressure = times * m_WageTmp.Pressure + SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);
			
			// Pressure after all runs: times 2, Pressure 15 and current 25 give 55, which opens
			// the check window. CheckWindowCallback runs OnClick only if the player confirms.
			if(pressure > 50)
			{
				SWDApplication.instance.ShowCheckWindow( SentenceManager.GetSystemSentence(10057), new UI_SetupConfirmWindow.OnDecideHandler(CheckWindowCallback));
			}
			else
			{
				OnClick();
			}
		}
	}
	
	private void CheckWindowCallback(bool iSelect)
	{
		if(iSelect)
		{
			OnClick();
		}
	}
}
