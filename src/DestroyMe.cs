/*
 * Destroys its GameObject once the m_Life countdown reaches zero.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour
{
	[SerializeField]
	private float m_Life;

	void Update()
	{
		if (m_Life <= 0)
		{
			Destroy(gameObject);
		}

		m_Life -= Time.deltaTime;
	}
}
