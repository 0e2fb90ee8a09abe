/*
 * Entry button for the fund activity. A click within half a second of the previous accepted click
 * is ignored. Otherwise, when ActivityNpgSys reports the activity open, the click hides the main
 * buttons and starts the activity scene.
 */
using UnityEngine;

public class ActivityNpg_Button : MonoBehaviour
{
    [SerializeField] GameObject m_EnableGOs;
    [SerializeField] GameObject m_DisableGOs;
    [SerializeField] GameObject m_ButtonGO;
    const float LOCK_TIME = 0.5f;
    float m_LockTime = 0;
    bool m_IsButtonLock = false;
    public ActivityNpg_Button()
    {
        instance = this;
    }
    private event Callback m_ActivityCallbak = null;

    public static ActivityNpg_Button instance
    {
        get;
        private set;
    }

    void Update()
    {
        if (m_IsButtonLock)
        {
            // The lock counts down by frame time and releases once it reaches zero.
            m_LockTime -= Time.deltaTime;
            if (m_LockTime <= 0)
            {
                m_IsButtonLock = false;
            }
        }
    }

    public void OnClickButton()
    {
        if (m_IsButtonLock)
        {
            return;
        }
        // The lock is set even when the activity turns out to be closed.
        m_LockTime = LOCK_TIME;
        m_IsButtonLock = true;
        if (ActivityNpgSys.instance != null && ActivityNpgSys.instance.IsActivityOpen(0))
        {
            ActivityNpgSys.instance.CloseMainButton();
            ActivityNpgSys.instance.CreateActivityScene();
        }
    }

    void OnEnable()
    {
        if (m_ButtonGO != null)
        {
            // Visibility is rechecked every time the object is enabled, so ActivityNpgSys.instance
            // must exist by then.
            m_ButtonGO.SetActive(ActivityNpgSys.instance.IsActivityOpen(0));
        }
    }
}
