/*
 * When playOnEnable is set, plays a short scale-and-move animation on this object each time it is
 * enabled, using the from and to vectors set in the inspector.
 */
using UnityEngine;

public class TweenTools : MonoBehaviour {
    public enum ToolType{
        ScaleAndMove,
    }
    public ToolType toolType;
    public Vector3 scaleFrom = new Vector3(1,1,1);
    public Vector3 scaleTo = new Vector3(1,1,1);
    public Vector3 moveFrom = new Vector3(0,0,0);
    public Vector3 moveTo = new Vector3(0,0,0);

    public bool playOnEnable;

	// Use this for initialization
	void Start () {}

    void OnEnable()
    {
        if (playOnEnable)
        {
            PlayTween();
        }
    }
	void PlayTween ()
    {
        switch (toolType)
        {
            case ToolType.ScaleAndMove:
                PlayScaleAndMove();
                break;

            default:
                break;
        }
	}

	void PlayScaleAndMove ()
    {
        #region 選單動畫
        // Any existing TweenScale or TweenPosition is removed and replaced by a new one, so each
        // run starts from the from values. Durations are fixed at 0.2s for scale and 0.5s for
        // position, so the scale finishes first.
        TweenScale tween = this.gameObject.GetComponent<TweenScale>();
        if (tween != null)
        {
            DestroyObject(tween);
        }

        tween = this.gameObject.AddComponent<TweenScale>();
        tween.from = scaleFrom;
        tween.to = scaleTo;
        tween.duration = 0.2f;
        tween.PlayForward();

        TweenPosition tweenPos = this.gameObject.GetComponent<TweenPosition>();
        if ( tweenPos != null )
        {
            DestroyObject( tweenPos );
        }

        tweenPos = this.gameObject.AddComponent<TweenPosition>();
        tweenPos.from = moveFrom;
        tweenPos.to = moveTo;
        tweenPos.duration = 0.5f;
        tweenPos.PlayForward();
        #endregion
	}
}
