/*
 * Turns this object every late frame to face the main camera, then tilts it 90 degrees about its
 * local x axis. It runs only while a renderer on it is visible.
 */
using UnityEngine;

public class M_LookAtCameraForPlane : MonoBehaviour {
    private GameObject cameraToLookAt;
	private Transform m_Transform;
	private Transform m_CameraTransform;
	
	// Use this for initialization
	void Start () {
        if (Camera.main !=null) {
            cameraToLookAt = Camera.main.gameObject;
            m_CameraTransform = cameraToLookAt.transform;
        }
		m_Transform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // If no main camera existed at Start, it keeps searching each frame and skips rotating
        // until one is found.
        if (cameraToLookAt == null) {
            if (Camera.main != null) {
                cameraToLookAt = Camera.main.gameObject;
                m_CameraTransform = cameraToLookAt.transform;
            }
            return;
        }
		
		m_Transform.LookAt(m_CameraTransform);
		m_Transform.Rotate(90,0,0);
	}
    
    void OnBecameVisible() {
        enabled = true;
    }
    
    void OnBecameInvisible() {
        enabled = false;
    }
}
