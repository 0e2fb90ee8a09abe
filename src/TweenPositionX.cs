/*
 * Tweens only the x coordinate by distance. OnEnable records the current local x as the start and
 * the start plus distance as the end. OnUpdate blends between them with the tweener's factor and
 * writes through value. The value setter either sets the transform or, for an anchored UIRect in
 * local space, moves the rect by the difference.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Position X")]
public class TweenPositionX : UITweener
{
	/// <summary>
	/// Added to the start x: from 100 with distance 50, a factor of 0.5 gives 125.
	/// </summary>
	public float distance = 0f;
	private float m_From;
	private float m_To;
	
	[HideInInspector]
	public bool worldSpace = false;
	
	Transform mTrans;
	UIRect mRect;
	
	/// <summary>
	/// Cache the transform.
	/// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Current position.
	/// </summary>
	public float value
	{
		get
		{
			return worldSpace ? cachedTransform.position.x : cachedTransform.localPosition.x;
		}
		set
		{
			if (mRect == null || !mRect.isAnchored || worldSpace)
			{
				if (worldSpace)
				{
					cachedTransform.position = new Vector3(value, cachedTransform.position.y, cachedTransform.position.z);
				}
				else
				{
					cachedTransform.localPosition = new Vector3(value, cachedTransform.localPosition.y, cachedTransform.localPosition.z);
				}
			}
			else
			{
				// Turns the target x into an offset from the current x for NGUIMath.MoveRect.
				value -= cachedTransform.localPosition.x;
				NGUIMath.MoveRect(mRect, value, 0f);
			}
		}
	}

	void Awake () { mRect = GetComponent<UIRect>(); }
	
	void OnEnable()
	{
		// Captured on every enable, so a rerun starts where the last one ended: x 100 with
		// distance 50 tweens to 150, then from 150 to 200.
		this.m_From	 = this.cachedTransform.localPosition.x;
		this.m_To	 = this.m_From + this.distance;
	}

	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { this.value = this.m_From * (1f - factor) + this.m_To * factor; }
}
