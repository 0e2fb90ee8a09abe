/*
 * Base class for stopwatch UIs. It turns a remaining-seconds value into a bar fraction, a coloured
 * seconds label and last-seconds effects, and leaves drawing the bar to subclasses. Initialize
 * needs to run first: it records the label's scale, stores the maximum, shows the full time, swaps
 * the atlas, and then lets the subclass prepare its animation. After that, callers pass the
 * remaining seconds to SetCurrTime. Play, Stop, Pause, Resum and ExtensionOfTime are empty hooks
 * for subclasses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 碼表UI基底類
/// 如果原碼表動畫非滑動或動畫bar形狀，則重寫
/// InitAnimationValue(函數），處理原碼表動畫屬性
/// SetTimeBarvalue(函數), 設置bar屬性
/// </summary>
public abstract class IStopwatch : MonoBehaviour {

    /// <summary>
    /// 最後幾秒顯示不同顏色
    /// </summary>
    const int SEC_COLOR = 5;

    /// <summary>
    /// 最後幾秒的效果
    /// </summary>
    [SerializeField]
    GameObject m_TimeFlicker;

    /// <summary>
    /// 當前秒數
    /// </summary>
    int m_CurrShowSec;
    /// <summary>
    /// 最大秒數
    /// </summary>
    float m_MaxSec;
    /// <summary>
    /// 秒數文字
    /// </summary>
    [SerializeField]
    UILabel m_UILabTime;
    /// <summary>
    /// 正常數字顏色
    /// </summary>
    [SerializeField]
    Color m_SecNormalColor = Color.white;
    /// <summary>
    /// 即將結束數字顏色
    /// </summary>
    [SerializeField]
    Color m_SecUrgentColor = Color.red;


    /// <summary>
    /// 初始化長寬大小
    /// </summary>
    Vector3 m_InitSize;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="maxSec">最大秒數</param>
    /// <param name="atlas">圖集</param>
    public void Initialize(float maxSec, UIAtlas atlas) {
        if(m_UILabTime != null)
        {
            // Recorded before SetCurrTime runs, so ResetSize and TipEffect scale relative to the
            // label's original size.
            m_InitSize = m_UILabTime.transform.localScale;
        }
        // The maximum is set before the current time because SetCurrTime divides by it.
        this.SetMaxTime(maxSec);
        this.SetCurrTime(maxSec);
        this.SetAtlas(atlas);
        this.InitAnimationValue(maxSec);
    }

    public virtual void Play() {
    }

    public virtual void Stop() {
    }

    public virtual void Pause() {
    }

    public virtual void Resum()
    {
    }

    public virtual void ExtensionOfTime(float iTime)
    {
    }

    public void SetCurrTime(float sec) {
        this.ResetSize();
        // Fraction of time left, clamped to 0–1; for example, 45 of 60 seconds gives 0.75.
        float percent = sec / m_MaxSec;
        percent = Mathf.Clamp01(percent);
        this.SetTimeBarValue(percent);

        // 結束五秒閃爍效果
        if (sec <= SEC_COLOR && m_TimeFlicker != null)
        {
            // The flicker is only switched on here; nothing in this class switches it off.
            m_TimeFlicker.SetActive(true);
        }

        // Rounds up, so 4.2 seconds shows 5 and anything at or below zero shows 0.
        int currSec = Mathf.CeilToInt(sec);
        currSec = Mathf.Max(currSec, 0);

        // The label and pulse update once per displayed second, not on every call.
        if (m_CurrShowSec == currSec) return;
        m_CurrShowSec = currSec;

        // Values above 5 use the normal colour, and 5 or below use the urgent colour.
        string secColor = m_CurrShowSec > SEC_COLOR ? SWDApplication.ConvertColorToHexCode(m_SecNormalColor) : SWDApplication.ConvertColorToHexCode(m_SecUrgentColor);

        if (m_UILabTime != null)
        {
            // The colour code is prefixed to the number and "[-]" closes it, following NGUI's
            // inline colour markup.
            m_UILabTime.text = secColor + m_CurrShowSec.ToString() + "[-]";
        }
        // Each new second from 5 down starts one pulse. It runs on SWDApplication.instance rather
        // than on this component.
        if (m_CurrShowSec <= SEC_COLOR)
            SWDApplication.instance.StartCoroutine(TipEffect());
    }

#region set Function

    /// <summary>
    /// 設置最大時間(可借由Animation去設置Speed)
    /// </summary>
    /// <param name="maxSec">最大秒數</param>
    void SetMaxTime(float maxSec) {
        m_MaxSec = maxSec;
    }

    /// <summary>
    /// 設置碼表圖集
    /// </summary>
    /// <param name="atlas">圖集</param>
    void SetAtlas(UIAtlas atlas) {
        if (atlas == null) {
            SWDApplication.UniWarningDebug("Warning:設置圖集失敗，圖集空值!");
            return;
        }
        AtlasHandler(atlas);
    }

    #endregion

    #region private function

    /// <summary>
    /// 替換碼表圖集
    /// </summary>
    /// <param name="atlas">圖集</param>
    void AtlasHandler(UIAtlas atlas)
    {
        if (atlas == null)
            return;
        // Passing true includes inactive children, so hidden sprites also get the new atlas.
        UISprite[] arrSprite = this.GetComponentsInChildren<UISprite>(true);
        if(arrSprite == null || arrSprite.Length == 0)
            return;
        for (int i = 0; i < arrSprite.Length; i++)
        {
            if (arrSprite[i] == null)
                continue;
            arrSprite[i].atlas = atlas;
        }
        SWDApplication.UniDebug("碼表成功替換Atlas! :" + atlas.name);
    }

    #endregion
    #region overridable function

    /// <summary>
    /// Receives the clamped 0–1 fraction; the body is empty here, so a subclass must display the
    /// bar.
    /// </summary>
    protected virtual void SetTimeBarValue(float value) {
    }

    /// <summary>
    /// Receives the maximum seconds once, called by Initialize after the atlas has been set.
    /// </summary>
    protected virtual void InitAnimationValue(float value) {
    }

    #endregion

    #region other function
    /// <summary>
    /// Undoes a pulse's scaling on each SetCurrTime. A pulse that is still running sets its own
    /// scale again on the next frame.
    /// </summary>
    void ResetSize()
    {
        if (m_UILabTime != null)
        {
            m_UILabTime.transform.localScale = m_InitSize;
        }
    }

    IEnumerator TipEffect()
    {
        if (m_UILabTime == null)
            yield break;

        Vector3 init = m_InitSize;
        Vector3 dest = m_InitSize * 1.75f;

        float t = 0f;

        while (t < 1f)
        {
            // At speed 5 the label takes about 0.2 s to grow to 1.75 times its size and 0.2 s to
            // shrink back. Lerp clamps t once it passes 1.
            t += Time.deltaTime * 5f;
            m_UILabTime.transform.localScale = Vector3.Lerp(init, dest, t);
            yield return 0;
        }
        while (t > 0f)
        {
            t -= Time.deltaTime * 5f;
            m_UILabTime.transform.localScale = Vector3.Lerp(init, dest, t);
            yield return 0;
        }
        // Snaps to the exact original size, because t can end slightly below zero.
        m_UILabTime.transform.localScale = init;
    }
    #endregion
}
