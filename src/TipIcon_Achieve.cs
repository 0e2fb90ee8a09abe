/*
 * Writes the achievement notify count to its label when one is set, and reports a tip when the
 * count is above zero.
 */
using UnityEngine;

public class TipIcon_Achieve : ITipIcon {
	[SerializeField]
	private UILabel m_UILabAchieveCount;
	public override bool IsTip()
	{		
		int count = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount;
		if(m_UILabAchieveCount != null)
		{
			m_UILabAchieveCount.text = count.ToString();
		}
		return count>0;
	}
}
