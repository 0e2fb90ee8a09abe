/*
 * Plays a flip-book over a grid sprite sheet, stepping one tile every m_DelaySecond seconds. It
 * can play once and stop on the last tile, loop, or pingpong. The script enables Update only while
 * the renderer is visible.
 */
using UnityEngine;

public class M_GIFfast : MonoBehaviour 
{
	public bool m_Loop;
	
	public bool m_Pingpong;
	
	public bool m_Stop;
	
	public int m_UVAnimationTileX = 4;
	public int m_UVAnimationTileY = 4;
	
	/// <summary>
	/// At 0 the index advances on every Update, so the playback speed depends on frame rate.
	/// </summary>
	public float m_DelaySecond;
	
	private int m_TextureCount;
	private int m_TexureIndex;
	private float m_DeltaTime;
	private int m_Increase = 1;
	private Vector2 m_TextureSize;
	 
	 void Start () 
	 {
		m_TextureSize = new Vector2(1/(float)m_UVAnimationTileX,1/(float)m_UVAnimationTileY);
		
		// The tile count is cached here, so tile counts changed after Start are not picked up.
		m_TextureCount = m_UVAnimationTileX * m_UVAnimationTileY;
	
		renderer.material.SetTextureScale("_MainTex", m_TextureSize);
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
        else if (m_TexureIndex == m_TextureCount - 1 && !m_Loop)
        {
            m_Stop = true;
            return;
        }

        LoopProgress();
        m_TexureIndex = m_TexureIndex % m_TextureCount;

        setTextureUV();
	}
	
	void PingpongProgress()
	{
		// The direction flips only at the ends. On a 2x2 sheet the index runs 0,1,2,3,2,1,0,1 and
		// so on.
		if (m_TexureIndex == m_TextureCount - 1)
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
	
	void setTextureUV() 
	{
		int u = m_TexureIndex % m_UVAnimationTileX;
		int v = m_TexureIndex / m_UVAnimationTileX;
		// For example, index 3 on a 4x4 sheet gives u=3, v=0 and an offset of (0.75, 0.75), the
		// top-right tile.
		Vector2 offset = new Vector2(u * m_TextureSize.x, 1.0f - m_TextureSize.y - v * m_TextureSize.y);
		
		renderer.material.SetTextureOffset("_MainTex", offset);
	}
	
	/// <summary>
	/// Unity calls these hooks when the renderer's visibility changes, so the animation pauses
	/// off-screen.
	/// </summary>
	void OnBecameVisible()
	{
		enabled=true;
	}
	
	void OnBecameInvisible()
	{
		enabled=false;
	}
}
