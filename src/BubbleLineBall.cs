/*
 * Sits on each bubble of the bubble-linking game, forwarding press and drag messages from the UI
 * to handler delegates set by the game and carrying the bubble's type, fixed number and bonus
 * flags. Grid placement, burst flags, move target and time are settable properties with no logic
 * here. MoveToDestination and DestroyMe animate the object with iTween, and the sprite, atlas and
 * timer setters change only this bubble's visuals.
 */
using UnityEngine;

/// <summary>
/// 小遊戲：泡泡連連看；的泡泡物件；放於物件上的程式碼
/// </summary>
[AddComponentMenu("GameStage/BubbleLineBall")]
public class BubbleLineBall : MonoBehaviour
{
    /// <summary>
    /// 按下泡泡時
    /// </summary>
    /// <param name="ball">點擊到的泡泡</param>
    /// <param name="isDown">是否對畫面按下(滑鼠左鍵)</param>
    public delegate void OnPressHandler(BubbleLineBall ball, bool isDown);
    /// <summary>
    /// Each handler is checked for null before it is called, so unassigned ones are skipped.
    /// </summary>
    public OnPressHandler onPress;
    /// <summary>
    /// 拖曳進入某泡泡時
    /// </summary>
    public delegate void OnDragHandler(BubbleLineBall ball);
    public OnDragHandler onDragEnter;
    public OnDragHandler onDragExit;
    [SerializeField]
    private EDreamBubbleBallType m_BallType;
    [SerializeField]
    private int number = 0;
    [SerializeField]
    private bool addAP = false;
    [SerializeField]
    private bool addBreak = false;
    [SerializeField]
    private string normalSprite;
    [SerializeField]
    private string focusSprite;
    [SerializeField]
    private UISprite m_UISprBallTexture = null;
    [SerializeField]
    private UILabel m_UILabTime = null;

    /// <summary>
    /// 泡泡（或道具）的種類
    /// </summary>
    public EDreamBubbleBallType ballType
    {
        get { return this.m_BallType; }
    }
    /// <summary>
    /// 道具種類
    /// </summary>
    public EGameEffectType effectType
    {
        get
        {
            // For prop bubbles number holds the effect type value; any other bubble reports the
            // add-score effect.
            if (m_BallType == EDreamBubbleBallType.Props)
            {
                return (EGameEffectType)this.number;
            }
            return EGameEffectType.Posttive_2_AddScore;
        }
    }
    /// <summary>
    /// 固定數值
    /// </summary>
    public int Number
    {
        get
        {
            return this.number;
        }
    }
    /// <summary>
    /// 增加破莆比
    /// </summary>
    public bool AddAP
    {
        get
        {
            return this.addAP;
        }
    }
    /// <summary>
    /// 增加中斷次數
    /// </summary>
    public bool AddBreak
    {
        get
        {
            return this.addBreak;
        }
    }
    /// <summary>
    /// 列
    /// </summary>
    public BubbleLineColumn column
    {
        get;
        set;
    }
    /// <summary>
    /// 在列中的排序
    /// </summary>
    public int indexInColumn
    {
        get;
        set;
    }
    /// <summary>
    /// 是否爆破（十字）
    /// </summary>
    public bool burst
    {
        get;
        set;
    }
    /// <summary>
    /// 爆破(垂直)
    /// </summary>
    public bool burst_V
    {
        get;
        set;
    }
    /// <summary>
    /// 爆破(水平)
    /// </summary>
    public bool burst_H
    {
        get;
        set;
    }
    /// <summary>
    /// 是否被破壞
    /// </summary>
    public bool isDestroyed
    {
        get;
        set;
    }
    /// <summary>
    /// 移動的目的地
    /// </summary>
    public Vector3 destPos
    {
        get;
        set;
    }
    /// <summary>
    /// 特殊氣泡：時間
    /// </summary>
    public float time
    {
        get;
        set;
    }

    /// <summary>
    /// 聖誕泡泡：圖片
    /// </summary>
    public UISprite uISprBallTexture
    {
        get { return m_UISprBallTexture; }
    }

    public string NormalSprite
    {
        get { return this.normalSprite; }
    }
    public string FocusSprite
    {
        get { return this.focusSprite; }
    }
    /// <summary>
    /// 使泡泡獲得注視
    /// </summary>
    public void Focus(bool sw)
    {
        // Uses the first UISprite found on this object or its children; without one nothing
        // changes.
        UISprite spr = GetComponentInChildren<UISprite>();
        if (spr == null)
        {
            return;
        }
        switch (sw)
        {
            case false:
                spr.spriteName = normalSprite;
                break;
            case true:
                spr.spriteName = focusSprite;
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// 按下事件
    /// </summary>
    private void OnPress(bool isDown)
    {
        // The UI event system calls OnPress with isDown true on press and false on release, and it
        // is passed straight to onPress.
        if (onPress != null)
        {
            onPress(this, isDown);
        }
    }
    private void OnDragOver()
    {
        // Drag entering and drag ending are reported through onDragEnter and onDragExit.
        if (onDragEnter != null)
        {
            onDragEnter(this);
        }
    }
    private void OnDragEnd()
    {
        if (onDragExit != null)
        {
            onDragExit(this);
        }
    }

    /// <summary>
    /// 移動到目的地
    /// </summary>
    public void MoveToDestination(float duration = 0.5f)
    {
        iTween.MoveTo(gameObject, destPos, duration);
    }
    /// <summary>
    /// 摧毀自己
    /// </summary>
    public void DestroyMe(float duration = 0.8f)
    {
        // A second call during the shrink does nothing, so the object is scheduled for destruction
        // once.
        if (isDestroyed == true)
        {
            return;
        }
        isDestroyed = true;
        iTween.ScaleTo(gameObject, Vector3.zero, duration);
        // Invoke finds the parameterless Destroy below by name and runs it after the scale-down's
        // duration.
        Invoke("Destroy", duration);
    }
    /// <summary>
    /// 摧毀自己的物件
    /// </summary>
    private void Destroy()
    {
        // The one-argument call resolves to UnityEngine.Object.Destroy, not to this method.
        Destroy(gameObject);
    }
    public void SetVirtual(int number)
    {
        // Replacing the fixed number also changes what Number and effectType return.
        this.number = number;
    }
    public void SetAtlas(UIAtlas _atlas)
    {
        if (m_UISprBallTexture != null && _atlas != null)
        {
            m_UISprBallTexture.atlas = _atlas;
        }
    }
    /// <summary>
    /// 設置時間相關
    /// </summary>
    public void SetTime(float time)
    {
        this.time = time;
        if (m_UILabTime != null)
        {
            // Shows whole seconds rounded up, e.g. 2.1 shows 3.
            m_UILabTime.text = Mathf.CeilToInt(this.time).ToString();
        }
    }
    /// <summary>
    /// 改變類型為一般泡泡
    /// </summary>
    public void ChangeTypeToColor()
    {
        this.m_BallType = EDreamBubbleBallType.Score;
        // A score bubble shows no time, so the time label is hidden.
        m_UILabTime.gameObject.SetActive(false);
    }
    /// <summary>
    /// 設置圖片可變換名稱
    /// </summary>
    public void SetSprName(string normal, string focus)
    {
        this.normalSprite = normal;
        this.focusSprite = focus;
    }
}
