/*
 * Orbits this transform around m_Target, rebuilding its rotation and position every late frame
 * from a yaw, a pitch and a distance. Right-mouse drag changes the angles and the scroll wheel
 * changes the distance. With m_Isphysics set, a linecast from the target pulls the camera in front
 * of any hit and smooths the distance change. When the target's height moves more than
 * m_YPositionLimit between frames, the camera's height is eased instead of snapped.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class M_MouseOrbitImproved : MonoBehaviour {

    public Transform m_Target;
    public float m_YPositionLimit = 0.005f;

    public float m_Distance = 5.0f;
	public float m_XSpeed = 120.0f;
	public float m_YSpeed = 120.0f;
	
	public float m_YMinLimit = -20f;
	public float m_YMaxLimit = 80f;
	
	public float m_DistanceMin = .5f;
	public float m_DistanceMax = 15f;
	
	public float m_Damping = .3f;
	public float m_ZoomDamping = .3f;
	
		
    private float m_TargetHeight;
	private bool m_IsLerp;	
	private float m_XAngle = 0.0f;
	private float m_YAngle = 0.0f;
	
	private Transform m_Transform;
	private float m_DistanceByPhysics = 0.0f;
	private float m_yVelocity = 0.0f;
    public bool m_Isphysics = false;
	
	void Start () {
		Vector3 angles = transform.eulerAngles;
		// Yaw comes from euler y and pitch from euler x, so the orbit begins from the current
		// facing.
		m_XAngle = angles.y;
		m_YAngle = angles.x;
		
		if (rigidbody) {rigidbody.freezeRotation = true;}
		
		m_Transform = transform;
		if(m_Target!=null){
			Quaternion rotation = Quaternion.Euler(m_YAngle, m_XAngle, 0);
			
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -m_Distance);
			Vector3 position = rotation * negDistance + m_Target.position;
			
			m_Transform.position = position;
			m_TargetHeight  = m_Target.position.y;
		}
	}
	
	
	void LateUpdate () {
        if (m_Target == null) {
            return;
        }

        if (Input.GetMouseButton(1)) {
		    // Horizontal speed scales with m_Distance, so wider orbits sweep more degrees per
		    // mouse move.
		    m_XAngle += Input.GetAxis ("Mouse X") * m_XSpeed * m_Distance * 0.02f;
		    m_YAngle -= Input.GetAxis ("Mouse Y") * m_YSpeed * 0.02f;
        }
		
		
		m_YAngle = ClampAngle (m_YAngle, m_YMinLimit, m_YMaxLimit);
		
		Quaternion newRotation = Quaternion.Euler(m_YAngle, m_XAngle, 0);
		
		
		// A positive scroll moves closer, five units per axis unit; e.g. 0.1 at distance 5 gives
		// 4.5, then it is clamped.
		m_Distance = Mathf.Clamp(m_Distance - Input.GetAxis("Mouse ScrollWheel") * 5, m_DistanceMin, m_DistanceMax);
		Vector3 negativeDistance = new Vector3(0.0f, 0.0f, -m_Distance);
		Vector3 newPosition = newRotation * negativeDistance + m_Target.position;
		
		// Mask of every layer except 10, so the linecast ignores colliders on that layer.
		int layerIgnored = ~(1 << 10);
		m_Transform.rotation = newRotation;
        if (m_Isphysics) { 
		    RaycastHit raycastHit;		
		    if(Physics.Linecast(m_Target.position, newPosition, out raycastHit,layerIgnored)){ 	
			
			    float distanceByPhysics = (m_Target.position-raycastHit.point).magnitude;
				// Puts the camera one unit short of the hit point; e.g. a hit 4 units away gives
				// 3.
				distanceByPhysics = Mathf.Clamp(distanceByPhysics-1, m_DistanceMin, m_DistanceMax);
			
				m_DistanceByPhysics = Mathf.SmoothDamp(m_DistanceByPhysics, distanceByPhysics, ref m_yVelocity, m_ZoomDamping);
		
			
		    }else if(m_DistanceByPhysics != m_Distance){
			
				// With nothing in the way, the distance eases back toward the scroll distance.
				m_DistanceByPhysics = Mathf.SmoothDamp(m_DistanceByPhysics, m_Distance, ref m_yVelocity, m_ZoomDamping);
			}
		
		
		
			newPosition = newRotation * new Vector3(0, 0, -m_DistanceByPhysics) + m_Target.position;
        }

		
        // A target height jump starts easing, and easing continues until the camera gets within
        // 0.01 of the goal height.
        if (Mathf.Abs(m_Target.position.y - m_TargetHeight) > (m_YPositionLimit)) {
            m_IsLerp = true;
        }
        if (m_IsLerp) {
            // Only y is eased, by a factor of deltaTime times m_Damping; x and z snap.
            m_Transform.position = new Vector3(newPosition.x, Mathf.Lerp(m_Transform.position.y, newPosition.y, Time.deltaTime * m_Damping), newPosition.z);
            if (Mathf.Abs(m_Transform.position.y - newPosition.y) < 0.01f) {
                m_IsLerp = false;
            }
        }else{
			
			m_Transform.position = newPosition;
		}
        m_TargetHeight = m_Target.position.y;
		
	}
    //限制視角的角度.
  public static float ClampAngle(float angle, float min , float max)
 {
        // Wraps by at most one turn before clamping; e.g. 370 becomes 10, which is inside the
        // default -20 to 80 range.
        if(angle < -360f){
		
        angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min , max);
 }
	
}
