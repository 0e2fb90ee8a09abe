/*
 * A single bubble on the crush board. It holds its type, number, round count and burst flags, and
 * passes clicks to whatever handler is assigned to onClick. It animates itself with iTween.
 * BubbleCrushColumn sets column, indexInColumn and destPos before calling MoveToDestination, and
 * it calls DestroyMe on balls whose burst flag is set.
 */
using UnityEngine;

[AddComponentMenu("GameStage/BubbleCrushBall")]
public class BubbleCrushBall : MonoBehaviour
{
    public delegate void OnClickBubbleHandler(BubbleCrushBall ball);

    [SerializeField]
    private EDreamBubbleBallType m_BallType;

    [SerializeField]
    private int number;

	/// <summary>
	/// 是否要附加AP
	/// </summary>
	[SerializeField]
	private bool addAP;

	/// <summary>
	/// 是否要附加打火機效果
	/// </summary>
	[SerializeField]
	private bool addBreak;

    [SerializeField]
    private string normalSprite;
    [SerializeField]
    private string focusSprite;

    [SerializeField]
    private UISprite m_UISprBallTexture;
    [SerializeField]
    private UILabel m_UILabRound;

    public BubbleCrushBall.OnClickBubbleHandler onClick;

    public bool newBall { get; set; }

    public int Number {
        get { return number; }
    }
    public EDreamBubbleBallType ballType {
        get { return m_BallType; }
    }

    public EGameEffectType effectType {
        get {
            if (m_BallType == EDreamBubbleBallType.Props) {
                // For prop balls the serialized number is the effect id, cast directly. Every
                // other type reports Posttive_2_AddScore.
                return (EGameEffectType)this.number;
            }
            return EGameEffectType.Posttive_2_AddScore;    
        }
    }
    
    /// <summary>
    /// 是否要附加AP
    /// </summary>
	public bool AddAP
	{
		get { return addAP; }
	}

	/// <summary>
	/// 是否要附加打火機效果
	/// </summary>
	public bool AddBreak
	{
		get { return this.addBreak; }
	}

    public BubbleCrushColumn column { get; set; }

    public int indexInColumn { get; set; }

    public bool burst { get; set; }
    public bool burst_V { get; set; }
    public bool burst_H { get; set; }

    public bool isDestroyed { get; set; }

    public Vector3 destPos { get; set; }

    public int round { get; set; }

    public void Focus(bool sw) {
        const bool NORMAL = false;
        const bool FOCUS = true;

        // This looks up the first UISprite among the children rather than using
        // m_UISprBallTexture. If there is none, focus changes nothing.
        UISprite sprBallTexture = base.GetComponentInChildren<UISprite>();

        if (sprBallTexture == null) {
            return;
        }

        switch (sw) {
            case NORMAL:
                sprBallTexture.spriteName = this.normalSprite;
                break;
            case FOCUS:
                sprBallTexture.spriteName = this.focusSprite;
                break;
        }
    }
    /// <summary>
    /// NGUI sends OnClick as a Unity message when the collider is clicked. A null onClick means the
    /// click is ignored.
    /// </summary>
    private void OnClick() {
        if (this.onClick != null) {
            this.onClick(this);
        }
    }
	
	public void MoveToDestination(float duration=0.5f) {
		// destPos is a world position, because BubbleCrushColumn builds it from the column's
		// transform.position.
		iTween.MoveTo (this.gameObject, destPos, duration);
	}
	
	public void DestroyMe(float duration=0.8f) {
        // isDestroyed is set at once, so a second call cannot start another shrink and delayed
        // Destroy. The column can also drop the ball from its list before the object is gone.
        if (this.isDestroyed) {
            return;
        }
        this.isDestroyed = true;

		iTween.ScaleTo (this.gameObject, Vector3.zero, duration);
        // Invoke calls the private Destroy by name once the shrink ends; with the default, the
        // ball scales to zero over 0.8 s and is then removed.
        this.Invoke("Destroy", duration);
	}

    private void Destroy() {
        GameObject.Destroy(base.gameObject);
    }

    public void SetAtlas(UIAtlas _atlas) {
        if (this.m_UISprBallTexture != null && _atlas != null) {
            m_UISprBallTexture.atlas = _atlas;
        }
    }

    public void SetRound(int round) {
        // The round is stored even when no label is assigned, so RoundHandler can still count it
        // down.
        this.round = round;
        if (this.m_UILabRound != null) {
            m_UILabRound.text = round.ToString();
        }
    }
}
