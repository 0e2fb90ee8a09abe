/*
 * On each enable, the object keeps itself active only if the function switch value for
 * m_FunctionSwitchType is non-zero, or zero when m_Flip is set. When it deactivates itself, it
 * first runs every delegate in m_OnFailCallback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script show or hide the UI object based on the function switch.
/// </summary>

public class UI_FunctionSwitchButton : MonoBehaviour
{

    [SerializeField]
    private ENUM_FunctionSwitchType m_FunctionSwitchType;
    [SerializeField]
    private bool m_Flip = false;

    public List<EventDelegate> m_OnFailCallback = new List<EventDelegate>();

    void OnEnable()
    {
        bool isEnable = false;
        if (m_Flip == true)
        {
            isEnable = GameDataDB.GetFunctionSwitchValue(m_FunctionSwitchType) == 0;
        }
        else
        {
            isEnable = !(GameDataDB.GetFunctionSwitchValue(m_FunctionSwitchType) == 0);            
        }
        this.gameObject.SetActive(isEnable);

        if(isEnable == false)
        {
            EventDelegate.Execute(this.m_OnFailCallback);
        }
    }

}
