/*
 * Pins a target object to the center, an edge or a corner of an area sized from a parent panel, or
 * from the screen when no panel is found. Awake looks for a panel on the root if none is assigned.
 * Start reads the size and places the target once. Update repeats the lookup and placement on each
 * frame while the panel is still missing.
 */
using UnityEngine;

public class UI_Alignment : MonoBehaviour {

	public enum Anchor
	{
        Center,
		Top,
		Bottom,
        Left,
        Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	}

    public Anchor anchor = Anchor.Center;

	public GameObject target = null;

	public UIPanel parentPanel;

	/// <summary>
	/// Holds the full width and height; each anchor uses half of each as an offset from the center.
	/// </summary>
	Vector2 winSize;
	
	void Awake ()
	{
		if (parentPanel == null)
		{
			parentPanel = transform.root.GetComponent<UIPanel>();
		}
	}

	// Use this for initialization
	void Start () 
	{
		if (parentPanel != null)
		{
			winSize = new Vector2(parentPanel.width, parentPanel.height);
		}
		else
		{
			winSize = new Vector2(Screen.width, Screen.height);
		}

		SetAlignment ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (parentPanel == null)
		{
			parentPanel = transform.root.GetComponent<UIPanel>();
			// Running Start again makes size and position follow whatever the lookup found,
			// falling back to the screen size when it found nothing.
			Start();
		}
	}

    void SetAlignment()
    {
        if (target == null)
        {
            return;
        }

        switch (anchor)
        {
            case Anchor.Center:
                target.transform.localPosition = new Vector3(0, 0, target.transform.localPosition.z);
             break;

            case Anchor.Top:
                target.transform.localPosition = new Vector3(0, winSize.y / 2, target.transform.localPosition.z);
                break;

            case Anchor.Bottom:
                target.transform.localPosition = new Vector3(0, -(winSize.y / 2), target.transform.localPosition.z);
                break;

            // Left and Right keep the target's current y, while Top and Bottom set x to 0. Every
            // anchor keeps z.
            case Anchor.Left:
                target.transform.localPosition = new Vector3(-(winSize.x / 2), target.transform.localPosition.y, target.transform.localPosition.z);
                break;

            case Anchor.Right:
                target.transform.localPosition = new Vector3(winSize.x / 2, target.transform.localPosition.y, target.transform.localPosition.z);
                break;

            case Anchor.TopLeft:
                target.transform.localPosition = new Vector3(-(winSize.x / 2), winSize.y / 2, target.transform.localPosition.z);
                break;

            case Anchor.TopRight:
                // With a 1280 by 720 panel, TopRight places the target at (640, 360).
                target.transform.localPosition = new Vector3(winSize.x / 2, winSize.y / 2, target.transform.localPosition.z);
                break;

            case Anchor.BottomLeft:
                target.transform.localPosition = new Vector3(-(winSize.x / 2), -(winSize.y / 2), target.transform.localPosition.z);
                break;

            case Anchor.BottomRight:
                target.transform.localPosition = new Vector3(winSize.x / 2, -(winSize.y / 2), target.transform.localPosition.z);
                break;
        }
    }

 }
