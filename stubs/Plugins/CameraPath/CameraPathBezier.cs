// Replaces the Camera Path plug-in's bezier path: the control points it runs through, in order.
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
    public CameraPathBezierControlPoint[] controlPoints = new CameraPathBezierControlPoint[0];
}
