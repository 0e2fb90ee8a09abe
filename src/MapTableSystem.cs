/*
 * Shows or hides the map status bar through the serialized UI manager. Before each toggle it
 * refreshes level, AP, max AP, money and diamonds from the application's role system.
 */
using UnityEngine;

/// <summary>
/// 地圖系統
/// </summary>
public class MapTableSystem : MonoBehaviour
{
    [SerializeField]
    private MapTableUIManager uiManager;

    /// <summary>
    /// 設置狀態列的顯示
    /// </summary>
    /// <param name="sw"></param>
    public void StatusUISwitch(bool sw)
    {
        // With no manager assigned the call does nothing; ResetValue itself has no such check and
        // needs uiManager set.
        if (uiManager != null)
        {
            ResetValue();
            uiManager.StatusUISwitch(sw);
        }
    }

    public void ResetValue()
    {
        uiManager.SetLevel(SWDApplication.instance.roleSystem.GetRole_Level());
        uiManager.SetAP(SWDApplication.instance.roleSystem.GetRole_AP(), SWDApplication.instance.roleSystem.GetRole_MaxAP());
        uiManager.SetMoney(SWDApplication.instance.roleSystem.GetRole_Money());
        uiManager.SetDiamond(SWDApplication.instance.roleSystem.GetRole_Diamond());
    }
}
