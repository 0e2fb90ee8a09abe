/*
 * Copies m_FillAmount into the sprite's fill every frame, in edit mode too, so animating the field
 * drives the fill.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class StopWatchAnimateFill : MonoBehaviour
{
	void Awake ()
	{
		m_Sprite = this.GetComponent<UISprite>();
	}

	private UISprite m_Sprite;
	[Range(0f, 1f)]
	public float m_FillAmount = 1f;

	void Update ()
	{
		m_Sprite.fillAmount = m_FillAmount;
	}
}
