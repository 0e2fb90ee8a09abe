/*
 * Drives an NPC that chases boxes through a three-state machine: find target, approach and wait.
 * Awake caches the transform before Start builds the states, which keep that transform and this
 * controller. Every physics step the current state first decides on transitions and then acts.
 * States steer the character through SetMove and switch state through SetTransition, and they
 * share the chosen target through targetTrans.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollRun_NPCControl : MonoBehaviour {

    [SerializeField] private ScrollRunUIManager     m_UIManager;
    [SerializeField] private ScrollRun_Character    m_Character;

    private  Transform m_MyTrans;

    private  FSMSystem<EGiftNPCTransition, EGiftNPCStateID> fsm;

    // 当前追击的闪亮目标
    public Transform targetTrans { get; set;}

    public void SetTransition(EGiftNPCTransition t) {
        fsm.PerformTransition(t);
    }

    void Awake() {
        //  缓存Transform
        m_MyTrans = transform;
    }

	void Start () {
        //  创建状态机
        MakeFSM();
    }

    void FixedUpdate() {
        // CurrentState is read again for Act, so a transition made in Reason decides which state
        // acts in this step. The list passed is the target and then self.
        fsm.CurrentState.Reason(new List<Transform>() {targetTrans, m_MyTrans});
        fsm.CurrentState.Act(new List<Transform>() {targetTrans, m_MyTrans});
    }

    void MakeFSM() {
        //  寻找目标状态
        ScrollRun_NPCState_FindTarget _state_FindTarget = 
            new ScrollRun_NPCState_FindTarget(m_UIManager, this, m_MyTrans);

        // Transition map: FindTarget goes to Approaching on FarAway and to Wait on Bottom.
        // Approaching and Wait both return to FindTarget on NullTarget.
        _state_FindTarget.AddTransition(EGiftNPCTransition.FarAway, EGiftNPCStateID.Approaching);
        _state_FindTarget.AddTransition(EGiftNPCTransition.Bottom, EGiftNPCStateID.Wait); 


        //  接近目标状态 Near Target
        ScrollRun_NPCState_Approaching _state_Approaching = 
            new ScrollRun_NPCState_Approaching(m_UIManager, this, m_MyTrans); 

        _state_Approaching.AddTransition(EGiftNPCTransition.NullTarget, EGiftNPCStateID.FindTarget);
        _state_Approaching.AddTransition(EGiftNPCTransition.Bottom, EGiftNPCStateID.Wait);

        //  等待状态
        ScrollRun_NPCState_Wait _state_Wait = 
            new ScrollRun_NPCState_Wait(m_UIManager, this, m_MyTrans);

        _state_Wait.AddTransition(EGiftNPCTransition.NullTarget, EGiftNPCStateID.FindTarget);

        // 初始化状态机
        fsm = new FSMSystem<EGiftNPCTransition, EGiftNPCStateID>();
        
        fsm.AddState(_state_FindTarget);
        fsm.AddState(_state_Approaching);
        fsm.AddState(_state_Wait);


    }

    public void SetMove(ScrollRun_Character.MoveState moveState) {
        if (m_Character != null) {
            m_Character.SetMove(moveState);
        }
    }
}
