/*
 * Target-search state: each step it scans the manager's box list and picks the lowest box by local
 * y. Once a target is set, it fires FarAway to move into the approach state. Act does nothing; all
 * the work is in Reason.
 */
using UnityEngine;

public class ScrollRun_NPCState_FindTarget : FSMState<EGiftNPCTransition, EGiftNPCStateID> {
    private Transform m_MyTrans;
    private ScrollRunUIManager      m_UIManager;
    private ScrollRun_NPCControl    m_Control;

    public ScrollRun_NPCState_FindTarget(ScrollRunUIManager uiManager, ScrollRun_NPCControl control, Transform self) {
        stateID = EGiftNPCStateID.FindTarget;
        
        m_UIManager = uiManager;
        m_Control = control;
        m_MyTrans = self;
    }

    public override void Act(object obj) {
    }
    
    public override void Reason(object obj) {        

        if (m_UIManager == null) {
            SWDApplication.UniWarningDebug("Warning:未設置小游戲管理腳本實例!");
            return;
        }
        
        //  盒子列表为空，或 Null
        if (m_UIManager.allBoxs == null) {
            return;
        }
        if (m_UIManager.allBoxs.Count == 0) {
            return;
        }

        if (m_MyTrans == null) {
            return;
        }

        //  寻找最靠下的boss
        for (int i = 0; i < m_UIManager.allBoxs.Count; i++ ) {
            if (m_UIManager.allBoxs[i] == null) {
                continue;
            }

            if (m_UIManager.allBoxs[i].boxType == ScrollRun_Box.EBoxType.Bomb) {
                continue;
            }

            if (m_UIManager.allBoxs[i].isInvalid) {
                continue;
            }
            
            
            if (m_Control.targetTrans == null) {
                m_Control.targetTrans = m_UIManager.allBoxs[i].transform;
            }
            else {
                if (m_UIManager.allBoxs[i].transform.localPosition.y < m_Control.targetTrans.localPosition.y) {
                    m_Control.targetTrans = m_UIManager.allBoxs[i].transform;
                }
            }
        }
        
        // While no eligible box exists no transition happens, so the search repeats on the next
        // step.
        if (m_Control.targetTrans != null) {
            ScrollRun_NPCControl _control = m_MyTrans.GetComponentInChildren<ScrollRun_NPCControl>();
            if (_control != null) {
                _control.SetTransition(EGiftNPCTransition.FarAway);
            }
        }
    }
}
