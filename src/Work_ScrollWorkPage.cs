/*
 * Turns horizontal swipes into page flips across five work pages, tracked in the static workPgae
 * that all instances share. Buttons in save-page mode only record their pageIndex on click. Other
 * instances time each press and, on a quick, long swipe, step the page with wraparound and trigger
 * the switches on the new page's button.
 */
using UnityEngine;

public class Work_ScrollWorkPage : MonoBehaviour
{
	public static int workPgae = 0;
	
	public GameObject[] pageButtons;
	
	public bool savePageMode = false;
	
	public int pageIndex;
	
	private bool pressBegin;
	
	private float timeCount;
	
	private Vector2 beginPos;
	
	private float detectTime = 1.0f;

	void Start()
	{
	}

	void Update()
	{
		// Adds a fixed step per frame rather than real elapsed time, so 60 frames reach the
		// detectTime of 1.0 whatever the frame rate.
		if (pressBegin == true)
			timeCount += 0.016666668f;
	}

	void OnClick()
	{
		if (savePageMode == true)
			workPgae = pageIndex;
	}

	void OnPress(bool isPress)
	{
		if (savePageMode == true)
			return;

		if (isPress)
		{
			timeCount = 0;
			beginPos = UICamera.currentTouch.pos;
			pressBegin = true;
		}
		else
		{
			pressBegin = false;
			// A swipe counts only if released before detectTime and moved at least 200 pixels
			// horizontally.
			if (timeCount < detectTime)
			{
				float offset = Mathf.Abs(beginPos.x - UICamera.lastTouchPosition.x);
				if (offset < 200)
					return;

				// Swiping left advances, wrapping 4 to 0; swiping right goes back, wrapping 0 to
				// 4.
				if (beginPos.x > UICamera.lastTouchPosition.x)
				{
					SWDApplication.UniWarningDebug(beginPos + " : " + UICamera.lastTouchPosition.x);
					
					workPgae++;
					if (workPgae > 4)
						workPgae = 0;
					FilpWorkPage();
				}
				else if (beginPos.x < UICamera.lastTouchPosition.x)
				{
					SWDApplication.UniWarningDebug(beginPos + " : " + UICamera.lastTouchPosition.x);
					
					workPgae--;
					if (workPgae < 0)
						workPgae = 4;
					FilpWorkPage();
				}
			}
		}
	}

	void FilpWorkPage()
	{
		// Every SwitchGameobjectEnable on the new page's button is activated, as if that button
		// had been clicked.
		SwitchGameobjectEnable[] switchButtons = pageButtons[workPgae].GetComponents<SwitchGameobjectEnable>();
		foreach (SwitchGameobjectEnable switchArray in switchButtons)
			switchArray.ActiveOnClick();
	}
}
