/*
 * Holds one callback and runs it when OnAnimationFinished is called; a later Listen replaces the
 * earlier callback.
 */
using UnityEngine;

public class AnimationListen : MonoBehaviour {

	private Callback m_Callback;
	public void Listen(Callback callback)
	{
		m_Callback = callback;
	}
	public void OnAnimationFinished()
	{
		if(m_Callback != null)
		{
			m_Callback();
		}
	}
}
