/*
 * Each frame, makes the sprite's width the target label's width plus offset.x, truncated to an
 * int; offset.y is not used.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class AutoMatchLabelRect : MonoBehaviour
{
	public UILabel targetLabel;	
	public Vector2 offset;
	
	private UISprite mSprite;
	
	void Start()
	{
		mSprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if(mSprite != null && targetLabel != null && mSprite.width + offset.x != targetLabel.width + offset.x)
		{
			mSprite.width = (int)(targetLabel.width + offset.x);
		}
	}
}
