/*
 * Once at Start, stretches the texture to the reference panel's width, height or both, as
 * adjustType says, truncating the panel size with an int cast.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class AutoMatchTextureRect : MonoBehaviour {
	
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
		UITexture tex = GetComponent<UITexture>();
		switch(adjustType)
		{
		case AdjustType.Width:
			tex.width = (int)referencePanel.width;
			break;
		case AdjustType.Height:
			tex.height = (int)referencePanel.height;
			break;
		case AdjustType.Both:
			tex.width = (int)referencePanel.width;
			tex.height = (int)referencePanel.height;
			break;
		default:
			break;
		}
	}
}
