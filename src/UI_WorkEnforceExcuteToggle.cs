/*
 * Binds a toggle to a role pref integer (EnforceExcuteTip by default): on enable a stored 1 checks
 * it, and each change writes 1 or 0.
 */
using UnityEngine;

public class UI_WorkEnforceExcuteToggle : MonoBehaviour {

    [SerializeField]
    UIToggle m_Toggle;

    [SerializeField]
    ENUM_RolePrefsInt type = ENUM_RolePrefsInt.EnforceExcuteTip;

    void Awake()
    {
        EventDelegate.Add(m_Toggle.onChange,OnChange);
    }

    void OnEnable()
    {
        m_Toggle.value = (SWDApplication.instance.gsScript.RoleGetInt(type) == 1);
    }

    void OnChange()
    {
        SWDApplication.instance.gsScript.RoleSetInt(type, m_Toggle.value ? 1 : 0);
    }
}
