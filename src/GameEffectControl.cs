/*
 * Plays a one-shot sprite effect. PlayScaleMove stores a target and a fade time, then the Execute
 * coroutine grows the object from zero to unit scale, moves it toward the target with a curved
 * vertical offset, and fades its UISprite out. The object destroys itself when the fade ends, or
 * at once through Stop. GameEffectBallSwitch is a weighted entry, and its weight is its only
 * serialized value.
 */
using UnityEngine;
using System.Collections;

public class GameEffectControl : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve m_CurveAlpha;
    [SerializeField]
    private AnimationCurve m_CurvePos;
    [SerializeField]
    private AnimationCurve m_CurveScale;
    [SerializeField]
    private AnimationCurve m_CurveY;

    private UISprite m_UISpr;
    private Transform m_Trans;
    private Vector3 m_Target;
    private float m_DurationAlpha;

    void Awake()
    {
        this.m_UISpr = base.GetComponentInChildren<UISprite>();
        // GetComponentInChildren searches the object itself first, so this returns this object's
        // own Transform.
        this.m_Trans = base.GetComponentInChildren<Transform>();
    }

    public void PlayScaleMove(Vector3 target, float durationAlpha)
    {
        this.m_Target = target;
        this.m_DurationAlpha = durationAlpha;
        StartCoroutine("Execute");
    }

    public void Stop()
    {
        StopCoroutine("Execute");
        Destroy(this.gameObject);
    }

    private IEnumerator Execute()
    {
        float initAlpha = 1f;
        float destAlpha = 0f;

        Vector3 initPos = this.m_Trans.position;
        Vector3 destPos = this.m_Target;

        Vector3 initScale = Vector3.zero;
        Vector3 destScale = Vector3.one;

        float durationPos = 0.5f;
        float durationScale = 0.5f;
        float durationY = 0.5f;

        // The fade time is raised to at least 0.5 s, the length of the other tracks. The loop ends
        // on the fade, so it always outlasts them, and a zero or negative argument cannot divide
        // by zero. For example, 0.2 becomes 0.5, while 1.5 keeps the object fading for a second
        // after it stops moving.
        this.m_DurationAlpha = Mathf.Max(m_DurationAlpha, durationPos, durationScale, durationY);

        float lerpPos = 0f;
        float lerpScale = 0f;
        float lerpAlpha = 0f;
        float lerpY = 0f;

        while (lerpAlpha < 1f)
        {
            lerpAlpha += Time.deltaTime / this.m_DurationAlpha;
            lerpScale += Time.deltaTime / durationScale;
            lerpPos += Time.deltaTime / durationPos;
            lerpY += Time.deltaTime / durationY;

            lerpAlpha = Mathf.Min(lerpAlpha, 1f);
            lerpScale = Mathf.Min(lerpScale, 1f);
            lerpPos = Mathf.Min(lerpPos, 1f);
            lerpY = Mathf.Min(lerpPos, 1f);

            float _alpha = this.m_CurveAlpha.Evaluate(lerpAlpha);
            float _scale = this.m_CurveScale.Evaluate(lerpScale);
            float _pos = this.m_CurvePos.Evaluate(lerpPos);
            float _y = this.m_CurveY.Evaluate(lerpY);

            this.m_Trans.localScale = Vector3.Lerp(initScale, destScale, _scale);
            // The Y curve value is added in world units on top of the straight-line move, so a
            // curve ending at 0 lands exactly on the target.
            this.m_Trans.position = Vector3.Lerp(initPos, destPos, _pos) + new Vector3(0f, _y, 0f);

            this.m_UISpr.alpha = Mathf.Lerp(initAlpha, destAlpha, _alpha);

            yield return 0;
        }

        Destroy(this.gameObject);
    }
}

[System.Serializable]
public class GameEffectBallSwitch
{
    [SerializeField]
    private int m_Weights;

    public int weights { get { return m_Weights; } }
    public DreamBubbleKind kind { get; set; }
    public Behaviour ball { get; set; }
    public EGameEffectType effectType { get; set; }
}
