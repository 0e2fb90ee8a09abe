/*
 * Writes the same remaining-time fraction to every slider in the array, skipping empty entries. A
 * null array skips the bar update entirely.
 */
using UnityEngine;

/// <summary>
/// 目前MidAutumn_2(新碼表)，替換已知都是兩個滑動條
/// </summary>
public class Stopwatch_TwoSlider : IStopwatch {
    [SerializeField]
    UISlider[] m_UISldTimeBar;

    protected override void SetTimeBarValue(float value) {
        if (m_UISldTimeBar == null) {
            return;
        }
        for (int i = 0; i < m_UISldTimeBar.Length; i++) {
            if (m_UISldTimeBar[i] == null) {
                continue;
            }
            m_UISldTimeBar[i].value = value;
        }
    }
}
