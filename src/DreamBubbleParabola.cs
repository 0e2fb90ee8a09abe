/*
 * Reshapes a camera path animator's speed so the object slows toward the path midpoint and speeds
 * up again, then calls OnPathEnd on a DreamBubbleBall on the same object near the end.
 * SetCameraPath starts a setup delayed by one frame, and after it Update adjusts pathSpeed every
 * frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 抛物線
/// </summary>
public class DreamBubbleParabola : MonoBehaviour
{
    private CameraPathBezierAnimator m_CamPath;
    private float m_TotalTime;
    private float m_InitSpeed;
    private float m_CurrSpeed;
    private bool m_Runing;
    private float m_TotalDist;
    private float m_CurrDist;

    /// <summary>
    /// 設置攝影機路徑
    /// </summary>
    /// <param name="camPath"></param>
    public void SetCameraPath(CameraPathBezierAnimator camPath)
    {
        m_CamPath = camPath;
        SetInfor();
    }
    private void SetInfor()
    {
        if (m_CamPath == null)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置路徑!");
            return;
        }
        SWDApplication.instance.StartCoroutine(test());
    }
    private IEnumerator test()
    {
        yield return 0;
        //取得參數
        m_TotalTime = m_CamPath.pathTime;
        m_InitSpeed = m_CamPath.pathSpeed;
        // The start speed is the path speed capped at 0.4 and then multiplied by 8, so it is at
        // most 3.2.
        m_InitSpeed = Mathf.Min(m_InitSpeed, 0.4f);
        m_TotalDist = m_TotalTime * m_InitSpeed;
        m_InitSpeed *= 8;
        m_CurrDist = 0;
        m_Runing = true;
    }

    //def update
    private void Update()
    {
        if (!m_Runing)
            return;
        //加速度物理
        m_CurrDist += Time.deltaTime * m_CurrSpeed;
        if (m_CamPath.percentage < 0.5f)
        {
            var percentage = m_CamPath.percentage / 0.5f;
            // The first half eases from the start speed to 0.05, e.g. a start speed of 3.2 at
            // percentage 0.25 gives t = 0.5 and a speed of about 1.63.
            m_CurrSpeed = Mathf.Lerp(m_InitSpeed, 0.05f, percentage);
            m_CamPath.pathSpeed = m_CurrSpeed;
        }
        else if (m_CamPath.percentage < 0.99f)
        {
            var percentage = (m_CamPath.percentage - 0.5f) / 0.5f;
            m_CurrSpeed = Mathf.Lerp(0.1f, m_InitSpeed, percentage);
            m_CamPath.pathSpeed = m_CurrSpeed;
        }
        else
        {
            // The run stops at 99% so that OnPathEnd fires only once.
            m_Runing = false;
            var ball = this.GetComponent<DreamBubbleBall>();
            if (ball != null)
                ball.OnPathEnd();
        }
    }
}
