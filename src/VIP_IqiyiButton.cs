/*
 * Drives a VIP membership button whose label, colors and click behavior follow the player's VIP
 * status. On each enable, ChangeButton reads the role data and the platform VIP check, picks one
 * of three states, and ButtonTypeSwitch rebinds the static OnMyClicked delegate to the matching
 * handler. ClickButton, wired to the button, invokes whatever is bound. Because OnMyClicked is
 * static, every instance shares one delegate, so handlers are removed before one is added and are
 * removed again on disable.
 */
using UnityEngine;

public class VIP_IqiyiButton : MonoBehaviour {

    public delegate void ClickAction(); // 定義一個委託，用來指向共通行為

    /// <summary>
    /// Static, so shared by every instance of the class; each instance's handlers stay bound until
    /// that instance rebinds or is disabled.
    /// </summary>
    public static ClickAction OnMyClicked; // 點擊動作

    [SerializeField]
    private UISprite vipSprite;

    [SerializeField]
    private UIButton vipButton;

    [SerializeField]
    private UILabel vipButtonText;

    public ButtonType buttonType;

    public enum ButtonType {

        buttonNone,
        buttonJoing,
        buttonGetReward,
        buttonAlready,
            
    }

    //－－－委託更換方法－－－－－
    public void ClickButton()
    {
        // Null when nothing is bound, for example after OnDisable has removed this instance's
        // handlers and no other instance has bound any.
        if (OnMyClicked != null)
        {
            OnMyClicked();
        }
    }

    private void OnEnable()
    {
        ChangeButton();
    }

    public void ChangeButton() {

        // If the base data is null nothing changes, and the previous label, colors and binding
        // stay in place.
        S_RoleBaseData roleBaseData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData;

        if (roleBaseData != null) {

            roleBaseData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData;

            // Three states: not VIP gives join; VIP with the yearly reward field still 0 gives get
            // reward; VIP with that field above 0 gives already claimed, drawn in black.
            if (SWDApplication.instance.PPSIsVip())
            {
                if (roleBaseData.iIqiyiVipRewardYearDay > 0)
                {
                    ChangeColorToBlack();

                    vipButtonText.text = SentenceManager.GetSystemSentence(36206);

                    buttonType = ButtonType.buttonAlready;

                    ButtonTypeSwitch();
                }
                else
                {
                    ChangeColorToWhite();

                    vipButtonText.text = SentenceManager.GetSystemSentence(36205);

                    buttonType = ButtonType.buttonGetReward;

                    ButtonTypeSwitch();
                }
            }
            else
            {
                ChangeColorToWhite();

                vipButtonText.text = SentenceManager.GetSystemSentence(36204);

                buttonType = ButtonType.buttonJoing;

                ButtonTypeSwitch();
            }
        }
    }

    private void ChangeColorToWhite()
    {
        vipSprite.color = new Color(255, 255, 255);

        vipButton.defaultColor = Color.white;
        vipButton.hover = Color.white;
        vipButton.pressed = Color.white;
        vipButton.disabledColor = Color.white;
    }

    private void ChangeColorToBlack()
    {
        vipSprite.color = new Color(0, 0, 0);

        vipButton.defaultColor = Color.black;
        vipButton.hover = Color.black;
        vipButton.pressed = Color.black;
        vipButton.disabledColor = Color.black;
    }

    //－－綁點點擊事件－－－
    private void ButtonTypeSwitch()
    {
        //－－先解除舊綁定，避免重複累積－－
        OnMyClicked -= ButtonNone;
        OnMyClicked -= ButtonJoing;
        OnMyClicked -= ButtonGetReward;
        OnMyClicked -= ButtonAlready;

        //－－綁定默認委託－－
        switch (buttonType)
        {
            case ButtonType.buttonNone:
                    OnMyClicked += ButtonNone;
                break;

            case ButtonType.buttonJoing:
                    OnMyClicked += ButtonJoing;
                break;

            case ButtonType.buttonGetReward:
                    OnMyClicked += ButtonGetReward;
                break;

            case ButtonType.buttonAlready:
                    OnMyClicked += ButtonAlready;
                break;
        }
    }
    //－－解除綁定－－－

    private void OnDisable()
    {
        // Unbinds this instance's handlers so a hidden button does not react when another instance
        // calls ClickButton on the shared delegate.
        OnMyClicked -= ButtonNone;
        OnMyClicked -= ButtonJoing;
        OnMyClicked -= ButtonGetReward;
        OnMyClicked -= ButtonAlready;
    }

    //－－－－委託方法執行－－－－ 
    private void ButtonNone()
    {
        //－－實行1－－
        vipButtonText.text = SentenceManager.GetSystemSentence(1000);
    }

    /// <summary>
    /// Opens a URL taken from the sentence table.
    /// </summary>
    private void ButtonJoing()
    {
        //－－實行2－－
        Application.OpenURL(SentenceManager.GetSystemSentence(36200));
    }

    /// <summary>
    /// Sends the reward request, then rebinds; buttonType is still buttonGetReward at this point,
    /// so the same handler is bound again until ChangeButton runs with updated role data.
    /// </summary>
    private void ButtonGetReward()
    {
        //－－實行3－－
        JsonSlot_Reward.IqiyiVipReward();

        //－－解除原有綁定－－
        OnMyClicked -= ButtonGetReward;

        //－－重新綁定－－
        ButtonTypeSwitch();
    }

    /// <summary>
    /// In the already-claimed state a click only re-reads the role data and refreshes the button.
    /// </summary>
    private void ButtonAlready()
    {
        //－－實行4－－
        ChangeButton();
    }
}
