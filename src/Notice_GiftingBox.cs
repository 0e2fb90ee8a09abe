/*
 * One slot of the gifting UI. A serialized type makes it a hold box or a gift box; it shows an
 * item icon and count and forwards clicks to the onClick handler. Holding a press fires the
 * handler repeatedly, at a rate driven by an animation curve, until the press is released or
 * dragged. Clearing or switching the box off hides it and resets the press state, and gift boxes
 * also return to their stored initial local position.
 */
using UnityEngine;

public class Notice_GiftingBox : MonoBehaviour {

    public delegate void OnClickBoxHandler(Notice_GiftingBox box);

    [SerializeField]
    private UISprite uiSprICON;

    [SerializeField]
    private UILabel uiLabCount;

    public int guid { get; set; }
    public int count { get; private set; }
    public UISprite UiSprICON { get { return uiSprICON; } }
    public UIAtlas uiAtlas
    {
        get
        {
            if (null != uiSprICON)
            {
                return uiSprICON.atlas;
            }
            else
            {
                return null;
            }
        }
    }

    public string sprName
    {
        get 
        {
            if (null != uiSprICON)
            {
                return uiSprICON.spriteName;
            }
            else
            {
                return string.Empty;
            }
        }
    }
    [SerializeField]
    private Notice_Gifting.EBoxType boxType;
    public Notice_Gifting.EBoxType BoxType { get { return boxType; } }

    public int favorability { get; set; }

    public void SetICON(string sprName, UIAtlas uiAt=null) 
    {
        if (null == uiSprICON)
        {
            return;
        }
        if (null != uiAt)
        {
            uiSprICON.atlas = uiAt;
        }
        uiSprICON.spriteName = sprName;
    }

    public void SetCount(int count) 
    {
        this.count = count;
        if (null != uiLabCount) 
        {
            uiLabCount.text = count.ToString();
        }
        // A positive count shows the box, but a count of 0 does not hide it; ClearBox does that.
        if (this.count > 0)
        {
            BoxSwitch(true);
        }
    }

    /// <summary>
    /// threshold starts just under THRESHOLD, so a held press fires on the second Update once the
    /// first curve value exceeds 0.0125. After that threshold restarts at 0; with a constant curve
    /// value of 0.5, six additions (3.0) are needed before the next fire.
    /// </summary>
    private const float THRESHOLD = 2.5f;
    private float threshold = 2.4875f;

    private bool isPress = false;
    private float pressSec = 0f;
    
    [SerializeField]
    private AnimationCurve curve;

    private void OnPress(bool press) 
    {
        isPress = press;
        if (!isPress)
        {
            pressSec = 0f;
            threshold = 2.4875f;
        }
    }

    public OnClickBoxHandler onClick;

    /// <summary>
    /// A drag stops repeats, but pressSec and threshold are only reset on release or
    /// BoxSwitch(false).
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        isPress = false;
    }

    private void OnClick() 
    {
        if (null != onClick)
        {
            onClick(this);
        }
    }

    private  void Update()
    {
        if (isPress)
        {
            if (threshold > THRESHOLD)
            {
                threshold = 0f;
                if (null != onClick)
                {
                    onClick(this);
                }
                else
                {
                    SWDApplication.UniWarningDebug("委託方法空值");
                }
            }
            // pressSec advances at half real time, so the curve is read at 0.5 s after one second
            // of holding.
            pressSec += Time.deltaTime * 0.5f;
            threshold += curve.Evaluate(pressSec);
        }
    }

    public Vector3 initPos = Vector3.zero;
    /// <summary>
    /// Resets the slot's data and hides it; gift boxes also move back to initPos.
    /// </summary>
    public void ClearBox() 
    {
        guid = 0;
        count = 0;
        if (null != uiSprICON)
        {
            uiSprICON.atlas = null;
        }
        if (null != uiLabCount)
        {
            uiLabCount.text = string.Empty;
        }
        BoxSwitch(false);
        if (Notice_Gifting.EBoxType.Gift == boxType)
        {
            transform.localPosition = initPos;
        }
    }

    public void BoxSwitch(bool sw) 
    {
        gameObject.SetActive(sw);
        if (sw)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            // Clears any held press so that a re-shown box does not keep firing.
            isPress = false;
            pressSec = 0f;
            threshold = 2.4875f;
        }
    }

    /// <summary>
    /// Clears the box once its move finishes.
    /// </summary>
    public void OnMoveFinished()
    {
        ClearBox();
    }
}
