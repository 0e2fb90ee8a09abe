/*
 * Moves a ScrollRun character up and down within a vertical band while it is playing, and shows a
 * blinking invincible state for a set time after Invincible is called. ScrollRun_PlayerControl
 * sets the direction through SetMove, and Update applies it each frame, stopping at the edges of
 * the band.
 */
using UnityEngine;
using System.Collections;

public class ScrollRun_Character : MonoBehaviour
{
	public enum ECharacterType
	{
		Player,
		NPC,
	}
	public enum MoveState
	{
		Stop,
		Up,
		Down,
	}
	/// <summary>
	/// 無敵幀時間
	/// </summary>
	[SerializeField]
	private float	m_InvincibleTime = 2f;

	/// <summary>
	/// 角色類別
	/// </summary>
	public ECharacterType	characterType	{ get { return this.m_CharacterType; } }
	[SerializeField]
	private ECharacterType m_CharacterType;

	/// <summary>
	/// 角色移動狀態
	/// </summary>
	public MoveState		moveState		{ get { return this.m_MoveState; } }
	[SerializeField]
	private MoveState		m_MoveState;

	/// <summary>
	/// 是否正在遊戲中
	/// </summary>
	public bool				isPlaying		{ get; private set; }

	/// <summary>
	/// 移動範圍
	/// </summary>
	private float			m_RangeHeight;

	/// <summary>
	/// 移動速度
	/// </summary>
	private int				m_Speed;

	/// <summary>
	/// 自身Transform
	/// </summary>
	private Transform		m_SelfTrans;

	/// <summary>
	/// 無敵幀計時器
	/// </summary>
	private float			m_Invincible;
	
	/// <summary>
	/// 會受到目前無敵幀影響的動畫效果
	/// </summary>
	[SerializeField]
	private TweenAlpha[]	m_TwAlphas;

	/// <summary>
	/// 設置角色使用的預設值
	/// </summary>
	public void SetDefaultValue(float height, int speed)
	{
		// The band is ±(height − 35) in local y, so a height of 300 lets y run from −265 to 265.
		this.m_RangeHeight	= height - 35;
		this.m_Speed		= speed;
	}
	
	private void Awake()
	{
		this.m_SelfTrans = this.transform;
	}

	private IEnumerator Start()
	{
		// Waits one frame, then moves the object up to its grandparent.
		yield return 0;
		this.transform.parent = this.transform.parent.parent;
	}

	/// <summary>
	/// 設定移動狀態
	/// </summary>
	public void SetMove(MoveState state)
	{
		// Directions sent while not playing are dropped.
		if (!this.isPlaying)
			return;

		this.m_MoveState = state;
	}
	
	public void Play()
	{
		this.isPlaying = true;
	}

	public void Stop()
	{
		this.isPlaying = false;
	}
	
	/// <summary>
	/// 更新角色移動狀態
	/// </summary>
	private void Update()
	{
		if (!this.isPlaying) return;

		// Once the timer is below zero, the tweens are switched off every frame, which also keeps
		// the sprites at full alpha.
		this.m_Invincible -= Time.deltaTime;
		if (this.m_Invincible < 0f)
			this.InvincibleStateSwitch(false);

		switch (this.m_MoveState)
		{
			case MoveState.Up:
				// At the edge the state becomes Stop, so a new SetMove is needed to move again;
				// the last step can pass the edge by one frame's movement.
				if (this.m_SelfTrans.localPosition.y >= this.m_RangeHeight)
				{
					this.m_MoveState = MoveState.Stop;
					return;
				}
				// m_Speed is in local units per second, scaled by the frame time.
				this.m_SelfTrans.localPosition += new Vector3(0f, this.m_Speed * Time.deltaTime, 0f);
				break;
				
			case MoveState.Down:
				if (this.m_SelfTrans.localPosition.y <= -this.m_RangeHeight)
				{
					this.m_MoveState = MoveState.Stop;
					return;
				}
				this.m_SelfTrans.localPosition += new Vector3(0f, -this.m_Speed * Time.deltaTime, 0f);
				break;
		}
	}


	public void Invincible()
	{
		// Restarts the full m_InvincibleTime even when already invincible.
		this.m_Invincible = this.m_InvincibleTime;
		this.InvincibleStateSwitch(true);
	}

	private void InvincibleStateSwitch(bool sw)
	{
		if (this.m_TwAlphas == null)
			return;

		for (int i = 0; i < this.m_TwAlphas.Length; ++i)
		{
			if (sw)
			{
				this.m_TwAlphas[i].enabled = true;
				continue;
			}
			
			this.m_TwAlphas[i].enabled = false;
			// Switching off resets the sprite to alpha 1, so it never stays faded mid-blink; each
			// tween needs a UISprite on its object.
			this.m_TwAlphas[i].GetComponent<UISprite>().alpha = 1f;
		}
	}
}
