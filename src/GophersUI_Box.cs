/*
 * Shows a pop-up icon that, once Play is called, rises from its rest spot and grows and shrinks
 * along the inspector curves for a set lifetime, then drops back and clears its sprite. A press
 * while it is up stops it and reports through the click callback. If the lifetime runs out first,
 * it reports through the invalid callback instead. Both callbacks come from Listener. Pause
 * freezes the countdown, the motion and press handling until Resume, and OnBreak stops everything
 * at once without calling either callback.
 */
using UnityEngine;

public class GophersUI_Box : MonoBehaviour
{
    public enum EBoxType
    {
        Gift,
        AddTime,
        Less,
    }

    public EBoxType boxType { get; private set; }
    public int parameter { get; private set; }

    [SerializeField] private UISprite m_UISprICON;
    private bool m_IsPlaying;
    private float m_LifeTime;
    /// <summary>
    /// Animation progress from 0 (at rest) to 1 (fully shown), shared by the rising and falling
    /// branches of Update.
    /// </summary>
    private float m_Lerp;
    private Vector3 m_BottomPosition;
    private Vector3 m_TopPosition;
    /// <summary>
    /// Icon size captured in Awake, used as the 1.0 reference for the width and height curves.
    /// </summary>
    private Vector2 m_Pixel;

    [SerializeField]private AnimationCurve m_ShowCurve;
    [SerializeField]private AnimationCurve m_WidthCurve;
    [SerializeField]private AnimationCurve m_HeightCurve;
    [SerializeField]private GameObject m_Light;

    public void Play(EBoxType type, float lifeTime, int parameter, string spriteName)
    {
        // A second Play while one is running is refused and leaves type, lifetime and parameter
        // untouched.
        if (m_IsPlaying)
        {
            SWDApplication.UniWarningDebug("Warning:播放失敗，此位置還有其他球播放中!");
            return;
        }

        boxType = type;
        m_LifeTime = lifeTime;
        this.parameter = parameter;
        SetSprite(spriteName);
        m_IsPlaying = true;
        UIFade.FadeInFadeOut(m_Light, null);
    }

    void Awake()
    {
        if (m_UISprICON != null)
        {
            m_BottomPosition = m_UISprICON.transform.localPosition;
            // The top stop is 0.85 of the icon height above the rest spot, so an icon 100 high
            // rises 85 units.
            m_TopPosition = m_BottomPosition + Vector3.up * m_UISprICON.height * 0.85f;
            m_Pixel = m_UISprICON.localSize;
        }
    }

    void Update()
    {
        // While paused, neither the lifetime nor the animation advances.
        if (m_IsPause)
        {
            return;
        }

        if (m_IsPlaying)
        {
            m_LifeTime -= Time.deltaTime;
            if (m_LifeTime <= 0)
            {
                UIFade.FadeInFadeOut(null, m_Light);
                m_IsPlaying = false;

                // Only expiry reaches here; a press clears m_IsPlaying first, so a pressed box
                // never also reports as invalid.
                if (m_OnInvalid != null)
                {
                    m_OnInvalid(this);
                }
            }
        }

        float position = 0f;
        float width = 1f;
        float height = 1f;

        if (m_IsPlaying)
        {
            if (m_Lerp < 1f)
            {
                // Rises at 2 per second, so it is fully shown after 0.5 s.
                m_Lerp += Time.deltaTime * 2f;
            }
            
            m_Lerp = Mathf.Clamp01(m_Lerp);

            position = m_ShowCurve.Evaluate(m_Lerp);
            width = m_WidthCurve.Evaluate(m_Lerp);
            height = m_HeightCurve.Evaluate(m_Lerp);
        }
        else
        {
            if (m_Lerp > 0f)
            {
                // Falls at 10 per second, five times faster than it rises, and linearly rather
                // than by curve, with width and height held at full size.
                m_Lerp -= Time.deltaTime * 10f;
            }

            if (m_Lerp <= 0f)
            {
                // At rest the sprite and its animation are cleared on every frame.
                SetSprite();
            }

            m_Lerp = Mathf.Clamp01(m_Lerp);
            position = m_Lerp;
        }

        SetICONPosition(position);
        SetICONScale(width, height);
    }

    private void SetICONPosition(float lerp)
    {
        Vector3 displacement = m_TopPosition - m_BottomPosition;
        Vector3 newDisplacement = displacement * lerp;
        m_UISprICON.transform.localPosition = m_BottomPosition + newDisplacement;
    }

    private void SetICONScale(float wLerp, float hLerp)
    {
        // Sizes are truncated to whole pixels, e.g. 100x80 with curve values 0.5 and 1.2 gives
        // 50x96.
        m_UISprICON.SetDimensions((int)(m_Pixel.x * wLerp), (int)(m_Pixel.y * hLerp));
    }

    void OnPress(bool isPressed)
    {
        // Only the press-down edge counts, and only while playing and not paused.
        if (!isPressed)
        {
            return;
        }

        if (!m_IsPlaying)
        {
            return;
        }

        if (m_IsPause)
        {
            return;
        }

        m_IsPlaying = false;
        m_LifeTime = 0f;

        if (m_OnClick != null)
        {
            m_OnClick(this);
        }
    }

    public void OnBreak()
    {
        m_IsPlaying = false;
        m_IsPause = false;
        UIFade.FadeInFadeOut(null, m_Light);
        SetSprite();
    }

    /// <summary>
    /// An empty name clears the icon and disables its animation.
    /// </summary>
    private void SetSprite(string spriteName = "")
    {
        if (m_UISprICON != null)
        {
            m_UISprICON.spriteName = spriteName;
        }

        AnimationSwitch(!string.IsNullOrEmpty(spriteName));

        if (!string.IsNullOrEmpty(spriteName))
        {
            // The text before the first underscore becomes the animation prefix, e.g. "gift_01"
            // gives "gift".
            string[] nameGroup = spriteName.Split('_');
            if (nameGroup != null && nameGroup.Length > 0)
            {
                SetAnimationSprite(nameGroup[0]);
            }
        }
    }

    public delegate void OnClickBoxHandler(GophersUI_Box box);
    OnClickBoxHandler m_OnClick;
    OnClickBoxHandler m_OnInvalid;

    /// <summary>
    /// Replaces both callbacks; either may be null, and a null one is skipped.
    /// </summary>
    public void Listener(OnClickBoxHandler onClick, OnClickBoxHandler onInvalid)
    {
        m_OnClick = onClick;
        m_OnInvalid = onInvalid;
    }

    [SerializeField]
    private UISpriteAnimation m_Anim;

    private void AnimationSwitch(bool enable)
    {
        if (m_Anim != null)
        {
            m_Anim.enabled = enable;
        }
    }

    private void SetAnimationSprite(string spriteName)
    {
        if (m_Anim != null)
        {
            m_Anim.namePrefix = spriteName;
        }
    }

    private bool m_IsPause;

    public void Pause()
    {
        m_IsPause = true;
    }

    public void Resume()
    {
        m_IsPause = false;
    }
}
