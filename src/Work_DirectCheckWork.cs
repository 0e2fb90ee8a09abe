/*
 * Drives a confirmation panel for a selected wage-earner job. OpenUI stores the template, fills
 * every serialized button through SetData with the template's GUID and the shared callback, then
 * shows a tip and opens the panel. The tip names abilities that have reached the job's Maximum or
 * the role's cap; GetAbilityTipStr builds it by calling SetAbilityString for each ability the job
 * raises. SetAblityTip then shows or hides the tip label and resizes the background to match.
 * Closing and button presses only hide the panel.
 */
using UnityEngine;

public class Work_DirectCheckWork : MonoBehaviour 
{
	public enum ShortageType
	{
		None = 0,
		AP,
		Pressure,
		Diamond,
		Card,
	}
	[SerializeField]
	private Work_DirectCheckButton[] m_AllButtons;
	[SerializeField]
	private UILabel m_AbilityTip;
	[SerializeField]
	private UISprite m_UISprBG;
	private S_WageEarners_Tmp m_SelectWageTmp;
	
	/// <summary>
	/// Background height when the ability tip is shown. m_Height_Null is used when it is hidden.
	/// </summary>
	[SerializeField]
    private int m_Height_Tip = 360;
	[SerializeField]
    private int m_Height_Null = 300;
	
	public void OpenUI(S_WageEarners_Tmp iSelectWageTmp,Callback<int> callback) {
		if(iSelectWageTmp == null)
		{
			// A null template leaves the panel and buttons as they were.
			return;
		}
		m_SelectWageTmp = iSelectWageTmp;
		for (int i = 0; i < m_AllButtons.Length; i++) {
			m_AllButtons[i].SetData(iSelectWageTmp.GUID, callback);	
		}

		SetAblityTip(GetAbilityTipStr());
		gameObject.SetActive(true);
	}
	
	/// 获取能力提示字符串
	string GetAbilityTipStr()
	{
		// 判定条件是
		/// 1 如果这个能力已经到达该兼职的最大值 就给以提示
		/// 2 如果这个能力已经到达当前的能力上限 就给以提示
		
		if(m_SelectWageTmp == null)
		{
			return string.Empty;
		}

		string endString = string.Empty;

		// Only abilities with a positive value on the job are checked, in this fixed order, which
		// is also the order of names in the tip.
		if(m_SelectWageTmp.Acting > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Acting, ref endString);
		}

		if(m_SelectWageTmp.Song > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Song, ref endString);
		}

		if(m_SelectWageTmp.Manners> 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Manners, ref endString);
		}

		if(m_SelectWageTmp.Eloquence > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Eloquence, ref endString);
		}

		if(m_SelectWageTmp.Dynamic > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Dynamic, ref endString);
		}

		if(m_SelectWageTmp.Wit > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Wit, ref endString);
		}

		if(m_SelectWageTmp.Confidence > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Confidence, ref endString);
		}

		if(m_SelectWageTmp.Physical> 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Physical, ref endString);
		}

		if(m_SelectWageTmp.Sexy > 0 )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Sexy, ref endString);
		}

		if(m_SelectWageTmp.Rebellion > 0)
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Rebellion, ref endString);
		}
		
		if( m_SelectWageTmp.Affinity > 0  )
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Affinity, ref endString);
		}
		
		if(m_SelectWageTmp.Fashion > 0)
		{
			SetAbilityString(ENUM_AbilityType.ENUM_AbilityType_Fashion, ref endString);
		}

		// No capped ability leaves an empty string, which makes SetAblityTip hide the label.
		if(string.IsNullOrEmpty(endString))
		{
			return string.Empty;
		}
		return string.Format(SentenceManager.GetSystemSentence(10052), endString);
	}

	/// 判断单项能力的最大值和提升条件
	void SetAbilityString(ENUM_AbilityType iType, ref string iString)
	{
		// A job Maximum applies only when positive. If the ability is below it, the role's own cap
		// is checked instead, so with Maximum 80, ability 70 and role cap 70 the name is still
		// added.
		int ability = SWDApplication.instance.roleSystem.GetAbility(iType);
		/// 如果该任务有最大值
		if(m_SelectWageTmp.Maximum > 0 && ability >= m_SelectWageTmp.Maximum)
		{
			iString += GetString(iType, iString);
		}
		else      // 如果没有 就去判定当前的能力是否已经到达能力上限
		{
			int MaxAbility = SWDApplication.instance.roleSystem.GetMaxAbility(iType);
			if(MaxAbility > 0 && SWDApplication.instance.roleSystem.GetAbility(iType) >= MaxAbility) 
			{
				iString += GetString(iType, iString);
			}
		}
	}

	/// 获取 最终提示能力的名字
	string GetString(ENUM_AbilityType iType, string iString)
	{
		string str = string.Empty;
		if(!string.IsNullOrEmpty(iString))
		{
			// Adds the separator only after an earlier name, so names join as A、B、C with no
			// leading mark.
			str += "、" + S_Ability.GetAbilityWord(iType);
		}
		else
		{
			 str +=  S_Ability.GetAbilityWord(iType);
		}
		return str;
	}
	
	// 关闭
	public void OnClickReturn()
	{
		gameObject.SetActive(false);
	}
	
	// 按键
	public void OnClickButton()
	{
		gameObject.SetActive(false);
	}
	
	private void SetAblityTip(string str)
	{
		if(string.IsNullOrEmpty(str))
		{
			// Either component may be unassigned, and each is null-checked on its own.
			if(m_AbilityTip != null)
			{
				m_AbilityTip.gameObject.SetActive(false);
			}
			
			if(m_UISprBG != null)
			{
				m_UISprBG.height = m_Height_Null;
			}
		}
		else
		{
			if(m_AbilityTip != null)
			{
				m_AbilityTip.gameObject.SetActive(true);
				m_AbilityTip.text = str;
			}
			
			if(m_UISprBG != null)
			{
				m_UISprBG.height = m_Height_Tip;
			}
		}
	}
}
