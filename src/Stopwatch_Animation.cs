/*
 * Drives the stopwatch with a legacy Animation clip whose playback speed is scaled so the clip
 * lasts the stopwatch's full time. Pause and Resum switch that speed off and back on, and
 * ExtensionOfTime slows the clip to cover added seconds.
 */
using UnityEngine;

public class Stopwatch_Animation : IStopwatch {
    [SerializeField]
    Animation m_Animation;
    [SerializeField]
    string m_AnimationName;
    float m_AnimationSpeed;

    /// <summary>
    /// In both branches the speed works out to clip length divided by the maximum seconds. For
    /// example, a 10 s clip gets 0.5 for 20 s and 2 for 5 s. The clip is then rewound and stopped,
    /// so nothing plays before Play is called.
    /// </summary>
    protected override void InitAnimationValue(float value) {
        if (m_Animation[m_AnimationName] != null) {
            float animationTime = m_Animation[m_AnimationName].length;
            float speed = 0f;
            if (value <= animationTime)
            {
                speed = animationTime / value;
                speed = 1f + (speed - 1f);
            }
            else
            {
                speed = animationTime / value;
                speed = Mathf.Clamp01(speed);
            }
            m_Animation[m_AnimationName].time = 0f;
            m_Animation[m_AnimationName].speed = speed;

            // Kept so Resum can restore it after Pause sets the speed to 0.
            m_AnimationSpeed = speed;
            this.Stop();
        }
    }

    public override void Play() {
        base.Play();
        m_Animation.Play();
    }

    public override void Stop() {
        base.Stop();
        m_Animation.Stop();
    }

    public override void Pause()
    {
        base.Pause();
        if (m_Animation[m_AnimationName] != null)
        {
            m_Animation[m_AnimationName].speed = 0f;
        }
    }

    public override void Resum()
    {
        base.Resum();
        if (m_Animation[m_AnimationName] != null)
        {
            m_Animation[m_AnimationName].speed = m_AnimationSpeed;
        }
    }

    public override void ExtensionOfTime(float iTime)
    {
        if (m_Animation[m_AnimationName] != null)
        {
            // Spreads the clip's remaining length over the remaining real time plus iTime. For
            // example, length 10, time 4 and speed 0.5 leave 12 s; adding 3 gives 15 s, so the new
            // speed is 6/15 = 0.4.
            float currTime = m_Animation[m_AnimationName].length - m_Animation[m_AnimationName].time;
            m_AnimationSpeed = currTime / (currTime / m_AnimationSpeed + iTime);
            m_Animation[m_AnimationName].speed = m_AnimationSpeed;
        }
    }
}
