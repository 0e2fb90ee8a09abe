/*
 * Moves an effect object to a target object: it waits for a delay, sets off in a randomly turned
 * direction, bends toward the target, then is destroyed and reports back when it gets close or
 * passes the target. Callers set the target with SetStartAndTarget or SetTarget, may set a delay,
 * and then call Fly, which turns the component on. Positions are compared as localPosition on both
 * objects, so the results only hold when the effect and the target share a parent space.
 */
using UnityEngine;

public class EffectFlyToTarget : MonoBehaviour {
    public enum ORIENT_TYPE { 
        UP,
        RIGHT,
        FORWARD,
        DOWN,
        LEFT,
        BACK,
        MAX
    }

    public GameObject m_Target;
    public float m_DelayTime;
    public float m_FlySpeed = 30.0f;
    public float m_RotateSpeed = 1.0f;
    public bool m_IsOrientDir = true;
    public ORIENT_TYPE e_OrientType = ORIENT_TYPE.UP;
    public bool m_IsAutoDestroy = true;
    public float m_DestroyMinDistance = 5.0f;
    /// <summary>
    /// When true, Fly picks a speed within 5% of m_FlySpeed.
    /// </summary>
    public bool m_IsRandomSpeed = false;

    public delegate void FlyFinish(EffectFlyToTarget iFlyObj);

    /// <summary>
    /// Holds one callback; a new non-null one replaces the old, and it is cleared after it fires so
    /// it runs at most once.
    /// </summary>
    private event FlyFinish m_Callback;

    protected Vector3 m_Dir;
    protected Vector3 m_InitialDir;
    protected float m_CurrentFlySpeed;
    /// <summary>
    /// Blend factor from the start direction to the target direction, rising by m_RotateSpeed per
    /// second and capped at 1.
    /// </summary>
    protected float m_CurrentRoateSpeed = 0.0f;
    protected Vector3 m_LastPosition;

    protected Transform m_MyTransform;
    protected Transform m_TargetTransform;

    void Awake()
    {
        m_MyTransform = this.transform;

        if (m_Target != null)
        { 
            m_TargetTransform = m_Target.transform;
        }

        // Starts disabled so Update does not run until Fly enables it.
        this.enabled = false;
    }

	void Update () 
    {
        if (m_Target == null) 
        {
            return;
        }

        // The delay keeps counting down while a target is set; movement starts only after it
        // reaches zero.
        m_DelayTime -= Time.deltaTime;
        if (m_DelayTime > 0)
        {
            return;
        }

        m_LastPosition = m_MyTransform.localPosition;

        Vector3 targetDir = m_TargetTransform.localPosition - m_MyTransform.localPosition;       
        m_CurrentRoateSpeed += m_RotateSpeed * Time.deltaTime;
        // With the default rotate speed of 1, the path points fully at the target after one
        // second.
        m_CurrentRoateSpeed = Mathf.Min(m_CurrentRoateSpeed, 1);

        m_Dir = Vector3.Lerp(m_InitialDir, targetDir.normalized, m_CurrentRoateSpeed);

        if (m_CurrentRoateSpeed >= 1.0f)
        {
            // Once homing is complete, the distance is added to the speed, so an effect 20 units
            // away at speed 30 moves at 50 units per second.
            m_MyTransform.localPosition += m_Dir * Time.deltaTime * (m_CurrentFlySpeed + targetDir.magnitude);
        }
        else 
        {
            m_MyTransform.localPosition += m_Dir * Time.deltaTime * m_CurrentFlySpeed;
        }

        Orient();
        AutoDestroy();
    }

    public void SetStartAndTarget(GameObject iStart, GameObject iTarget, FlyFinish iCallback)
    {
        if (iCallback != null)
        {
            m_Callback = iCallback;
        }

        if (iTarget == null)
        {
            return;
        }

        m_Target = iTarget;
        m_TargetTransform = iTarget.transform;

        m_MyTransform = this.transform;
        // Uses world position here, unlike the local positions used while flying.
        m_MyTransform.position = iStart.transform.position;
    }

    public void SetDelayTime(float iDelayTime) 
    {
        m_DelayTime = iDelayTime;
    }

    public void SetTarget(GameObject iTarget, FlyFinish iCallback)
    {
        if (iCallback != null)
        {
            m_Callback = iCallback;
        }

        if (iTarget == null)
        {
            return;
        }

        m_Target = iTarget;
        m_TargetTransform = iTarget.transform;

        m_MyTransform = this.transform;
    }
    
    public void Fly() 
    {
        if (m_Target == null)
        {
            return;
        }

        if (m_IsRandomSpeed)
        {
            float transLimitRatio = 0.05f;
            // For a speed of 30 this gives a range of 28.5 to 31.5.
            float minFlySpeed = m_FlySpeed - m_FlySpeed * transLimitRatio;
            float maxFlySpeed = m_FlySpeed + m_FlySpeed * transLimitRatio;

            m_CurrentFlySpeed = Random.Range(minFlySpeed, maxFlySpeed);
        }
        else
        { 
            m_CurrentFlySpeed = m_FlySpeed;
        }


        m_CurrentRoateSpeed = 0;

        Vector3 targetDir = m_TargetTransform.localPosition - m_MyTransform.localPosition;
        targetDir.Normalize();

        // Turns the target direction by 120 to 240 degrees about the Z axis, so the flight starts
        // roughly away from the target and curves back.
        m_InitialDir = Quaternion.Euler(0, 0, Random.Range(120.0f, 240.0f)) * targetDir;

        this.gameObject.SetActive(true);
        this.enabled = true;
    }

    protected void Orient()
    {
        if (!m_IsOrientDir) 
        {
            return;
        }

        switch (e_OrientType)
        {
            case ORIENT_TYPE.UP:
                this.transform.up = m_Dir;
                break;

            case ORIENT_TYPE.RIGHT:
                this.transform.right = m_Dir;
                break;

            case ORIENT_TYPE.FORWARD:
                this.transform.forward = m_Dir;
                break;

            case ORIENT_TYPE.DOWN:
                // DOWN, LEFT and BACK point the matching positive axis against the flight
                // direction.
                this.transform.up = -m_Dir;
                break;

            case ORIENT_TYPE.LEFT:
                this.transform.right = -m_Dir;
                break;

            case ORIENT_TYPE.BACK:
                this.transform.forward = -m_Dir;
                break;
        }
    }

    protected void AutoDestroy()
    {
        if (!m_IsAutoDestroy)
        {
            return;
        }

        Vector3 distance = m_MyTransform.localPosition - m_TargetTransform.localPosition;
        if (distance.magnitude <= m_DestroyMinDistance)
        {
            if (m_Callback != null)
            {
                m_Callback(this);
                m_Callback = null;
            }

            Object.Destroy(this.gameObject);
            return;
        }

        Vector3 lastDirection = m_LastPosition - m_TargetTransform.localPosition;

        // A dot product of zero or less means the offset to the target flipped between frames, so
        // the effect passed it; for example, a last offset of (10,0,0) and a current offset of
        // (-2,0,0) give -1.
        float dotAngle = Vector3.Dot(distance.normalized, lastDirection.normalized);
        float validAngle = 0.0f;

        if (dotAngle <= validAngle)
        { 
            if (m_Callback != null)
            {
                m_Callback(this);
                m_Callback = null;
            }

            Object.Destroy(this.gameObject);
        }
    }
}
