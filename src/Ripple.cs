/*
 * Fades a sprite's alpha toward a target. Play sets the target to 0.5 and starts a countdown of
 * the show duration plus the given delay, and once the countdown ends Update sets the target back
 * to 0. Alpha rises by 1/m_DurationShow per second and falls by 1/m_DurationHide per second,
 * clamped to 0..1. The width and height properties return 0 when no sprite is found.
 */
using UnityEngine;

public class Ripple : MonoBehaviour {

	[SerializeField]
	private UISprite		m_UISpr;
	[SerializeField]
	private float			m_DurationShow =	0.2f;
	[SerializeField]
	private float			m_DurationHide =	0.6f;
	
	
	private float			m_Target;
	private float			m_Value;
	private float			m_Delay;

	
	void Awake()
	{
		if(m_UISpr == null)
		{
			m_UISpr = GetComponent<UISprite>();
		}
	}

	void Start()
	{
		if(m_UISpr != null)
		{
			m_Value = m_UISpr.alpha;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(m_UISpr == null)
		{
			enabled = false;
			return;
		}
		if(m_Delay > 0)
		{
			m_Delay -=Time.deltaTime;
		}
		if(m_Delay <= 0){
			Switch(false);
		}
		
		if( Mathf.Approximately(m_Value, m_Target) )
		{
			return;
		}
		
		if( m_Value < m_Target )
		{
			m_Value += Time.deltaTime / m_DurationShow;
		}
		else
		{
			m_Value -= Time.deltaTime / m_DurationHide;
		}
		m_Value = Mathf.Clamp01( m_Value );
		m_UISpr.alpha  = m_Value;
	}
	
	public void Play(float delay = 0)
	{
		// With the default show time of 0.2 and a delay of 0.3, the target stays at 0.5 for 0.5
		// seconds.
		m_Delay = m_DurationShow+delay;
		Switch(true);
	}

	private void Switch(bool sw)
	{
		m_Target =sw? 0.5f : 0f;
	}
	public void SetDimensions(int w, int h)
	{
		if(m_UISpr != null)
		{
			m_UISpr.SetDimensions(w,h);
		}
	}

	public int width
	{
		get{
			if(m_UISpr != null){
				return m_UISpr.width;	
			}
			return 0;
		}
	}

	public int height
	{
		get{
			if(m_UISpr != null){
				return m_UISpr.height;	
			}
			return 0;
		}
	}
}
