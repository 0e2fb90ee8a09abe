/*
 * Shows or hides the main and sub button groups together, at once or after a delay; the last
 * component to run Awake is exposed as instance.
 */
using System.Collections;
using UnityEngine;

public class UI_MainButtonControl : MonoBehaviour
{
	public static UI_MainButtonControl instance { get; private set; }

	[SerializeField]
	private GameObject m_MainButtons;

	[SerializeField]
	private GameObject m_SubButtons;

	private void Awake()
	{
		instance = this;
	}

	public void Switch_1(bool sw)
	{
		if (m_MainButtons != null)
		{
			m_MainButtons.SetActive(sw);
		}
		if (m_SubButtons != null)
		{
			m_SubButtons.SetActive(sw);
		}
	}

	public void Switch_1(bool sw, float delay)
	{
		// The wait runs on the application object, so the switch still happens if this object is
		// inactive.
		SWDApplication.instance.StartCoroutine(Switch_1_Delay(sw, delay));
	}

	private IEnumerator Switch_1_Delay(bool sw, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (m_MainButtons != null)
		{
			m_MainButtons.SetActive(sw);
		}
		if (m_SubButtons != null)
		{
			m_SubButtons.SetActive(sw);
		}
	}
}
