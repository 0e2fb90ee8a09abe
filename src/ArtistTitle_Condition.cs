/*
 * Shows one condition line. SetText fills the label, and SetStatus colors it with the reach or
 * not-reach color and shows the tip object only when the condition is reached. Any missing
 * reference is skipped.
 */
using UnityEngine;

public class ArtistTitle_Condition : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_UILabText;

	[SerializeField]
	private GameObject m_TipGO;
	
	[SerializeField]
	private Color m_ColorNotReach = Color.red;

	[SerializeField]
	private Color m_ColorReach = Color.green;

	public void SetText(string text)
	{
		if (m_UILabText != null) 
		{
			m_UILabText.text = text;
		}
	}

	public void SetStatus(bool isReach)
	{
		if (m_UILabText != null) 
		{
			m_UILabText.color = isReach ? m_ColorReach : m_ColorNotReach;
		}

		TipSwitch (isReach);
	}

	void TipSwitch(bool sw)
	{
		if (m_TipGO != null) 
		{
			m_TipGO.SetActive(sw);
		}
	}
}
