/*
 * Abstract tip component: subclasses decide visibility; the Inspector-assigned tween is exposed.
 */
using UnityEngine;

public abstract class ITipIcon : MonoBehaviour
{
    [SerializeField]
    UITweener m_Tween;

    // 回傳是否該被顯示
    public abstract bool IsTip();

    public UITweener GetTween()
    {
        return m_Tween;
    }
}
