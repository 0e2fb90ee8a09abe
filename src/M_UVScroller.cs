/*
 * Scrolls up to four texture slots of this object's material by setting, each frame, an offset
 * that grows with elapsed time and wraps within one unit. Start caches the renderer's material
 * once, and Update calls SetTextureOffset for each slot whose flag is set, passing that slot's own
 * horizontal and vertical speeds.
 */
using UnityEngine;


public class M_UVScroller : MonoBehaviour {

	private const string 	m_MainTextureName 	= "_MainTex" ; 
	private const string 	m_MaskTextureName 	= "_Mask" ; 
	private const string 	m_BumpTextureName 	= "_BumpMap" ; 
	private const string 	m_DecalTextureName 	= "_DecalTex" ; 

	//-- Main Texture
	public bool m_ScrollMainTexture ; 
	public float m_MainTextureVerticalSpeed ; 
	public float m_MainTextureHorizontalSpeed ; 

	//-- Mask Texture
	public bool m_ScrollMaskTexture ; 
	public float m_MaskTextureVerticalSpeed ; 
	public float m_MaskTextureHorizontalSpeed ; 

	//-- Bump Texture
	public bool m_ScrollBumpTexture ; 
	public float m_BumpTextureVerticalSpeed ; 
	public float m_BumpTextureHorizontalSpeed ; 
	
	//-- Decal Texture
	public bool m_ScrollDecalTexture ; 
	public float m_DecalTextureVerticalSpeed ; 
	public float m_DecalTextureHorizontalSpeed ; 

	//-- Material
	private Material m_Material ; 

	void Start () {
		if ( renderer != null ) {
			m_Material = renderer.material ; 
		} 
	}

	void Update () {
		if ( m_ScrollMainTexture ) {
			SetTextureOffset ( m_MainTextureName , m_MainTextureHorizontalSpeed , m_MainTextureVerticalSpeed ) ; 
		} 
		
		if ( m_ScrollMaskTexture ) {
			SetTextureOffset ( m_MaskTextureName , m_MaskTextureHorizontalSpeed , m_MaskTextureVerticalSpeed ) ; 
		} 
		
		if ( m_ScrollBumpTexture ) {
			SetTextureOffset ( m_BumpTextureName , m_BumpTextureHorizontalSpeed , m_BumpTextureVerticalSpeed ) ; 
		} 
		
		if ( m_ScrollDecalTexture ) {
			SetTextureOffset ( m_DecalTextureName , m_DecalTextureHorizontalSpeed , m_DecalTextureVerticalSpeed ) ; 
		} 

	}

	void SetTextureOffset ( string textureName , float horizontalSpeed , float verticalSpeed  ) {
		// If Start found no renderer, this logs once per enabled slot on every frame.
		if ( m_Material == null ) {
			Debug.Log ( "m_Material = null" ) ; 
			return ; 
		}

		// Speeds are in texture widths per second: at Time.time 12.5 with speed 0.3, 3.75 % 1
		// gives 0.75. A negative speed gives a value between -1 and 0, because % keeps the sign.
		float v  = Time.time * verticalSpeed % 1.0f ; 
		float h  = Time.time * horizontalSpeed % 1.0f ; 

		m_Material.SetTextureOffset ( textureName , new Vector2 ( h , v ) ) ; 
	}
}
