/*
 * Wait state, entered from the other two states on Bottom. It steers exactly like the approach
 * state, down when the NPC's x is greater than the target's and up otherwise. When the target
 * becomes null, it returns to target search.
 */
using UnityEngine;

public class ScrollRun_NPCState_Wait : FSMState<EGiftNPCTransition, EGiftNPCStateID> {

    private ScrollRunUIManager      m_UIManager;
    private ScrollRun_NPCControl    m_Control;
    private Transform               m_MyTrans;

    public ScrollRun_NPCState_Wait(ScrollRunUIManager uiManager, ScrollRun_NPCControl control, Transform self) {
        stateID = EGiftNPCStateID.Wait;

        m_UIManager = uiManager;
        m_Control = control;
        m_MyTrans = self;
    }

    public override void Act(object obj) {
        if (m_Control.targetTrans == null) {
            return;
        }

        // Ties on x steer Up.
        if (m_MyTrans.localPosition.x > m_Control.targetTrans.localPosition.x) {
            ScrollRun_NPCControl _control = m_MyTrans.GetComponentInChildren<ScrollRun_NPCControl>();
            if (_control != null) {
                _control.SetMove(ScrollRun_Character.MoveState.Down);
            }
        }
        else {
            ScrollRun_NPCControl _control = m_MyTrans.GetComponentInChildren<ScrollRun_NPCControl>();
            if (_control != null) {
                _control.SetMove(ScrollRun_Character.MoveState.Up);
            }
        }
    }

    public override void Reason(object obj) {
        if (m_MyTrans == null) {
            return;
        }

        // Losing the target is the only way out of waiting; while a target exists the NPC keeps
        // steering toward it.
        if (m_Control.targetTrans == null) {
            ScrollRun_NPCControl _control = m_MyTrans.GetComponentInChildren<ScrollRun_NPCControl>();
            if (_control != null) {
                _control.SetTransition(EGiftNPCTransition.NullTarget);
            }

            return;
        }
    }
}
