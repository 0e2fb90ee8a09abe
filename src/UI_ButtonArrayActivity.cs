/*
 * Moves the drawing box button into the activity button's slot while the activity button is
 * inactive in the hierarchy, and back to its own starting spot otherwise. Both spots are recorded
 * in Awake.
 */
using UnityEngine;

public class UI_ButtonArrayActivity : MonoBehaviour {

	[SerializeField]
	GameObject m_ActivityButtonGO = null;
	Vector3 m_ActivityPosition;

	[SerializeField]
	GameObject m_DrawingboxButtonGO = null;
	Vector3 m_DrawingboxPosition;

	void Awake()
	{
		// The activity slot is the parent's local position, not the button's own.
		m_ActivityPosition = m_ActivityButtonGO.transform.parent.localPosition;
		m_DrawingboxPosition = m_DrawingboxButtonGO.transform.localPosition;
	}

	void Update()
	{
		if(m_ActivityButtonGO == null)
		{
			return;
		}

		if (m_DrawingboxButtonGO == null)
		{
			return;
		}

		if (!m_ActivityButtonGO.activeInHierarchy)
		{
			m_DrawingboxButtonGO.transform.localPosition = m_ActivityPosition;
		}
		else
		{
			m_DrawingboxButtonGO.transform.localPosition = m_DrawingboxPosition;
		}
	}
}
