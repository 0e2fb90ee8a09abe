/*
 * Moves a UI element with two separate tweens, one for move-in and one for move-out, each
 * restarted from its beginning and played forward. At wake it clamps the tweens' on-screen
 * positions to half the reference panel's width on either side.
 */
using UnityEngine;

public class UITwoWay : MonoBehaviour,IUIOpera
{
    [SerializeField]
    //使用TWEEN來控制UI
    private UITweener uiTweenIn;
    [SerializeField]
    //使用TWEEN來控制UI
    private UITweener uiTweenOut;
    //水平位置不能超過的範圍
    [SerializeField]
    private UIPanel referencePanel;

    void Awake()
    {
        //如果沒有連結,就直接取自身根物件的UIPANEL腳本
        if (referencePanel == null)
        {
            // Unlike UIPingPong, only a UIPanel on the root object itself is looked up, not one in
            // its children.
            referencePanel = this.transform.root.GetComponent<UIPanel>();
        }

        //如果成功,就以此物件身上的動畫來檢查螢幕邊緣
        if (referencePanel != null)
        {
            //IN
            if (uiTweenIn != null)
            {
                TweenPosition twp = uiTweenIn as TweenPosition;
                if (twp != null)
                {
                    // The in tween's end point is clamped; on a 1000-wide panel a target x of 800
                    // becomes 500.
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
            //OUT
            if (uiTweenOut != null)
            {
                TweenPosition twp = uiTweenOut as TweenPosition;
                if (twp != null)
                {
                    // For the out tween the start point is clamped instead; a from x of -700 on a
                    // 1000-wide panel becomes -500.
                    if (twp.from.x > 0f)
                    {
                        if (twp.from.x > referencePanel.width / 2f)
                        {
                            twp.from = new Vector3(referencePanel.width / 2f, twp.from.y, twp.from.z);
                        }
                    }
                    else if (twp.from.x < 0f)
                    {
                        if (twp.from.x < -(referencePanel.width / 2f))
                        {
                            twp.from = new Vector3(-(referencePanel.width / 2f), twp.from.y, twp.from.z);
                        }
                    }
                }
            }
        }
    }

    #region IUIOpera
    public float UIMoveIn()
    {
        // A missing tween reports zero, so UIFade adds no wait for it.
        if (uiTweenIn == null)
        {
            return 0f;
        }
        // Resetting first lets a tween that already finished play again from its start.
        uiTweenIn.ResetToBeginning();
        uiTweenIn.PlayForward();
        return (uiTweenIn.duration + uiTweenIn.delay);
    }

    public float UIMoveOut()
    {
        if (uiTweenOut == null)
        {
            return 0f;
        }
        uiTweenOut.ResetToBeginning();
        uiTweenOut.PlayForward();
        return (uiTweenOut.duration + uiTweenOut.delay);
    }
    #endregion
}
