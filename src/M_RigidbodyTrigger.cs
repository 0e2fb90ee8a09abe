/*
 * Keeps its own rigidbody kinematic and gravity-free, so it stays still as a trigger zone. When a
 * collider tagged Player enters, it copies the configured gravity and kinematic flags to each
 * listed rigidbody and the trigger flag to each listed collider, skipping null entries.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class M_RigidbodyTrigger : MonoBehaviour {
    public bool m_UseGravity;
    public bool m_IsKinematic;
    public Rigidbody[] m_Rigidbodys;

    public bool m_IsTrigger;
    public Collider[] m_Colliders;
    // Use this for initialization
    void Start () {
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }
    void OnTriggerEnter(Collider other) {
        if (other.tag != "Player") {
            return;
        }
        // This return also skips the collider loop, so a null m_Rigidbodys leaves every collider
        // unchanged.
        if (m_Rigidbodys == null ) {
            return;
        }

        foreach (Rigidbody rigidbody in m_Rigidbodys) {
            if (rigidbody == null) {
                continue;
            }
            rigidbody.useGravity = m_UseGravity;
            rigidbody.isKinematic = m_IsKinematic;
        }
    
        foreach (Collider collider in m_Colliders) {
            if (collider == null) {
                continue;
            }
            collider.isTrigger = m_IsTrigger;
        }
    }
}
