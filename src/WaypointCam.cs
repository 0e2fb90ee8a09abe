using UnityEngine;

/// <summary>
/// 鏡頭路徑點: 場景中的路徑點交給 FlyCam 依序飛行
/// </summary>
public class WaypointCam : MonoBehaviour
{
    public static Transform[] waypoints = new Transform[0];

    [SerializeField]
    Transform[] m_Waypoints = new Transform[0];

    void Awake()
    {
        waypoints = m_Waypoints;
    }
}
