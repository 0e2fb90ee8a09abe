/*
 * Forces this object's local scale back to one every frame, undoing any scaling applied to it.
 */
using UnityEngine;

public class Work_RewardBoxScale : MonoBehaviour
{
    private Transform m_Trans;

	void Awake ()
    {
        m_Trans = this.transform;
	}
	
    void Update()
    {
        m_Trans.localScale = Vector3.one;
    }
}
