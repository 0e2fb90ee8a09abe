/*
 * Drives an NPC through a three-state machine built in Start. FindTarget picks a box, Approaching
 * moves toward it, and Wait stays near it. Each FixedUpdate first asks the current state to decide
 * on a transition (Reason), then runs its behaviour (Act). The states read and write targetTrans
 * on this component and call back through SetTransition and SetMove, which forward to the FSM and
 * the character.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftRain_NPCControl : MonoBehaviour
{
	[SerializeField]
	private GiftRainUIManager m_UIManager;

    [SerializeField]
    private GiftRain_Character m_Character;

	public Transform targetTrans { get; set; }

	#region 內部狀態
	//具象化(擴充)後的FSM System
	private FSMSystem<EGiftNPCTransition, EGiftNPCStateID> fsm;
	/// <summary>
	/// Cached in Awake, which runs before Start, so the states built in MakeFSM receive the
	/// transform.
	/// </summary>
	private Transform m_MyTrans;

	//由NPC主體呼叫問狀態機,透過參數決定過場狀態
	//换句话说，这个函数被Player实例调用，其内部对自己的状态机进行操作。用Transition参数进行判断
	public void SetTransition(EGiftNPCTransition t)
	{
		fsm.PerformTransition(t);
	}

	private void Awake()
	{
		m_MyTrans = transform;
	}

	void Start()
	{
		MakeFSM();
	}
	void FixedUpdate()
	{
		// The FSM only exists after Start; Reason comes before Act, and CurrentState is read
		// separately for each call.
		fsm.CurrentState.Reason(new List<Transform>() { targetTrans, m_MyTrans });

		//执行行为Act(abstract)，参数obj应该是这状态需要的信息
		fsm.CurrentState.Act(new List<Transform>() { targetTrans, m_MyTrans });
	}


	//fsm(Finite state machine)有限的狀態機 
	//建構有限狀態流程
	private void MakeFSM()
	{
		//找出目標減速
		GiftRain_NPCState_FindTarget statePre = new GiftRain_NPCState_FindTarget(m_UIManager, this, m_MyTrans);
		// From FindTarget, FarAway leads to Approaching and Bottom to Wait; Approaching and Wait
		// both fall back to FindTarget on NullTarget.
		statePre.AddTransition(EGiftNPCTransition.FarAway, EGiftNPCStateID.Approaching);
		statePre.AddTransition(EGiftNPCTransition.Bottom, EGiftNPCStateID.Wait);

		//接近目標
		GiftRain_NPCState_Approaching stateApproaching = new GiftRain_NPCState_Approaching(m_UIManager, this, m_MyTrans);
		stateApproaching.AddTransition(EGiftNPCTransition.NullTarget, EGiftNPCStateID.FindTarget);
		stateApproaching.AddTransition(EGiftNPCTransition.Bottom, EGiftNPCStateID.Wait);

		//在目標附近等待
		GiftRain_NPCState_Wait stateWait = new GiftRain_NPCState_Wait(m_UIManager, this, m_MyTrans);
		stateWait.AddTransition(EGiftNPCTransition.NullTarget, EGiftNPCStateID.FindTarget);

		fsm = new FSMSystem<EGiftNPCTransition, EGiftNPCStateID>();
		fsm.AddState(statePre);
		fsm.AddState(stateApproaching);
		fsm.AddState(stateWait);
	}

	public void SetMove(GiftRain_Character.MoveState moveState)
	{
        // Without a character assigned in the inspector, move requests are dropped.
        if (m_Character != null)
        {
            m_Character.SetMove(moveState);
		}
	}
    #endregion
}
