/*
 * Opens the role information window, instantiating the RoleInfor prefab through ResourceManager on
 * first use and reusing its RoleInforUIManager afterwards. The other calls forward name and
 * portrait changes to that manager and do nothing until it exists.
 */
using UnityEngine;

public class RoleInforSystem
{
    private RoleInforUIManager m_UIManager;

    public RoleInforSystem()
    {

    }

    public void OpenSystem()
    {
        if (m_UIManager != null)
        {
            m_UIManager.OpenUI();
            return;
        }

        // Only reached while no manager is held. A prefab without RoleInforUIManager leaves
        // m_UIManager null, so the next call instantiates the prefab again.
        GameObject roleInforGameObject = ResourceManager.Instance.GetGameObjectPrefab("RoleInfor");
        

        if (roleInforGameObject == null)
        {
            SWDApplication.UniWarningDebug( "Warning:開啟角色資訊系統失敗，找不到介面預製物!");
            return;
        }

        GameObject gameObject = Object.Instantiate(roleInforGameObject) as GameObject;
        m_UIManager = gameObject.GetComponent<RoleInforUIManager>();

        if (m_UIManager != null)
        {
            m_UIManager.SetDefault();
            m_UIManager.SetMainHead();
            m_UIManager.SetRoleName(SWDApplication.instance.roleSystem.GetRoleName());
            // The ID line is system sentence 158, a colon, then the role ID as a hexadecimal
            // string.
            m_UIManager.SetRoleID(SentenceManager.GetSystemSentence(158) + ":" + SWDApplication.GetHexadecimalString(SWDApplication.instance.roleSystem.GetRoleID()));
            m_UIManager.SetVIPLevel();
            m_UIManager.OpenUI();
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:開啟角色資訊系統失敗，介面預製物未設置RoleInforUIManager!");
        }
    }

    public void CloseSystem()
    {
        if (m_UIManager != null)
            m_UIManager.CloseUI();
    }

    public void OnChangeNameSuccess()
    {
        if (m_UIManager == null)
            return;

        m_UIManager.SetRoleName(SWDApplication.instance.roleSystem.GetRoleName());
        m_UIManager.OnChangeNameSuccess();
    }

    public void OnSwitchHead(int guid)
    {
        if (m_UIManager != null)
            m_UIManager.SetFocus(guid);
    }

    public void OnChangeHead(int guid, int costDiamond = 0, int costMoney = 0)
    {
        // Sends the portrait change through JsonSlot_Store; the window is refreshed later by
        // OnChangeHeadSuccess, not here.
        JsonSlot_Store.ChangePortrait(guid, costDiamond, costMoney);
    }

    public void OnChangeHeadSuccess()
    {
        if (m_UIManager != null)
            m_UIManager.ResetHeadStats();
    }
}
