// Replaces the Camera Path plug-in's bezier control point: its Transform is the point on the path,
// controlPoint the world-space handle that bends the curve through it.
using UnityEngine;

public class CameraPathBezierControlPoint : MonoBehaviour
{
    public Vector3 controlPoint;
}
