/*
 * Turns pointer input on this object into move commands for one target character: a horizontal
 * drag sends Right or Left at most once per press, a click sends Stop, and releasing the press
 * lets the next drag through. Send drops every command while no target is set or the target is not
 * playing.
 */
#region Head

using UnityEngine;

#endregion

public class GiftRain_PlayerControl : MonoBehaviour
{
    #region 欄位

    /// <summary>
    /// 控制對象
    /// </summary>
    [SerializeField]
    private GiftRain_Character m_Target;

    /// <summary>
    /// 操作時間
    /// </summary>
    private float m_OperaTime;

    /// <summary>
    /// Cleared by the first accepted drag and set again only on release in OnPress, so one press
    /// yields one direction command.
    /// </summary>
    private bool m_Allow = true;

    #endregion


    private void OnDrag(Vector2 delta)
    {
        // 操作 Delay 時間未過
        if (m_OperaTime + 0.15f >= Time.time) { return; }

        // 方向過小
        if (Mathf.Abs(delta.x) < 15) { return; }

        // 已操作
        if (!m_Allow) { return; }
        m_Allow = false;

        // 分析方向
        GiftRain_Character.MoveState state = GiftRain_Character.MoveState.Stop;

        // Any drag reaching here has an absolute x of at least 15, so the sign alone picks Right
        // or Left.
        if (delta.x > 1)
        {
            state = GiftRain_Character.MoveState.Right;
        }
        else
        {
            state = GiftRain_Character.MoveState.Left;
        }

        Send(state);
    }

    private void OnClick()
    {
        Send(GiftRain_Character.MoveState.Stop);       
    }

    private void OnPress(bool isDown)
    {
        if (!isDown)
        {
            m_Allow = true;
            return;
        }
    }

    /// <summary>
    /// 送出指令
    /// </summary>
    private void Send(GiftRain_Character.MoveState moveState)
    {
        if (m_Target == null) { return; }
        if (!m_Target.isPlaying) { return; }
        m_Target.SetMove(moveState);
    }
}
