/*
 * Relays OnAnimChangeEvent calls from this object to the fan-event system.
 */
using UnityEngine;

public class FansEventUI_AnimEvent : MonoBehaviour
{
    
    public void OnAnimChangeEvent()
    {
        SWDApplication.instance.fansEventSystem.OnAnimChangeEvent();
    }
}
