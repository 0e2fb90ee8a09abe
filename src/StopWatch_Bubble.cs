/*
 * Animates a rising bubble. Initial places it, sets its start scale and speed, and starts a
 * looping bounce scale with iTween. The owner then calls BubbleUpdate each frame to move it up
 * until it passes a target height. Close then resets and hides it and hands it back through the
 * callback.
 */
using UnityEngine;

public class StopWatch_Bubble : MonoBehaviour
{
    [SerializeField]
    private float m_ScaleMaxTime = 1.5f;   //放大縮小的最長時間
    [SerializeField]
    private float m_ScaleMinTime = 0.7f;   //放大縮小的最短時間

    private float                       m_Speed;
    private Transform                   m_Transform;
    private Vector3                     m_ChangeScale;

    private Callback<StopWatch_Bubble>  m_Callback;

    private void Awake()
    {
        this.m_Transform = this.transform;
    }

    public void BubbleUpdate(Transform iEnableMaxTarget)
    {
        // Compares the local y of the bubble with the local y of the target.
        if (this.transform.localPosition.y > iEnableMaxTarget.localPosition.y)
        {
            this.Close();
            return;
        }

        // m_Speed is in local units per second.
        this.m_Transform.localPosition += new Vector3(0, this.m_Speed * Time.deltaTime, 0);
    }

    public void Initial(float iSpeed, Vector3 iPos, Vector3 iScale, Callback<StopWatch_Bubble> iCallback)
    {
        if (this.m_Transform == null)
            this.m_Transform = this.transform;

        this.m_Transform.localPosition    = iPos;
        
        this.m_ChangeScale                = iScale;
        // Starts at half the given size, so a scale of (2,2,1) begins at (1,1,1) and bounces up to
        // (2,2,1).
        this.m_Transform.localScale       = new Vector3(iScale.x * 0.5f, iScale.y * 0.5f, 1.0f);
        this.m_Speed                      = iSpeed;

        // Each bubble draws its own duration between m_ScaleMinTime and m_ScaleMaxTime, so their
        // pulses differ.
        float tChangetime = Random.Range(this.m_ScaleMinTime, this.m_ScaleMaxTime);

        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", this.m_ChangeScale, "time", tChangetime, "easeType", "easeOutBounce", "loopType", "loop"));

        // A null callback keeps any callback set earlier.
        if (iCallback != null)
            this.m_Callback = iCallback;
    }

    private void Close()
    {
        this.m_Transform.localScale     = Vector3.one;
        this.m_Transform.localPosition  = Vector3.zero;

        this.gameObject.SetActive(false);

        if (this.m_Callback != null)
        {
            // Cleared after use, so the callback fires once per assignment.
            this.m_Callback(this);
            this.m_Callback = null;
        }
    }
}
