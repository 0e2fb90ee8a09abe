/*
 * Drives a first-purchase store button. Every frame it hides its own object unless the SDK type is
 * ENUM_SDKType_ZALRANEX. Otherwise it shows the background object only while the role's pay
 * progress flag is unset. A click loads the FirstStoreTipUI prefab, instantiates it through its
 * UI_FirstStoreUImanager and opens it.
 */
using UnityEngine;

/// <summary>
/// UI_FirstStoreButton
/// </summary>
public class UI_FirstStoreButton : MonoBehaviour
{
    /// <summary>
    /// 背景物件
    /// </summary>
    [SerializeField]
    private GameObject m_ButtonBGGO;

    void Update()
    {
        if( SWDApplication.instance.sdkType != ENUM_SDKType.ENUM_SDKType_ZALRANEX )
        {
            // Once the object is inactive, Update stops running, so it stays hidden until other
            // code reactivates it.
            gameObject.SetActive( false );
            return;
        }

        m_ButtonBGGO.SetActive( !SWDApplication.instance.roleSystem.GetRoleProgressFlag(
            ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bPay ) );
    }

    #region Click Functions

    /// <summary>
    /// 點擊開啟提示介面
    /// </summary>
    public void OnClickOpen()
    {
        CreateFirstStoreUI();
    }

    #endregion

    private void CreateFirstStoreUI()
    {
        GameObject iObj = ResourceManager.Instance.GetGameObjectPrefab( "FirstStoreTipUI" );
        
        // A missing prefab, or a prefab without the manager component, logs a warning and opens
        // nothing.
        if( iObj == null )
        {
            SWDApplication.UniWarningDebug( "ERROR:創建失敗，未設置首儲提示介面預製物!" );
            return;
        }

        var uiFSmg = iObj.GetComponent<UI_FirstStoreUImanager>();
        if( uiFSmg == null )
        {
            SWDApplication.UniWarningDebug( "ERROR:創建失敗，首儲提示介面預製物未設置介面管理元件!" );
            return;
        }

        // Instantiating the component clones the whole prefab object and returns the copy's
        // component.
        var pUIFSmg = Instantiate( uiFSmg ) as UI_FirstStoreUImanager;
        pUIFSmg.OpenUI();
    }
}
