/*
 * Chooses the lowest usable box as the NPC's target and then requests the FarAway transition.
 * Reason skips null boxes, Bomb boxes and invalid boxes in the UI manager's allBoxs list. If no
 * target is set, it takes the first usable box as a starting target, then replaces it with any
 * later box whose local y is lower. Act does nothing in this state.
 */
using UnityEngine;

//找尋目標===>找Y最低且NPC_Type!=Type「陷阱」
public class GiftRain_NPCState_FindTarget : FSMState<EGiftNPCTransition, EGiftNPCStateID>
{
	private GiftRainUIManager m_UIManager;
	private GiftRain_NPCControl m_Control;
	private Transform m_MyTrans;

	public GiftRain_NPCState_FindTarget(GiftRainUIManager uiManager, GiftRain_NPCControl control, Transform self)
	{
		stateID = EGiftNPCStateID.FindTarget;
		m_UIManager = uiManager;
		m_Control = control;
		m_MyTrans = self;
	}

	public override void Act(object obj)
	{
	}
	public override void Reason(object obj)
	{
		//判斷是否是有效的搜索
		if (m_UIManager == null)
		{
			SWDApplication.UniWarningDebug("Warning:未設置小游戲管理腳本實例!");
			return;
		}

		if (m_UIManager.allBoxs == null)
		{
			return;
		}

		if (m_UIManager.allBoxs.Count == 0)
		{
			return;
		}

		if (m_MyTrans == null)
		{
			return;
		}

		//找一個Y有效且最低的地圖物件
		for (int i = 0; i < m_UIManager.allBoxs.Count; i++)
		{
			if (m_UIManager.allBoxs[i] == null)
			{
				continue;
			}

			//「陷阱」
			if (m_UIManager.allBoxs[i].boxType == GiftRain_Box.EBoxType.Bomb)
			{
				continue;
			}

			//非失效
			if (m_UIManager.allBoxs[i].isInvalid)
			{
				continue;
			}

			//尋找物件未給定，設置初始值
			if (m_Control.targetTrans == null)
			{
				// A target that is already assigned is kept as the starting point and is replaced
				// only by a lower box.
				m_Control.targetTrans = m_UIManager.allBoxs[i].transform;
				continue;
			}

			//物件較低者取代目標
			if (m_UIManager.allBoxs[i].transform.localPosition.y < m_Control.targetTrans.localPosition.y)
			{
				// Strict less-than keeps the earlier box when two boxes share the same y.
				m_Control.targetTrans = m_UIManager.allBoxs[i].transform;
				continue;
			}
		}

		//找到目標標的===>轉移狀態
		if (m_Control.targetTrans != null)
		{
			// If no usable box exists and no target was set, no transition is requested and the
			// search repeats on the next step.
			GiftRain_NPCControl player = m_MyTrans.GetComponentInChildren<GiftRain_NPCControl>();
			if (player != null)
			{
				player.SetTransition(EGiftNPCTransition.FarAway);
			}
		}
	}
}
