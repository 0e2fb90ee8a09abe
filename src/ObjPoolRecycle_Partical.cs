/*
 * On enable, takes the longest start delay plus start lifetime among the child particle systems as
 * a countdown, and returns the object to the pool once that countdown runs out.
 */
using UnityEngine;

public class ObjPoolRecycle_Partical : ObjPoolRecycle {

	private float m_Sec;
	// Use this for initialization
	void OnEnable ()
	{
		ParticleSystem[] psAry = GetComponentsInChildren<ParticleSystem>();
		for(int i = 0; i<psAry.Length; i++)
		{
			if(psAry[i] == null)
			{
				continue;
			}
			if(psAry[i].startDelay + psAry[i].startLifetime>m_Sec)
			{
				m_Sec = psAry[i].startDelay + psAry[i].startLifetime;
			}
		}
	}

	void Update()
	{
		if(m_Sec>0)
		{
			m_Sec-=Time.deltaTime;
			return;
		}
		Recycle();
	}
}
