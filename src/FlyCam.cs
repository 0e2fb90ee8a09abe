/*
 * Flies this object through WaypointCam.waypoints in order, turning gradually toward the current
 * one while moving along its own forward axis. Passing the last waypoint wraps the index to 0 and
 * sets m_Stop, so flight continues only when m_Loop is true.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
	
	private int currentWaypoint;
	
	public float rotateSpeed = 1f;
	public float moveSpeed = 10f;
	public float magnitudeMax = 0.2f;
	
	private bool m_Stop;
	public bool m_Loop;
	void Update()
	{
		if(!m_Loop && m_Stop){
			return;
		}
		if (WaypointCam.waypoints.Length > 0)
		{
			Transform waypoint = WaypointCam.waypoints[currentWaypoint];
			// This offset is in local space, so this object's scale affects the arrival check
			// below.
			Vector3 relativePos = transform.InverseTransformPoint(waypoint.position);
			Vector3 tempPos = waypoint.position;
			Quaternion tempRot = Quaternion.LookRotation(tempPos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, tempRot, Time.deltaTime * rotateSpeed);
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			transform.position += forward * moveSpeed * Time.deltaTime;
			if (relativePos.magnitude < magnitudeMax)
			{
				currentWaypoint++;
				if (currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
					m_Stop = true;
				}
			}
		}
	}
}
