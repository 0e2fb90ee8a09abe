/*
 * Alternates two groups of objects as a low-AP hint. While the role's AP exceeds m_TipThreshold,
 * only the AP group shows. Otherwise Update cycles AP and Surplus in turn, holding each for
 * m_ChangeTime seconds.
 */
using UnityEngine;

public class UI_APTip : MonoBehaviour {
	
	enum EShowStatus
	{
		AP,
		Surplus,

		/// <summary>
		/// Marks the cycle length; the status index wraps to 0 when it reaches this.
		/// </summary>
		Max,
	}

	EShowStatus m_status = EShowStatus.AP;
	float m_RunTime = 0;

	[SerializeField]
	GameObject[] m_ForAPShow = null;
	[SerializeField]
	GameObject[] m_ForSurplusShow = null;

	[Range (1, 1000)]
	[SerializeField]
	int m_TipThreshold = 5;

	[Range (0.1f, 60)]
	[SerializeField]
	float m_ChangeTime = 1;

	void Update()
	{
		if (SWDApplication.instance.roleSystem.GetRole_AP() > m_TipThreshold)
		{
			if (m_status != EShowStatus.AP)
			{
				ChangeStatus (EShowStatus.AP);
			}
			return;
		}
			
		if (m_RunTime > 0)
		{
			m_RunTime -= Time.deltaTime;
		}
		else
		{
			// When the timer runs out, the status advances from AP to Surplus, or from Surplus
			// back to AP, and the timer restarts.
			int __status = (int)m_status;
			++__status;
			if (__status >= (int)EShowStatus.Max)
			{
				__status = 0;
			}

			m_status = (EShowStatus)__status;
			ChangeStatus (m_status);
			m_RunTime = m_ChangeTime;
		}
	}

	void ChangeStatus(EShowStatus status)
	{
		GameObjectsSwitch (m_ForAPShow, status == EShowStatus.AP);
		GameObjectsSwitch (m_ForSurplusShow, status == EShowStatus.Surplus);
	}

	void GameObjectsSwitch(GameObject[] gos, bool sw)
	{
		if (gos == null)
		{
			return;
		}
		for (int i = 0; i < gos.Length; ++i)
		{
			if (gos[i] != null)
			{
				gos[i].SetActive (sw);
			}
		}
	}
}
