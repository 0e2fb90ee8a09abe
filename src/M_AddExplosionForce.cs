/*
 * On start, pushes every rigidbody whose collider overlaps a sphere of m_Radius around this
 * object, once, with an explosion force centred here.
 */
using UnityEngine;

public class M_AddExplosionForce : MonoBehaviour {
	public float m_Radius = 5.0f;
	public float m_Power = 10.0f;
	public float m_UpwardsModifier = 10.0f;
	
	// Use this for initialization
	void Start () 
	{
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, m_Radius);
		foreach (Collider hit in colliders)
		{
			if (!hit) 
				continue;
			
			// Colliders without an attached rigidbody have nothing to push and are skipped.
			if (!hit.rigidbody)
				continue;
			
			hit.rigidbody.AddExplosionForce(m_Power, explosionPos, m_Radius, m_UpwardsModifier);
		}
	}
}
