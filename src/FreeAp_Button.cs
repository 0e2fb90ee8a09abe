/*
 * Opens and closes the free AP panel from the main screen. Opening shows the panel and hides the
 * main buttons and the avatar; closing reverses those steps and fires the stored callback once.
 * The button's visibility is checked again on every enable.
 */
using UnityEngine;

/// <summary>
/// 取得AP活動
/// </summary>
public class FreeAp_Button : MonoBehaviour
{
    [SerializeField]
    private GameObject m_EnableGOs;
    [SerializeField]
    private GameObject m_DisableGOs;
    [SerializeField]
    private GameObject m_ButtonGO;
    Callback m_ActivityCallbak;
    public static FreeAp_Button instance { get; private set; }

    /// <summary>
    /// Set in the constructor, so whichever instance Unity constructed last becomes instance.
    /// </summary>
    public FreeAp_Button()
    {
        instance = this;
    }

    /// <summary>
    /// 點擊ActivityButton・取得AP
    /// </summary>
    public void OnClickButton()
    {
        m_EnableGOs.SetActive(true);
        UI_MainButtonControl.instance.Switch_1(false);
        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
    }

    public void OnOpenUI(Callback iCallback)
    {
        OnClickButton();
        if (iCallback != null)
        {
            // A null callback keeps any earlier stored callback.
            m_ActivityCallbak = iCallback;
        }
    }

    /// <summary>
    /// 取得AP成功後關閉UI
    /// </summary>
    public void OnCloseUI()
    {
        // Restores in reverse the state that OnClickButton changed.
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        m_EnableGOs.SetActive(false);
        UI_MainButtonControl.instance.Switch_1(true);
        if (m_ActivityCallbak != null)
        {
            m_ActivityCallbak();
            // Cleared so that the callback fires once per opening.
            m_ActivityCallbak = null;
        }
    }

    private void OnEnable()
    {
        // Checked on every enable, so visibility follows the current reward state.
        bool iActive = SWDApplication.instance.rewardSystem.DisplayButtonByProvideAP();
        if (m_ButtonGO != null)
        {
            m_ButtonGO.SetActive(iActive);
        }
    }
}
