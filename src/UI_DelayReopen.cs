/*
 * After each enable, waits m_Delay seconds, then turns the UISprite on the same object off and on
 * again. Nothing is scheduled if the object has no UISprite.
 */
using UnityEngine;

/// <summary>
/// 延遲開啟sprite
/// </summary>
public class UI_DelayReopen : MonoBehaviour
{
	private UISprite m_UISprTarget;
	[SerializeField, Range(0,float.MaxValue)] private float m_Delay = 0.1f;
	
	void Awake()
	{
		m_UISprTarget = GetComponent<UISprite>();
	}
	
	void OnEnable()
	{
		if(m_UISprTarget == null)
			return;
		
		Invoke("Reopen", m_Delay);
	}
	
	void Reopen()
	{
		m_UISprTarget.enabled = false;
		m_UISprTarget.enabled = true;
	}
	
}
