/*
 * Moves one car: its world rotation is reset every frame so it stays level, and its heart sprite's
 * alpha fades toward on or off. Flicker overrides the normal fade, and once it ends the car falls
 * back to HeartSwitch's last state.
 */
using UnityEngine;

/// <summary>
/// 樱轮乘车
/// </summary>
public class ActivityWheel_Car : MonoBehaviour
{
    /// <summary>
    /// 愛心狀態
    /// </summary>
    private enum HeartStatus
    {
        /// <summary> 關閉 </summary>
        Close,
        /// <summary> 開啟 </summary>
        Open,
    }

    /// <summary>
    /// 愛心實例
    /// </summary>
    [SerializeField]
    private UISprite m_UISprHeart;
    /// <summary>
    /// 愛心狀態
    /// </summary>
    private HeartStatus m_HeartStatus;
    /// <summary>
    /// 本身物件
    /// </summary>
    private Transform m_MyTrans;
    /// <summary>
    /// 淡入淡出所需時間
    /// </summary>
    private float m_Duration;

    /// <summary>
    /// 閃爍標記
    /// </summary>
    private bool m_IsFlicker;
    /// <summary>
    /// 閃爍顯示中標記
    /// </summary>
    private bool m_IsFlickerOpening;
    /// <summary>
    /// 閃爍次數
    /// </summary>
    private int m_FlickTimes;

    /// <summary>
    /// Caches the transform used by Update each frame.
    /// </summary>
    private void Awake()
    {
        m_MyTrans = transform;//获取坐标系
    }

    private void Update()
    {
        if (m_MyTrans != null)
        {
            // Cancels any rotation the car gets from its parents.
            m_MyTrans.rotation = Quaternion.identity;
        }

        if (m_UISprHeart != null)
        {
            if (m_IsFlicker)
            {
                // Each flash fades the heart below 0, then back above 1, and costs one count. With
                // 0.125 s per half, Flicker(2, 0.25) lasts about 0.5 s.
                if (m_FlickTimes > 0)//持续闪烁
                {
                    if (!m_IsFlickerOpening)
                    {
                        if (m_UISprHeart.alpha > 0.0f)
                        {
                            m_UISprHeart.alpha -= Time.deltaTime / m_Duration;
                        }
                        if (m_UISprHeart.alpha < 0.0f)
                        {
                            m_IsFlickerOpening = true;
                        }
                    }
                    else
                    {
                        if (m_UISprHeart.alpha < 1.0f)
                        {
                            m_UISprHeart.alpha += Time.deltaTime / m_Duration;
                        }
                        if (m_UISprHeart.alpha > 1.0f)
                        {
                            m_FlickTimes--;
                            m_IsFlickerOpening = false;
                        }
                    }
                }
                else
                {
                    m_IsFlicker = false;//停止闪烁
                }
            }
            else
            {
                // Each frame adds or removes deltaTime/m_Duration of alpha, so a full fade takes
                // m_Duration seconds.
                switch (m_HeartStatus)
                {
                    case HeartStatus.Close://降低透明度
                        if (m_UISprHeart.alpha > 0.0f)
                        {
                            m_UISprHeart.alpha -= Time.deltaTime / m_Duration;
                        }
                        break;
                    case HeartStatus.Open://提高透明度
                        if (m_UISprHeart.alpha < 1.0f)
                        {
                            m_UISprHeart.alpha += Time.deltaTime/m_Duration;
                        }
                        break;
                }
            }
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:摩天輪車廂未設置愛心實例!" + name);
        }
    }

    /// <summary>
    /// 愛心開關
    /// </summary>
    /// <param name="sw">true開 false關</param>
    public void HeartSwitch(bool sw, float duration = 0.33f)
    {
        // The duration divides the alpha step, so it must be non-zero.
        m_Duration = duration;
        m_HeartStatus = sw ? HeartStatus.Open : HeartStatus.Close;
    }

    /// <summary>
    /// 闪烁
    /// </summary>
    /// <param name="times">闪烁次数</param>
    public void Flicker(int times,float duation)
    {
        m_IsFlicker = true;
        // Halves the duration because one flash is a fade down plus a fade up.
        m_Duration = duation * 0.5f;
        m_FlickTimes = times;
    }
}
