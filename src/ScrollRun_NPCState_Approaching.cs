/*
 * Approach state: each step it steers the NPC's character down when the NPC is to the right of the
 * target's x and up otherwise. Once the target is gone, it hands control back to target search.
 */
using UnityEngine;

public class ScrollRun_NPCState_Approaching : FSMState<EGiftNPCTransition, EGiftNPCStateID> {

    private ScrollRunUIManager      m_UIManager;
    private ScrollRun_NPCControl    m_Control;
    private Transform m_MyTrans;

    public ScrollRun_NPCState_Approaching(ScrollRunUIManager uiManager, ScrollRun_NPCControl control, Transform self) {
        stateID = EGiftNPCStateID.Approaching;

        m_UIManager = uiManager;
        m_Control = control;
        m_MyTrans = self;
    }

    public override void Act(object obj) {
        if (m_Control.targetTrans == null) {
            return;
        }

        // Equal x counts as not greater, so a tie still steers Up.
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

        // A destroyed Unity object compares equal to null, so losing the box sends NullTarget and
        // the machine goes back to FindTarget.
        if (m_Control.targetTrans == null) {
            ScrollRun_NPCControl _control = m_MyTrans.GetComponentInChildren<ScrollRun_NPCControl>();
            if (_control != null) {
                _control.SetTransition(EGiftNPCTransition.NullTarget);
            }

            return;
        }

        if (m_UIManager == null) {
            return;
        }
    }
}
