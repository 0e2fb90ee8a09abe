/*
 * Activates the assigned VIP panel when clicked; it never hides it.
 */
using UnityEngine;

public class VIP_ShowUI : MonoBehaviour {

    [SerializeField]
    private GameObject VIP_UI;

    void OnClick()
    {
        if (VIP_UI.activeSelf==false)
        {
            VIP_UI.SetActive(true);
        }
    }
}
