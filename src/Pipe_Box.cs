/*
 * A single box that moves one target at a time, driven by the manager calling Move on each tick.
 * When it reaches a target it locks itself and asks the set-move callback for the next one, and
 * SetMove unlocks it. Trigger collisions with objects named with "Btn" register the box with that
 * button, or unregister it on exit. OnPressBox sends a press to the get callback once and blocks
 * more presses until ClickCheckFinish runs. BoxDisapear hides the box and puts it back at its
 * birth point so the pool can reuse it.
 */
using UnityEngine;

/// <summary>
/// pip遊戲的箱子
/// </summary>
public class Pipe_Box : MonoBehaviour {

    #region Private Property

    /// <summary> 此箱子顯示元件 </summary>
    private UISprite m_Sprite;

    /// <summary> 此箱子Transform元件 </summary>
    private Transform m_Transform;

    /// <summary> 箱子類型 </summary>
    private int e_Type;

    /// <summary> 箱子初始速度 </summary>
    private float m_Speed;

    /// <summary> 移動速度 </summary>
    private float m_MoveSpeed;

    /// <summary> 箱子分數 </summary>
    //不是加分箱就只能算過關，非加分箱得分會算在按鈕身上順便判斷
    private int m_Score;

    /// <summary> 箱子是否運作中 </summary>
    private bool m_IsPlaying = false;

    /// <summary> 箱子移動到的座標索引 </summary>
    public int m_MoveIndex = 0;

    /// <summary> 此箱子要移動到的座標 </summary>
    private Vector3 m_MoveTarget;

    #region 減速用的Property
    /// <summary>開始減速時，紀錄的速度 </summary>
    private float m_FirstSpeed = 0;
    #endregion

    #region 基本處理Property
    /// <summary>
    /// True between reaching a target and being given the next one. While set, the box neither
    /// moves nor accepts presses.
    /// </summary>
    private bool m_IsSetNext = false;

    /// <summary> 箱子的出生座標 </summary>
    private Vector3 m_BornPos;

    /// <summary> 點擊箱子的Callback </summary>
    private event Callback<Pipe_Box, Pipe_Btn, Callback> m_OnGet;

    /// <summary> 箱子落空時的Callback </summary>
    private event Callback m_OnInvalid;

    /// <summary> 設置箱子下一個Callback </summary>
    private event Callback<Pipe_Box, int> m_SetMoveCallback;

    /// <summary> 判斷此箱子為加時間或分數 </summary>
    private bool m_IsAddTimeType = false;

    /// <summary>
    /// True while a press is being handled by the manager.
    /// </summary>
    private bool m_IsClick = false;
    #endregion

    private BoxCollider m_Collider;
    private Pipe_Btn m_CurrBtn;
    #endregion

    #region Public Property
    public int Type { get { return e_Type; } }
    public int Score { get { return m_Score; } }
    public bool IsAddTimeType { get { return m_IsAddTimeType; } }
    #endregion

    #region Public Method

    /// <summary>
    /// 初始化這個箱子類型的參數
    /// </summary>
    /// <param name="iType">此箱子類型</param>
    /// <param name="iSpeed">此箱子移動速度</param>
    /// <param name="iScore">此箱子分數</param>
    /// <param name="iSpriteName">此箱子顯示的圖片</param>
    /// <param name="iIsAddTimeType">此箱子類型為加時間或加分數</param>
    public void Initial(int iType, float iSpeed, int iScore, string iSpriteName, bool iIsAddTimeType) {
        // Components are cached on first setup, so repeated setups from the pool reuse them.
        if (m_Collider == null) {
            m_Collider = GetComponent<BoxCollider>();
        }
        if (m_Sprite == null) {
            m_Sprite = GetComponent<UISprite>();
        }
        if (m_Transform == null) {
            m_Transform = transform;
        }

        m_IsClick = false;
        e_Type = iType;
        m_Speed = iSpeed;
        m_Score = iScore;
        m_Sprite.spriteName = iSpriteName;
        m_IsAddTimeType = iIsAddTimeType;
    }

    /// <summary>
    /// 點到按鈕時，得到按鈕的Component
    /// </summary>
    /// <param name="btn"></param>
    public void OnPressBox(Pipe_Btn btn) {

        // Presses are ignored while stopped, while waiting for the next target, or while a press
        // is already pending.
        if (!m_IsPlaying) {
            return;
        }

        if (m_IsSetNext) {
            return;
        }

        if (m_IsClick) {
            return;
        }
        m_CurrBtn = btn;

        if (m_CurrBtn == null) {
            return;
        }

        if (m_OnGet != null) {
            // Locks before the callback, which calls ClickCheckFinish back to unlock.
            m_IsClick = true;
            m_OnGet(this, m_CurrBtn, ClickCheckFinish);
        }
    }

