/*
 * Controls four action buttons through their colliders, plus three cost labels. The enable setters
 * switch the collider and then turn the button's GameObject off and on. The refresh cost setter
 * also decides which of the refresh and receiver buttons is visible. That is why the enable
 * setters for those two buttons restore the previous active state instead of forcing it on. Cost
 * labels show "x" followed by the amount, and are hidden when the amount is zero or less.
 */
using UnityEngine;

public class FansEventUI_OperaButtons : MonoBehaviour
{
    [SerializeField]
    Collider m_CderQuick;//快速完成按鈕
    [SerializeField]
    Collider m_CderRefresh;//刷新禮物按鈕
    [SerializeField]
    Collider m_CderReceiver;//收禮按鈕
    [SerializeField]
    Collider m_CderPromise;//保證BOO按鈕
    [SerializeField]
    UILabel m_UILabQuickCost;//快速完成花費
    [SerializeField]
    UILabel m_UILabRefreshCost;//刷新禮物花費
    [SerializeField]
    UILabel m_UILabPromiseCost;//保證BOO花費

    /// <summary>
    /// 按鈕可按開關 快速完成
    /// </summary>
    /// <param name="sw"></param>
    public void SetButtonEnable_Quick(bool sw)
    {
        if (m_CderQuick == null)
        {
            return;
        }

        // Only clicks through this collider are switched; the GameObject's active state is handled
        // below.
        m_CderQuick.enabled = sw;

        if (!sw)
        {
            // Disabling the button also zeros and hides its cost label.
            SetCostDiamond_Quick(0);
        }

        // Turning the object off and then on sends its components through OnDisable and OnEnable,
        // and leaves the quick button active whatever its previous state.
        m_CderQuick.gameObject.SetActive(false);
        m_CderQuick.gameObject.SetActive(true);
    }

    /// <summary>
    /// 按鈕可按開關 刷新禮物
    /// </summary>
    /// <param name="sw"></param>
    public void SetButtonEnable_Refresh(bool sw)
    {
        if (m_CderRefresh == null)
        {
            return;
        }

        m_CderRefresh.enabled = sw;

        // Remembers whether SetCostDiamond_Refresh left this button visible, so the off/on cycle
        // does not change that.
        bool refreshActive = m_CderRefresh.gameObject.activeSelf;
        m_CderRefresh.gameObject.SetActive(false);
        m_CderRefresh.gameObject.SetActive(refreshActive);
    }

    /// <summary>
    /// 按鈕可按開關 收禮
    /// </summary>
    /// <param name="sw"></param>
    public void SetButtonEnable_Receiver(bool sw)
    {
        if (m_CderReceiver == null)
        {
            return;
        }

        m_CderReceiver.enabled = sw;

        bool receiverActive = m_CderReceiver.gameObject.activeSelf;
        m_CderReceiver.gameObject.SetActive(false);
        m_CderReceiver.gameObject.SetActive(receiverActive);
    }

    /// <summary>
    /// 按鈕可按開關 保證BOO
    /// </summary>
    /// <param name="sw"></param>
    public void SetButtonEnable_Promise(bool sw)
    {
        if (m_CderPromise == null)
        {
            return;
        }

        m_CderPromise.enabled = sw;

        if (!sw)
        {
            SetCostAP_Promise(0);
        }

        m_CderPromise.gameObject.SetActive(false);
        m_CderPromise.gameObject.SetActive(true);
    }

    /// <summary>
    /// 設置消耗鑽石 快速完成
    /// </summary>
    /// <param name="diamond"></param>
    public void SetCostDiamond_Quick(int diamond)
    {
        if (m_UILabQuickCost == null)
        {
            return;
        }

        // A cost of 0 hides the label while still setting its text to x0.
        m_UILabQuickCost.gameObject.SetActive(diamond > 0);

        m_UILabQuickCost.text = "x" + diamond;
    }

    /// <summary>
    /// 設置消耗鑽石 刷新禮物
    /// </summary>
    /// <param name="diamond"></param>
    public void SetCostDiamond_Refresh(int diamond)
    {

        if (m_CderRefresh != null) 
        {
            // A positive price shows the refresh button and hides the receiver button; 0 or less
            // does the reverse. For example, diamond 0 shows only the receiver button and hides
            // the refresh cost label.
            m_CderRefresh.gameObject.SetActive(diamond>0);
        }

        if (m_CderReceiver != null)
        {
            m_CderReceiver.gameObject.SetActive(diamond<=0);
        }

        if (m_UILabRefreshCost == null)
        {
            return;
        }

        m_UILabRefreshCost.gameObject.SetActive(diamond > 0);

        m_UILabRefreshCost.text = "x"+diamond;
    }

    /// <summary>
    /// 設置消耗AP 保證BOO
    /// </summary>
    /// <param name="AP"></param>
    public void SetCostAP_Promise(int AP)
    {
        if (m_UILabPromiseCost == null)
        {
            return;
        }

        m_UILabPromiseCost.gameObject.SetActive(AP > 0);

        m_UILabPromiseCost.text = "x" + AP;
    }
}
