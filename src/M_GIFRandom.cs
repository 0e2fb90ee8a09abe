/*
 * Plays a flip-book over a grid sprite sheet by scaling the main texture to one tile and shifting
 * its offset. The tiles run row by row from the top-left. Each step waits a fresh random delay
 * between m_DelaySecondMin and m_DelaySecondMax. The modes are play once and stop, loop, or
 * pingpong. The script disables itself while off-screen.
 */
using UnityEngine;

public class M_GIFRandom : MonoBehaviour 
{
	public bool m_Loop;
	
	public bool m_Pingpong;
	
	public bool m_Stop;
	
	public int m_UVAnimationTileX = 4;
	public int m_UVAnimationTileY = 4;
	
	public float m_DelaySecondMin;
	
	public float m_DelaySecondMax;
	/// <summary>
	/// Starts at 0, so the first step happens on the first Update; after that it is re-rolled after
	/// every step.
	/// </summary>
	private float m_DelaySecond;
	
	private int m_TexureIndex;
	private float m_DeltaTime;
	private int m_Increase = 1;
	private Vector2 m_TextureSize;
	
	
	private Material m_Material;
	 
	 void Start () 
	 {
		if (!renderer)
			return;
		
		m_Material = renderer.material;

		if (!m_Material)
			return;
		
		// For a 4x4 sheet each tile spans 0.25 of the texture on each axis.
		m_TextureSize = new Vector2(1/(float)m_UVAnimationTileX,1/(float)m_UVAnimationTileY);
		m_Material.SetTextureScale("_MainTex", m_TextureSize);
		setTextureUV();
	}
	
	void Update()
	{
        if (m_Stop)
        {
            return;
        }

        if (m_Pingpong && m_Loop)
        {
            Debug.LogError("Pingpong & Loop can't be True at the same time");
            return;
        }

        m_DeltaTime += Time.deltaTime;

        if (m_DeltaTime < m_DelaySecond)
        {
           return;
        }

        if (m_Pingpong)
        {
            PingpongProgress();
        }
        else if (m_TexureIndex == m_UVAnimationTileX * m_UVAnimationTileY - 1 && !m_Loop)
        {
            m_Stop = true;
            return;
        }

        LoopProgress();
        RandomProgress();
        // Loop mode wraps here: on a 4x4 sheet, index 16 becomes 0. Pingpong never leaves 0..15.
        m_TexureIndex = m_TexureIndex % (m_UVAnimationTileX * m_UVAnimationTileY);

        setTextureUV();
	}
	
	void PingpongProgress()
	{
		if (m_TexureIndex == m_UVAnimationTileX * m_UVAnimationTileY - 1)
		{
			m_Increase = -1;
		}else if(m_TexureIndex == 0)
		{
			m_Increase = 1;
		}
	}
	
	void LoopProgress()
	{
		m_TexureIndex += m_Increase;	
		m_DeltaTime = 0.0f;
	}
	
	void RandomProgress()
	{
	    m_DelaySecond = UnityEngine.Random.Range(m_DelaySecondMin, m_DelaySecondMax);
	}
	
	void setTextureUV() 
	{
		int u = m_TexureIndex % m_UVAnimationTileX;
		int v = m_TexureIndex / m_UVAnimationTileX;
		// V is flipped so that row 0 is the top row. For example, index 6 on a 4x4 sheet gives
		// u=2, v=1 and an offset of (0.5, 0.5).
		Vector2 offset = new Vector2(u * m_TextureSize.x, 1.0f - m_TextureSize.y - v * m_TextureSize.y);
		
		m_Material.SetTextureOffset("_MainTex", offset);
	}
	
    /// <summary>
    /// While disabled, Update stops, so the timer and frame index freeze until the object is
    /// visible again.
    /// </summary>
    void OnBecameVisible() {
		enabled=true;
	}
	
   void OnBecameInvisible() {
		enabled=false;
	}
}
