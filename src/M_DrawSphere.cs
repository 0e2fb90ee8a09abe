/*
 * Draws a solid and a wire sphere gizmo at every Transform from GetComponentsInChildren, which
 * includes this object itself, in WaypointsColor.
 */
using UnityEngine;

public class M_DrawSphere : MonoBehaviour {
    private Transform[] waypoints;
    public float SphereRadius = 0.1f, WireSphereRadius = 0.6f; 
    public Color WaypointsColor = new Color(1, 0, 0, 1);
    public bool draw = true;

    /* Get children and display spherers in red colour so easier to see*/
    void Awake()
    {
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }

    void OnDrawGizmos()
	{
        if (draw)
        {
            // Fetched again on each pass because gizmos draw in edit mode, where Awake has not run
            // and children may be added or removed.
            waypoints = gameObject.GetComponentsInChildren<Transform>();

            for (int i = 0; i < waypoints.Length; i++)
            {
                Gizmos.color = WaypointsColor;
                Gizmos.DrawSphere(waypoints[i].position, SphereRadius);
                Gizmos.color = WaypointsColor;
                Gizmos.DrawWireSphere(waypoints[i].position, WireSphereRadius);
            }
        }
	}
}
