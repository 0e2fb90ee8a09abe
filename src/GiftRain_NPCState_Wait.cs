/*
 * Keeps the NPC within the wait range of its target box and returns to FindTarget when the target
 * is gone. Act does nothing while the horizontal gap is below the UI manager's NPC wait range;
 * otherwise it steers toward the target, so the NPC follows a moving target. Reason only requests
 * NullTarget.
 */
using UnityEngine;

//在目標附近等待(可以讓玩家有阻礙物作用)
public class GiftRain_NPCState_Wait : FSMState<EGiftNPCTransition, EGiftNPCStateID>
{
	private GiftRainUIManager m_UIManager;
	private GiftRain_NPCControl m_Control;
	private Transform m_MyTrans;

	public GiftRain_NPCState_Wait(GiftRainUIManager uiManager, GiftRain_NPCControl control, Transform self)
	{
		stateID = EGiftNPCStateID.Wait;
		m_UIManager = uiManager;
		m_Control = control;
		m_MyTrans = self;
	}

	public override void Act(object obj)
	{
		if (m_Control.targetTrans == null)
		{
			return;
		}

		float diffX = Mathf.Abs(m_MyTrans.localPosition.x - m_Control.targetTrans.localPosition.x);
		// The same strict check as in Approaching, so a gap equal to the range makes the NPC steer
		// again.
		if (diffX < m_UIManager.GetNPCWaitRange())
		{
			return;
		}

		//判斷目標在我左邊或是右邊
		if (m_MyTrans.localPosition.x > m_Control.targetTrans.localPosition.x)
		{
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetMove(GiftRain_Character.MoveState.Left);
			}
		}
		else
		{
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetMove(GiftRain_Character.MoveState.Right);
			}
		}
	}

	public override void Reason(object obj)
	{
		if (m_MyTrans == null)
		{
			return;
		}

		// Wait has no transition for a distant target; the NPC stays in this state and steers
		// until targetTrans is cleared.
		if (m_Control.targetTrans == null)
		{
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetTransition(EGiftNPCTransition.NullTarget);
			}
			return;
		}
	}
}
