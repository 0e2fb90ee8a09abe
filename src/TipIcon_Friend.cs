/*
 * Writes the pending apply count, capped at GetRole_ApplyCount(), to its label when one is set,
 * and reports a tip when the count is above zero.
 */
using UnityEngine;

public class TipIcon_Friend : ITipIcon {
	[SerializeField]
	private UILabel m_UILabFriendCount;
	public override bool IsTip()
	{		
		int count = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
		if(count > SWDApplication.instance.roleSystem.GetRole_ApplyCount())
		{
			count=	SWDApplication.instance.roleSystem.GetRole_ApplyCount();
		}
		if(m_UILabFriendCount != null)
		{
			m_UILabFriendCount.text = count.ToString();
		}
		return count>0;
	}
}
