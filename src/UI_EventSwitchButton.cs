/*
 * On each enable, activates m_Target only when every flag in m_OnFlags is set on the role and no
 * flag in m_OffFlags is set. The first flag that fails deactivates the target and stops the
 * checks. A null or empty array adds no condition.
 */
using UnityEngine;

public class UI_EventSwitchButton : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private int[] m_OnFlags;
    [SerializeField]
    private int[] m_OffFlags;

    void OnEnable()
    {
        // Without a target, no flag is read.
        if (m_Target == null)
        {
            return;
        }

        if (m_OnFlags != null)
        {
            for (int i = 0; i < m_OnFlags.Length; ++i)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(m_OnFlags[i]))
                {
                    m_Target.SetActive(false);
                    return;
                }
            }
        }

        if (m_OffFlags != null)
        {
            for (int i = 0; i < m_OffFlags.Length; ++i)
            {
                if (SWDApplication.instance.roleSystem.GetRole_EventFlag(m_OffFlags[i]))
                {
                    m_Target.SetActive(false);
                    return;
                }
            }
        }

        m_Target.SetActive(true);
    }
}
