/*
 * After an optional delay, pulses the local scale up by the rate factor and back again over
 * duration seconds. It then tells GotTitleEffectManager that playback has finished.
 */
using UnityEngine;
using System.Collections;

public class GotTitleEffectScale : MonoBehaviour {

	private Transform trans;
	[SerializeField] private float duration;
	[SerializeField] private float startDelay;
	[SerializeField] private float rate;

	// Use this for initialization
	void Start () {
		if (startDelay < 0)
			startDelay = 0;

		trans = transform;
		if (duration <= 0 )
			return;

		SWDApplication.instance.StartCoroutine(ExecuteScale());
	}

	private IEnumerator ExecuteScale()
	{
		yield return new WaitForSeconds(startDelay);
		Vector3 currSacX = trans.localScale;
		// With rate 0.2 the peak is 1.2 times the start scale, reached at the halfway point.
		Vector3 maxScaX = trans.localScale * (1 + rate);
		float t = 0;
		while (t < 1)
		{
			t+= Time.deltaTime*(1f/duration);
			if (t < 0.5f)
				trans.localScale = Vector3.Lerp(currSacX, maxScaX, t*2);
			else
				trans.localScale = Vector3.Lerp(maxScaX, currSacX, (t-0.5f)*2);
			yield return 0;
		}

		GotTitleEffectManager.OnPlayFinished();
	}
}
