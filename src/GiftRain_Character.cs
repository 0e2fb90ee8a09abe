#region Head

using UnityEngine;

#endregion

/// <summary>
/// 禮物雨角色
/// </summary>
public class GiftRain_Character : MonoBehaviour
{
    /// <summary>
    /// 角色類別
    /// </summary>
    public enum ECharacterType
    {
        /// <summary>
        /// 玩家
        /// </summary>
        Player = 0,

        /// <summary>
        /// NPC
        /// </summary>
        NPC = 1
    }

	/// <summary>
    /// 移動狀態
    /// </summary>
	public enum MoveState
	{
		/// <summary>
		/// 停止
		/// </summary>
		Stop = 0,

		/// <summary>
		/// 向右
		/// </summary>
		Right = 1,

		/// <summary>
		/// 向左
		/// </summary>
		Left = 2
	}

    #region 欄位

    /// <summary>
    /// 角色類別
    /// </summary>
    [SerializeField]
    private ECharacterType m_CharacterType;

	/// <summary>
	/// 移動狀態
	/// </summary>
	[SerializeField]
	private MoveState m_MoveState;

    /// <summary>
    /// 眩暈秒數
    /// </summary>
    [SerializeField]
    private float m_GiddySec = 2.0f;

    /// <summary>
    /// 加速秒數
    /// </summary>
    [SerializeField]
    private float m_AddSpeedSec = 5.0f;

    /// <summary>
    /// 角色圖案
    /// </summary>
    [SerializeField]
    private UISprite m_UISprCharacter;

    /// <summary>
    /// 寬度範圍
    /// </summary>
    private float m_RangeWidth;

    /// <summary>
    /// 速度
    /// </summary>
    private int m_Speed;

    /// <summary>
    /// 加速速度
    /// </summary>
    private int m_SpeedAdd;

    /// <summary>
    /// 當下速度
    /// </summary>
    private int m_CurrSpeed;

    /// <summary>
    /// 角色 Transform 快取
    /// </summary>
    private Transform m_SelfTrans;

    /// <summary>
    /// 眩暈倒數
    /// </summary>
    private float m_GiddyTimer;

    /// <summary>
    /// 加速倒數
    /// </summary>
    private float m_AddSpeedTimer;

    #endregion

    #region 屬性

    /// <summary>
    /// 角色類別
    /// </summary>
    public ECharacterType characterType
    {
        get { return m_CharacterType; }
    }

	/// <summary>
    /// 移動狀態
    /// </summary>
	public MoveState moveState
	{
		get { return m_MoveState; }
	}

    /// <summary>
    /// 遊戲中
    /// </summary>
    public bool isPlaying { get; private set; }

    #endregion

    #region 方法

    /// <summary>
    /// 設定預設值
    /// </summary>
    public void SetDefaultValue(float width, int speed, int speedAdd)
    {
        // Width is a half-range: Update stops the character once localPosition.x reaches +width or
        // -width, so the allowed band is [-width, width].
        m_RangeWidth = width;
        m_Speed = speed;
        m_SpeedAdd = speedAdd;
        // Starts at the normal speed; Update switches between m_Speed and m_SpeedAdd every frame
        // while playing.
        m_CurrSpeed = m_Speed;
    }

    private void Awake()
    {
        m_SelfTrans = transform;
    }

    private void Start()
    {
		SetFaceDirection();
    }

    /// <summary>
    /// 設定面相方向
    /// </summary>
    private void SetFaceDirection()
    {
        // Only Right and Left flip the sprite; Stop keeps whatever facing was last set.
        if (m_UISprCharacter == null) { return; }

        switch (m_MoveState)
        {
            case MoveState.Right:
                // A negative X scale mirrors the sprite, so the art faces left by default and is
                // flipped to face right.
                m_UISprCharacter.transform.localScale = new Vector3(-1, 1, 1);
                break;

            case MoveState.Left:
                m_UISprCharacter.transform.localScale = new Vector3(1, 1, 1);
                break;
        }
    }

    /// <summary>
    /// 設定角色移動狀態
    /// </summary>
    public void SetMove(MoveState state)
    {
        // 限遊戲中
        if (!isPlaying) { return; }

        // 眩暈中，不可設定
        if (m_GiddyTimer > 0) { return; }

        // Setting Stop here holds the character in place but keeps its facing.
        m_MoveState = state;

        // 設定面相方向
        SetFaceDirection();
    }

    /// <summary>
    /// 開始
    /// </summary>
    public void Play()
    {
        isPlaying = true;
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        isPlaying = false;
    }

    private void Update()
    {
        // 限遊戲中
        if (!isPlaying) { return; }

        // 加速倒數
        m_AddSpeedTimer -= Time.deltaTime;

        // The boost is timed: AddSpeed refills the timer, and once it runs out the speed drops
        // back to m_Speed. Calling it again restarts the full duration rather than adding to it.
        if (m_AddSpeedTimer > 0)
        {
            m_CurrSpeed = m_SpeedAdd;
        }
        else
        {
            m_CurrSpeed = m_Speed;
        }

        // 眩暈倒數
        m_GiddyTimer -= Time.deltaTime;

        // 眩暈中
        if (m_GiddyTimer > 0) { return; }

        // While giddy, the move state is kept but no movement happens, so the character carries on
        // in the same direction when the giddiness ends.
        switch (m_MoveState)
        {
            case MoveState.Right:
                {
                    // 超出移動最右界線
                    if (m_SelfTrans.localPosition.x >= m_RangeWidth)
                    {
                        // 停止移動
                        m_MoveState = MoveState.Stop;
                        // The edge check runs before the step, so the character can overshoot the
                        // bound by up to one frame's movement before it stops.
                        break;
                    }

                    m_SelfTrans.localPosition += new Vector3(m_CurrSpeed * Time.deltaTime, 0, 0);
                    break;
                }

            case MoveState.Left:
                {
                    // 超出移動最左界線
                    if (m_SelfTrans.localPosition.x <= -m_RangeWidth)
                    {
                        // 停止移動
                        m_MoveState = MoveState.Stop;
                        break;
                    }

                    m_SelfTrans.localPosition += new Vector3(-m_CurrSpeed * Time.deltaTime, 0, 0);
                    break;
                }
        }
    }

    /// <summary>
    /// 眩暈
    /// </summary>
    public void Giddy()
    {
        // Re-triggering restarts the full giddy duration; it does not stack. SetMove is blocked
        // until this timer runs out.
        m_GiddyTimer = m_GiddySec;
    }

    /// <summary>
    /// 加速
    /// </summary>
    public void AddSpeed()
    {
        // Timers keep ticking only while isPlaying, so a boost pauses along with the game.
        m_AddSpeedTimer = m_AddSpeedSec;
    }

    #endregion
}
