/*
 * Flips m_Target between active and inactive at random intervals. Start clamps each ceiling up to
 * its floor and draws the first delay, and Update subtracts frame time and toggles the target once
 * the timer reaches zero. ResetTimer draws the next delay from the enable range while the target
 * is inactive and from the disable range while it is active.
 */
using UnityEngine;

public class EnableInterval : MonoBehaviour {
    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private float m_EnableFloor;
    [SerializeField]
    private float m_EnableCell;
    [SerializeField]
    private float m_DisableFloor;
    [SerializeField]
    private float m_DisableCell;
    private float m_Timer;

    private void Start()
    {
        if (m_Target == null)
        {
            this.enabled = false;
            return;
        }

        // Raising the ceiling to the floor keeps the range ordered; with floor 2 and ceiling 1 the
        // delay is always 2 seconds.
        if (m_EnableCell < m_EnableFloor)
            m_EnableCell = m_EnableFloor;

        if (m_DisableCell < m_DisableFloor)
            m_DisableCell = m_DisableFloor;

        ResetTimer();
    }

    private void Update()
    {
        // A target lost after Start also switches this component off instead of reaching
        // SetActive.
        if (m_Target == null)
        {
            this.enabled = false;
            return;
        }

        m_Timer -= Time.deltaTime;

        if (m_Timer > 0)
            return;

        m_Target.SetActive(!m_Target.activeSelf);
        ResetTimer();
    }

    private void ResetTimer()
    {
        const bool inverse = true;
        bool status = m_Target.activeSelf;
        if (!status)
        {
            m_Timer = Random.Range(m_EnableFloor, m_EnableCell);
        }
        else if (status == inverse)
        {
            m_Timer = Random.Range(m_DisableFloor, m_DisableCell);
        }
    }
}
