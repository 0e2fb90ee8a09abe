/*
 * Each time it is enabled, shows m_Target only if the player's level is at least m_RoleLevel, and
 * hides it otherwise.
 */
using UnityEngine;

public class UI_LevelSwitchButton : MonoBehaviour
{
	[SerializeField]
	private int m_RoleLevel;

	[SerializeField]
	private GameObject m_Target;

	private void OnEnable()
	{
		if (m_Target != null)
		{
			m_Target.SetActive(SWDApplication.instance.roleSystem.GetRole_Level() >= m_RoleLevel);
		}
	}
}
