/*
 * Scrolls the normal map of this object's material by an offset that grows with elapsed time.
 */
using UnityEngine;

public class M_BumpMapUVScroller : MonoBehaviour {

	public float m_VerticalSpeed = 0.1f;
	public float m_HorizontalSpeed = 0.1f;
	private Material m_Material;

	// Use this for initialization
	void Start () 
	{
		if (!renderer)
			return;
		
		// renderer.material returns a per-object instance, so other objects using the same
		// material do not scroll.
		m_Material = renderer.material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_Material == null)
			return;
		
		float offsetY = Time.time * m_VerticalSpeed;
		float offsetX = Time.time * m_HorizontalSpeed;
		
		m_Material.SetTextureOffset("_BumpMap", new Vector2(offsetX, offsetY));
	}
}
