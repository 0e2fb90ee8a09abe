/*
 * Scrolls a row of background sprites sideways at speed local units per second and wraps each
 * strip to the other end of the row once it leaves the screen. The speed is set directly with
 * SetSpeed or, when m_SpeedRefer is set, follows that manager's speed scaled by m_ReferRate. Every
 * change is passed on to whichever manager subscribed to this one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollRun_BGManager : MonoBehaviour
{
    public delegate void OnSpeedCgangeHandler(int speedSource);

    [SerializeField]
    private ScrollRun_BGManager m_SpeedRefer;
    [SerializeField]
    private float m_ReferRate;

    [SerializeField]
    private List<UISprite> m_AllSprBGs;
    [SerializeField]
    private int m_BGWidth;

    public OnSpeedCgangeHandler onSpeedChange { get; set; }

    public int speed { get; private set; }

    // Use this for initialization
    private void Awake()
    {
        // Assigns rather than adds, so each manager has at most one follower.
        if (m_SpeedRefer != null)
        {
            m_SpeedRefer.onSpeedChange = OnSpeedChange;
        }
    }
     
    /// <summary>
    /// The scaled speed is truncated to an int. Example: a source of -200 and a rate of 0.5 give
    /// -100.
    /// </summary>
    private void OnSpeedChange(int speedSource)
    {
        speed = (int)(speedSource * m_ReferRate);

        if (onSpeedChange != null)
        {
            onSpeedChange(speed);
        }
    }

    public void SetSpeed(int speed)
    {
        this.speed = speed;

        if (onSpeedChange != null)
        {
            onSpeedChange(this.speed);
        }
    }

    // Update is called once per frame
    private void Update()
    {

        if (speed == 0)
        {
            return;
        }

        if (m_AllSprBGs == null)
        {
            return;
        }

        for (int i = 0; i < m_AllSprBGs.Count; i++)
        {
            if (m_AllSprBGs[i] == null)
            {
                continue;
            }

            m_AllSprBGs[i].transform.localPosition += new Vector3(speed * Time.deltaTime, 0f, 0f);

            // When moving left, a strip whose right edge passes the left screen edge jumps right
            // by the whole row width, m_BGWidth times the strip count.
            if (speed < 0 && m_AllSprBGs[i].transform.localPosition.x + m_BGWidth * 0.5f < -(Screen.width * 0.5f))
            {
                m_AllSprBGs[i].transform.localPosition += new Vector3(m_BGWidth * m_AllSprBGs.Count, 0f, 0f);

            }
            // Moving right, a strip fully past the right screen edge jumps back by the same width.
            else if (speed > 0 && m_AllSprBGs[i].transform.localPosition.x - m_BGWidth * 0.5f > Screen.width * 0.5f)
            {
                m_AllSprBGs[i].transform.localPosition -= new Vector3(m_BGWidth * m_AllSprBGs.Count, 0f, 0f);
            }
        }
    }



}
