/*
 * Turns NGUI input on its object into movement commands for one ScrollRun_Character: a vertical
 * drag sends Up or Down, and a click sends Stop. Only one drag is accepted per press; releasing
 * re-arms it.
 */
using UnityEngine;

public class ScrollRun_PlayerControl : MonoBehaviour
{
	[SerializeField]
	private ScrollRun_Character m_Target;

	/// <summary>
	/// 操作起始時間
	/// </summary>
	private float				m_OperaTime;

	/// <summary>
	/// 是否允許操作下一次
	/// </summary>
	private bool				m_Allow = true;

	private void OnDrag(Vector2 delta)
	{
		// Drags are ignored until Time.time is past m_OperaTime plus 0.15 s.
		if (this.m_OperaTime + 0.15f >= Time.time)
			return;

		// Moves under 6 units vertically are ignored; past this check, the sign of delta.y alone
		// picks Up or Down.
		if (Mathf.Abs(delta.y) < 6f)
			return;

		if (!this.m_Allow)
			return;

		this.m_Allow = false;

		ScrollRun_Character.MoveState dir = ScrollRun_Character.MoveState.Stop;

		if (delta.y > 1f)
			dir = ScrollRun_Character.MoveState.Up;
		else
			dir = ScrollRun_Character.MoveState.Down;

		this.Send(dir);
	}

	private void OnClick()
	{
		this.Send(ScrollRun_Character.MoveState.Stop);
	}

	private void OnPress(bool isDown)
	{
		// Release restores m_Allow, so the next press can send one new direction.
		if (!isDown)
			this.m_Allow = true;
	}

	private void Send(ScrollRun_Character.MoveState moveState)
	{
		if(this.m_Target == null)
			return;

		if (!this.m_Target.isPlaying)
			return;

		this.m_Target.SetMove(moveState);
	}
}
