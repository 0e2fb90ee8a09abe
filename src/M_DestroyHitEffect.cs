/*
 * On start, shifts the object by m_StartPosition along its own axes, then destroys it after
 * m_LifeTime seconds. When m_LifeTime is zero or negative, it polls every m_DelayTime until its
 * Animation stops.
 */
using UnityEngine;
using System.Collections;

public class M_DestroyHitEffect : MonoBehaviour
{
	public Vector3 m_StartPosition;
	public float m_LifeTime = 0.5f;
	private float m_DelayTime = 0.1f;
	
	IEnumerator Start()
	{
		transform.position += transform.TransformDirection(m_StartPosition);
	
		yield return StartCoroutine(DestroyObj());	
	}
	
	IEnumerator DestroyObj()
	{
		if(m_LifeTime > 0)
		{
			yield return new WaitForSeconds(m_LifeTime);
			Destroy(gameObject);
		}else
		{
			// Without an Animation, nothing ends the effect, so the object is left alive.
			if(!gameObject.animation)
			{
				StopAllCoroutines();
				yield break;
			}
			
			while(gameObject.animation.isPlaying)
			{
				yield return new WaitForSeconds(m_DelayTime);
			}
			Destroy(gameObject);
		}
	}
}
