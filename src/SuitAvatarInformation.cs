/*
 * Serializable holder for an avatar's position, scale and alpha, set in the inspector and read
 * through properties.
 */
using UnityEngine;

[System.Serializable]
public class SuitAvatarInformation
{

	public Vector3 position
	{
		get{ return m_Position ; }
	}

	public Vector3 scale
	{
		get{ return m_Scale ; }
	}

	public float alpha
	{
		get{ return m_Alpha ; }
	}

	[SerializeField]
	private Vector3 m_Position ;
	
	[SerializeField]
	private Vector3 m_Scale ;
	
	[SerializeField]
	private float m_Alpha ;
}