    public void ClickCheckFinish() {
        m_IsClick = false;
    }

    /// <summary>
    /// 設定Callback
    /// </summary>
    /// <param name="iOnGet"></param>
    /// <param name="iOnInvalid"></param>
    /// <param name="iSetMove"></param>
    public void SetCallBack(Callback<Pipe_Box, Pipe_Btn, Callback> iOnGet, Callback iOnInvalid, Callback<Pipe_Box, int> iSetMove) {
        m_OnGet = iOnGet;
        m_OnInvalid = iOnInvalid;
        m_SetMoveCallback = iSetMove;
    }

    /// <summary>
    /// 設定初始位置
    /// </summary>
    /// <param name="iBornPos">出生位置</param>
    public void SetBornPos(Vector3 iBornPos) {
        m_BornPos = iBornPos;
        transform.localPosition = m_BornPos;
    }
    #endregion

    #region 箱子移动逻辑
    /// <summary>
    /// 箱子移動
    /// </summary>
    public void Move() {
        if (!m_IsPlaying) {
            return;
        }

        

        if (m_IsSetNext) {
            return;
        }

        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }

        // MoveTowards lands exactly on the target, so a distance of zero marks arrival.
        float distance = Vector3.Distance(transform.localPosition, m_MoveTarget);
        // 若已到達座標就跳轉下一個座標
        if (distance <= 0f) {
            m_IsSetNext = true;
            // The callback normally calls SetMove with the next target, so the move below already
            // heads there on the same tick.
            if (m_SetMoveCallback != null) {
                m_SetMoveCallback(this, m_MoveIndex);
            }
        }

        // Moves at most speed × deltaTime per call and never overshoots the target.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, m_MoveTarget, m_Speed * Time.deltaTime);
    }

    /// <summary>
    /// 設置箱子移動座標
    /// </summary>
    /// <param name="iTarget">目標</param>
    /// <param name="iIndex">目前到達座標索引</param>
    public void SetMove(Vector3 iTarget, int iIndex) {
        // Clearing the lock lets Move resume toward the new target.
        m_IsSetNext = false;
        m_MoveIndex = iIndex;
        m_MoveTarget = iTarget;
    }
    #endregion

    #region 碰撞相關邏輯
    void OnTriggerEnter(Collider iCollider) {
        //碰撞後直接通知按鈕
        if (iCollider.name.Contains("Btn")) {
            Pipe_Btn btn = iCollider.gameObject.GetComponent<Pipe_Btn>();
            if (btn != null) {
                btn.AddBox(this);
            }
        }
    }

    void OnTriggerExit(Collider iCollider) {
        if (iCollider.name.Contains("Btn")) {
            Pipe_Btn btn = iCollider.gameObject.GetComponent<Pipe_Btn>();
            if (btn != null) {
                btn.LessBox(this);
            }
        }
    }
    #endregion

    /// <summary>
    /// Also disables the collider, so the box stops touching buttons while paused.
    /// </summary>
    public void Stop() {
        if (m_Collider != null) {
            m_Collider.enabled = false;
        }
        m_IsPlaying = false;
    }

    public void Play() {
        if (m_Collider != null) {
            m_Collider.enabled = true;
        }
        m_IsPlaying = true;
    }
    /// <summary>
    /// 箱子通過了終點座標
    /// </summary>
    public void PassEndPos() {
        // Hides the box and then reports the miss through the invalid callback.
        m_IsPlaying = false;
        m_IsSetNext = false;
        BoxDisapear();

        if (m_OnInvalid != null) {
            m_OnInvalid();
        }
    }

    public void BoxDisapear() {
        if (m_Collider != null) {
            m_Collider.enabled = false;
        }
        m_IsPlaying = false;
        m_IsSetNext = false;
        gameObject.SetActive(false);
        // Goes back to the birth point so the next spawn starts from there.
        transform.localPosition = m_BornPos;
        m_FirstSpeed = 0;
        m_MoveSpeed = 0;
    }

    public int depth {
        get {
            if (m_Sprite != null) {
                return m_Sprite.depth;
            }

            return 0;
        }
        // The sprite is fetched here as well, because the manager sets depth before this box's
        // Initial has run.
        set {
            if (m_Sprite == null) {
                m_Sprite = GetComponent<UISprite>();
            }

            if (m_Sprite != null) {
                m_Sprite.depth = value;
            }
        }
    }
}
