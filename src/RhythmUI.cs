/*
 * Swings a transform's local position back and forth along one axis around its starting point by
 * sampling an animation curve every frame. Awake falls back to this object's transform, and Start
 * records the base position that Update offsets.
 */
using UnityEngine;

public class RhythmUI : MonoBehaviour {

	public enum EDirect
	{
		Horizontal,
		Vertical,
	}

	#region rhythm

	[SerializeField]
	private EDirect direct;
	[SerializeField]
	private bool mirror;
	[SerializeField]
	private Transform targetTrans;
	
	private Vector3 initPosition;

	[SerializeField]
	private AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1), new Keyframe(0.75f, -1), new Keyframe(1, 0));

	[SerializeField][Range(0.5f, 4)]
	private float speed = 1f;

	[Range(0.5f, 4)][SerializeField]
	private float range = 1f;

	void Awake()
	{
		if(targetTrans == null)
		{
			targetTrans = transform;
		}
	}

	void Start()
	{
		initPosition = targetTrans.localPosition;
	}

	void Update() 
	{
		// Wraps time into [0,1) so the curve repeats; with speed 2 it runs two cycles per second.
		float t = (Time.time * speed) % 1;
		float value = 0;
		switch(direct)
		{
		case EDirect.Horizontal:
			if(mirror == false)
			{
				// A curve value of 1 with range 1 moves 20 units from the start.
				value = initPosition.x + curve.Evaluate(t) * 20 * range;
			}
			else
			{
				value = initPosition.x - curve.Evaluate(t) * 20 * range;
			}
			targetTrans.localPosition = new Vector3(value, initPosition.y, initPosition.z);
			break;
		case EDirect.Vertical:
			// The mirror flag is not applied on this axis.
			value = initPosition.y + curve.Evaluate(t) * 20 * range;
			targetTrans.localPosition = new Vector3(initPosition.x, value, initPosition.z);
			break;
		}
	}

	#endregion

}
