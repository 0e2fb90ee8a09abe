/*
 * Sets the label's font size once in Awake from the reference panel's width-to-height ratio: 24
 * below 1.4, otherwise 30.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class AdjustUILabelSize : MonoBehaviour {

	public UIPanel	referencePanel;
	
	UILabel	m_label;
	
	void Awake()
	{
		m_label = GetComponent<UILabel>();
		float ratio = referencePanel.width / referencePanel.height;
		if(ratio < 1.4f)
		{
			m_label.fontSize = 24;
		}else
		{
			m_label.fontSize = 30;
		}
	}

}
