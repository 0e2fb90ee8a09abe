// Replaces the BezierPath helper: a smooth curve through given points, as cubic bezier segments whose
// handles follow the line between each point's neighbours.
using System.Collections.Generic;
using UnityEngine;

public class BezierPath
{
    private const int SEGMENT_STEPS = 10;

    // point, handle, handle, point, handle, handle, point ...
    private List<Vector3> mControlPoints = new List<Vector3>();

    // scale sets the handle length as a share of the distance between the neighbouring points.
    public void Interpolate(List<Vector3> segmentPoints, float scale)
    {
        mControlPoints.Clear();
        int count = segmentPoints.Count;
        if (count < 2)
            return;
        for (int i = 0; i < count; i++)
        {
            Vector3 point = segmentPoints[i];
            Vector3 tangent = (segmentPoints[Mathf.Min(i + 1, count - 1)] - segmentPoints[Mathf.Max(i - 1, 0)]) * scale;
            if (i > 0)
                mControlPoints.Add(point - tangent);
            mControlPoints.Add(point);
            if (i < count - 1)
                mControlPoints.Add(point + tangent);
        }
    }

    public List<Vector3> GetControlPoints()
    {
        return mControlPoints;
    }

    // The curve sampled at SEGMENT_STEPS points per segment, from the first point to the last.
    public List<Vector3> GetDrawingPoints2()
    {
        List<Vector3> drawingPoints = new List<Vector3>();
        for (int s = 0; s + 3 < mControlPoints.Count; s += 3)
        {
            for (int k = (s == 0 ? 0 : 1); k <= SEGMENT_STEPS; k++)
            {
                float u = k / (float)SEGMENT_STEPS, v = 1f - u;
                drawingPoints.Add(mControlPoints[s] * (v * v * v) + mControlPoints[s + 1] * (3f * v * v * u)
                    + mControlPoints[s + 2] * (3f * v * u * u) + mControlPoints[s + 3] * (u * u * u));
            }
        }
        return drawingPoints;
    }
}
