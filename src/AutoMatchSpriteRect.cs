/*
 * Once at Start, stretches the sprite to the reference panel's width, height or both, as
 * adjustType says, with the panel size truncated to whole units by an int cast.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class AutoMatchSpriteRect : MonoBehaviour {

	public AdjustType	adjustType;
	public UIPanel	referencePanel;
	
	public enum AdjustType
	{
		Width,
		Height,
		Both
	}
	
	void Start()
	{
		UISprite sprite = GetComponent<UISprite>();
		switch(adjustType)
		{
		case AdjustType.Width:
			sprite.width = (int)referencePanel.width;
			break;
		case AdjustType.Height:
			sprite.height = (int)referencePanel.height;
			break;
		case AdjustType.Both:
			sprite.width = (int)referencePanel.width;
			sprite.height = (int)referencePanel.height;
			break;
		default:
			break;
		}
	}
}
