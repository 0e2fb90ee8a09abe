/*
 * At start, hides each of the custom-service and logout button objects whose enable flag is off;
 * objects whose flag is on are left as they are.
 */
using UnityEngine;

public class SDKChannelTool:MonoBehaviour{

    [SerializeField]
    private bool m_EnableCustomServiceButton;
    [SerializeField]
    private GameObject m_CustomServiceButton;
    [SerializeField]
    private bool m_EnableLogoutButton;
    [SerializeField]
    private GameObject m_LogoutButton;


    // Use this for initialization
    void Start () {
        if (!m_EnableCustomServiceButton)
        {
            m_CustomServiceButton.SetActive(false);
        }
        if (!m_EnableLogoutButton)
        {
            m_LogoutButton.SetActive(false);
        }
    }
}
