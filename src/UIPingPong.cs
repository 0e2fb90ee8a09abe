/*
 * Plays one tween forward to move a UI element in and backward to move it out, reporting each
 * play's length to the caller. At wake it clamps a position tween's target to half the reference
 * panel's width on either side.
 */
using UnityEngine;

public class UIPingPong : MonoBehaviour,IUIOpera
{
    //多數情況,建議使用TweenPosition,TweenColor ... 等畫面控制腳本來執行動畫
    [SerializeField]
    private UITweener uiTween;
    //水平位置不能超過的範圍
    [SerializeField]
    private UIPanel referencePanel;
    [SerializeField]
    private bool m_Ensure = true;

    private void Awake()
    {
        //自動取的螢幕邊緣
        if (referencePanel == null)
        {
            // Without an assigned panel, the first UIPanel found under this object's root is used.
            referencePanel = this.transform.root.GetComponentInChildren<UIPanel>();
        }
        //如果成功,就以此物件身上的動畫來檢查螢幕邊緣
        if (referencePanel != null && m_Ensure)
        {
            if (uiTween == null)
            {
                return;
            }

            TweenPosition twp = uiTween as TweenPosition;
            if (twp != null)
            {
                // For a 1280-wide panel, a target x of 900 becomes 640 and -900 becomes -640; y
                // and z are kept.
                if (twp.to.x > 0f)
                {
                    if (twp.to.x > referencePanel.width / 2f)
                    {
                        twp.to = new Vector3(referencePanel.width / 2f, twp.to.y, twp.to.z);
                    }
                }
                else if (twp.to.x < 0f)
                {
                    if (twp.to.x < -(referencePanel.width / 2f))
                    {
                        twp.to = new Vector3(-(referencePanel.width / 2f), twp.to.y, twp.to.z);
                    }
                }
            }
        }
    }

    #region IUIOpera
    public float UIMoveIn()
    {
        if (uiTween == null)
        {
            // Looked up lazily, so a tween found here was not clamped in Awake.
            uiTween = GetComponent<UITweener>();
        }
        if (uiTween == null)
        {
            return 0;
        }
        uiTween.PlayForward();
        // The reported length includes the delay, so UIFade waits for the whole play.
        return uiTween.duration + uiTween.delay;
    }

    public float UIMoveOut()
    {
        if (uiTween == null)
        {
            uiTween = GetComponent<UITweener>();
        }
        if (uiTween == null)
        {
            return 0;
        }
        uiTween.PlayReverse();
        return uiTween.duration + uiTween.delay;
    }
    #endregion
}
