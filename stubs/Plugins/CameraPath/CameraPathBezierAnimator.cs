// Replaces the Camera Path plug-in's animator: while playing, Update moves animationTarget along the
// bezier path, covering the whole path in pathTime seconds, and stops at its end.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public CameraPathBezier bezier;
    public Transform animationTarget;
    public float pathTime = 10f;

    private float mPercentage;
    private bool mPlaying;

    public bool isPlaying { get { return mPlaying; } }

    // Share of the path covered so far, 0 to 1.
    public float percentage { get { return mPercentage; } }

    // Share of the path covered per second; setting it sets pathTime.
    public float pathSpeed
    {
        get { return 1f / pathTime; }
        set { pathTime = 1f / value; }
    }

    public void Play()
    {
        if (mPercentage >= 1f)
            mPercentage = 0f;
        mPlaying = true;
    }

    public void Pause()
    {
        mPlaying = false;
    }

    public void Stop()
    {
        mPlaying = false;
        mPercentage = 0f;
    }

    private void Update()
    {
        if (!mPlaying)
            return;
        mPercentage = Mathf.Min(mPercentage + Time.deltaTime / pathTime, 1f);
        if (mPercentage >= 1f)
            mPlaying = false;
        if (animationTarget != null && bezier != null && bezier.controlPoints.Length > 0)
            animationTarget.position = Evaluate(mPercentage);
    }

    // Each pair of neighbouring points is one cubic segment of equal share; the handles leave the
    // first point along its controlPoint and reach the second against its own.
    private Vector3 Evaluate(float t)
    {
        CameraPathBezierControlPoint[] points = bezier.controlPoints;
        if (points.Length == 1)
            return points[0].transform.position;
        float f = t * (points.Length - 1);
        int i = Mathf.Min((int)f, points.Length - 2);
        float u = f - i, v = 1f - u;
        Vector3 a = points[i].transform.position, d = points[i + 1].transform.position;
        Vector3 b = a + points[i].controlPoint, c = d - points[i + 1].controlPoint;
        return a * (v * v * v) + b * (3f * v * v * u) + c * (3f * v * u * u) + d * (u * u * u);
    }
}
