/*
 * On enable, if activeOnEnable is set, moves the object to endPosition after clamping x to within
 * half the reference panel's width of zero. With width 800, an x of 500 becomes 400 and -500
 * becomes -400, and the clamped value is stored back.
 */
using UnityEngine;

public class UI_AdjustPosition : MonoBehaviour {

	public Vector2 endPosition;
	public bool activeOnEnable = false;
	public UIPanel referencePanel;

	void OnEnable()
	{
		
		if (activeOnEnable)
		{
			if(referencePanel != null)
			{
				if (endPosition.x > 0)
				{
					if (endPosition.x > referencePanel.width / 2)
					{
						endPosition = new Vector2(referencePanel.width / 2, endPosition.y);
					}
				}
				else if (endPosition.x < 0)
				{
					if (endPosition.x < -(referencePanel.width / 2))
					{
						endPosition = new Vector2(-(referencePanel.width / 2), endPosition.y);
					}
				}
			}
			gameObject.transform.localPosition = endPosition;
		}
	}
}
