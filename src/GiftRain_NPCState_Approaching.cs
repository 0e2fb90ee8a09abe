/*
 * Moves the NPC horizontally toward its target box and switches to Wait once close enough. Reason
 * first checks for a lost target (NullTarget), then for a horizontal gap below the UI manager's
 * NPC wait range (Bottom). Act steers left or right by comparing local x positions. Both send
 * their requests through the GiftRain_NPCControl found on the NPC's transform.
 */
using UnityEngine;

//接近目標===>會檢查是否已經很接近了
public class GiftRain_NPCState_Approaching : FSMState<EGiftNPCTransition, EGiftNPCStateID>
{
	private GiftRainUIManager m_UIManager;
	private GiftRain_NPCControl m_Control;
	private Transform m_MyTrans;

	public GiftRain_NPCState_Approaching(GiftRainUIManager uiManager, GiftRain_NPCControl control, Transform self)
	{
		stateID = EGiftNPCStateID.Approaching;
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
			// Also taken when both x positions are equal, so the NPC then steers Right.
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

		if (m_Control.targetTrans == null)
		{
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetTransition(EGiftNPCTransition.NullTarget);

			}
			return;
		}

		if (m_UIManager == null)
		{
			return;
		}

		//已接近目標==>轉為等待
		float diffX = Mathf.Abs(m_MyTrans.localPosition.x - m_Control.targetTrans.localPosition.x);
		// Example: the NPC at x 10, the target at x 12 and a wait range of 3 give diffX 2, which
		// triggers Bottom; a gap exactly equal to the range does not.
		if (diffX < m_UIManager.GetNPCWaitRange())
		{
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetTransition(EGiftNPCTransition.Bottom);

			}
			return;
		}
	}
}
