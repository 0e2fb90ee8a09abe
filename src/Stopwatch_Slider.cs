/*
 * Shows the remaining-time fraction on one NGUI slider and starts and stops an optional
 * ScrollRun_Firecracker together with the stopwatch.
 */
using UnityEngine;

public class Stopwatch_Slider : IStopwatch {
    [SerializeField]
    UISlider m_UISldTimeBar;
    [SerializeField]
    ScrollRun_Firecracker m_FirecrackerManager;

    public override void Play() {
        base.Play();
        if (m_FirecrackerManager != null) {
            m_FirecrackerManager.Play();
        }
    }

    public override void Stop() {
        base.Stop();
        if (m_FirecrackerManager != null) {
            m_FirecrackerManager.Stop();
        }
    }
    
    protected override void SetTimeBarValue(float value) {
        if (m_UISldTimeBar == null) {
            return;
        }
        // SetCurrTime has already clamped the value, so 30 of 60 seconds left sets 0.5.
        m_UISldTimeBar.value = value;
    }
}
